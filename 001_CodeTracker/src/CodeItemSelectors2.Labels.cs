/*
 * Maps a Revit element, or a name string, to a classification label, where every label and every
 * keyword is fetched from ResourceStrings by numeric id. GetFamilyLabel and GetSystemLabel read a
 * CodeTracker.CodeStructure (its Element, ElementType and FamilyAndType text), while ClassifyName
 * and ClassifyByKeyword work on a bare string. Each method runs ordered tests where the first
 * match decides the result, so moving a test changes which label wins when a name matches several.
 * ClassifyByKeyword also writes the shared CodeText member in three of its branches, so calling it
 * can change object state as well as return a value.
 */
using System;
using System.Collections.Generic;
using CodeTracker;

partial class CodeItemSelectors2
{
	/// <summary>
	/// Checks run in a fixed order. Window-category types and family instances hosted by a RoofBase
	/// come first, then MatchName tests on FamilyAndType, then the type's FUNCTION_PARAM value. An
	/// empty string means none of them produced a label.
	/// </summary>
	private string GetFamilyLabel(CodeTracker.CodeStructure codeStructure)
	{
		string familyAndType = codeStructure.FamilyAndType;
		// The ElementType null test must come first so the Category lookup is never reached
		// without a type. The category is identified by comparing its Id with the ElementId built
		// from BuiltInCategory.OST_Windows.
		bool isWindow = codeStructure.ElementType != null && codeStructure.ElementType.Category.Id == new Autodesk.Revit.DB.ElementId(Autodesk.Revit.DB.BuiltInCategory.OST_Windows);
		if (isWindow)
		{
			return ResourceStrings.LookupString(178298);
		}
		// The as-cast gives null for any element that is not a FamilyInstance, so the roof-host
		// test only applies to family instances. Such instances get the same label (178298) as
		// windows.
		Autodesk.Revit.DB.FamilyInstance familyInstance = codeStructure.Element as Autodesk.Revit.DB.FamilyInstance;
		if (familyInstance != null && familyInstance.Host is Autodesk.Revit.DB.RoofBase)
		{
			return ResourceStrings.LookupString(178298);
		}
		string compClass = string.Empty;
		// The else-if chain makes the earliest matching test win. For example, a FamilyAndType
		// that passes both the 35106 test and the 121202 test gets 178302.
		if (CodeTrackerUtils.MatchName(new List<string>
		{
			ResourceStrings.LookupString(35106)
		}, familyAndType, ""))
		{
			compClass = ResourceStrings.LookupString(178302);
		}
		else
		{
			// This branch needs a positive match on 121202 and no match on 178274. A name passing
			// both tests skips this branch and goes on to the three-string list below.
			if (CodeTrackerUtils.MatchName(new List<string>
			{
				ResourceStrings.LookupString(121202)
			}, familyAndType, "") && !CodeTrackerUtils.MatchName(new List<string>
			{
				ResourceStrings.LookupString(178274)
			}, familyAndType, ""))
			{
				compClass = ResourceStrings.LookupString(178277);
			}
			else
			{
				if (CodeTrackerUtils.MatchName(new List<string>
				{
					ResourceStrings.LookupString(178281),
					ResourceStrings.LookupString(178259),
					ResourceStrings.LookupString(178267)
				}, familyAndType, ""))
				{
					compClass = ResourceStrings.LookupString(178268);
				}
				else
				{
					if (CodeTrackerUtils.MatchName(new List<string>
					{
						ResourceStrings.LookupString(178240)
					}, familyAndType, ""))
					{
						compClass = ResourceStrings.LookupString(178245);
					}
					else
					{
						if (CodeTrackerUtils.MatchName(new List<string>
						{
							ResourceStrings.LookupString(178249)
						}, familyAndType, ""))
						{
							compClass = ResourceStrings.LookupString(178230);
						}
					}
				}
			}
		}
		// A label taken from the name takes precedence, so the function parameter is consulted
		// only when every name test failed.
		if (!string.IsNullOrEmpty(compClass))
		{
			return compClass;
		}
		// The fallback reads a type parameter, so without a type there is nothing left to check
		// and an empty label is returned.
		if (codeStructure.ElementType == null)
		{
			return string.Empty;
		}
		Autodesk.Revit.DB.Parameter parameter = codeStructure.ElementType.get_Parameter(Autodesk.Revit.DB.BuiltInParameter.FUNCTION_PARAM);
		if (parameter == null)
		{
			return string.Empty;
		}
		// AsValueString can return null. Coalescing to an empty string keeps the Equals calls
		// below from throwing.
		string functionName = parameter.AsValueString() ?? "";
		if (functionName.Equals(ResourceStrings.LookupString(178234)))
		{
			compClass = ResourceStrings.LookupString(179799);
		}
		else
		{
			if (functionName.Equals(ResourceStrings.LookupString(122194)))
			{
				compClass = ResourceStrings.LookupString(178211);
			}
		}
		// compClass is still empty here when the function value equals neither looked-up string.
		return compClass;
	}

