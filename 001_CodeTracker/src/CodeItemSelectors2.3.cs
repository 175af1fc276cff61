using System;
using System.Collections.Generic;
using CodeTracker;

partial class CodeItemSelectors2
{
	private string GetFamilyLabel(CodeTracker.CodeStructure codeStructure)
	{
		string familyAndType = codeStructure.FamilyAndType;
		bool isWindow = codeStructure.ElementType != null && codeStructure.ElementType.Category.Id == new Autodesk.Revit.DB.ElementId(Autodesk.Revit.DB.BuiltInCategory.OST_Windows);
		if (isWindow)
		{
			return ResourceStrings.LookupString(178298);
		}
		Autodesk.Revit.DB.FamilyInstance familyInstance = codeStructure.Element as Autodesk.Revit.DB.FamilyInstance;
		bool flag = familyInstance != null && familyInstance.Host is Autodesk.Revit.DB.RoofBase;
		if (flag)
		{
			return ResourceStrings.LookupString(178298);
		}
		string text = string.Empty;
		bool flag2 = CodeTrackerUtils.MatchName(new List<string>
		{
			ResourceStrings.LookupString(35106)
		}, familyAndType, "");
		if (flag2)
		{
			text = ResourceStrings.LookupString(178302);
		}
		else
		{
			bool flag3 = CodeTrackerUtils.MatchName(new List<string>
			{
				ResourceStrings.LookupString(121202)
			}, familyAndType, "") && !CodeTrackerUtils.MatchName(new List<string>
			{
				ResourceStrings.LookupString(178274)
			}, familyAndType, "");
			if (flag3)
			{
				text = ResourceStrings.LookupString(178277);
			}
			else
			{
				bool flag5 = CodeTrackerUtils.MatchName(new List<string>
				{
					ResourceStrings.LookupString(178281),
					ResourceStrings.LookupString(178259),
					ResourceStrings.LookupString(178267)
				}, familyAndType, "");
				if (flag5)
				{
					text = ResourceStrings.LookupString(178268);
				}
				else
				{
					bool flag6 = CodeTrackerUtils.MatchName(new List<string>
					{
						ResourceStrings.LookupString(178240)
					}, familyAndType, "");
					if (flag6)
					{
						text = ResourceStrings.LookupString(178245);
					}
					else
					{
						bool flag7 = CodeTrackerUtils.MatchName(new List<string>
						{
							ResourceStrings.LookupString(178249)
						}, familyAndType, "");
						if (flag7)
						{
							text = ResourceStrings.LookupString(178230);
						}
					}
				}
			}
		}
		bool flag8 = !string.IsNullOrEmpty(text);
		if (flag8)
		{
			return text;
		}
		bool flag9 = codeStructure.ElementType == null;
		if (flag9)
		{
			return string.Empty;
		}
		Autodesk.Revit.DB.Parameter parameter = codeStructure.ElementType.get_Parameter((Autodesk.Revit.DB.BuiltInParameter)(-1001006));
		bool flag10 = parameter == null;
		if (flag10)
		{
			return string.Empty;
		}
		string text2 = parameter.AsValueString() ?? "";
		bool flag11 = text2.Equals(ResourceStrings.LookupString(178234));
		if (flag11)
		{
			text = ResourceStrings.LookupString(179799);
		}
		else
		{
			bool flag12 = text2.Equals(ResourceStrings.LookupString(122194));
			if (flag12)
			{
				text = ResourceStrings.LookupString(178211);
			}
		}
		return text;
	}

