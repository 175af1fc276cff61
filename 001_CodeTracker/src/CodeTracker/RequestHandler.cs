using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Collections;
using System.Windows.Forms;
using System.Xml;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI.Selection;

using CommonUtils;

using XmlElement = System.Xml.XmlElement;
using Color = System.Drawing.Color;

namespace CodeTracker
{
	public class RequestHandler : IExternalEventHandler
	{
		private readonly RequestInterlocker request = new RequestInterlocker();

		private UIDocument uidoc;

		private Document doc;

		private CodeUI form;

		private GlobalSettingsEx globalSettings;

		private List<ElementId> processedTypeIds = new List<ElementId>();

		public RequestInterlocker Request
		{
			get
			{
				return this.request;
			}
		}

		public UIDocument Uidoc
		{
			get
			{
				return this.uidoc;
			}
			set
			{
				this.uidoc = value;
			}
		}

		public Document Doc
		{
			get
			{
				return this.doc;
			}
			set
			{
				this.doc = value;
			}
		}

		public CodeUI Form
		{
			get
			{
				return this.form;
			}
			set
			{
				this.form = value;
			}
		}

		private GlobalSettingsEx GlobalSettings
		{
			get
			{
				return this.globalSettings;
			}
			set
			{
				this.globalSettings = value;
			}
		}

