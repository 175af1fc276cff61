/*
 * Holds the user's description of one Revit shared parameter (GUID, name, data type, instance or
 * type binding, and target categories), plus a slot for the SharedParameterElement created from
 * it, which the constructor leaves null.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace CodeTracker
{
    class SharedParameterSpec ///SP类，input by User 
    {
        public SharedParameterSpec( Guid guid, string name, ForgeTypeId dataType, bool isInstance, IEnumerable<BuiltInCategory> categories )
        {
            Name = name;
            ParameterGuid = guid;
            DataType = dataType;
            // dataType must not be null here; SpecId is derived only once, so later changes to
            // DataType leave it unchanged.
            SpecId = dataType.ToString();
            IsInstance = isInstance;
            Categories = categories;
        }
        public Guid ParameterGuid
        {
            get; set;
        }
        public string Name
        {
            get; set;
        }
        public string SpecId
        {
            get; set;
        } //这是typename显示在datagridview上用的字符串，dataType才是final的参数类型
        public ForgeTypeId DataType
        {
            get; set;
        }  //type参数是input  the TYPEID

        public SharedParameterElement SharedParameter
        {
            get; set;
        }  //这是生成的result-sp
        public Boolean IsInstance
        {
            get; set;
        }  //isInstance
        public IEnumerable<BuiltInCategory> Categories
        {
            get; set;
        }   //binding
    }
}