	/// <summary>
	/// Tests name against nine keyword groups in order and returns the label of the first group
	/// that matches. Result 178219 is shared by two groups and by the fallback below, so callers
	/// cannot tell those cases apart.
	/// </summary>
	private string ClassifyName(string name)
	{
		string compClass = string.Empty;
		if (CodeTrackerUtils.MatchName(new List<string>
		{
			ResourceStrings.LookupString(120898)
		}, name, ""))
		{
			compClass = ResourceStrings.LookupString(179728);
		}
		else
		{
			if (CodeTrackerUtils.MatchName(new List<string>
			{
				ResourceStrings.LookupString(120900),
				ResourceStrings.LookupString(121067)
			}, name, ""))
			{
				compClass = ResourceStrings.LookupString(179952);
			}
			else
			{
				if (CodeTrackerUtils.MatchName(new List<string>
				{
					ResourceStrings.LookupString(35281),
					ResourceStrings.LookupString(35290)
				}, name, ""))
				{
					compClass = ResourceStrings.LookupString(179920);
				}
				else
				{
					if (CodeTrackerUtils.MatchName(new List<string>
					{
						ResourceStrings.LookupString(120855)
					}, name, ""))
					{
						compClass = ResourceStrings.LookupString(178215);
					}
					else
					{
						if (CodeTrackerUtils.MatchName(new List<string>
						{
							ResourceStrings.LookupString(120840),
							ResourceStrings.LookupString(35165)
						}, name, ""))
						{
							compClass = ResourceStrings.LookupString(178219);
						}
						else
						{
							if (CodeTrackerUtils.MatchName(new List<string>
							{
								ResourceStrings.LookupString(121079),
								ResourceStrings.LookupString(178223)
							}, name, ""))
							{
								compClass = ResourceStrings.LookupString(178195);
							}
							else
							{
								if (CodeTrackerUtils.MatchName(new List<string>
								{
									ResourceStrings.LookupString(121085)
								}, name, ""))
								{
									compClass = ResourceStrings.LookupString(178219);
								}
								else
								{
									if (CodeTrackerUtils.MatchName(new List<string>
									{
										ResourceStrings.LookupString(34014)
									}, name, ""))
									{
										compClass = ResourceStrings.LookupString(178199);
									}
									else
									{
										if (CodeTrackerUtils.MatchName(new List<string>
										{
											ResourceStrings.LookupString(120864),
											ResourceStrings.LookupString(120889)
										}, name, ""))
										{
											compClass = ResourceStrings.LookupString(178203);
										}
									}
								}
							}
						}
					}
				}
			}
		}
		// The fallback means a name that matches no group still gets 178219, unlike
		// ClassifyByKeyword, which returns an empty string.
		if (string.IsNullOrEmpty(compClass))
		{
			compClass = ResourceStrings.LookupString(178219);
		}
		return compClass;
	}

