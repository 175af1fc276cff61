/*
 * Picks a component class string for one model element, stores it in the CodeStructure's
 * RefCompClass, and reports whether a non-empty class was found. TryAssignCompClass first tries
 * special cases that can return at once: fire-rated doors, thin basic walls, thin compound floors,
 * duct and pipe insulation, and duct terminals. Otherwise it falls through to a switch on the
 * element's category that fills the shared CodeText member, often by matching substrings of the
 * uppercased family-and-type name. ClassifyFromName and ClassifyWallByFunction are the name-based
 * and wall-function-based helpers the switch calls. ElementCodes is recreated on every call and
 * maps a type id to the class chosen for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using CodeTracker;
using CommonUtils;

internal partial class CodeItemSelectors2
{
    /// <summary>
    /// Returns false at once when built-in detection is off, leaving the CodeStructure untouched.
    /// Otherwise it resets its working state and either returns true from an early special case or
    /// runs the category switch. The final result is true only when the class left in RefCompClass
    /// is non-empty.
    /// </summary>
    public bool TryAssignCompClass(CodeStructure codeStructure)
    {
        if (!UseBuiltInDetection)
        {
            return false;
        }

        // ElementCodes and CodeText are reset on every call, so nothing from the previous element
        // carries over; an empty CodeText at the end means no class was found.
        ElementCodes = new Dictionary<ElementId, string>();
        var parameterStatus = codeStructure.ParameterStatus;
        // Clears the lock flag on the shared parameter status before any class is assigned to this
        // element.
        parameterStatus.RefCompClassLocked = false;
        CodeText = string.Empty;
        // The category comes from the element type when there is one, and from the element itself
        // otherwise. Both the door test below and the switch further down use this id.
        var categoryId = codeStructure.ElementType == null
            ? codeStructure.Element.Category.Id
            : codeStructure.ElementType.Category.Id;
        if (categoryId == new ElementId(BuiltInCategory.OST_Doors))
        {
            // The door's fire-rating parameter counts only if it can be read and holds more than
            // one colon. For example, text shaped like "A:B:C" (two colons) passes, while "A:B"
            // (one colon) goes on to the second check.
            if (CodeTrackerUtils.GetParameterDataValue(codeStructure, Settings.IdDoorFireRating, out var fireRating) &&
                fireRating.Count(c => c == ':') > 1)
            {
                codeStructure.RefCompClass = ResourceStrings.LookupString(114863);
                return true;
            }

            // This second check lets a door with a fire rating from CodeTrackerUtils get the same
            // class. A door that fails both checks falls through to the Doors case of the switch.
            if (CodeTrackerUtils.GetFireRating(codeStructure, out var fireRatingValue))
            {
                codeStructure.RefCompClass = ResourceStrings.LookupString(114863);
                return true;
            }
        }
        else
        {
            // Only non-door elements reach this branch. A WallType that is not a thin basic wall
            // leaves this block without a result and is classified later by the Walls case.
            var wallType = codeStructure.ElementType as WallType;
            if (wallType != null)
            {
                // The 65 mm limit is converted to internal units (feet, about 0.2133 ft) and
                // compared with the type width. A 50 mm wall (about 0.164 ft) is under the limit
                // and gets a class here; a 100 mm wall falls through.
                if (wallType.Kind == WallKind.Basic &&
                    UnitUtils.ConvertToInternalUnits(65.0, UnitTypeId.Millimeters) > wallType.Width)
                {
                    var typeName = wallType.Name.ToUpper();
                    // Among thin basic walls, a type name containing either looked-up fragment
                    // picks a different class from the rest. The name is uppercased first, and
                    // Contains is ordinal and case-sensitive.
                    if (typeName.Contains(ResourceStrings.LookupString(32958)) ||
                        typeName.Contains(ResourceStrings.LookupString(179778)))
                    {
                        codeStructure.RefCompClass = ResourceStrings.LookupString(179783);
                    }
                    else
                    {
                        codeStructure.RefCompClass = ResourceStrings.LookupString(179787);
                    }

                    return true;
                }
            }
            else
            {
                if (codeStructure.ElementType is FloorType floorType)
                {
                    // A floor type whose compound structure is null skips this test and continues
                    // to the Floors case of the switch.
                    var compoundStructure = floorType.GetCompoundStructure();
                    if (compoundStructure != null)
                    {
                        var width = compoundStructure.GetWidth();
                        // Here the width is converted to millimetres instead of converting the
                        // limit to feet. A width of 0.2 ft (60.96 mm) is under 65 and gets a
                        // class; 0.25 ft (76.2 mm) falls through.
                        if (65.0 > UnitUtils.ConvertFromInternalUnits(width, UnitTypeId.Millimeters))
                        {
                            codeStructure.RefCompClass = ResourceStrings.LookupString(179791);
                            return true;
                        }
                    }
                }
                else
                {
                    // Duct and pipe insulation get one fixed class, whatever their category or
                    // type.
                    if (codeStructure.Element is DuctInsulation || codeStructure.Element is PipeInsulation)
                    {
                        codeStructure.RefCompClass = ResourceStrings.LookupString(179763);
                        return true;
                    }

                    // Every duct terminal that is a FamilyInstance returns true from this block,
                    // whatever its system type turns out to be.
                    if (codeStructure.Element.Category.Id == new ElementId(BuiltInCategory.OST_DuctTerminal) &&
                        codeStructure.Element is FamilyInstance)
                    {
                        if (CodeTrackerUtils.GetDuctSystemType(codeStructure.Element, Domain.DomainHvac,
                                out var ductSystemType))
                        {
                            if (ductSystemType == DuctSystemType.ExhaustAir)
                            {
                                codeStructure.RefCompClass = ResourceStrings.LookupString(179767);
                                return true;
                            }

                            // Return air and supply air map to the same lookup, so they share one
                            // class.
                            if (ductSystemType == DuctSystemType.ReturnAir)
                            {
                                codeStructure.RefCompClass = ResourceStrings.LookupString(179771);
                                return true;
                            }

                            if (ductSystemType == DuctSystemType.SupplyAir)
                            {
                                codeStructure.RefCompClass = ResourceStrings.LookupString(179771);
                                return true;
                            }
                        }

                        // Reached when the duct system type cannot be read or is not one of the
                        // three checked. It returns true without changing RefCompClass.
                        return true;
                    }
                }
            }
        }

        // This is the key used for ElementCodes: the type id, or InvalidElementId for an element
        // without a type, so all untyped elements share one key.
        var id = codeStructure.ElementType?.Id ?? ElementId.InvalidElementId;
        if (ElementCodes.ContainsKey(id))
        {
            // A class already stored for this type id is reused, and the category switch is
            // skipped.
            codeStructure.RefCompClass = ElementCodes[id];
            return true;
        }

        // The family-and-type name is uppercased once, and a null or empty name becomes "". That
        // way every Contains test below can run without a null check.
        var familyAndType = codeStructure.FamilyAndType?.ToUpper();
        if (string.IsNullOrEmpty(familyAndType))
        {
            familyAndType = "";
        }

        // This name fragment takes precedence over the category: any element whose name contains
        // it gets the same class as a keyword-matched thin basic wall.
        if (familyAndType.Contains(ResourceStrings.LookupString(179775)))
        {
            codeStructure.RefCompClass = ResourceStrings.LookupString(179783);
            return true;
        }

        // Categories with no case here leave CodeText empty, so the method stores nothing and
        // returns false.
        var integerValue = categoryId.IntegerValue;
        switch (integerValue)
        {
            case (int)BuiltInCategory.OST_FabricAreas:
            case (int)BuiltInCategory.OST_FabricReinforcement:
            case (int)BuiltInCategory.OST_Rebar:
                CodeText = ResourceStrings.LookupString(179928);
                break;
            case (int)BuiltInCategory.OST_ConduitRun:
            case (int)BuiltInCategory.OST_Conduit:
            case (int)BuiltInCategory.OST_ConduitFitting:
                CodeText = ResourceStrings.LookupString(179908);
                break;
            case (int)BuiltInCategory.OST_CableTray:
            case (int)BuiltInCategory.OST_CableTrayFitting:
                CodeText = ResourceStrings.LookupString(179904);
                break;
            case (int)BuiltInCategory.OST_Sprinklers:
                CodeText = ResourceStrings.LookupString(179900);
                break;
            // These categories are classified only from the name, with no fallback. When
            // ClassifyFromName finds nothing, the result is empty and the method returns false.
            case (int)BuiltInCategory.OST_LightingDevices:
            case (int)BuiltInCategory.OST_FireAlarmDevices:
            case (int)BuiltInCategory.OST_DataDevices:
            case (int)BuiltInCategory.OST_CommunicationDevices:
            case (int)BuiltInCategory.OST_SecurityDevices:
            case (int)BuiltInCategory.OST_SpecialityEquipment:
            case (int)BuiltInCategory.OST_ElectricalFixtures:
            case (int)BuiltInCategory.OST_ElectricalEquipment:
                CodeText = ClassifyFromName(familyAndType);
                break;
            case (int)BuiltInCategory.OST_FlexPipeCurves:
                CodeText = ResourceStrings.LookupString(179936);
                break;
            // The two pipe fragments are tried in order, so a name containing both gets the first
            // class. A name containing neither gets the same class as flex pipe.
            case (int)BuiltInCategory.OST_PipeFitting:
            case (int)BuiltInCategory.OST_PipeCurves:
                if (familyAndType.Contains(ResourceStrings.LookupString(35803)))
                {
                    CodeText = ResourceStrings.LookupString(179912);
                    break;
                }

                if (familyAndType.Contains(ResourceStrings.LookupString(179916)))
                {
                    CodeText = ResourceStrings.LookupString(179896);
                    break;
                }

                CodeText = ResourceStrings.LookupString(179936);
                break;
            case (int)BuiltInCategory.OST_PipingSystem:
                // A piping system whose element is not a PipingSystem leaves CodeText empty. A dry
                // fire-protection system gets the same class as a pipe name containing the first
                // fragment; every other system type gets the default pipe class.
                if (codeStructure.Element is PipingSystem pipingSystem)
                {
                    if (pipingSystem.SystemType != PipeSystemType.FireProtectDry)
                    {
                        CodeText = ResourceStrings.LookupString(179936);
                        break;
                    }

                    CodeText = ResourceStrings.LookupString(179912);
                }

                break;
            case (int)BuiltInCategory.OST_Wire:
                // A wire with an MEP system takes its class from that system. A wire without one
                // gets the lookup that is also used for data, telephone and security circuits.
                if (codeStructure.Element is Wire wire && wire.MEPSystem != null)
                {
                    CodeText = CodeTrackerUtils.GetWireRefPriSysComp(wire.MEPSystem);
                }
                else
                {
                    CodeText = ResourceStrings.LookupString(115645);
                }

                break;
            case (int)BuiltInCategory.OST_ElectricalCircuit:
                // Data, telephone and security circuits share one class, and every other
                // electrical system type gets a second class. An element that is not an
                // ElectricalSystem leaves CodeText empty.
                if (codeStructure.Element is ElectricalSystem electricalSystem)
                {
                    if (electricalSystem.SystemType == ElectricalSystemType.Data ||
                        electricalSystem.SystemType == ElectricalSystemType.Telephone ||
                        electricalSystem.SystemType == ElectricalSystemType.Security)
                    {
                        CodeText = ResourceStrings.LookupString(115645);
                        break;
                    }

                    CodeText = ResourceStrings.LookupString(115617);
                }

                break;
            case (int)BuiltInCategory.OST_FlexDuctCurves:
            case (int)BuiltInCategory.OST_DuctFitting:
            case (int)BuiltInCategory.OST_DuctCurves:
                CodeText = ResourceStrings.LookupString(179956);
                break;
            case (int)BuiltInCategory.OST_DuctSystem:
                // Only a MechanicalSystem whose type is not OtherAir gets the duct class; OtherAir
                // systems and other elements stay empty.
                if (codeStructure.Element is MechanicalSystem mechanicalSystem &&
                    mechanicalSystem.SystemType != DuctSystemType.OtherAir)
                {
                    CodeText = ResourceStrings.LookupString(179956);
                }

                break;
            case (int)BuiltInCategory.OST_RoofSoffit:
            case (int)BuiltInCategory.OST_Fascia:
                CodeText = ResourceStrings.LookupString(179724);
                break;
            case (int)BuiltInCategory.OST_EdgeSlab:
                CodeText = ResourceStrings.LookupString(179952);
                break;
            case (int)BuiltInCategory.OST_Gutter:
                CodeText = ResourceStrings.LookupString(179924);
                break;
            case (int)BuiltInCategory.OST_Planting:
                CodeText = ResourceStrings.LookupString(179964);
                break;
            case (int)BuiltInCategory.OST_StructuralStiffener:
                // A stiffener is classified only if its name contains one of the three fragments;
                // otherwise CodeText stays empty and the method returns false.
                if (familyAndType.Contains(ResourceStrings.LookupString(122812)) ||
                    familyAndType.Contains(ResourceStrings.LookupString(122785)) ||
                    familyAndType.Contains(ResourceStrings.LookupString(122794)))
                {
                    CodeText = ResourceStrings.LookupString(179932);
                }

                break;
            case (int)BuiltInCategory.OST_Topography:
            case (int)BuiltInCategory.OST_BuildingPad:
                CodeText = ResourceStrings.LookupString(179960);
                break;
            case (int)BuiltInCategory.OST_StructuralColumns:
                CodeText = ResourceStrings.LookupString(179748);
                break;
            case (int)BuiltInCategory.OST_StructuralFramingSystem:
            case (int)BuiltInCategory.OST_StructuralFraming:
                CodeText = ResourceStrings.LookupString(179756);
                break;
            case (int)BuiltInCategory.OST_StructuralFoundation:
                CodeText = ClassifySiteElement(codeStructure);
                break;
            case (int)BuiltInCategory.OST_PlumbingFixtures:
                // The four fixture groups are tested one after another, not as else-if branches,
                // so each match overwrites the one before and the last matching group wins. For
                // example, a name that matches both the first and the fourth group ends up with
                // the fourth group's class.
                if (familyAndType.Contains(ResourceStrings.LookupString(34480)) ||
                    familyAndType.Contains(ResourceStrings.LookupString(34487)) ||
                    familyAndType.Contains(ResourceStrings.LookupString(34453)) ||
                    familyAndType.Contains(ResourceStrings.LookupString(34495)) ||
                    familyAndType.Contains(ResourceStrings.LookupString(34470)))
                {
                    CodeText = ResourceStrings.LookupString(179872);
                }

                if (familyAndType.Contains(ResourceStrings.LookupString(34460)) ||
                    familyAndType.Contains(ResourceStrings.LookupString(34436)) ||
                    familyAndType.Contains(ResourceStrings.LookupString(34683)) ||
                    familyAndType.Contains(ResourceStrings.LookupString(34687)))
                {
                    CodeText = ResourceStrings.LookupString(179876);
                }

                if (familyAndType.Contains(ResourceStrings.LookupString(34656)) ||
                    familyAndType.Contains(ResourceStrings.LookupString(34661)) ||
                    familyAndType.Contains(ResourceStrings.LookupString(34642)))
                {
                    CodeText = ResourceStrings.LookupString(179880);
                }

                if (familyAndType.Contains(ResourceStrings.LookupString(179884)) ||
                    familyAndType.Contains(ResourceStrings.LookupString(179857)))
                {
                    CodeText = ResourceStrings.LookupString(179867);
                }

                break;
            case (int)BuiltInCategory.OST_LightingFixtures:
                // Lighting fixtures first try the name-based cascade and fall back to a fixed
                // class when it returns empty, so this case never leaves CodeText empty.
                CodeText = ClassifyFromName(familyAndType);
                if (!string.IsNullOrEmpty(CodeText))
                {
                    break;
                }

                CodeText = ResourceStrings.LookupString(179871);
                break;
            case (int)BuiltInCategory.OST_FurnitureSystems:
            case (int)BuiltInCategory.OST_FoodServiceEquipment:
            case (int)BuiltInCategory.OST_Casework:
            case (int)BuiltInCategory.OST_Furniture:
                CodeText = ClassifyByKeyword(familyAndType);
                break;
            case (int)BuiltInCategory.OST_RailingSupport:
            case (int)BuiltInCategory.OST_RailingHandRail:
            case (int)BuiltInCategory.OST_RailingTopRail:
            case (int)BuiltInCategory.OST_Railings:
            case (int)BuiltInCategory.OST_StairsRailing:
                CodeText = ResourceStrings.LookupString(179948);
                break;
            case (int)BuiltInCategory.OST_StairsLandings:
                CodeText = ResourceStrings.LookupString(179920);
                break;
            case (int)BuiltInCategory.OST_StairsRuns:
            case (int)BuiltInCategory.OST_StairsStringerCarriage:
            case (int)BuiltInCategory.OST_Stairs:
                CodeText = ResourceStrings.LookupString(179944);
                break;
            case (int)BuiltInCategory.OST_CurtaSystem:
                CodeText = ResourceStrings.LookupString(179716);
                break;
            case (int)BuiltInCategory.OST_Ramps:
                CodeText = ResourceStrings.LookupString(179940);
                break;
            case (int)BuiltInCategory.OST_CurtainWallMullions:
                CodeText = ResourceStrings.LookupString(179720);
                break;
            case (int)BuiltInCategory.OST_CurtainWallPanels:
                // GetMaterialIds(false) leaves out paint materials, so only the panel's own
                // materials are checked for transparency.
                var materialIds = codeStructure.Element.GetMaterialIds(false);
                CodeText = ResourceStrings.LookupString(179712);
                foreach (var materialId in materialIds)
                {
                    // Panels default to the opaque class. The first material with Transparency
                    // above 0 switches the panel to the same class as curtain systems and ends the
                    // loop; a Transparency of 0 keeps the default.
                    if (Document.GetElement(materialId) is Material material && material.Transparency > 0)
                    {
                        CodeText = ResourceStrings.LookupString(179716);
                        break;
                    }
                }

                // The panel's result is stored under IdType, which is a separate key from the id
                // used at the end of the method.
                if (!ElementCodes.ContainsKey(codeStructure.IdType))
                {
                    ElementCodes.Add(codeStructure.IdType, CodeText);
                }

                break;
            case (int)BuiltInCategory.OST_Columns:
                CodeText = ResourceStrings.LookupString(179752);
                break;
            case (int)BuiltInCategory.OST_Ceilings:
                // The name is tested first, either for a dimensional format or for two fragments,
                // and the first class wins over the second pair of fragments.
                if (CodeTrackerUtils.IsDimensionalFormat(familyAndType) ||
                    familyAndType.Contains(ResourceStrings.LookupString(122857)) ||
                    familyAndType.Contains(ResourceStrings.LookupString(122832)))
                {
                    CodeText = ResourceStrings.LookupString(179732);
                }
                else if (familyAndType.Contains(ResourceStrings.LookupString(122845)) ||
                         familyAndType.Contains(ResourceStrings.LookupString(122624)))
                {
                    CodeText = ResourceStrings.LookupString(179736);
                }
                else if (codeStructure.SignificantMaterial != null)
                {
                    if (Document.GetElement(codeStructure.SignificantMaterial.SurfaceForegroundPatternId) is
                        FillPatternElement fillPattern)
                    {
                        var patternName = fillPattern.Name.ToUpper();
                        if (CodeTrackerUtils.IsDimensionalFormat(patternName) ||
                            patternName.Contains(ResourceStrings.LookupString(122857)) ||
                            patternName.Contains(ResourceStrings.LookupString(122832)))
                        {
                            CodeText = ResourceStrings.LookupString(179732);
                        }
                        else if (patternName.Contains(ResourceStrings.LookupString(122845)) ||
                                 patternName.Contains(ResourceStrings.LookupString(122624)))
                        {
                            CodeText = ResourceStrings.LookupString(179736);
                        }
                    }
                }

                // Any ceiling still without a class gets a default, so this case never leaves
                // CodeText empty.
                if (string.IsNullOrEmpty(CodeText))
                {
                    CodeText = ResourceStrings.LookupString(179740);
                }

                break;
            case (int)BuiltInCategory.OST_Roofs:
                CodeText = GetSystemLabel(codeStructure);
                break;
            case (int)BuiltInCategory.OST_Floors:
                // Foundation slabs get a fixed class. Other floors go to ClassifyName with the raw
                // FamilyAndType, not the uppercased copy that the other cases use.
                if (codeStructure.ElementType is FloorType slabType && slabType.IsFoundationSlab)
                {
                    CodeText = ResourceStrings.LookupString(179728);
                    break;
                }

                CodeText = ClassifyName(codeStructure.FamilyAndType);
                break;
            // Doors reach this case only when neither fire-rating check matched earlier.
            case (int)BuiltInCategory.OST_Doors:
            case (int)BuiltInCategory.OST_Windows:
                CodeText = GetFamilyLabel(codeStructure);
                break;
            // Walls reach this case only when the thin-basic-wall check earlier did not return.
            case (int)BuiltInCategory.OST_Walls:
                CodeText = ClassifyWallByFunction(codeStructure);
                break;
        }

        // A non-empty class is recorded under the type id unless that key already holds a value;
        // an existing entry is never replaced.
        if (!string.IsNullOrEmpty(CodeText) && !ElementCodes.ContainsKey(id))
        {
            ElementCodes.Add(id, CodeText);
        }

        // RefCompClass is overwritten even with an empty CodeText, so a failed classification
        // clears any earlier class.
        codeStructure.RefCompClass = CodeText;
        return !string.IsNullOrEmpty(codeStructure.RefCompClass);
    }

    /// <summary>
    /// Runs an ordered cascade of substring tests on the uppercased name and returns the class of
    /// the first test that passes, or empty when none does. Whenever a name contains fragments from
    /// several tests, the order decides the result, so moving a test changes which class wins.
    /// </summary>
    private string ClassifyFromName(string familyAndType)
    {
        if (string.IsNullOrEmpty(familyAndType))
        {
            return string.Empty;
        }

        // Uppercases the input itself, so the results do not depend on how the caller cased the
        // name.
        var upper = familyAndType.ToUpper();
        if (upper.Contains(ResourceStrings.LookupString(35407)) ||
            upper.Contains(ResourceStrings.LookupString(35376)))
        {
            return ResourceStrings.LookupString(179843);
        }

        // This test needs both fragments. A name with only the first one is caught much later by a
        // test that returns the same class, and a name with only the second one matches a test a
        // few lines below.
        if (upper.Contains(ResourceStrings.LookupString(35357)) &&
            upper.Contains(ResourceStrings.LookupString(35336)))
        {
            return ResourceStrings.LookupString(179847);
        }

        if (upper.Contains(ResourceStrings.LookupString(35550)) ||
            upper.Contains(ResourceStrings.LookupString(35522)))
        {
            return ResourceStrings.LookupString(179851);
        }

        // These two tests form an exclusive pair: exactly one of the two fragments must be
        // present. A name with both fragments, or with neither, goes on to the later tests.
        if (upper.Contains(ResourceStrings.LookupString(34637)) &&
            !upper.Contains(ResourceStrings.LookupString(34615)))
        {
            return ResourceStrings.LookupString(179855);
        }

        if (!upper.Contains(ResourceStrings.LookupString(34637)) &&
            upper.Contains(ResourceStrings.LookupString(34615)))
        {
            return ResourceStrings.LookupString(180083);
        }

        if (upper.Contains(ResourceStrings.LookupString(34572)) ||
            upper.Contains(ResourceStrings.LookupString(34811)))
        {
            return ResourceStrings.LookupString(180087);
        }

        if (upper.Contains(ResourceStrings.LookupString(35494)) ||
            upper.Contains(ResourceStrings.LookupString(35336)) ||
            upper.Contains(ResourceStrings.LookupString(35473)))
        {
            return ResourceStrings.LookupString(180091);
        }

        if (upper.Contains(ResourceStrings.LookupString(35695)) ||
            upper.Contains(ResourceStrings.LookupString(180095)) ||
            upper.Contains(ResourceStrings.LookupString(35665)))
        {
            return ResourceStrings.LookupString(180070);
        }

        if (upper.Contains(ResourceStrings.LookupString(35633)) ||
            upper.Contains(ResourceStrings.LookupString(35647)))
        {
            return ResourceStrings.LookupString(180074);
        }

        if (upper.Contains(ResourceStrings.LookupString(35586)))
        {
            return ResourceStrings.LookupString(180078);
        }

        if (upper.Contains(ResourceStrings.LookupString(35830)))
        {
            return ResourceStrings.LookupString(180050);
        }

        // This test returns the same class as an earlier test, so either set of fragments leads to
        // one result.
        if (upper.Contains(ResourceStrings.LookupString(35822)) ||
            upper.Contains(ResourceStrings.LookupString(35793)))
        {
            return ResourceStrings.LookupString(179851);
        }

        // Several of the tests below require a fragment together with one of these three marks. A
        // fragment without a mark does not match those tests and falls further down.
        var hasSizeMark = upper.Contains(ResourceStrings.LookupString(35804)) ||
                          upper.Contains(ResourceStrings.LookupString(35781)) ||
                          upper.Contains(ResourceStrings.LookupString(35788));
        if (upper.Contains(ResourceStrings.LookupString(35803)) && hasSizeMark)
        {
            return ResourceStrings.LookupString(180054);
        }

        if (upper.Contains(ResourceStrings.LookupString(35759)) && hasSizeMark)
        {
            return ResourceStrings.LookupString(180058);
        }

        if (upper.Contains(ResourceStrings.LookupString(35741)))
        {
            return ResourceStrings.LookupString(180062);
        }

        if (upper.Contains(ResourceStrings.LookupString(35716)) && hasSizeMark)
        {
            return ResourceStrings.LookupString(180034);
        }

        if (upper.Contains(ResourceStrings.LookupString(33909)) && hasSizeMark)
        {
            return ResourceStrings.LookupString(180038);
        }

        if (upper.Contains(ResourceStrings.LookupString(35357)))
        {
            return ResourceStrings.LookupString(179847);
        }

        if (upper.Contains(ResourceStrings.LookupString(33899)) && hasSizeMark)
        {
            return ResourceStrings.LookupString(180046);
        }

        if (upper.Contains(ResourceStrings.LookupString(33856)))
        {
            return ResourceStrings.LookupString(180018);
        }

        if (upper.Contains(ResourceStrings.LookupString(33810)))
        {
            return ResourceStrings.LookupString(180022);
        }

        if (upper.Contains(ResourceStrings.LookupString(34039)) ||
            upper.Contains(ResourceStrings.LookupString(34018)))
        {
            return ResourceStrings.LookupString(180026);
        }

        if (upper.Contains(ResourceStrings.LookupString(34026)))
        {
            return ResourceStrings.LookupString(180030);
        }

        // Three separate tests below return this same class: one for the pair of fragments
        // together, one for a fragment alone, and a later one for the second fragment of the pair
        // alone.
        if (upper.Contains(ResourceStrings.LookupString(34004)) &&
            upper.Contains(ResourceStrings.LookupString(34014)))
        {
            return ResourceStrings.LookupString(180002);
        }

        if (upper.Contains(ResourceStrings.LookupString(33976)))
        {
            return ResourceStrings.LookupString(180002);
        }

        if (upper.Contains(ResourceStrings.LookupString(33959)) ||
            upper.Contains(ResourceStrings.LookupString(33961)) ||
            upper.Contains(ResourceStrings.LookupString(34004)))
        {
            return ResourceStrings.LookupString(180006);
        }

        // A name with a panel mark and the extra fragment gets a more specific class; a name with
        // a panel mark alone gets the general class in the next test.
        var hasPanelMark = upper.Contains(ResourceStrings.LookupString(33925)) ||
                           upper.Contains(ResourceStrings.LookupString(33934)) ||
                           upper.Contains(ResourceStrings.LookupString(34164));
        if (upper.Contains(ResourceStrings.LookupString(33949)) && hasPanelMark)
        {
            return ResourceStrings.LookupString(180010);
        }

        if (hasPanelMark)
        {
            return ResourceStrings.LookupString(180014);
        }

        if (upper.Contains(ResourceStrings.LookupString(34158)))
        {
            return ResourceStrings.LookupString(179986);
        }

        if (upper.Contains(ResourceStrings.LookupString(34014)))
        {
            return ResourceStrings.LookupString(180002);
        }

        if (upper.Contains(ResourceStrings.LookupString(34133)) &&
            upper.Contains(ResourceStrings.LookupString(34141)))
        {
            return ResourceStrings.LookupString(179985);
        }

        if (upper.Contains(ResourceStrings.LookupString(34102)))
        {
            return ResourceStrings.LookupString(179989);
        }

        if (upper.Contains(ResourceStrings.LookupString(34091)))
        {
            return ResourceStrings.LookupString(179993);
        }

        if (upper.Contains(ResourceStrings.LookupString(34298)))
        {
            return ResourceStrings.LookupString(179997);
        }

        if (upper.Contains(ResourceStrings.LookupString(34282)) &&
            upper.Contains(ResourceStrings.LookupString(34284)))
        {
            return ResourceStrings.LookupString(179976);
        }

        if (upper.Contains(ResourceStrings.LookupString(34224)))
        {
            return ResourceStrings.LookupString(179980);
        }

        if (upper.Contains(ResourceStrings.LookupString(34237)))
        {
            return ResourceStrings.LookupString(180208);
        }

        if (upper.Contains(ResourceStrings.LookupString(34218)))
        {
            return ResourceStrings.LookupString(180212);
        }

        if (upper.Contains(ResourceStrings.LookupString(180216)) ||
            upper.Contains(ResourceStrings.LookupString(180195)))
        {
            return ResourceStrings.LookupString(180196);
        }

        // This works the same way as the panel marks: the extra fragment plus a mark gives one
        // class, and a mark alone gives another.
        var hasPipeMark = upper.Contains(ResourceStrings.LookupString(34199)) ||
                          upper.Contains(ResourceStrings.LookupString(34201));
        if (upper.Contains(ResourceStrings.LookupString(34195)) && hasPipeMark)
        {
            return ResourceStrings.LookupString(180200);
        }

        if (hasPipeMark)
        {
            return ResourceStrings.LookupString(180204);
        }

        if (upper.Contains(ResourceStrings.LookupString(34426)) &&
            upper.Contains(ResourceStrings.LookupString(35822)))
        {
            return ResourceStrings.LookupString(180176);
        }

        if (upper.Contains(ResourceStrings.LookupString(34374)))
        {
            return ResourceStrings.LookupString(180180);
        }

        if (upper.Contains(ResourceStrings.LookupString(180184)))
        {
            return ResourceStrings.LookupString(180164);
        }

        if (upper.Contains(ResourceStrings.LookupString(34359)))
        {
            return ResourceStrings.LookupString(180168);
        }

        if (upper.Contains(ResourceStrings.LookupString(34322)))
        {
            return ResourceStrings.LookupString(180172);
        }

        if (upper.Contains(ResourceStrings.LookupString(34329)) ||
            upper.Contains(ResourceStrings.LookupString(34310)))
        {
            return ResourceStrings.LookupString(180144);
        }

        // This result is the same lookup the switch uses for cable trays.
        if (upper.Contains(ResourceStrings.LookupString(34538)))
        {
            return ResourceStrings.LookupString(179904);
        }

        if (upper.Contains(ResourceStrings.LookupString(34502)) ||
            upper.Contains(ResourceStrings.LookupString(34510)))
        {
            return ResourceStrings.LookupString(180148);
        }

        if (upper.Contains(ResourceStrings.LookupString(180152)) ||
            upper.Contains(ResourceStrings.LookupString(180129)))
        {
            return ResourceStrings.LookupString(180137);
        }

        if (upper.Contains(ResourceStrings.LookupString(34783)))
        {
            return ResourceStrings.LookupString(180141);
        }

        if (upper.Contains(ResourceStrings.LookupString(34746)))
        {
            return ResourceStrings.LookupString(180113);
        }

        if (upper.Contains(ResourceStrings.LookupString(180117)))
        {
            return ResourceStrings.LookupString(179843);
        }

        if (upper.Contains(ResourceStrings.LookupString(180126)))
        {
            return ResourceStrings.LookupString(180102);
        }

        // No fragment matched. Callers either use a fallback (lighting fixtures) or treat the
        // empty result as no class.
        return string.Empty;
    }

    /// <summary>
    /// Classifies a wall into one of a small set of classes. The value already in RefPriSysClass is
    /// checked first; after that come curtain kind, wall function and type-name keywords, and
    /// finally a two-by-two choice on exterior-or-soffit versus structural.
    /// </summary>
    private string ClassifyWallByFunction(CodeStructure codeStructure)
    {
        var typeName = "";
        // The value already in RefPriSysClass wins over everything else. Each of the five matches
        // returns its own class at once.
        if (codeStructure.RefPriSysClass == ResourceStrings.LookupString(120992))
        {
            return ResourceStrings.LookupString(180106);
        }

        if (codeStructure.RefPriSysClass == ResourceStrings.LookupString(122634))
        {
            return ResourceStrings.LookupString(179932);
        }

        if (codeStructure.RefPriSysClass == ResourceStrings.LookupString(121006))
        {
            return ResourceStrings.LookupString(180110);
        }

        if (codeStructure.RefPriSysClass == ResourceStrings.LookupString(122864))
        {
            return ResourceStrings.LookupString(178290);
        }

        if (codeStructure.RefPriSysClass == ResourceStrings.LookupString(121023))
        {
            return ResourceStrings.LookupString(179787);
        }

        var elementType = codeStructure.ElementType;
        // Interior is the default when the type is neither a WallType nor carries a readable
        // function parameter, so such walls end in the interior branch of the final choice.
        var function = WallFunction.Interior;
        string functionText;
        if (elementType is WallType wallType)
        {
            typeName = wallType.Name.ToUpper();
            function = wallType.Function;
        }
        else if (codeStructure.ElementType != null)
        {
            typeName = codeStructure.ElementType.Name.ToUpper();
            // A non-WallType type takes its function from the FUNCTION_PARAM text. Enum.Parse
            // throws ArgumentException if that text is not the name of a WallFunction member.
            if (SharedParameterFactory.GetStringValueStringSafe(codeStructure.ElementType,
                    BuiltInParameter.FUNCTION_PARAM, out functionText))
            {
                function = (WallFunction) Enum.Parse(typeof(WallFunction), functionText);
            }
        }

        var compClass = string.Empty;
        // Curtain walls are settled here by function alone: exterior ones get one class, and every
        // other function gets the interior non-structural class.
        if (elementType is WallType curtainType && curtainType.Kind == WallKind.Curtain)
        {
            if (function == WallFunction.Exterior)
            {
                compClass = ResourceStrings.LookupString(179932);
            }
            else
            {
                compClass = ResourceStrings.LookupString(178290);
            }
        }
        else if (function.Equals(WallFunction.Foundation))
        {
            compClass = ResourceStrings.LookupString(179952);
        }
        else if (function.Equals(WallFunction.Retaining))
        {
            compClass = ResourceStrings.LookupString(180106);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(121055)))
        {
            compClass = ResourceStrings.LookupString(180106);
        }
        else if (typeName.Contains(ResourceStrings.LookupString(35131)))
        {
            compClass = ResourceStrings.LookupString(179932);
        }

        if (!string.IsNullOrEmpty(compClass))
        {
            return compClass;
        }

        // A wall counts as structural if CodeTrackerUtils says so, or, failing that, if its type
        // name matches any of the six keywords below.
        var isStructural = CodeTrackerUtils.WallIsStructural(codeStructure.Element as Wall);
        if (!isStructural)
        {
            var structuralKeywords = new List<string>
            {
                ResourceStrings.LookupString(35165),
                ResourceStrings.LookupString(121031),
                ResourceStrings.LookupString(121036),
                ResourceStrings.LookupString(121014),
                ResourceStrings.LookupString(121019),
                ResourceStrings.LookupString(35140)
            };
            if (CodeTrackerUtils.MatchName(structuralKeywords, typeName, ""))
            {
                isStructural = true;
            }
        }

        // Exterior and soffit walls pick between the retaining class (structural) and the exterior
        // class (not structural). For example, a non-structural exterior basic wall with no
        // matching keyword gets the exterior class.
        if (function == WallFunction.Exterior || function == WallFunction.Soffit)
        {
            return isStructural
                ? ResourceStrings.LookupString(180106)
                : ResourceStrings.LookupString(179932);
        }

        // All other functions, interior included, pick between a structural interior class and the
        // non-structural interior class that curtain walls also use.
        return isStructural
            ? ResourceStrings.LookupString(180110)
            : ResourceStrings.LookupString(178290);
    }
}
