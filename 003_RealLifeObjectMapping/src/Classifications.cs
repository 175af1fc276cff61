/*
 * Holds fixed lookup tables of IFC entity names, each paired with an IFC enumeration value written
 * in dotted STEP form such as ".AIR.". The three lists are public static fields, so every caller
 * reads and can modify the same instances, built once when the class is first initialized.
 */
using System.Collections.Generic;

namespace RealLifeObjectMapping
{
    partial class Classifications
    {

     /// <summary>
     /// Fifteen entries; IfcDuctFitting appears twice with different second values, so a lookup by
     /// entity name alone can match more than one entry.
     /// </summary>
     public static List<IFCSchemaEntity> TFMNSComponents = new List<IFCSchemaEntity>()
     {
        new IFCSchemaEntity("IfcDuctFitting",".AIR."),
        new IFCSchemaEntity("IfcDuctFitting",".SEALINGELEMENT."),
        new IFCSchemaEntity("IfcDuctSegment",".AIR."),
        new IFCSchemaEntity("IfcDuctSilencer",".AIR."),
        new IFCSchemaEntity("IfcJunctionBox",""),
        new IFCSchemaEntity("IfcLightFixture",""),
        new IFCSchemaEntity("IfcUnitarySystem",".AIRCONDITIONING."),
        new IFCSchemaEntity("IfcFireSuppressionTerminal",""),//sprinklers and hydrants
        new IFCSchemaEntity("IfcSanitaryTerminal",""),//toilets etc.
        new IFCSchemaEntity("IfcReinforcingMesh",""),
        new IFCSchemaEntity("IfcFastener",""),
        new IFCSchemaEntity("IfcMechanicalFastener",""),
        new IFCSchemaEntity("IfcRailing",""),
        new IFCSchemaEntity("IfcSwitchingDevice",""),
        new IFCSchemaEntity("IfcTendon","")

      };
     
    /// <summary>
    /// Fifteen entries, every one the identical pair ("IfcSystem", ""), so a membership check gives
    /// the same answer as a single entry while the count stays fifteen.
    /// </summary>
    public static List<IFCSchemaEntity> TFMSystems_ = new List<IFCSchemaEntity>()
     {
        new IFCSchemaEntity("IfcSystem",""),
        new IFCSchemaEntity("IfcSystem",""),
        new IFCSchemaEntity("IfcSystem",""),
        new IFCSchemaEntity("IfcSystem",""),
        new IFCSchemaEntity("IfcSystem",""),
        new IFCSchemaEntity("IfcSystem",""),
        new IFCSchemaEntity("IfcSystem",""),
        new IFCSchemaEntity("IfcSystem",""),
        new IFCSchemaEntity("IfcSystem",""),
        new IFCSchemaEntity("IfcSystem",""),
        new IFCSchemaEntity("IfcSystem",""),
        new IFCSchemaEntity("IfcSystem",""),
        new IFCSchemaEntity("IfcSystem",""),
        new IFCSchemaEntity("IfcSystem",""),
        new IFCSchemaEntity("IfcSystem","")
      };



    /// <summary>
    /// Fourteen entries that overlap TFMNSComponents for lights, terminals, fasteners, switching
    /// devices, tendons and railings. It adds IfcAudiovisualAppliance, IfcSignal and
    /// IfcDistributionControlElement, and spells the duct value as "AIR." rather than ".AIR.".
    /// </summary>
    public static List<IFCSchemaEntity> TFMSystems = new List<IFCSchemaEntity>()
     {
        new IFCSchemaEntity("IfcDistributionControlElement","AIR."),
        new IFCSchemaEntity("IfcDuctSegment","AIR."),
        new IFCSchemaEntity("IfcLightFixture",""),
        new IFCSchemaEntity("IfcUnitarySystem",".AIRCONDITIONING."),
        new IFCSchemaEntity("IfcFireSuppressionTerminal",""),//sprinklers and hydrants
        new IFCSchemaEntity("IfcSanitaryTerminal",""),//toilets etc.
        new IFCSchemaEntity("IfcJunctionBoxUsage",""),
        new IFCSchemaEntity("IfcFastener",""),
        new IFCSchemaEntity("IfcMechanicalFastener",""),
        new IFCSchemaEntity("IfcSwitchingDevice",""),
        new IFCSchemaEntity("IfcTendon",""),
        new IFCSchemaEntity("IfcAudiovisualAppliance",""),
        new IFCSchemaEntity("IfcSignal",""),
        new IFCSchemaEntity("IfcRailing","")

      };

    }
}
