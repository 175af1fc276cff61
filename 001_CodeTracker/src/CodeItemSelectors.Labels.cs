/*
 * Maps a CodeStructure to a label string by testing its Revit element, its element type and its
 * upper-cased family-and-type name. Every label and every keyword comes from
 * ResourceStrings.LookupString by numeric id. The Get...Label methods branch on the kind of
 * element (wall type, family symbol, family instance, DirectShape, curtain system) and on
 * CodeTrackerUtils predicates such as IsExterior and IsStructural, and return the first label
 * whose conditions hold. ClassifyKeywords works on a plain category string instead, scanning
 * ordered keyword groups with substring matches. Most of these methods return an empty string when
 * no branch applies, so callers should read empty as "no label".
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using System.Xml.Serialization;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Structure;
using Microsoft.VisualBasic.Devices;
using static System.Windows.Forms.VisualStyles.VisualStyleElement;
using Outline = Autodesk.Revit.DB.Outline;
using CodeTracker;

internal partial class CodeItemSelectors
{
    /// <summary>
    /// Picks a wall label in three tiers: a WallType (curtain kind, or any other kind), then a
    /// FamilySymbol type, then a DirectShape element; any other element gives string.Empty. Name
    /// checks upper-case FamilyAndType before searching for a looked-up keyword, so they can only
    /// match where that keyword is itself upper case.
    /// </summary>
    private String GetWallLabel(CodeStructure Structure)
    {
        // The as-cast leaves wallType null for non-wall types and for a null ElementType, which
        // sends control on to the FamilySymbol and DirectShape tests.
        WallType wallType = Structure.ElementType as WallType;

        if (wallType != null)
        {
            WallFunction wallFunc = wallType.Function;

            // Curtain walls are labelled only by function and name; every other kind goes through
            // the foundation, retaining, name, width and structural tests in the default branch.
            switch (wallType.Kind)
            {
                case WallKind.Curtain:


                    // Only the Exterior and Interior functions are handled; a curtain wall with
                    // any other function reaches the break and the method returns string.Empty at
                    // the end.
                    switch (wallFunc)
                    {
                        case WallFunction.Exterior:

                            // One keyword decides both curtain cases, switching between two labels
                            // for each function.
                            if (Structure.FamilyAndType.ToUpper().Contains(ResourceStrings.LookupString(122624)))
                            {
                                return ResourceStrings.LookupString(122634);
                            }
                            else
                            {
                                return ResourceStrings.LookupString(122639);
                            }


                        case WallFunction.Interior:

                            if (Structure.FamilyAndType.ToUpper().Contains(ResourceStrings.LookupString(122624)))
                            {
                                return ResourceStrings.LookupString(122864);
                            }
                            else
                            {
                                return ResourceStrings.LookupString(122869);
                            }

                    }




                    break;

                default:

                    // Foundation and retaining functions are tested before any name, exterior or
                    // width test, so a thick exterior foundation wall still gets the foundation
                    // label.
                    if (wallFunc.Equals(WallFunction.Foundation))
                    {
                        return ResourceStrings.LookupString(121050);
                    }
                    else if (wallFunc.Equals(WallFunction.Retaining))
                    {
                        return ResourceStrings.LookupString(120928);
                    }
                    else if (Structure.FamilyAndType.ToUpper().Contains(ResourceStrings.LookupString(121055)))
                    {
                        // A name match on this keyword returns the same label as a retaining wall,
                        // whatever the wall's function is.
                        return ResourceStrings.LookupString(120928);
                    }
                    else
                    {

                        //Get Exterior
                        bool isExterior = CodeTrackerUtils.IsExterior(Structure.Element);

                        // A wall counts as structural if the helper says so or its upper-cased
                        // name matches any of six looked-up keywords; this list has one entry more
                        // than the lists used for family symbols and DirectShapes.
                        bool isStructural = CodeTrackerUtils.IsStructural(Structure) || CodeTrackerUtils.MatchName(new List<string>() { ResourceStrings.LookupString(35165), ResourceStrings.LookupString(121031), ResourceStrings.LookupString(121036), ResourceStrings.LookupString(121014), ResourceStrings.LookupString(121019), ResourceStrings.LookupString(35140) }, Structure.FamilyAndType.ToUpper(), "");


                        // WallType.Width is in Revit internal units (feet), which is why the 65 mm
                        // threshold is converted before it is compared.
                        double width = wallType.Width;

                        if (isExterior)
                        {
                            // Walls thinner than 65 mm (about 0.213 ft) get a thin-wall label
                            // whatever their structural status; for example a 50 mm exterior wall
                            // returns this label, while a 200 mm exterior wall goes on to the
                            // structural test.
                            if (UnitUtils.ConvertToInternalUnits(65d, UnitTypeId.Millimeters) > width)
                            {
                                return ResourceStrings.LookupString(121023);
                            }
                            else
                            {
                                if (!isStructural)
                                {
                                    return ResourceStrings.LookupString(122634);
                                }
                                else
                                {
                                    return ResourceStrings.LookupString(120992);
                                }

                            }

                        }
                        else
                        {
                            // The same 65 mm split for interior walls, giving the interior
                            // counterparts of the exterior labels.
                            if (UnitUtils.ConvertToInternalUnits(65d, UnitTypeId.Millimeters) > width)
                            {
                                return ResourceStrings.LookupString(120997);
                            }
                            else
                            {
                                if (!isStructural)
                                {
                                    return ResourceStrings.LookupString(122864);
                                }
                                else
                                {
                                    return ResourceStrings.LookupString(121006);
                                }


                            }


                        }

                    }


            }
        }
        else if (Structure.ElementType is FamilySymbol)
        {
            // Family-symbol walls skip the width test, so only exterior and structural status
            // choose among four labels.
            bool isExterior = CodeTrackerUtils.IsExterior(Structure);

            // Five keywords here, without the sixth used in the WallType branch.
            bool isStructural = CodeTrackerUtils.IsStructural(Structure) || CodeTrackerUtils.MatchName(new List<string>() { ResourceStrings.LookupString(35165), ResourceStrings.LookupString(121031), ResourceStrings.LookupString(121036), ResourceStrings.LookupString(121014), ResourceStrings.LookupString(121019) }, Structure.FamilyAndType.ToUpper(), "");


            if (isExterior)
            {
                if (isStructural)
                {
                    return ResourceStrings.LookupString(120992);
                }
                else
                {
                    return ResourceStrings.LookupString(122634);
                }
            }
            else
            {
                if (isStructural)
                {
                    return ResourceStrings.LookupString(121006);
                }
                else
                {
                    return ResourceStrings.LookupString(122864);
                }
            }
        }
        else if (Structure.Element is DirectShape)
        {

            double width;

            // The width is read from a named parameter; if the read fails, the short-circuit skips
            // the thin-wall check and the exterior and structural tests decide.
            if (CodeTrackerUtils.GetParameterValueAsDouble(Structure.Element, ResourceStrings.LookupString(120979), out width) && UnitUtils.ConvertToInternalUnits(65d, UnitTypeId.Millimeters) > width)
            {
                // Thin DirectShapes reuse the thin-wall labels from the WallType branch, choosing
                // the exterior or the interior one.
                return ResourceStrings.LookupString(CodeTrackerUtils.IsExterior(Structure) ? 121023 : 120997);
            }

            //Get Exterior
            bool isExterior = CodeTrackerUtils.IsExterior(Structure);

            // Same five-keyword structural test as the FamilySymbol branch.
            bool isStructural = CodeTrackerUtils.IsStructural(Structure) || CodeTrackerUtils.MatchName(new List<string>() { ResourceStrings.LookupString(35165), ResourceStrings.LookupString(121031), ResourceStrings.LookupString(121036), ResourceStrings.LookupString(121014), ResourceStrings.LookupString(121019) }, Structure.FamilyAndType.ToUpper(), "");

            if (isExterior)
            {
                if (isStructural)
                {
                    return ResourceStrings.LookupString(120992);
                }
                else
                {
                    return ResourceStrings.LookupString(122634);
                }
            }
            else
            {
                if (isStructural)
                {
                    return ResourceStrings.LookupString(121006);
                }
                else
                {
                    return ResourceStrings.LookupString(122864);
                }


            }
        }

        // Reached for elements that are neither wall types, family symbols nor DirectShapes, and
        // for curtain walls whose function is neither Exterior nor Interior.
        return string.Empty;
    }

    /// <summary>
    /// Convert CodeStructure To a family instance label.
    /// </summary>
    private String GetFamilyInstanceLabel(CodeStructure Structure)
    {
        // Exterior status is tested before the host, so an interior element hosted on a roof gets
        // the interior label; GetRoofHostedLabel uses the opposite order.
        FamilyInstance familyInstance = Structure.Element as FamilyInstance;

        if (familyInstance != null)
        {
            if (!CodeTrackerUtils.IsExterior(Structure))
            {
                return ResourceStrings.LookupString(120969);
            }
            else if (familyInstance.Host is RoofBase)
            {
                return ResourceStrings.LookupString(122878);
            }
            else
            {
                return ResourceStrings.LookupString(120964);
            }
        }
        else if (Structure.Element is DirectShape)
        {
            // DirectShapes have no host here, so only exterior status chooses the label.
            if (CodeTrackerUtils.IsExterior(Structure))
            {
                return ResourceStrings.LookupString(120964);
            }
            else
            {
                return ResourceStrings.LookupString(120969);
            }
        }

        // Any other element gives an empty string.
        return string.Empty;
    }

    /// <summary>
    /// Convert CodeStructure To a roof hosted label.
    /// </summary>
    private String GetRoofHostedLabel(CodeStructure Structure)
    {
        FamilyInstance familyInstance = Structure.Element as FamilyInstance;

        if (familyInstance != null)
        {
            // The roof label is returned for any roof host, exterior or not; only elements without
            // a roof host fall back to the exterior and interior labels shared with
            // GetFamilyInstanceLabel.
            var host = familyInstance.Host as RoofBase;

            if (host != null)
            {
                return ResourceStrings.LookupString(122878);

            }
            else
            {
                if (CodeTrackerUtils.IsExterior(Structure))
                {
                    return ResourceStrings.LookupString(120964);
                }
                else
                {
                    return ResourceStrings.LookupString(120969);
                }
            }
        }
        else if (Structure.Element is DirectShape)
        {
            if (CodeTrackerUtils.IsExterior(Structure))
            {
                return ResourceStrings.LookupString(120964);
            }
            else
            {
                return ResourceStrings.LookupString(120969);
            }
        }

        return string.Empty;
    }

    /// <summary>
    ///  Convert CodeStructure To a curtain system label.
    /// </summary>
    private String GetCurtainSystemLabel(CodeStructure Structure)
    {
        ElementType type = Structure.ElementType;

        // The null check on type guards the FamilyName read; the name must equal the looked-up
        // string exactly, case included, unlike the upper-cased Contains tests elsewhere.
        bool isStorefront = type != null && Structure.ElementType.FamilyName == ResourceStrings.LookupString(35227);

        if (isStorefront)
        {
            return ResourceStrings.LookupString(122878);
        }
        else if (Structure.ElementType is CurtainSystemType)
        {
            // Storefront families and curtain system types share one label; with a null
            // ElementType both tests fail and the name test below decides.
            return ResourceStrings.LookupString(122878);
        }
        else
        {
            // FamilyAndType is upper-cased before the substring search, which picks one of two
            // fallback labels.
            if (Structure.FamilyAndType.ToUpper().Contains(ResourceStrings.LookupString(121207)))
            {
                return ResourceStrings.LookupString(121214);
            }
            else
            {
                return ResourceStrings.LookupString(121187);
            }
        }
    }

    /// <summary>
    /// Convert CodeStructure To an exterior or interior label.
    /// </summary>
    private String GetExteriorLabel(CodeStructure Structure)
    {

        // Delegates entirely to IsExterior; unlike the other label methods it never returns an
        // empty string.
        if (CodeTrackerUtils.IsExterior(Structure))
        {
            return ResourceStrings.LookupString(121188);
        }
        else
        {
            return ResourceStrings.LookupString(120884);

        }

    }

    /// <summary>
    /// Convert CodeStructure To the default label.
    /// </summary>
    private String GetDefaultLabel(CodeStructure Structure)
    {
        // Ignores its argument and always returns the same looked-up label.
        return ResourceStrings.LookupString(122811);
    }

    /// <summary>
    /// Match String To labels.
    /// </summary>
    private String ClassifyKeywords(String Category)
    {
        // Groups are tested in order, and the first keyword found anywhere in Category returns its
        // group's label, so a string holding keywords from two groups gets the label of the
        // earlier group.
        List<String> categoryListExterior = new List<String>();

        categoryListExterior.Add(ResourceStrings.LookupString(121193));

        categoryListExterior.Add(ResourceStrings.LookupString(121170));

        categoryListExterior.Add(ResourceStrings.LookupString(121175));

        categoryListExterior.Add(ResourceStrings.LookupString(121183));

        foreach (String tag in categoryListExterior)
        {
            // string.Contains is ordinal and case-sensitive, and a null Category would throw, so
            // callers must pass a non-null string in the same case as the keywords.
            if (Category.Contains(tag))
            {
                return ResourceStrings.LookupString(121157);
            }
        }

        List<String> categoryListStoreFrontExterior = new List<String>();

        categoryListStoreFrontExterior.Add(ResourceStrings.LookupString(121166));

        foreach (String tag in categoryListStoreFrontExterior)
        {
            if (Category.Contains(tag))
            {
                return ResourceStrings.LookupString(121143);
            }
        }

        List<String> categoryListStoreFrontInterior = new List<String>();

        categoryListStoreFrontInterior.Add(ResourceStrings.LookupString(121144));

        foreach (String tag in categoryListStoreFrontInterior)
        {
            if (Category.Contains(tag))
            {
                return ResourceStrings.LookupString(121148);
            }
        }

        // Seven keywords share one label; their order within the group does not change the result,
        // only which group is tested first does.
        List<String> categoryListExteriorPart = new List<String>();

        categoryListExteriorPart.Add(ResourceStrings.LookupString(35473));

        categoryListExteriorPart.Add(ResourceStrings.LookupString(32830));

        categoryListExteriorPart.Add(ResourceStrings.LookupString(34661));

        categoryListExteriorPart.Add(ResourceStrings.LookupString(32836));

        categoryListExteriorPart.Add(ResourceStrings.LookupString(35500));

        categoryListExteriorPart.Add(ResourceStrings.LookupString(32841));

        categoryListExteriorPart.Add(ResourceStrings.LookupString(32819));

        foreach (String tag in categoryListExteriorPart)
        {
            if (Category.Contains(tag))
            {
                return ResourceStrings.LookupString(121121);

            }
        }

        // Eleven keywords map to this label, reached only when no exterior, storefront or
        // exterior-part keyword matched.
        List<String> categoryListSecondaryPart = new List<String>();

        categoryListSecondaryPart.Add(ResourceStrings.LookupString(32855));

        categoryListSecondaryPart.Add(ResourceStrings.LookupString(32856));

        categoryListSecondaryPart.Add(ResourceStrings.LookupString(32773));

        categoryListSecondaryPart.Add(ResourceStrings.LookupString(33013));

        categoryListSecondaryPart.Add(ResourceStrings.LookupString(32768));

        categoryListSecondaryPart.Add(ResourceStrings.LookupString(32850));

        categoryListSecondaryPart.Add(ResourceStrings.LookupString(121130));

        categoryListSecondaryPart.Add(ResourceStrings.LookupString(33022));

        categoryListSecondaryPart.Add(ResourceStrings.LookupString(33002));

        categoryListSecondaryPart.Add(ResourceStrings.LookupString(32834));

        categoryListSecondaryPart.Add(ResourceStrings.LookupString(33011));

        foreach (String tag in categoryListSecondaryPart)
        {
            if (Category.Contains(tag))
            {
                return ResourceStrings.LookupString(121135);

            }
        }

        // The last group tested; if none of its keywords appear either, the method returns an
        // empty string.
        List<String> categoryListOther = new List<String>();

        categoryListOther.Add(ResourceStrings.LookupString(121104));

        categoryListOther.Add(ResourceStrings.LookupString(121114));

        foreach (String tag in categoryListOther)
        {
            if (Category.Contains(tag))
            {
                return ResourceStrings.LookupString(121116);

            }
        }

        // An empty result means no group matched, the same convention as the string.Empty returns
        // of the label methods.
        return "";
    }
}
