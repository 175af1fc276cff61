/*
 * Holds ten independent boolean lock flags, each exposed as a plain get/set property over its own
 * private field, with no checks or side effects. A new instance starts with every flag false. The
 * copy constructor builds a separate object whose flags match another instance at the moment of
 * copying, so later changes to either object do not affect the other.
 */
namespace CodeTracker
{
    public class ParameterStatus
    {
        /// <summary>
        /// Leaves every flag false, because bool fields default to false.
        /// </summary>
        public ParameterStatus() { }
        /// <summary>
        /// Copies each of the ten flags through its property. A null item throws
        /// NullReferenceException on the first read. A flag added to the class must also be copied
        /// here, or copies will silently reset it to false.
        /// </summary>
        public ParameterStatus(ParameterStatus item) {
            RefPriSysCompLocked = item.RefPriSysCompLocked;
            RefPriSysClassLocked = item.RefPriSysClassLocked;
            RefPriSysNo1Locked = item.RefPriSysNo1Locked;
            RefPriSysNo2Locked = item.RefPriSysNo2Locked;
            RefCompClass2bLocked = item.RefCompClass2bLocked;
            RefCompClassLocked = item.RefCompClassLocked;
            RefCompTypeNo1Locked = item.RefCompTypeNo1Locked;
            RefCompTypeNo2Locked = item.RefCompTypeNo2Locked;
            RefCompOccNoLocked = item.RefCompOccNoLocked;
            IfcLocked = item.IfcLocked;
        }
        /// <summary>
        /// Backing fields; each is read and written only by the property of the same name without
        /// the underscore.
        /// </summary>
        private bool _RefPriSysCompLocked;   
        private bool _RefPriSysClassLocked;  
        private bool _RefPriSysNo1Locked;    
        private bool _RefPriSysNo2Locked;    
        private bool _RefCompClass2bLocked;  
        private bool _RefCompClassLocked;    
        private bool _RefCompTypeNo1Locked;  
        private bool _RefCompTypeNo2Locked;  
        private bool _RefCompOccNoLocked;    
        private bool _IfcLocked;              
        /// <summary>
        /// Setters store the value exactly as given. No property reads or changes another, so flags
        /// can be set in any order.
        /// </summary>
        public bool RefPriSysCompLocked
        {
            get { return this._RefPriSysCompLocked; }
            set { this._RefPriSysCompLocked = value; }
        }
        public bool RefPriSysClassLocked
        {
            get { return this._RefPriSysClassLocked; }
            set { this._RefPriSysClassLocked = value; }
        }
        public bool RefPriSysNo1Locked
        {
            get { return this._RefPriSysNo1Locked; }
            set { this._RefPriSysNo1Locked = value; }
        }
        public bool RefPriSysNo2Locked
        {
            get { return this._RefPriSysNo2Locked; }
            set { this._RefPriSysNo2Locked = value; }
        }
        public bool RefCompClass2bLocked
        {
            get { return this._RefCompClass2bLocked; }
            set { this._RefCompClass2bLocked = value; }
        }
        public bool RefCompClassLocked
        {
            get { return this._RefCompClassLocked; }
            set { this._RefCompClassLocked = value; }
        }
        public bool RefCompTypeNo1Locked
        {
            get { return this._RefCompTypeNo1Locked; }
            set { this._RefCompTypeNo1Locked = value; }
        }
        public bool RefCompTypeNo2Locked
        {
            get { return this._RefCompTypeNo2Locked; }
            set { this._RefCompTypeNo2Locked = value; }
        }
        public bool RefCompOccNoLocked
        {
            get { return this._RefCompOccNoLocked; }
            set { this._RefCompOccNoLocked = value; }
        }
        public bool IfcLocked
        {
            get { return this._IfcLocked; }
            set { this._IfcLocked = value; }
        }
    }
}