	private string ClassifyName(string name)
	{
		string text = string.Empty;
		bool flag = CodeTrackerUtils.MatchName(new List<string>
		{
			ResourceStrings.LookupString(120898)
		}, name, "");
		if (flag)
		{
			text = ResourceStrings.LookupString(179728);
		}
		else
		{
			bool flag2 = CodeTrackerUtils.MatchName(new List<string>
			{
				ResourceStrings.LookupString(120900),
				ResourceStrings.LookupString(121067)
			}, name, "");
			if (flag2)
			{
				text = ResourceStrings.LookupString(179952);
			}
			else
			{
				bool flag3 = CodeTrackerUtils.MatchName(new List<string>
				{
					ResourceStrings.LookupString(35281),
					ResourceStrings.LookupString(35290)
				}, name, "");
				if (flag3)
				{
					text = ResourceStrings.LookupString(179920);
				}
				else
				{
					bool flag4 = CodeTrackerUtils.MatchName(new List<string>
					{
						ResourceStrings.LookupString(120855)
					}, name, "");
					if (flag4)
					{
						text = ResourceStrings.LookupString(178215);
					}
					else
					{
						bool flag5 = CodeTrackerUtils.MatchName(new List<string>
						{
							ResourceStrings.LookupString(120840),
							ResourceStrings.LookupString(35165)
						}, name, "");
						if (flag5)
						{
							text = ResourceStrings.LookupString(178219);
						}
						else
						{
							bool flag6 = CodeTrackerUtils.MatchName(new List<string>
							{
								ResourceStrings.LookupString(121079),
								ResourceStrings.LookupString(178223)
							}, name, "");
							if (flag6)
							{
								text = ResourceStrings.LookupString(178195);
							}
							else
							{
								bool flag7 = CodeTrackerUtils.MatchName(new List<string>
								{
									ResourceStrings.LookupString(121085)
								}, name, "");
								if (flag7)
								{
									text = ResourceStrings.LookupString(178219);
								}
								else
								{
									bool flag8 = CodeTrackerUtils.MatchName(new List<string>
									{
										ResourceStrings.LookupString(34014)
									}, name, "");
									if (flag8)
									{
										text = ResourceStrings.LookupString(178199);
									}
									else
									{
										bool flag9 = CodeTrackerUtils.MatchName(new List<string>
										{
											ResourceStrings.LookupString(120864),
											ResourceStrings.LookupString(120889)
										}, name, "");
										if (flag9)
										{
											text = ResourceStrings.LookupString(178203);
										}
									}
								}
							}
						}
					}
				}
			}
		}
		bool flag10 = string.IsNullOrEmpty(text);
		if (flag10)
		{
			text = ResourceStrings.LookupString(178219);
		}
		return text;
	}

