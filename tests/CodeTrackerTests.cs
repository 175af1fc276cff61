/*
 * Tests the code-tracking library against in-memory documents that ModelFile builds from XML
 * strings. The areas covered are the order of numbered codes, how CodeStructure composes reference
 * strings, rule evaluation, saving and loading settings, binding parameters, and a set of element
 * utilities. A test that writes to a document first starts a Transaction, commits it, and then
 * reads the values back. Several tests build a CodeStructure from a new CodeTrackerStorageEx and
 * an element (or null) so they can call the utilities that take one. No two tests share a
 * document.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.StandIn;
using CodeTracker;
using Xunit;

namespace Tests
{
    public class CodeTrackerTests
    {
        [Fact]
        public void SortByStringComparerOrdersNumberedCodesByTheirNumbers()
        {
            // The input mixes an empty code, a two-digit prefix, codes with one and two
            // dot-separated suffixes, and a higher neighbour, all in no particular order.
            var codes = new List<string> { "360.10", "", "360.2", "36", "360.1.5", "361", "360" };
            var sorted = codes.OrderBy(c => c, new SortByStringComparer()).ToList();
            // This order holds only if each dot-separated part compares as a number. 360.2 comes
            // before 360.10 because 2 < 10, while ordinal text order would put 360.10 first. 36
            // precedes 360, 360.1.5 precedes 360.2 because 1 < 2, and the empty code sorts first.
            Assert.Equal(new List<string> { "", "36", "360", "360.1.5", "360.2", "360.10", "361" }, sorted);
        }

        [Fact]
        public void CodeStructureComposesTheReferenceStringsFromItsParts()
        {
            // The item has no element, so every reference value comes from the properties set in
            // this initializer.
            var item = new CodeStructure(new CodeTrackerStorageEx(), null, null)
            {
                RefPriSysLoc = "B1", RefPriSysClass = "360", RefPriSysNo1 = "001", RefPriSysNo2 = "02",
                RefCompClass = "RB", RefCompOccNo = "003", RefCompTypeNo1 = "01",
                RefCompClass2b = "RB", RefPriSysClassPA = "360", RefPriSysCompPA = "AB",
            };
            // The full reference joins + location . system occurrence . component occurrence -
            // component type. Here that gives +B1 . 360.001.02 . RB003 - RB.01, and the three
            // inner parts are the values asserted next.
            Assert.Equal("+B1.360.001.02.RB003-RB.01", item.RefString);
            Assert.Equal("360.001.02", item.RefPriSysOcc);
            Assert.Equal("RB003", item.RefCompOcc);
            Assert.Equal("RB.01", item.RefCompType);
            // The first history string is -360.001-AB02, built from class 360, number 1, the PA
            // component and number 2. The second ends in RB01* and is built from the second
            // component class, type number 1 and a trailing star.
            Assert.Equal("-360.001-AB02", item.RefStringHist1);
            Assert.Equal("-360.001-RB01*", item.RefStringHist2);

            // Clearing only the system class turns both the full reference and the system
            // occurrence into empty strings, not null.
            item.RefPriSysClass = null;
            Assert.Equal("", item.RefString);
            Assert.Equal("", item.RefPriSysOcc);
        }

        /// <summary>
        /// Wraps one rule with classification RB around an operator, a comparison and a value list.
        /// Returns only the yes/no result of Rule.Evaluate and discards the classification.
        /// </summary>
        private static bool Evaluate(Operator op, CompareType compare, string text, params string[] values)
        {
            var rules = new List<Rule> { new Rule { Classification = "RB", Operator = op, CompareType = compare, Values = values.ToList() } };
            return Rule.Evaluate(rules, text, out _);
        }

        [Fact]
        public void RuleEvaluateAppliesEachOperator()
        {
            // Lower-case steel is accepted against STEEL, and OR needs only one of the values to
            // match.
            Assert.True(Evaluate(Operator.OR, CompareType.Equals, "steel", "GLASS", "STEEL"));
            // Equals compares the whole text, so STEEL BEAM does not equal STEEL.
            Assert.False(Evaluate(Operator.OR, CompareType.Equals, "STEEL BEAM", "GLASS", "STEEL"));
            // AND requires every value: CONCRETE WALL contains both values, but CONCRETE FLOOR
            // lacks WALL.
            Assert.True(Evaluate(Operator.AND, CompareType.Contains, "CONCRETE WALL", "CONCRETE", "WALL"));
            Assert.False(Evaluate(Operator.AND, CompareType.Contains, "CONCRETE FLOOR", "CONCRETE", "WALL"));
            // NOT inverts the comparison, so the rule is true only when the text does not begin
            // with STEEL.
            Assert.True(Evaluate(Operator.NOT, CompareType.BeginsWith, "TIMBER BEAM", "STEEL"));
            Assert.False(Evaluate(Operator.NOT, CompareType.BeginsWith, "STEEL BEAM", "STEEL"));
            // RGX treats the value as a regular expression, here with comparison None; 600X600
            // fits digits, X, digits.
            Assert.True(Evaluate(Operator.RGX, CompareType.None, "600X600", @"^\d+X\d+$"));
            Assert.True(Evaluate(Operator.OR, CompareType.EndsWith, "DOOR 90", "90"));
            // IsNotEqual passes because DOOR differs from WINDOW.
            Assert.True(Evaluate(Operator.OR, CompareType.IsNotEqual, "DOOR", "WINDOW"));

            // These rules set only a classification and values, so they keep the default operator
            // and comparison.
            var rules = new List<Rule>
            {
                new Rule { Classification = "AB", Values = { "BEAM" } },
                new Rule { Classification = "AC", Values = { "STEEL" } },
            };
            // Both rule values, BEAM and STEEL, occur in STEEL BEAM, and the classification
            // returned is AB, the one from the first rule in the list.
            Assert.True(Rule.Evaluate(rules, "STEEL BEAM", out string first));
            Assert.Equal("AB", first);
        }

        [Fact]
        public void RuleEvaluateOnAnEmptyRuleListGivesNoClassification()
        {
            // An empty rule list gives false and sets the classification to an empty string rather
            // than null, for both the text overload and the CodeStructure overload.
            Assert.False(Rule.Evaluate(new List<Rule>(), "STEEL BEAM", out string classification));
            Assert.Equal(string.Empty, classification);
            var item = new CodeStructure(new CodeTrackerStorageEx(), null, null);
            Assert.False(Rule.Evaluate(new List<Rule>(), item, out classification));
            Assert.Equal(string.Empty, classification);
        }

        [Fact]
        public void StoredSettingsReadBackAsWritten()
        {
            // A new document that has no stored settings yet.
            Document doc = ModelFile.NewDocument();
            var settings = new CodeTrackerStorageEx
            {
                IncludeDependents = true,
                StartInRefPriSysNo1 = 201,
                IdRefPriSysNo1 = new ParameterData { Name = "TFM_RefPriSysNo1", ParameterKey = ParameterIds.RefPriSysNo1.ToString(), Instance = false },
                CategoryItem = new CategoryItem { Name = "Walls", SelectionId = (int)BuiltInCategory.OST_Walls },
            };
            // Saving settings writes to the document, so both calls run inside a started
            // transaction.
            using (var t = new Transaction(doc, "settings"))
            {
                t.Start();
                // Settings are stored per key, and the key here is the category name Walls.
                Assert.True(CodeTrackerStorageEx.SaveSettings(doc, "Walls", settings));
                Assert.True(GlobalSettingsEx.SetSettings(new GlobalSettingsEx { UpdateIfcName = true, IdElementFilter = 42, FilterIsExclusive = false }, doc));
                t.Commit();
            }

            // Reads back after the commit, using the same key.
            CodeTrackerStorageEx read = CodeTrackerStorageEx.GetSettings(doc, "Walls", false);
            Assert.True(read.IncludeDependents);
            Assert.Equal(201, read.StartInRefPriSysNo1);
            Assert.Equal(ParameterIds.RefPriSysNo1.ToString(), read.IdRefPriSysNo1.ParameterKey);
            Assert.False(read.IdRefPriSysNo1.Instance);
            Assert.Equal((int)BuiltInCategory.OST_Walls, read.CategoryItem.SelectionId);
            // IdRefPriSysNo2 was never set, so it reads back with its default name _Auto.
            Assert.Equal(CodeTrackerUtils._Auto, read.IdRefPriSysNo2.Name);
            GlobalSettingsEx global = GlobalSettingsEx.GetSettings(doc, false);
            Assert.True(global.UpdateIfcName);
            // UpdateIfcReference was not set, so it reads back as false.
            Assert.False(global.UpdateIfcReference);
            Assert.Equal(42, global.IdElementFilter);
            Assert.False(global.FilterIsExclusive);
        }

        [Fact]
        public void StorageInitializerWritesTheDefaultsOnceAndKeepsEditedSettings()
        {
            // A model whose only element is a stair.
            Document doc = ModelFile.Parse("<Model><Element id=\"500\" class=\"Stairs\" category=\"OST_Stairs\" name=\"S\" /></Model>");
            var initializer = new StorageInitializer(doc);
            initializer.InitDefaultStorage();

            Assert.True(CodeTrackerStorageEx.GetAllSettings(doc, out var all));
            // For this model the initializer writes exactly two entries: _Global and one keyed by
            // Stairs.
            Assert.Equal(new[] { CodeTrackerUtils._Global, "Stairs" }, all.Keys.OrderBy(k => k));
            CodeTrackerStorageEx global = all[CodeTrackerUtils._Global];
            // The global default groups by the family-and-type-names parameter, stored as the
            // built-in parameter's integer id in text form.
            Assert.Equal(((int)BuiltInParameter.SYMBOL_FAMILY_AND_TYPE_NAMES_PARAM).ToString(), global.IdGroupByRefCompTypeNo1X.Single().ParameterKey);
            CodeTrackerStorageEx stairs = all["Stairs"];
            // The Stairs defaults differ from the global ones: dependents are included, the second
            // system number is _None, and grouping is by the IFC type GUID parameter.
            Assert.True(stairs.IncludeDependents);
            Assert.Equal((int)BuiltInCategory.OST_Stairs, stairs.CategoryItem.SelectionId);
            Assert.Equal(CodeTrackerUtils._None, stairs.IdRefPriSysNo2.Name);
            Assert.Equal(((int)BuiltInParameter.IFC_TYPE_GUID).ToString(), stairs.IdGroupByRefCompTypeNo1X.Single().ParameterKey);

            // Emptying the global grouping list and saving it produces an edited, non-default
            // entry.
            global.IdGroupByRefCompTypeNo1X.Clear();
            using (var t = new Transaction(doc, "edit"))
            {
                t.Start();
                CodeTrackerStorageEx.SaveSettings(doc, CodeTrackerUtils._Global, global);
                t.Commit();
            }
            // A second initializer run must leave existing entries alone, so the empty list
            // survives instead of being reset to the default.
            new StorageInitializer(doc).InitDefaultStorage();
            Assert.Empty(CodeTrackerStorageEx.GetSettings(doc, CodeTrackerUtils._Global, false).IdGroupByRefCompTypeNo1X);
        }

        [Fact]
        public void ParameterIdsBindTheTFMParametersIntoADocumentThatLacksThem()
        {
            // A wall type 400 and a wall 500 of that type, with none of the TFM parameters bound.
            Document doc = ModelFile.Parse(
                "<Model><Element id=\"400\" class=\"WallType\" category=\"OST_Walls\" name=\"W\" family=\"Basic Wall\" />" +
                "<Element id=\"500\" class=\"Wall\" category=\"OST_Walls\" name=\"W\" type=\"400\" /></Model>");
            var parameterIds = new ParameterIds(doc);
            Assert.False(parameterIds.IsTFMProjectParameterExist());

            Assert.True(parameterIds.BindTFMParameters());

            Assert.True(parameterIds.IsTFMProjectParameterExist());
            Element wall = doc.GetElement(new ElementId(500));
            // RefString binds as a text instance parameter, and ExcludedInstance binds as an
            // integer one.
            Assert.Equal(StorageType.String, wall.get_Parameter(ParameterIds.RefString).StorageType);
            Assert.Equal(StorageType.Integer, wall.get_Parameter(ParameterIds.ExcludedInstance).StorageType);
            // ExcludedType is bound to types only: wall 500 lacks it while its type 400 has it.
            Assert.Null(wall.get_Parameter(ParameterIds.ExcludedType));
            Assert.NotNull(doc.GetElement(new ElementId(400)).get_Parameter(ParameterIds.ExcludedType));
            // RefPriSysLoc is also bound to the project information element.
            Assert.NotNull(doc.ProjectInformation.get_Parameter(ParameterIds.RefPriSysLoc));
        }

        [Fact]
        public void CodeTablesLoadIntoTheLookupsWithUniqueCodes()
        {
            // The lookups are static and need no document; code 433 maps to its description text.
            Assert.Equal("Elkraftfordeling til alminnelig forbruk", CodeItemSelectors.CodeLookup["433"]);
            Assert.True(CodeItemSelectors2.RuleSetCodeMap.ContainsKey("ABA"));
            // The rule-set code map and the built-in code map hold the same number of entries.
            Assert.Equal(CodeItemSelectors2.RuleSetCodeMap.Count, CodeItemSelectors2.BuiltInCodeMap.Count);
        }

        [Fact]
        public void ElementsEqualsValueFindsTheElementsThatHoldTheValue()
        {
            // Two walls whose Mark parameters hold M1 and M2.
            Document doc = ModelFile.Parse("<Model>" +
                "<Element id=\"500\" class=\"Wall\" category=\"OST_Walls\" name=\"W\"><Parameter bip=\"ALL_MODEL_MARK\">M1</Parameter></Element>" +
                "<Element id=\"501\" class=\"Wall\" category=\"OST_Walls\" name=\"W\"><Parameter bip=\"ALL_MODEL_MARK\">M2</Parameter></Element></Model>");
            // The parameter is passed as the ElementId of the built-in parameter, and only the
            // wall holding exactly M1 comes back.
            List<Element> found = CodeTrackerUtils.GetElementsEqualsValue(doc, new ElementId(BuiltInParameter.ALL_MODEL_MARK), "M1");
            Assert.Equal(new[] { 500L }, found.Select(e => e.Id.Value));
        }

        [Fact]
        public void CurtainMembersAreOnlyHostedRailsAndPanels()
        {
            // Railing 800 with hand rail 801 hosted on it, an unhosted hand rail 802, top rail
            // 803, a plain wall and a curtain wall panel.
            Document doc = ModelFile.Parse("<Model>" +
                "<Element id=\"800\" class=\"Railing\" category=\"OST_StairsRailing\" name=\"R\" />" +
                "<Element id=\"801\" class=\"HandRail\" category=\"OST_RailingHandRail\" name=\"H\" host=\"800\" />" +
                "<Element id=\"802\" class=\"HandRail\" category=\"OST_RailingHandRail\" name=\"H\" />" +
                "<Element id=\"803\" class=\"TopRail\" category=\"OST_RailingTopRail\" name=\"T\" />" +
                "<Element id=\"804\" class=\"Wall\" category=\"OST_Walls\" name=\"W\" />" +
                "<Element id=\"805\" class=\"Panel\" category=\"OST_CurtainWallPanels\" name=\"P\" /></Model>");
            Element Get(int id) => doc.GetElement(new ElementId(id));
            // A hand rail counts as a curtain member only when hosted: 801 has host 800 and 802
            // has none.
            Assert.True(CodeTrackerUtils.IsCurtainMember(Get(801)));
            Assert.False(CodeTrackerUtils.IsCurtainMember(Get(802)));
            // Top rail 803 also has no host and is not a member.
            Assert.False(CodeTrackerUtils.IsCurtainMember(Get(803)));
            // The wall check works on a CodeStructure: a plain wall is not a curtain member, but a
            // curtain wall panel is.
            Assert.False(CodeTrackerUtils.IsWallCurtainMember(new CodeStructure(new CodeTrackerStorageEx(), Get(804), null)));
            Assert.True(CodeTrackerUtils.IsWallCurtainMember(new CodeStructure(new CodeTrackerStorageEx(), Get(805), null)));
        }

        [Fact]
        public void CircuitNumberShorterThanThePanelPrefixGivesNoNumber()
        {
            // The circuit naming parameter of panel 700 is Panel Name; circuit 710 is named
            // PANEL-A12 and circuit 711 just 12.
            Document doc = ModelFile.Parse("<Model>" +
                "<Element id=\"700\" class=\"FamilyInstance\" category=\"OST_ElectricalEquipment\" name=\"PANEL-A\"><Parameter bip=\"RBS_ELEC_CIRCUIT_NAMING\">Panel Name</Parameter></Element>" +
                "<Element id=\"710\" class=\"ElectricalSystem\" category=\"OST_ElectricalCircuit\" name=\"PANEL-A12\" host=\"700\" />" +
                "<Element id=\"711\" class=\"ElectricalSystem\" category=\"OST_ElectricalCircuit\" name=\"12\" host=\"700\" /></Model>");
            var data = new ParameterData { ParameterKey = "" };
            var circuit = (ElectricalSystem)doc.GetElement(new ElementId(710));
            var shortCircuit = (ElectricalSystem)doc.GetElement(new ElementId(711));
            // The expected 12 is PANEL-A12 without its panel-name prefix PANEL-A.
            Assert.True(CodeTrackerUtils.GetInternalCircuitNumber(circuit, data, out string number));
            Assert.Equal("12", number);
            // The name 12 of circuit 711 has two characters, fewer than the seven in PANEL-A, so
            // both overloads return false instead of a number.
            Assert.False(CodeTrackerUtils.GetInternalCircuitNumber(shortCircuit, data, out _));
            Assert.False(CodeTrackerUtils.GetInternalCircuitNumber(shortCircuit, data, out _, out _));
        }

        [Fact]
        public void TypeParametersOfAnInstanceReadTheirType()
        {
            // Door type 401 of family Single-Flush, plus a door instance whose two type parameters
            // both hold element id 401.
            Document doc = ModelFile.Parse("<Model>" +
                "<Element id=\"401\" class=\"FamilySymbol\" category=\"OST_Doors\" name=\"0915 x 2134mm\" family=\"Single-Flush\" />" +
                "<Element id=\"600\" class=\"FamilyInstance\" category=\"OST_Doors\" name=\"0915 x 2134mm\" type=\"401\">" +
                "<Parameter bip=\"ELEM_TYPE_PARAM\" storage=\"ElementId\">401</Parameter><Parameter bip=\"SYMBOL_ID_PARAM\" storage=\"ElementId\">401</Parameter></Element></Model>");
            Element door = doc.GetElement(new ElementId(600));
            // Both parameters hold an id, yet the strings read are the family name and the type
            // name of type 401.
            Assert.True(CodeTrackerUtils.GetNonEmptyParameterString(door.get_Parameter(BuiltInParameter.ELEM_TYPE_PARAM), out string family));
            Assert.Equal("Single-Flush", family);
            Assert.True(CodeTrackerUtils.GetNonEmptyParameterString(door.get_Parameter(BuiltInParameter.SYMBOL_ID_PARAM), out string type));
            Assert.Equal("0915 x 2134mm", type);
        }

        [Fact]
        public void InstanceWithoutTypeIsNotExterior()
        {
            Document doc = ModelFile.Parse("<Model><Element id=\"600\" class=\"FamilyInstance\" category=\"OST_Doors\" name=\"D\" /></Model>");
            // Door 600 has no type, and IsExterior returns false rather than failing.
            Assert.False(CodeTrackerUtils.IsExterior(new CodeStructure(new CodeTrackerStorageEx(), doc.GetElement(new ElementId(600)), null)));
        }

        [Fact]
        public void IfcParameterExporterWritesANewIfcGuidOverAnInvalidOne()
        {
            // The wall's IFC GUID holds text that is not a valid GUID.
            Document doc = ModelFile.Parse("<Model><Element id=\"500\" class=\"Wall\" category=\"OST_Walls\" name=\"W\">" +
                "<Parameter bip=\"IFC_GUID\" storage=\"String\">not a guid</Parameter></Element></Model>");
            Element wall = doc.GetElement(new ElementId(500));
            using (var t = new Transaction(doc, "IFC GUID"))
            {
                t.Start();
                Assert.True(IfcParameterExporter.TryWriteElementValue(wall, false, true));
                t.Commit();
            }
            string guid = wall.get_Parameter(BuiltInParameter.IFC_GUID).AsString();
            // An IFC GUID is a 128-bit GUID encoded in 22 characters.
            Assert.Equal(22, guid.Length);
            // A second call reports success and leaves the now-valid value unchanged.
            Assert.True(IfcParameterExporter.TryWriteElementValue(wall, false, true));
            Assert.Equal(guid, wall.get_Parameter(BuiltInParameter.IFC_GUID).AsString());
        }

        [Fact]
        public void ReinforcementTakesTheSystemCodesOfItsHost()
        {
            // Floor 100 holds 251 in its type comments; area reinforcement 200 and fabric sheet
            // 201 are hosted on it.
            var doc = ModelFile.Parse("<Model>" +
                "<Element id='100' class='Floor' category='OST_Floors' name='Slab'><Parameter bip='ALL_MODEL_TYPE_COMMENTS' storage='String'>251</Parameter></Element>" +
                "<Element id='200' class='AreaReinforcement' category='OST_AreaRein' name='Area' host='100'/>" +
                "<Element id='201' class='FabricSheet' category='OST_FabricReinforcement' name='Sheet' host='100'/>" +
                "</Model>");
            foreach (int id in new[] { 200, 201 })
            {
                Element element = doc.GetElement(new ElementId(id));
                // The storage's category is the reinforcement's own category, not the floor's.
                var storage = new CodeTrackerStorageEx { CategoryItem = new CategoryItem { SelectionId = element.Category.Id.IntegerValue } };
                var item = new CodeStructure(storage, element, null);
                // In built-in-only mode, applying the system parameters sets the item's system
                // class from its host, giving 251 for both reinforcement kinds.
                new CodeItemSelectors2(doc, storage, new List<ElementId> { element.Id }, ClassificationMode.BuiltInOnly).ApplySystemParameters(item);
                Assert.Equal("251", item.RefPriSysClass);
            }
        }

        [Fact]
        public void ComponentTypePatternsSplitLettersFromDigits()
        {
            // A letters-digits-letters code splits into AB, 12 and CD.
            Assert.True(CodeTrackerUtils.GetComponentTypePatternx("AB12CD", out string s0, out string s1, out string s2));
            Assert.Equal(new[] { "AB", "12", "CD" }, new[] { s0, s1, s2 });
            // A dotted type code splits at the dots into AB, 12 and 3.
            Assert.True(CodeTrackerUtils.MatchTypeComponentPattern("AB.12.3", out s0, out s1, out s2));
            Assert.Equal(new[] { "AB", "12", "3" }, new[] { s0, s1, s2 });
        }
    }
}
