namespace RealLifeObjectMapping
{
    /// <summary>
    /// One line of a real-life object mapping (RLOM) file: Component;System;IFCType;Comment
    /// </summary>
    public class IFCMapItem
    {
        public string Component { get; set; }
        public string System { get; set; }
        public string IFCType { get; set; }
        public string Comment { get; set; }
    }
}