	private string ClassifyByKeyword(string name)
	{
		bool flag = name.Contains(ResourceStrings.LookupString(32958));
		if (flag)
		{
			bool flag2 = name.Contains(ResourceStrings.LookupString(35473));
			if (flag2)
			{
				return ResourceStrings.LookupString(178207);
			}
		}
		bool flag3 = name.Contains(ResourceStrings.LookupString(32937));
		if (flag3)
		{
			bool flag4 = name.Contains(ResourceStrings.LookupString(35473));
			if (flag4)
			{
				return ResourceStrings.LookupString(178207);
			}
		}
		List<string> list = new List<string>();
		list.Add(ResourceStrings.LookupString(32855));
		list.Add(ResourceStrings.LookupString(32856));
		list.Add(ResourceStrings.LookupString(32834));
		list.Add(ResourceStrings.LookupString(32773));
		list.Add(ResourceStrings.LookupString(32768));
		list.Add(ResourceStrings.LookupString(32850));
		list.Add(ResourceStrings.LookupString(32856));
		foreach (string current in list)
		{
			if (name.Contains(current))
			{
				return ResourceStrings.LookupString(178179);
			}
		}
		List<string> list2 = new List<string>();
		list2.Add(ResourceStrings.LookupString(35473));
		list2.Add(ResourceStrings.LookupString(32841));
		list2.Add(ResourceStrings.LookupString(32819));
		list2.Add(ResourceStrings.LookupString(32821));
		list2.Add(ResourceStrings.LookupString(32830));
		list2.Add(ResourceStrings.LookupString(35500));
		list2.Add(ResourceStrings.LookupString(32800));
		list2.Add(ResourceStrings.LookupString(32814));
		list2.Add(ResourceStrings.LookupString(32792));
		foreach (string item in list2)
		{
			if (name.Contains(item))
			{
				return ResourceStrings.LookupString(178183);
			}
		}
		bool flag5 = name.Contains(ResourceStrings.LookupString(121114));
		if (flag5)
		{
			return ResourceStrings.LookupString(178187);
		}
		List<string> list3 = new List<string>();
		list3.Add(ResourceStrings.LookupString(121130));
		list3.Add(ResourceStrings.LookupString(33013));
		list3.Add(ResourceStrings.LookupString(33022));
		list3.Add(ResourceStrings.LookupString(121114));
		list3.Add(ResourceStrings.LookupString(32992));
		list3.Add(ResourceStrings.LookupString(33002));
		list3.Add(ResourceStrings.LookupString(33011));
		foreach (string current2 in list3)
		{
			if (name.Contains(current2))
			{
				return ResourceStrings.LookupString(178191);
			}
		}
		bool flag6 = name.Contains(ResourceStrings.LookupString(178419));
		if (flag6)
		{
			return ResourceStrings.LookupString(178420);
		}
		bool flag7 = name.Contains(ResourceStrings.LookupString(32961));
		if (flag7)
		{
			return ResourceStrings.LookupString(178424);
		}
		bool flag8 = name.Contains(ResourceStrings.LookupString(178428));
		if (flag8)
		{
			return ResourceStrings.LookupString(178406);
		}
		List<string> list4 = new List<string>();
		list4.Add(ResourceStrings.LookupString(32841));
		list4.Add(ResourceStrings.LookupString(32836));
		foreach (string item2 in list4)
		{
			if (name.Contains(item2))
			{
				return ResourceStrings.LookupString(178410);
			}
		}
		bool flag9 = name.Contains(ResourceStrings.LookupString(34637)) && !name.Contains(ResourceStrings.LookupString(34615));
		if (flag9)
		{
			return ResourceStrings.LookupString(179855);
		}
		bool flag10 = !name.Contains(ResourceStrings.LookupString(34637)) && name.Contains(ResourceStrings.LookupString(34615));
		if (flag10)
		{
			return ResourceStrings.LookupString(180083);
		}
		List<string> list5 = new List<string>();
		list5.Add(ResourceStrings.LookupString(34572));
		list5.Add(ResourceStrings.LookupString(34811));
		foreach (string item3 in list5)
		{
			if (name.Contains(item3))
			{
				return ResourceStrings.LookupString(180087);
			}
		}
		bool flag11 = name.Contains(ResourceStrings.LookupString(34783));
		if (flag11)
		{
			return ResourceStrings.LookupString(180141);
		}
		bool flag12 = name.Contains(ResourceStrings.LookupString(34746));
		if (flag12)
		{
			return ResourceStrings.LookupString(180113);
		}
		bool flag13 = name.Contains(ResourceStrings.LookupString(178414));
		if (flag13)
		{
			return ResourceStrings.LookupString(178385);
		}
		bool flag14 = name.Contains(ResourceStrings.LookupString(178389));
		if (flag14)
		{
			return ResourceStrings.LookupString(178396);
		}
		bool flag15 = name.Contains(ResourceStrings.LookupString(178368));
		if (flag15)
		{
			return ResourceStrings.LookupString(178376);
		}
		bool flag16 = name.Contains(ResourceStrings.LookupString(178380));
		if (flag16)
		{
			return ResourceStrings.LookupString(178367);
		}
		bool flag17 = name.Contains(ResourceStrings.LookupString(178339));
		if (flag17)
		{
			return ResourceStrings.LookupString(178344);
		}
		List<string> list6 = new List<string>();
		list6.Add(ResourceStrings.LookupString(178348));
		list6.Add(ResourceStrings.LookupString(178327));
		list6.Add(ResourceStrings.LookupString(178335));
		foreach (string item4 in list6)
		{
			if (name.Contains(item4))
			{
				return ResourceStrings.LookupString(178310);
			}
		}
		string text;
		bool flag18 = name.Contains(ResourceStrings.LookupString(34480)) || name.Contains(ResourceStrings.LookupString(34487)) || name.Contains(ResourceStrings.LookupString(34453)) || name.Contains(ResourceStrings.LookupString(34495));
		if (flag18)
		{
			CodeText = text = ResourceStrings.LookupString(179872);
			return text;
		}
		bool flag19 = name.Contains(ResourceStrings.LookupString(34460)) || name.Contains(ResourceStrings.LookupString(34436)) || name.Contains(ResourceStrings.LookupString(34683)) || name.Contains(ResourceStrings.LookupString(34687));
		if (flag19)
		{
			CodeText = text = ResourceStrings.LookupString(179876);
			return text;
		}
		bool flag20 = name.Contains(ResourceStrings.LookupString(34656)) || name.Contains(ResourceStrings.LookupString(34661)) || name.Contains(ResourceStrings.LookupString(34642));
		if (flag20)
		{
			CodeText = text = ResourceStrings.LookupString(179880);
			return text;
		}
		return string.Empty;
	}

	private string GetSystemLabel(CodeTracker.CodeStructure codeStructure)
	{
		string text = string.Empty;
		Autodesk.Revit.DB.ElementType elementType = codeStructure.ElementType;
		bool flag = elementType != null && elementType.FamilyName == ResourceStrings.LookupString(35227);
		if (flag)
		{
			text = ResourceStrings.LookupString(179716);
		}
		else
		{
			bool flag3 = codeStructure.ElementType is Autodesk.Revit.DB.CurtainSystemType;
			if (flag3)
			{
				text = ResourceStrings.LookupString(178298);
			}
			else
			{
				bool flag4 = codeStructure.FamilyAndType.Contains(ResourceStrings.LookupString(121207)) || codeStructure.FamilyAndType.Contains(ResourceStrings.LookupString(178314));
				if (flag4)
				{
					text = ResourceStrings.LookupString(178546);
				}
				else
				{
					bool flag5 = codeStructure.FamilyAndType.Contains(ResourceStrings.LookupString(178550));
					if (flag5)
					{
						text = ResourceStrings.LookupString(178559);
					}
				}
			}
		}
		bool flag6 = string.IsNullOrEmpty(text);
		if (flag6)
		{
			text = ResourceStrings.LookupString(178531);
		}
		return text;
	}
}