	/// <summary>
	/// Uses string.Contains, which is ordinal and case-sensitive, so name must not be null and
	/// keyword case must match exactly. The tests run top to bottom and the first keyword found
	/// decides the label.
	/// </summary>
	private string ClassifyByKeyword(string name)
	{
		// Keyword 35473 is paired with 32958 or with 32937 here. A name containing both 32937 and
		// 35473 returns 178207, while a name with only 35473 falls through to storageWords and
		// returns 178183.
		if (name.Contains(ResourceStrings.LookupString(32958)))
		{
			if (name.Contains(ResourceStrings.LookupString(35473)))
			{
				return ResourceStrings.LookupString(178207);
			}
		}
		if (name.Contains(ResourceStrings.LookupString(32937)))
		{
			if (name.Contains(ResourceStrings.LookupString(35473)))
			{
				return ResourceStrings.LookupString(178207);
			}
		}
		// The keyword lists are rebuilt on every call, and each foreach returns as soon as one
		// entry is found in name.
		List<string> seatingAndDeskWords = new List<string>();
		seatingAndDeskWords.Add(ResourceStrings.LookupString(32855));
		seatingAndDeskWords.Add(ResourceStrings.LookupString(32856));
		seatingAndDeskWords.Add(ResourceStrings.LookupString(32834));
		seatingAndDeskWords.Add(ResourceStrings.LookupString(32773));
		seatingAndDeskWords.Add(ResourceStrings.LookupString(32768));
		seatingAndDeskWords.Add(ResourceStrings.LookupString(32850));
		seatingAndDeskWords.Add(ResourceStrings.LookupString(32856));
		foreach (string keyword in seatingAndDeskWords)
		{
			if (name.Contains(keyword))
			{
				return ResourceStrings.LookupString(178179);
			}
		}
		List<string> storageWords = new List<string>();
		storageWords.Add(ResourceStrings.LookupString(35473));
		storageWords.Add(ResourceStrings.LookupString(32841));
		storageWords.Add(ResourceStrings.LookupString(32819));
		storageWords.Add(ResourceStrings.LookupString(32821));
		storageWords.Add(ResourceStrings.LookupString(32830));
		storageWords.Add(ResourceStrings.LookupString(35500));
		storageWords.Add(ResourceStrings.LookupString(32800));
		storageWords.Add(ResourceStrings.LookupString(32814));
		storageWords.Add(ResourceStrings.LookupString(32792));
		foreach (string keyword in storageWords)
		{
			if (name.Contains(keyword))
			{
				return ResourceStrings.LookupString(178183);
			}
		}
		// This test runs before loungeWords, so a name containing 121114 returns 178187 rather
		// than 178191.
		if (name.Contains(ResourceStrings.LookupString(121114)))
		{
			return ResourceStrings.LookupString(178187);
		}
		List<string> loungeWords = new List<string>();
		loungeWords.Add(ResourceStrings.LookupString(121130));
		loungeWords.Add(ResourceStrings.LookupString(33013));
		loungeWords.Add(ResourceStrings.LookupString(33022));
		loungeWords.Add(ResourceStrings.LookupString(121114));
		loungeWords.Add(ResourceStrings.LookupString(32992));
		loungeWords.Add(ResourceStrings.LookupString(33002));
		loungeWords.Add(ResourceStrings.LookupString(33011));
		foreach (string keyword in loungeWords)
		{
			if (name.Contains(keyword))
			{
				return ResourceStrings.LookupString(178191);
			}
		}
		if (name.Contains(ResourceStrings.LookupString(178419)))
		{
			return ResourceStrings.LookupString(178420);
		}
		if (name.Contains(ResourceStrings.LookupString(32961)))
		{
			return ResourceStrings.LookupString(178424);
		}
		if (name.Contains(ResourceStrings.LookupString(178428)))
		{
			return ResourceStrings.LookupString(178406);
		}
		List<string> shelfWords = new List<string>();
		shelfWords.Add(ResourceStrings.LookupString(32841));
		shelfWords.Add(ResourceStrings.LookupString(32836));
		foreach (string keyword in shelfWords)
		{
			if (name.Contains(keyword))
			{
				return ResourceStrings.LookupString(178410);
			}
		}
		// These two tests are mutually exclusive. A name containing both 34637 and 34615, or
		// neither, passes both checks and goes on to dishwasherWords.
		if (name.Contains(ResourceStrings.LookupString(34637)) && !name.Contains(ResourceStrings.LookupString(34615)))
		{
			return ResourceStrings.LookupString(179855);
		}
		if (!name.Contains(ResourceStrings.LookupString(34637)) && name.Contains(ResourceStrings.LookupString(34615)))
		{
			return ResourceStrings.LookupString(180083);
		}
		List<string> dishwasherWords = new List<string>();
		dishwasherWords.Add(ResourceStrings.LookupString(34572));
		dishwasherWords.Add(ResourceStrings.LookupString(34811));
		foreach (string keyword in dishwasherWords)
		{
			if (name.Contains(keyword))
			{
				return ResourceStrings.LookupString(180087);
			}
		}
		if (name.Contains(ResourceStrings.LookupString(34783)))
		{
			return ResourceStrings.LookupString(180141);
		}
		if (name.Contains(ResourceStrings.LookupString(34746)))
		{
			return ResourceStrings.LookupString(180113);
		}
		if (name.Contains(ResourceStrings.LookupString(178414)))
		{
			return ResourceStrings.LookupString(178385);
		}
		if (name.Contains(ResourceStrings.LookupString(178389)))
		{
			return ResourceStrings.LookupString(178396);
		}
		if (name.Contains(ResourceStrings.LookupString(178368)))
		{
			return ResourceStrings.LookupString(178376);
		}
		if (name.Contains(ResourceStrings.LookupString(178380)))
		{
			return ResourceStrings.LookupString(178367);
		}
		if (name.Contains(ResourceStrings.LookupString(178339)))
		{
			return ResourceStrings.LookupString(178344);
		}
		List<string> coatHookWords = new List<string>();
		coatHookWords.Add(ResourceStrings.LookupString(178348));
		coatHookWords.Add(ResourceStrings.LookupString(178327));
		coatHookWords.Add(ResourceStrings.LookupString(178335));
		foreach (string keyword in coatHookWords)
		{
			if (name.Contains(keyword))
			{
				return ResourceStrings.LookupString(178310);
			}
		}
		// The local lets each branch below assign CodeText and return the same value in one step.
		string code;
		if (name.Contains(ResourceStrings.LookupString(34480)) || name.Contains(ResourceStrings.LookupString(34487)) || name.Contains(ResourceStrings.LookupString(34453)) || name.Contains(ResourceStrings.LookupString(34495)))
		{
			// Only these three branches update CodeText. Every other return, including the empty
			// result, leaves CodeText as it was.
			CodeText = code = ResourceStrings.LookupString(179872);
			return code;
		}
		if (name.Contains(ResourceStrings.LookupString(34460)) || name.Contains(ResourceStrings.LookupString(34436)) || name.Contains(ResourceStrings.LookupString(34683)) || name.Contains(ResourceStrings.LookupString(34687)))
		{
			CodeText = code = ResourceStrings.LookupString(179876);
			return code;
		}
		if (name.Contains(ResourceStrings.LookupString(34656)) || name.Contains(ResourceStrings.LookupString(34661)) || name.Contains(ResourceStrings.LookupString(34642)))
		{
			CodeText = code = ResourceStrings.LookupString(179880);
			return code;
		}
		// An empty string means no keyword matched. CodeText is not touched in that case.
		return string.Empty;
	}