		public void Execute(UIApplication app)
		{
			UIDocument activeUIDocument = app.ActiveUIDocument;
			this.Uidoc = activeUIDocument;
			Document document = this.Uidoc.Document;
			this.Doc = document;
			this.processedTypeIds = new List<ElementId>();
			RequestId requestId = this.Request.Take();
			switch (requestId)
			{
				case RequestId.TFMAnalyze:
					try
					{
						if (this.Form.CategoryItem == null)
						{
							MessageBox.Show(ResourceStrings.LookupString(152301));
						}
						else
						{
							ProgressDialog row = new ProgressDialog();
							ClassificationPresenter presenter = new ClassificationPresenter(this.Uidoc, this.Form, row);
							if (presenter.ValidateActiveProject())
							{
								presenter.RunClassification();
							}
						}
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace);
						throw;
					}
					break;
				case RequestId.OverrideRefPriSysClass:

					int columnIndex = CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(106909));
					CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(152263));
					CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(152247));
					int dataGridColumnIndex2 = CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(107091));
					int columnIndex1 = CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(107058));
					int columnIndex2 = CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(107049));
					ParameterWriter writer = new ParameterWriter(this.Doc, this.Form.Settings);

					bool name = this.Form.Settings.IdRefPriSysNo1.Name == CodeTrackerUtils._Auto;
					bool flag = this.Form.Settings.IdRefPriSysNo2.Name == CodeTrackerUtils._Auto;
					using (Transaction transaction = new Transaction(this.Doc, ResourceStrings.LookupString(152231) + this.Form.Settings.IdRefPriSysClass.Name))
					{
						transaction.Start();
						for (int i = 0; i < this.Form.SelectedRows.Count<DataGridViewRow>(); i++)
						{
							CodeStructure tag = this.Form.SelectedRows.ElementAt<DataGridViewRow>(i).Tag as CodeStructure;
							if (tag != null && !tag.IsMember)
							{
								Parameter parameter;
								if (!CodeTrackerUtils.HasParameterDataSource(tag, PropertyId.RefPriSysClass, this.Form.Settings.IdRefPriSysClass, out parameter))
								{
									MessageBox.Show(ResourceStrings.LookupString(152236));
									transaction.RollBack();
									return;
								}
								if (!parameter.IsReadOnly && SharedParameterFactory.ElementIsAvailable(parameter.Element, out string str))
								{
									CodeTrackerUtils.GetRefPriSysClassPA(tag);
									string refPriSysClass = this.GetRefPriSysClassValue(tag, parameter);
									bool flag1 = false;
									if (!(parameter.Element is ElementType))
									{
										if (tag.IsMember)
										{
											flag1 = true;
										}
										else if (this.SetParameterValue(parameter, refPriSysClass))
										{
											flag1 = true;
											this.Form.SelectedRows.ElementAt<DataGridViewRow>(i).Cells[dataGridColumnIndex2].Style.BackColor = Color.LightGray;
											tag.ParameterStatus.RefPriSysClassLocked = true;
										}
									}
									else if (!this.processedTypeIds.Contains(tag.IdType))
									{
										if (tag.IsMember)
										{
											flag1 = true;
										}
										else if (this.SetParameterValue(parameter, refPriSysClass))
										{
											flag1 = true;
											this.processedTypeIds.Add(tag.IdType);
											tag.ParameterStatus.RefPriSysClassLocked = true;
										}
									}
									else
									{
										flag1 = true;
										tag.ParameterStatus.RefPriSysClassLocked = true;
									}
									if (flag1)
									{
										if (name)
										{
											tag.RefPriSysNo1 = string.Empty;
											this.SetParameter(tag.Element, ParameterIds.RefPriSysNo1, string.Empty);
										}
										if (flag)
										{
											tag.RefPriSysNo2 = string.Empty;
											this.SetParameter(tag.Element, ParameterIds.RefPriSysNo2, string.Empty);
										}
										this.Form.SelectedRows.ElementAt<DataGridViewRow>(i).Tag = tag;
									}

								}
							}
						}

						IEnumerable<CodeStructure> codeStructures =
							from a in
								from DataGridViewRow a in this.Form.dataGridView1.Rows
								where a.Tag is CodeStructure
								select a.Tag as CodeStructure
							select a;


						writer.NumberSystems(codeStructures, false);
						writer.KeepSystemNumbers(codeStructures, false);

						List<DataGridViewRow> dataGridViewRows = (
							from a in this.Form.SelectedRows.Cast<DataGridViewRow>()
							where a.Tag is CodeStructure
							select a into b
							where !(b.Tag as CodeStructure).IsMember
							select b).ToList<DataGridViewRow>();
						try
						{
							for (int s = 0; s < dataGridViewRows.Count<DataGridViewRow>(); s++)
							{
								CodeStructure codeStructure = dataGridViewRows[s].Tag as CodeStructure;
								if (codeStructure != null)
								{
									int num5 = dataGridViewRows[s].Index;
									CodeStructure codeStructure1 = (
										from element in codeStructures
										where element.Element.Id == codeStructure.Element.Id
										select element).FirstOrDefault<CodeStructure>();
									if (codeStructure1 != null)
									{
										this.Form.dataGridView1.Rows[num5].Tag = codeStructure1;
										this.Form.dataGridView1.Rows[num5].Cells[dataGridColumnIndex2].Value = codeStructure.RefPriSysVisible;
										if (!CodeItemSelectors.CodeLookup.ContainsKey(codeStructure.RefPriSysClass))
										{
											this.Form.dataGridView1.Rows[num5].Cells[dataGridColumnIndex2].Style.BackColor = Color.PaleVioletRed;
										}
										else
										{
											this.Form.dataGridView1.Rows[num5].Cells[dataGridColumnIndex2].Style.BackColor =
												(codeStructure.ParameterStatus.RefPriSysClassLocked ? Color.LightGray : Color.White);
										}
										dataGridViewRows[s].Cells[columnIndex].Value = codeStructure.RefString;
										if (name && columnIndex1 != -1)
										{
											this.Form.dataGridView1.Rows[num5].Cells[columnIndex1].Value = codeStructure.RefPriSysNo1;
										}
										if (flag && columnIndex2 != -1)
										{
											this.Form.dataGridView1.Rows[num5].Cells[columnIndex2].Value = codeStructure.RefPriSysNo2;
										}
										int rowIndex = num5 + 1;
										for (int j = 0; j < codeStructure.Members.Count; j++)
										{
											CodeStructure tag1 = this.Form.dataGridView1.Rows[rowIndex].Tag as CodeStructure;
											if (tag1 != null)
											{
												this.Form.dataGridView1.Rows[rowIndex].Cells[dataGridColumnIndex2].Value =
													codeStructure.RefPriSysVisible;
												if (name && columnIndex1 != -1)
												{
													this.Form.dataGridView1.Rows[rowIndex].Cells[columnIndex1].Value = codeStructure.RefPriSysNo1;
												}
												tag1.RefPriSysClass = codeStructure.RefPriSysClass;
												this.Form.dataGridView1.Rows[rowIndex].Tag = tag1;
												rowIndex++;
											}
										}
									}
								}
							}
						}
						catch (Exception exception)
						{
							MessageBox.Show(exception.Message);
						}
						transaction.Commit();
					}
					break;
				case RequestId.ResetSysNo1:
					int num6 = CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(107058));
					int dataGridColumnIndex4 = CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(107049));
					using (Transaction transaction3 = new Transaction(this.Doc, ResourceStrings.LookupString(107284)))
					{
						transaction3.Start();
						for (int u = 0; u < this.Form.SelectedRows.Count; u++)
						{

							CodeStructure tag2 = this.Form.SelectedRows[u].Tag as CodeStructure;
							if (tag2 != null)
							{
								SharedParameterFactory.SetStringParameter(string.Empty, tag2.Element, ParameterIds.RefPriSysNo1);
								SharedParameterFactory.SetStringParameter(string.Empty, tag2.Element, ParameterIds.RefPriSysNo2);
								tag2.RefPriSysNo1 = "";
								tag2.RefPriSysNo2 = "";
								this.Form.SelectedRows[u].Cells[num6].Value = string.Empty;
								this.Form.SelectedRows[u].Cells[dataGridColumnIndex4].Value = string.Empty;
								this.Form.SelectedRows[u].Tag = tag2;
							}
						}
						transaction3.Commit();
					}
					break;
				case RequestId.ResetSysNo2:
					CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(107058));
					int dataGridColumnIndex5 = CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(107049));
					using (Transaction transaction4 = new Transaction(this.Doc, ResourceStrings.LookupString(152194)))
					{
						transaction4.Start();
						for (int v = 0; v < this.Form.SelectedRows.Count; v++)
						{
							CodeStructure tag3 = this.Form.SelectedRows[v].Tag as CodeStructure;
							if (tag3 != null)
							{
								SharedParameterFactory.SetStringParameter(string.Empty, tag3.Element, ParameterIds.RefPriSysNo2);
								tag3.RefPriSysNo2 = "";
								this.Form.SelectedRows[v].Cells[dataGridColumnIndex5].Value = string.Empty;
								this.Form.SelectedRows[v].Tag = tag3;
							}
						}
						transaction4.Commit();
					}
					break;
				case RequestId.ResetCompOccNo:
					int num8 = CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(107012));
					using (Transaction transaction5 = new Transaction(this.Doc, ResourceStrings.LookupString(152442)))
					{
						transaction5.Start();
						for (int w = 0; w < this.Form.SelectedRows.Count; w++)
						{
							CodeStructure tag4 = this.Form.SelectedRows[w].Tag as CodeStructure;
							if (tag4 != null)
							{
								SharedParameterFactory.SetStringParameter(string.Empty, tag4.Element, ParameterIds.RefCompOccNo);
								this.Form.SelectedRows[w].Cells[num8].Value = string.Empty;
								tag4.RefCompOccNo = "";
								this.Form.SelectedRows[w].Tag = tag4;
							}
						}
						transaction5.Commit();
					}
					break;
				case RequestId.ResetCompNo1:
					int dataGridColumnIndex7 = CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(107230));
					int num9 = CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(107193));
					using (Transaction transaction6 = new Transaction(this.Doc, ResourceStrings.LookupString(152402)))
					{
						transaction6.Start();
						for (int x = 0; x < this.Form.SelectedRows.Count; x++)
						{
							CodeStructure tag5 = this.Form.SelectedRows[x].Tag as CodeStructure;
							if (tag5 != null)
							{
								SharedParameterFactory.SetStringParameter(string.Empty, tag5.Element, ParameterIds.RefCompTypeNo1);
								SharedParameterFactory.SetStringParameter(string.Empty, tag5.Element, ParameterIds.RefCompTypeNo2);
								tag5.RefCompTypeNo1 = "";
								tag5.RefCompTypeNo2 = "";
								this.Form.SelectedRows[x].Cells[dataGridColumnIndex7].Value = string.Empty;
								this.Form.SelectedRows[x].Cells[num9].Value = string.Empty;
								this.Form.SelectedRows[x].Tag = tag5;
							}
						}
						transaction6.Commit();
					}
					break;
				case RequestId.ResetCompNo2:
					int dataGridColumnIndex8 = CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(107193));
					using (Transaction transaction7 = new Transaction(this.Doc, ResourceStrings.LookupString(152395)))
					{
						transaction7.Start();
						for (int y = 0; y < this.Form.SelectedRows.Count; y++)
						{
							CodeStructure tag6 = this.Form.SelectedRows[y].Tag as CodeStructure;
							if (tag6 != null)
							{
								SharedParameterFactory.SetStringParameter(string.Empty, tag6.Element, ParameterIds.RefCompTypeNo2);
								this.Form.SelectedRows[y].Cells[dataGridColumnIndex8].Value = string.Empty;
								tag6.RefCompTypeNo2 = "";
								this.Form.SelectedRows[y].Tag = tag6;
							}
						}
						transaction7.Commit();
					}
					break;
				case RequestId.OverrideRefCompClass:
					if (string.IsNullOrEmpty(this.Form.Settings.IdRefCompClass.ParameterKey))
					{
						MessageBox.Show(ResourceStrings.LookupString(152353), ResourceStrings.LookupString(152510));
					}
					else
					{
						int num10 = CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(106909));
						int dataGridColumnIndex9 = CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(107235));
						int columnIndex3 = CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(107230));
						int num11 = CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(107193));
						int columnIndex4 = CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(107012));
						bool name1 = this.Form.Settings.IdRefCompTypeNo1.Name == CodeTrackerUtils._Auto;
						bool flag1 = this.Form.Settings.IdRefCompTypeNo2.Name == CodeTrackerUtils._Auto;
						bool flag2 = this.Form.Settings.IdRefCompOccNo.Name == CodeTrackerUtils._Auto;
						using (Transaction transaction8 = new Transaction(this.Doc, ResourceStrings.LookupString(152231) + this.Form.Settings.IdRefCompClass.Name))
						{
							transaction8.Start();
							this.GlobalSettings = GlobalSettingsEx.GetSettings(this.Doc, false);
							ParameterWriter writer1 = new ParameterWriter(this.Doc, this.Form.Settings);
							for (int z = 0; z < this.Form.SelectedRows.Count<DataGridViewRow>(); z++)
							{
								CodeStructure codeStructure2 = this.Form.SelectedRows.ElementAt<DataGridViewRow>(z).Tag as CodeStructure;
								if (codeStructure2 != null)
								{
									Parameter parameter1;
									if (!CodeTrackerUtils.HasParameterDataSource(codeStructure2, PropertyId.RefCompClass, this.Form.Settings.IdRefCompClass, out parameter1) && (parameter1 = codeStructure2.Element.get_Parameter(ParameterIds.RefCompClass)) == null)
									{
										MessageBox.Show(ResourceStrings.LookupString(152236));
										transaction8.RollBack();
										return;
									}

									if (parameter1.IsReadOnly)
									{
										MessageBox.Show(ResourceStrings.LookupString(152494));
										transaction8.RollBack();
										return;
									}

									if (SharedParameterFactory.ElementIsAvailable(parameter1.Element, out string a))
									{
										if (this.IsFireRatedDoor(codeStructure2))
										{
											codeStructure2.RefCompClass = ResourceStrings.LookupString(114863);
											this.Form.SelectedRows.ElementAt<DataGridViewRow>(z).Tag = codeStructure2;
										}
										else
										{
											CodeTrackerUtils.GetRefCompClass2b(codeStructure2);
											string refCompClass2 = this.GetRefCompClassValue(codeStructure2, parameter1);
											bool flag3 = false;
											if (!(parameter1.Element is ElementType))
											{
												if (this.SetParameterValue(parameter1, refCompClass2))
												{
													flag3 = true;
													codeStructure2.ParameterStatus.RefCompClassLocked = true;
												}
											}
											else if (!this.processedTypeIds.Contains(codeStructure2.IdType))
											{
												if (this.SetParameterValue(parameter1, refCompClass2))
												{
													this.processedTypeIds.Add(codeStructure2.IdType);
													codeStructure2.ParameterStatus.RefCompClassLocked = true;
													flag3 = true;
												}
											}
											else
											{
												codeStructure2.ParameterStatus.RefCompClassLocked = true;
												flag3 = true;
											}
											if (flag3)
											{
												CodeTrackerUtils.GetRefCompType(codeStructure2, this.Form.Settings, this.GlobalSettings.IdDoorFireRating);
												if (name1)
												{
													codeStructure2.RefCompTypeNo1 = string.Empty;
													this.SetParameter(codeStructure2.Element, ParameterIds.RefCompTypeNo1, string.Empty);
												}
												if (flag1)
												{
													codeStructure2.RefCompTypeNo2 = string.Empty;
													this.SetParameter(codeStructure2.Element, ParameterIds.RefCompTypeNo2, string.Empty);
												}
												if (flag2)
												{
													codeStructure2.RefCompOccNo = string.Empty;
													this.SetParameter(codeStructure2.Element, ParameterIds.RefCompOccNo, string.Empty);
												}
												this.Form.SelectedRows.ElementAt<DataGridViewRow>(z).Tag = codeStructure2;
											}
										}
									}
								}
							}

							IEnumerable<CodeStructure> codeStructures1 =
								from a in
									from DataGridViewRow a in this.Form.dataGridView1.Rows
									where a.Tag is CodeStructure
									select a.Tag as CodeStructure
								select a;

							writer1.NumberComponents(codeStructures1, false);
							writer1.NumberTypes(codeStructures1, false);
							writer1.KeepOccurrenceNumbers(codeStructures1, false);
							writer1.KeepTypeNumbers(codeStructures1, false);

							IEnumerable<ElementId> elementIds = (
								from a in this.Form.SelectedRows.Cast<DataGridViewRow>()
								where a.Tag is CodeStructure
								select a).Select<DataGridViewRow, ElementId>(
									(DataGridViewRow a) => ((CodeStructure) a.Tag).Element.Id);

							for (int aa = 0; aa < this.Form.dataGridView1.Rows.Count; aa++)
							{
								CodeStructure codeStructure3 = this.Form.dataGridView1.Rows[aa].Tag as CodeStructure;
								if (codeStructure3 != null && elementIds.Contains<ElementId>(codeStructure3.Element.Id))

								{
									CodeStructure codeStructure4 = (
										from element in codeStructures1
										where element.Element.Id == codeStructure3.Element.Id
										select element).FirstOrDefault<CodeStructure>();
									if (codeStructure4 != null)
									{
										this.Form.dataGridView1.Rows[aa].Tag = codeStructure4;
										this.Form.dataGridView1.Rows[aa].Cells[dataGridColumnIndex9].Value = codeStructure3.RefCompClassVisible;
										if (!CodeItemSelectors2.RuleSetCodeMap.ContainsKey(codeStructure3.RefCompClass))
										{
											this.Form.dataGridView1.Rows[aa].Cells[dataGridColumnIndex9].Style.BackColor = Color.PaleVioletRed;
										}
										else
										{
											this.Form.dataGridView1.Rows[aa].Cells[dataGridColumnIndex9].Style.BackColor =
												(codeStructure3.ParameterStatus.RefCompClassLocked ? Color.LightGray : Color.White);
										}
										if (num10 != -1)
										{
											this.Form.dataGridView1.Rows[aa].Cells[num10].Value = codeStructure3.RefString;
										}
										if (name1 && columnIndex3 != -1)
										{
											this.Form.dataGridView1.Rows[aa].Cells[columnIndex3].Value = codeStructure3.RefCompTypeNo1;
										}
										if (flag1 && num11 != -1)
										{
											this.Form.dataGridView1.Rows[aa].Cells[num11].Value = codeStructure3.RefCompTypeNo2;
										}
										if (flag2 && columnIndex4 != -1)
										{
											this.Form.dataGridView1.Rows[aa].Cells[columnIndex4].Value = codeStructure3.RefCompOccNo;
										}
									}
								}
							}
							transaction8.Commit();
						}
					}
					break;
				case RequestId.OverrideRefPriSysComp:
					{
						ParameterData idRefPriSysComp = this.Form.Settings.IdRefPriSysComp;
						if (string.IsNullOrEmpty(idRefPriSysComp.ParameterKey))
						{
							MessageBox.Show(ResourceStrings.LookupString(152449), ResourceStrings.LookupString(152510));
							break;
						}
						int dataGridColumnIndex11 = CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(107126));
						CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(152263));
						int columnIndex5 = CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(106909));
						using (Transaction transaction9 = new Transaction(this.Doc, ResourceStrings.LookupString(152231) + this.Form.Settings.IdRefPriSysComp.Name))
						{
							transaction9.Start();
							for (int ac = 0; ac < this.Form.SelectedRows.Count<DataGridViewRow>(); ac++)
							{
								CodeStructure tag7 = this.Form.SelectedRows.ElementAt<DataGridViewRow>(ac).Tag as CodeStructure;
								if (tag7 != null && SharedParameterFactory.ElementIsAvailable(tag7.Element, out string str1))
								{
									if (ac == 0 && !CodeTrackerUtils.ParameterValid(tag7, this.Form.Settings.IdRefPriSysComp, out str1))
									{
										MessageBox.Show(str1);
										transaction9.RollBack();
										return;
									}
									bool flag4 = false;
									if (idRefPriSysComp.Instance)
									{
										if (!tag7.IsMember && this.SetParameterData(tag7.Element, idRefPriSysComp, tag7.RefPriSysComp))
										{
											flag4 = true;
										}
									}
									else if (!this.processedTypeIds.Contains(tag7.IdType))
									{
										if (this.SetParameterData(tag7.ElementType, idRefPriSysComp, tag7.RefPriSysComp))
										{
											this.processedTypeIds.Add(tag7.IdType);
											flag4 = true;
										}
									}
									else
									{
										flag4 = true;
									}
									if (tag7.IsMember || flag4)
									{
										this.Form.SelectedRows.ElementAt<DataGridViewRow>(ac).Cells[dataGridColumnIndex11].Value = tag7.System.RefPriSysCompVisible;
										this.Form.SelectedRows.ElementAt<DataGridViewRow>(ac).Cells[dataGridColumnIndex11].Style.BackColor = Color.LightGray;
										if (columnIndex5 != -1)
										{
											this.Form.SelectedRows.ElementAt<DataGridViewRow>(ac).Cells[columnIndex5].Value = tag7.System.RefString;
										}
									}
								}
							}
							transaction9.Commit();
						}
					}
					break;
				case RequestId.Accept:
					try
					{
						CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(106909));
						int num12 = 0;
						using (Transaction transaction10 = new Transaction(this.Doc, ResourceStrings.LookupString(158748)))
						{
							transaction10.Start();
							this.GlobalSettings = GlobalSettingsEx.GetSettings(this.Doc, false);
							for (int ad = 0; ad < this.Form.dataGridView1.Rows.Count; ad++)
							{
								CodeStructure codeStructure = this.Form.dataGridView1.Rows[ad].Tag as CodeStructure;
								if (codeStructure != null && SharedParameterFactory.ElementIsAvailable(codeStructure.Element, out string str2))
								{
									this.SetParameter(codeStructure.Element, ParameterIds.RefComplex, codeStructure.RefComplex);
									string str3 = this.TrimLocationPrefix(codeStructure.RefPriSysLoc);
									this.SetParameter(codeStructure.Element, ParameterIds.RefPriSysLoc, str3);
									this.SetParameter(codeStructure.Element, ParameterIds.RefPriSysComp, codeStructure.RefPriSysComp);
									this.SetParameter(codeStructure.Element, ParameterIds.RefPriSysClass, codeStructure.RefPriSysClass);
									this.SetParameter(codeStructure.Element, ParameterIds.RefPriSysNo1, codeStructure.RefPriSysNo1);
									this.SetParameter(codeStructure.Element, ParameterIds.RefPriSysNo2, codeStructure.RefPriSysNo2);
									this.SetParameter(codeStructure.Element, ParameterIds.RefCompOccNo, codeStructure.RefCompOccNo);
									this.SetParameter(codeStructure.Element, ParameterIds.RefCompClass, codeStructure.RefCompClass);
									this.SetParameter(codeStructure.Element, ParameterIds.RefCompTypeNo1, codeStructure.RefCompTypeNo1);
									this.SetParameter(codeStructure.Element, ParameterIds.RefCompTypeNo2, codeStructure.RefCompTypeNo2);
									this.SetParameter(codeStructure.Element, ParameterIds.RefString, codeStructure.RefString);
									this.SetParameter(codeStructure.Element, ParameterIds.RefPriSysOcc, codeStructure.RefPriSysOcc);
									this.SetParameter(codeStructure.Element, ParameterIds.RefCompOcc, codeStructure.RefCompOcc);
									this.SetParameter(codeStructure.Element, ParameterIds.RefCompType, codeStructure.RefCompType);
									this.SetParameter(codeStructure.Element, ParameterIds.RefStringHist1, codeStructure.RefStringHist1);
									this.SetParameter(codeStructure.Element, ParameterIds.RefStringHist2, codeStructure.RefStringHist2);
									this.UpdateIfcParameters(codeStructure);
									num12++;
								}
							}

							transaction10.Commit();
						}
						MessageBox.Show(ResourceStrings.LookupString(158732) + num12.ToString() + ResourceStrings.LookupString(158965));
					}
					catch (Exception exception1)
					{
						MessageBox.Show(exception1.Message);
					}
					break;
				case RequestId.OverrideNone:
				case RequestId.RefStringOverrideFormat:
				case RequestId.AutoNumber:
				case RequestId.CopyDown:
				case RequestId.SelectAllElements:
				case RequestId.GetCurrentView:
				case RequestId.RefreshView:
				case RequestId.CloseDialog:
					break;
				default:
					return;
			}
		}

		public string GetName()
		{
			return ResourceStrings.LookupString(158947);
		}

		private string TrimLocationPrefix(string a)
		{
			if (string.IsNullOrEmpty(a))
			{
				return a;
			}
			return a.TrimStart(new char[] {'+'});
		}

		private bool IsFireRatedDoor(CodeStructure a)
		{
			if (a.Element.Category.Id == new ElementId(BuiltInCategory.OST_Doors))
			{
				if (CodeTrackerUtils.GetParameterDataValue(a, this.GlobalSettings.IdDoorFireRating, out string parameterDataValue) &&
				    parameterDataValue.Count<char>((char c) => char.IsDigit(c)) > 1)
				{
					return true;
				}
				if (CodeTrackerUtils.GetFireRating(a, out string fireRating))
				{
					return true;
				}
			}
			return false;
		}

		private void UpdateIfcParameters(CodeStructure a)
		{
			if (a == null)
			{
				return;
			}
			Element element = a.Element;
			if (element == null || !element.IsValidObject)
			{
				return;
			}
			if (this.GlobalSettings.UpdateIfcName)
			{
				this.SetParameter(a.Element, ParameterIds.IfcName, a.RefCompType);
			}
			if (this.GlobalSettings.UpdateIfcReference)
			{
				this.SetParameter(a.Element, ParameterIds.IfcReference, a.RefString);
			}
			if (this.GlobalSettings.UpdateIfcClassification)
			{
				this.SetParameter(a.Element, ParameterIds.ClassificationCode, a.ClassificationCode);
			}
			if (this.GlobalSettings.UpdateIfcLayer)
			{
				this.SetParameter(a.Element, ParameterIds.IfcPresentationLayer, a.RefPriSysClass);
			}
		}

		private string GetRefPriSysClassValue(CodeStructure a, Parameter c)
		{
			string refPriSysClass = a.RefPriSysClass;
			if (!string.IsNullOrEmpty(a.RefPriSysClassOld))
			{
				string value;
				if (!CodeTrackerUtils.GetNonEmptyParameterString(c, out value))
				{
					return refPriSysClass;
				}
				if (CodeTrackerUtils.GetRefPriSysClass(a, this.Form.Settings, out string str))
				{
					string str1 = value.Remove(0, str.Length);
					return a.RefPriSysClass + str1;
				}
			}
			return refPriSysClass;
		}

		private string GetRefCompClassValue(CodeStructure a, Parameter c)
		{
			string refCompClass = a.RefCompClass;
			if (!string.IsNullOrEmpty(a.RefCompClassOld))
			{
				if (!CodeTrackerUtils.GetNonEmptyParameterString(c, out string value))
				{
					return refCompClass;
				}
				if (CodeTrackerUtils.GetRefCompClass(a, this.Form.Settings, out string str))
				{
					string str1 = value.Remove(0, str.Length);
					if (str1.Count<char>() > 0 && char.IsLetter(str1[0]))
					{
						str1 = "";
					}
					return a.RefCompClass + str1;
				}
			}
			return refCompClass;
		}

		private bool SetParameter(Element a, Guid c, string e)
		{
			if (a == null)
			{
				return false;
			}
			if (!a.IsValidObject)
			{
				return false;
			}
			Parameter parameter = a.get_Parameter(c);
			if (parameter == null)
			{
				return false;
			}
			if (parameter.IsReadOnly)
			{
				return false;
			}
			bool flag = parameter.Set(e);
			return flag;
		}

		private bool SetParameterValue(Parameter a, string c)
		{
			if (a == null)
			{
				return false;
			}
			if (a.IsReadOnly)
			{
				return false;
			}
			bool flag = a.Set(c);
			return flag;
		}

		private bool SetBuiltInParameter(Element a, BuiltInParameter c, string e)
		{
			Parameter parameter;
			if (a == null)
			{
				return false;
			}
			if (!a.IsValidObject)
			{
				return false;
			}
			Parameter parameter1 = a.get_Parameter(c);
			if (parameter1 == null)
			{
				return false;
			}
			else
			{
				parameter = parameter1;
			}
			if (parameter.IsReadOnly)
			{
				return false;
			}
			if (parameter.StorageType == StorageType.ElementId)
			{
				return false;
			}
			return parameter.Set(e);
		}

		private bool SetParameterData(Element a, ParameterData c, string e)
		{
			if (c == null || string.IsNullOrEmpty(c.ParameterKey))
			{
				return false;
			}
			bool flag1 = CodeTrackerUtils.ParseValue(c.ParameterKey, out object data);
			if (!flag1)
			{
				return false;
			}
			if (data is Guid)
			{
				Guid guid = (Guid) data;
				return this.SetParameter(a, guid, e);
			}
			if (data is ElementId elementId)
			{
				if (Enum.TryParse<BuiltInParameter>(elementId.IntegerValue.ToString(), true, out BuiltInParameter builtInParameter) &&
				    Enum.IsDefined(typeof(BuiltInParameter), builtInParameter))
				{
					return this.SetBuiltInParameter(a, builtInParameter, e);
				}
			}
			return false;
		}
	}
}