	/// <summary>
	/// Chooses among four labels by precedence. The FamilyName test comes first, then the curtain
	/// system type test, then substring tests on FamilyAndType, and finally a default, so the
	/// result is decided even when no test matches.
	/// </summary>
	private string GetSystemLabel(CodeTracker.CodeStructure codeStructure)
	{
		string compClass = string.Empty;
		Autodesk.Revit.DB.ElementType elementType = codeStructure.ElementType;
		// The == comparison is an exact ordinal match on the whole family name, unlike the
		// substring tests further down.
		if (elementType != null && elementType.FamilyName == ResourceStrings.LookupString(35227))
		{
			compClass = ResourceStrings.LookupString(179716);
		}
		else
		{
			// A CurtainSystemType gets the same label (178298) that GetFamilyLabel gives to
			// windows and roof-hosted instances.
			if (codeStructure.ElementType is Autodesk.Revit.DB.CurtainSystemType)
			{
				compClass = ResourceStrings.LookupString(178298);
			}
			else
			{
				// FamilyAndType must be non-null here, since Contains is called on it directly. A
				// match on either 121207 or 178314 gives 178546.
				if (codeStructure.FamilyAndType.Contains(ResourceStrings.LookupString(121207)) || codeStructure.FamilyAndType.Contains(ResourceStrings.LookupString(178314)))
				{
					compClass = ResourceStrings.LookupString(178546);
				}
				else
				{
					if (codeStructure.FamilyAndType.Contains(ResourceStrings.LookupString(178550)))
					{
						compClass = ResourceStrings.LookupString(178559);
					}
				}
			}
		}
		// When no branch set a label, 178531 is returned, so this method never falls back to an
		// empty string the way GetFamilyLabel can.
		if (string.IsNullOrEmpty(compClass))
		{
			compClass = ResourceStrings.LookupString(178531);
		}
		return compClass;
	}
}
