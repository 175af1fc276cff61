/*
 * Runs the add-in's grid commands inside Revit's API context. As the IExternalEventHandler,
 * Execute takes one pending RequestId from the interlocker and branches on it. The branches run
 * classification, override system or component classes on the selected grid rows, clear number
 * fields, or write every row's values to element parameters. Each grid row's Tag carries a
 * CodeStructure, and columns are found by header text. Model changes are made in a Transaction,
 * after which the grid cells are refreshed from the updated structures. processedTypeIds is reset
 * per request, and GlobalSettings is loaded only by the component-class and Accept branches, which
 * later helpers read.
 */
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
	/// <summary>
	/// Bridges form actions to model edits; it holds no result between requests except the form and
	/// document references set by Execute.
	/// </summary>
	public class RequestHandler : IExternalEventHandler
	{
		/// <summary>
		/// Holds the pending request; Take in Execute consumes it, so each raised event handles one
		/// request.
		/// </summary>
		private readonly RequestInterlocker request = new RequestInterlocker();

		private UIDocument uidoc;

		private Document doc;

		private CodeUI form;

		private GlobalSettingsEx globalSettings;

		/// <summary>
		/// Ids of element types whose type-level parameter was already written in the current
		/// request, so rows sharing a type write it only once.
		/// </summary>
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

		/// <summary>
		/// Null until the OverrideRefCompClass or Accept branch loads it; IsFireRatedDoor,
		/// GetRefCompType and UpdateIfcParameters read it, so they must run after that load.
		/// </summary>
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
			// Document references are refreshed on every call, so a request acts on whichever
			// document is active when Revit runs the event.
			this.Uidoc = app.ActiveUIDocument;
			this.Doc = this.Uidoc.Document;
			// A fresh list per request keeps type ids from an earlier request from suppressing
			// writes in this one.
			this.processedTypeIds = new List<ElementId>();
			switch (this.Request.Take())
			{
				case RequestId.TFMAnalyze:
					try
					{
						// Classification needs a chosen category; without one only a message is
						// shown and nothing runs.
						if (this.Form.CategoryItem == null)
						{
							MessageBox.Show(ResourceStrings.LookupString(152301));
						}
						else
						{
							ProgressDialog progressDialog = new ProgressDialog();
							ClassificationPresenter presenter = new ClassificationPresenter(this.Uidoc, this.Form, progressDialog);
							// RunClassification is reached only when the presenter accepts the
							// active project.
							if (presenter.ValidateActiveProject())
							{
								presenter.RunClassification();
							}
						}
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message + Environment.NewLine + ex.StackTrace);
						// After showing the details the exception is rethrown, so Revit still
						// receives it.
						throw;
					}
					break;
				case RequestId.OverrideRefPriSysClass:

					// Only refStringColumn, sysClassColumn, sysNo1Column and sysNo2Column are used
					// below; the two numbers are compared with -1 later, which this code treats as
					// a missing column.
					int refStringColumn = CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(106909));
					CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(152263));
					CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(152247));
					int sysClassColumn = CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(107091));
					int sysNo1Column = CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(107058));
					int sysNo2Column = CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(107049));
					ParameterWriter writer = new ParameterWriter(this.Doc, this.Form.Settings);

					// When a number parameter is configured as _Auto, its stored value is cleared
					// for each overridden row so that numbering can fill it again.
					bool autoSysNo1 = this.Form.Settings.IdRefPriSysNo1.Name == CodeTrackerUtils._Auto;
					bool autoSysNo2 = this.Form.Settings.IdRefPriSysNo2.Name == CodeTrackerUtils._Auto;
					using (Transaction transaction = new Transaction(this.Doc, ResourceStrings.LookupString(152231) + this.Form.Settings.IdRefPriSysClass.Name))
					{
						transaction.Start();
						for (int i = 0; i < this.Form.SelectedRows.Count(); i++)
						{
							CodeStructure tag = this.Form.SelectedRows.ElementAt(i).Tag as CodeStructure;
							// Member rows are skipped here; their class is copied from their
							// parent row in the refresh loop below.
							if (tag != null && !tag.IsMember)
							{
								Parameter parameter;
								// A row without a usable data source rolls back the whole
								// transaction, discarding writes already made for earlier rows,
								// and ends the request.
								if (!CodeTrackerUtils.HasParameterDataSource(tag, PropertyId.RefPriSysClass, this.Form.Settings.IdRefPriSysClass, out parameter))
								{
									MessageBox.Show(ResourceStrings.LookupString(152236));
									transaction.RollBack();
									return;
								}
								// Read-only parameters and unavailable elements are skipped
								// silently, leaving valueSet false for that row.
								if (!parameter.IsReadOnly && SharedParameterFactory.ElementIsAvailable(parameter.Element, out _))
								{
									CodeTrackerUtils.GetRefPriSysClassPA(tag);
									string refPriSysClass = this.GetRefPriSysClassValue(tag, parameter);
									bool valueSet = false;
									// An instance parameter is written for each row and its cell
									// greyed. A type parameter is written only for the first row
									// of each type. Example: three selected rows of type T write
									// once on the first row, and the next two only take the else
									// branch that marks them locked.
									if (!(parameter.Element is ElementType))
									{
										if (tag.IsMember)
										{
											valueSet = true;
										}
										else if (this.SetParameterValue(parameter, refPriSysClass))
										{
											valueSet = true;
											this.Form.SelectedRows.ElementAt(i).Cells[sysClassColumn].Style.BackColor = Color.LightGray;
											tag.ParameterStatus.RefPriSysClassLocked = true;
										}
									}
									else if (!this.processedTypeIds.Contains(tag.IdType))
									{
										if (tag.IsMember)
										{
											valueSet = true;
										}
										else if (this.SetParameterValue(parameter, refPriSysClass))
										{
											valueSet = true;
											this.processedTypeIds.Add(tag.IdType);
											tag.ParameterStatus.RefPriSysClassLocked = true;
										}
									}
									else
									{
										valueSet = true;
										tag.ParameterStatus.RefPriSysClassLocked = true;
									}
									// Clearing auto numbers both on the tag and on the element
									// keeps the two in step before the writer renumbers.
									if (valueSet)
									{
										if (autoSysNo1)
										{
											tag.RefPriSysNo1 = string.Empty;
											this.SetParameter(tag.Element, ParameterIds.RefPriSysNo1, string.Empty);
										}
										if (autoSysNo2)
										{
											tag.RefPriSysNo2 = string.Empty;
											this.SetParameter(tag.Element, ParameterIds.RefPriSysNo2, string.Empty);
										}
										this.Form.SelectedRows.ElementAt(i).Tag = tag;
									}

								}
							}
						}

						// Covers every tagged row in the grid, not only the selection. The query
						// is deferred, so each later enumeration reads the row tags again.
						IEnumerable<CodeStructure> codeStructures =
							from a in
								from DataGridViewRow a in this.Form.dataGridView1.Rows
								where a.Tag is CodeStructure
								select a.Tag as CodeStructure
							select a;


						// Both writer calls receive the same structures, in this order, with the
						// same false flag.
						writer.NumberSystems(codeStructures, false);
						writer.KeepSystemNumbers(codeStructures, false);

						// Keeps only selected non-member rows; these are the parents whose cells
						// and member rows get refreshed.
						List<DataGridViewRow> selectedRows = (
							from a in this.Form.SelectedRows.Cast<DataGridViewRow>()
							where a.Tag is CodeStructure
							select a into b
							where !(b.Tag as CodeStructure).IsMember
							select b).ToList();
						try
						{
							for (int i = 0; i < selectedRows.Count(); i++)
							{
								CodeStructure codeStructure = selectedRows[i].Tag as CodeStructure;
								if (codeStructure != null)
								{
									int rowIndex = selectedRows[i].Index;
									// Finds the structure for this element among all grid tags by
									// element id; the first match becomes the row's tag.
									CodeStructure numbered = (
										from element in codeStructures
										where element.Element.Id == codeStructure.Element.Id
										select element).FirstOrDefault();
									if (numbered != null)
									{
										this.Form.dataGridView1.Rows[rowIndex].Tag = numbered;
										this.Form.dataGridView1.Rows[rowIndex].Cells[sysClassColumn].Value = codeStructure.RefPriSysVisible;
										// The cell turns PaleVioletRed when the class is not a key
										// of CodeLookup; otherwise it is grey if locked and white
										// if not.
										if (!CodeItemSelectors.CodeLookup.ContainsKey(codeStructure.RefPriSysClass))
										{
											this.Form.dataGridView1.Rows[rowIndex].Cells[sysClassColumn].Style.BackColor = Color.PaleVioletRed;
										}
										else
										{
											this.Form.dataGridView1.Rows[rowIndex].Cells[sysClassColumn].Style.BackColor =
												(codeStructure.ParameterStatus.RefPriSysClassLocked ? Color.LightGray : Color.White);
										}
										selectedRows[i].Cells[refStringColumn].Value = codeStructure.RefString;
										if (autoSysNo1 && sysNo1Column != -1)
										{
											this.Form.dataGridView1.Rows[rowIndex].Cells[sysNo1Column].Value = codeStructure.RefPriSysNo1;
										}
										if (autoSysNo2 && sysNo2Column != -1)
										{
											this.Form.dataGridView1.Rows[rowIndex].Cells[sysNo2Column].Value = codeStructure.RefPriSysNo2;
										}
										// Member rows are read starting right below the parent,
										// one per entry in Members. Example: a parent at row 5
										// with two members updates rows 6 and 7 with the parent's
										// class and, when auto, its SysNo1.
										int memberRowIndex = rowIndex + 1;
										for (int j = 0; j < codeStructure.Members.Count; j++)
										{
											CodeStructure member = this.Form.dataGridView1.Rows[memberRowIndex].Tag as CodeStructure;
											if (member != null)
											{
												this.Form.dataGridView1.Rows[memberRowIndex].Cells[sysClassColumn].Value =
													codeStructure.RefPriSysVisible;
												if (autoSysNo1 && sysNo1Column != -1)
												{
													this.Form.dataGridView1.Rows[memberRowIndex].Cells[sysNo1Column].Value = codeStructure.RefPriSysNo1;
												}
												member.RefPriSysClass = codeStructure.RefPriSysClass;
												this.Form.dataGridView1.Rows[memberRowIndex].Tag = member;
												memberRowIndex++;
											}
										}
									}
								}
							}
						}
						catch (Exception exception)
						{
							// A refresh error only shows a message; the commit below still keeps
							// the parameter writes.
							MessageBox.Show(exception.Message);
						}
						transaction.Commit();
					}
					break;
				// Clearing SysNo1 also clears SysNo2, both on the element and in the grid, for
				// every selected row including members.
				case RequestId.ResetSysNo1:
					int no1Column = CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(107058));
					int no2Column = CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(107049));
					using (Transaction transaction = new Transaction(this.Doc, ResourceStrings.LookupString(107284)))
					{
						transaction.Start();
						for (int i = 0; i < this.Form.SelectedRows.Count; i++)
						{

							CodeStructure tag = this.Form.SelectedRows[i].Tag as CodeStructure;
							if (tag != null)
							{
								SharedParameterFactory.SetStringParameter(string.Empty, tag.Element, ParameterIds.RefPriSysNo1);
								SharedParameterFactory.SetStringParameter(string.Empty, tag.Element, ParameterIds.RefPriSysNo2);
								tag.RefPriSysNo1 = "";
								tag.RefPriSysNo2 = "";
								this.Form.SelectedRows[i].Cells[no1Column].Value = string.Empty;
								this.Form.SelectedRows[i].Cells[no2Column].Value = string.Empty;
								this.Form.SelectedRows[i].Tag = tag;
							}
						}
						transaction.Commit();
					}
					break;
				// Clears only SysNo2; the SysNo1 column lookup result is not used.
				case RequestId.ResetSysNo2:
					CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(107058));
					int sysNo2ResetColumn = CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(107049));
					using (Transaction transaction = new Transaction(this.Doc, ResourceStrings.LookupString(152194)))
					{
						transaction.Start();
						for (int i = 0; i < this.Form.SelectedRows.Count; i++)
						{
							CodeStructure tag = this.Form.SelectedRows[i].Tag as CodeStructure;
							if (tag != null)
							{
								SharedParameterFactory.SetStringParameter(string.Empty, tag.Element, ParameterIds.RefPriSysNo2);
								tag.RefPriSysNo2 = "";
								this.Form.SelectedRows[i].Cells[sysNo2ResetColumn].Value = string.Empty;
								this.Form.SelectedRows[i].Tag = tag;
							}
						}
						transaction.Commit();
					}
					break;
				// Clears the component occurrence number on each selected element, tag and cell.
				case RequestId.ResetCompOccNo:
					int occNoColumn = CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(107012));
					using (Transaction transaction = new Transaction(this.Doc, ResourceStrings.LookupString(152442)))
					{
						transaction.Start();
						for (int i = 0; i < this.Form.SelectedRows.Count; i++)
						{
							CodeStructure tag = this.Form.SelectedRows[i].Tag as CodeStructure;
							if (tag != null)
							{
								SharedParameterFactory.SetStringParameter(string.Empty, tag.Element, ParameterIds.RefCompOccNo);
								this.Form.SelectedRows[i].Cells[occNoColumn].Value = string.Empty;
								tag.RefCompOccNo = "";
								this.Form.SelectedRows[i].Tag = tag;
							}
						}
						transaction.Commit();
					}
					break;
				// Like ResetSysNo1, clearing type number 1 also clears type number 2.
				case RequestId.ResetCompNo1:
					int typeNo1Column = CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(107230));
					int typeNo2Column = CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(107193));
					using (Transaction transaction = new Transaction(this.Doc, ResourceStrings.LookupString(152402)))
					{
						transaction.Start();
						for (int i = 0; i < this.Form.SelectedRows.Count; i++)
						{
							CodeStructure tag = this.Form.SelectedRows[i].Tag as CodeStructure;
							if (tag != null)
							{
								SharedParameterFactory.SetStringParameter(string.Empty, tag.Element, ParameterIds.RefCompTypeNo1);
								SharedParameterFactory.SetStringParameter(string.Empty, tag.Element, ParameterIds.RefCompTypeNo2);
								tag.RefCompTypeNo1 = "";
								tag.RefCompTypeNo2 = "";
								this.Form.SelectedRows[i].Cells[typeNo1Column].Value = string.Empty;
								this.Form.SelectedRows[i].Cells[typeNo2Column].Value = string.Empty;
								this.Form.SelectedRows[i].Tag = tag;
							}
						}
						transaction.Commit();
					}
					break;
				// Clears only component type number 2.
				case RequestId.ResetCompNo2:
					int typeNo2ResetColumn = CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(107193));
					using (Transaction transaction = new Transaction(this.Doc, ResourceStrings.LookupString(152395)))
					{
						transaction.Start();
						for (int i = 0; i < this.Form.SelectedRows.Count; i++)
						{
							CodeStructure tag = this.Form.SelectedRows[i].Tag as CodeStructure;
							if (tag != null)
							{
								SharedParameterFactory.SetStringParameter(string.Empty, tag.Element, ParameterIds.RefCompTypeNo2);
								this.Form.SelectedRows[i].Cells[typeNo2ResetColumn].Value = string.Empty;
								tag.RefCompTypeNo2 = "";
								this.Form.SelectedRows[i].Tag = tag;
							}
						}
						transaction.Commit();
					}
					break;
				case RequestId.OverrideRefCompClass:
					// Without a configured parameter key no transaction is opened and only a
					// message is shown.
					if (string.IsNullOrEmpty(this.Form.Settings.IdRefCompClass.ParameterKey))
					{
						MessageBox.Show(ResourceStrings.LookupString(152353), ResourceStrings.LookupString(152510));
					}
					else
					{
						int compRefStringColumn = CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(106909));
						int compClassColumn = CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(107235));
						int compTypeNo1Column = CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(107230));
						int compTypeNo2Column = CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(107193));
						int compOccNoColumn = CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(107012));
						bool autoTypeNo1 = this.Form.Settings.IdRefCompTypeNo1.Name == CodeTrackerUtils._Auto;
						bool autoTypeNo2 = this.Form.Settings.IdRefCompTypeNo2.Name == CodeTrackerUtils._Auto;
						bool autoOccNo = this.Form.Settings.IdRefCompOccNo.Name == CodeTrackerUtils._Auto;
						using (Transaction transaction = new Transaction(this.Doc, ResourceStrings.LookupString(152231) + this.Form.Settings.IdRefCompClass.Name))
						{
							transaction.Start();
							// Settings are loaded before the loop because IsFireRatedDoor and
							// GetRefCompType read the door fire rating id from them.
							this.GlobalSettings = GlobalSettingsEx.GetSettings(this.Doc, false);
							ParameterWriter compWriter = new ParameterWriter(this.Doc, this.Form.Settings);
							for (int i = 0; i < this.Form.SelectedRows.Count(); i++)
							{
								CodeStructure tag = this.Form.SelectedRows.ElementAt(i).Tag as CodeStructure;
								if (tag != null)
								{
									Parameter parameter;
									// When the configured data source is not found, the shared
									// RefCompClass parameter is used instead; only if both are
									// missing does the request roll back.
									if (!CodeTrackerUtils.HasParameterDataSource(tag, PropertyId.RefCompClass, this.Form.Settings.IdRefCompClass, out parameter) && (parameter = tag.Element.get_Parameter(ParameterIds.RefCompClass)) == null)
									{
										MessageBox.Show(ResourceStrings.LookupString(152236));
										transaction.RollBack();
										return;
									}

									// Unlike the system class branch, a read-only parameter here
									// rolls back all rows and ends the request.
									if (parameter.IsReadOnly)
									{
										MessageBox.Show(ResourceStrings.LookupString(152494));
										transaction.RollBack();
										return;
									}

									if (SharedParameterFactory.ElementIsAvailable(parameter.Element, out _))
									{
										// Fire-rated doors get a fixed class string on the tag
										// only; no parameter is written and the class is not
										// marked locked.
										if (this.IsFireRatedDoor(tag))
										{
											tag.RefCompClass = ResourceStrings.LookupString(114863);
											this.Form.SelectedRows.ElementAt(i).Tag = tag;
										}
										else
										{
											CodeTrackerUtils.GetRefCompClass2b(tag);
											string refCompClass = this.GetRefCompClassValue(tag, parameter);
											bool valueSet = false;
											// Same instance/type split as the system class branch:
											// instance parameters are written per row, type
											// parameters once per type id.
											if (!(parameter.Element is ElementType))
											{
												if (this.SetParameterValue(parameter, refCompClass))
												{
													valueSet = true;
													tag.ParameterStatus.RefCompClassLocked = true;
												}
											}
											else if (!this.processedTypeIds.Contains(tag.IdType))
											{
												if (this.SetParameterValue(parameter, refCompClass))
												{
													this.processedTypeIds.Add(tag.IdType);
													tag.ParameterStatus.RefCompClassLocked = true;
													valueSet = true;
												}
											}
											else
											{
												tag.ParameterStatus.RefCompClassLocked = true;
												valueSet = true;
											}
											if (valueSet)
											{
												// The component type is recomputed only for rows
												// whose class was set, before their auto numbers are
												// cleared.
												CodeTrackerUtils.GetRefCompType(tag, this.Form.Settings, this.GlobalSettings.IdDoorFireRating);
												if (autoTypeNo1)
												{
													tag.RefCompTypeNo1 = string.Empty;
													this.SetParameter(tag.Element, ParameterIds.RefCompTypeNo1, string.Empty);
												}
												if (autoTypeNo2)
												{
													tag.RefCompTypeNo2 = string.Empty;
													this.SetParameter(tag.Element, ParameterIds.RefCompTypeNo2, string.Empty);
												}
												if (autoOccNo)
												{
													tag.RefCompOccNo = string.Empty;
													this.SetParameter(tag.Element, ParameterIds.RefCompOccNo, string.Empty);
												}
												this.Form.SelectedRows.ElementAt(i).Tag = tag;
											}
										}
									}
								}
							}

							// Again all tagged rows, deferred, so the writer sees the tags as they
							// stand after the loop above.
							IEnumerable<CodeStructure> codeStructures =
								from a in
									from DataGridViewRow a in this.Form.dataGridView1.Rows
									where a.Tag is CodeStructure
									select a.Tag as CodeStructure
								select a;

							// Numbering runs before the Keep calls, all over the whole grid and
							// with the false flag.
							compWriter.NumberComponents(codeStructures, false);
							compWriter.NumberTypes(codeStructures, false);
							compWriter.KeepOccurrenceNumbers(codeStructures, false);
							compWriter.KeepTypeNumbers(codeStructures, false);

							// Deferred as well; each Contains call below re-enumerates the current
							// selection.
							IEnumerable<ElementId> selectedIds = (
								from a in this.Form.SelectedRows.Cast<DataGridViewRow>()
								where a.Tag is CodeStructure
								select a).Select(
									a => ((CodeStructure) a.Tag).Element.Id);

							// Walks every grid row rather than the selection, so member rows whose
							// element is selected are refreshed too.
							for (int i = 0; i < this.Form.dataGridView1.Rows.Count; i++)
							{
								CodeStructure tag = this.Form.dataGridView1.Rows[i].Tag as CodeStructure;
								if (tag != null && selectedIds.Contains(tag.Element.Id))

								{
									CodeStructure numbered = (
										from element in codeStructures
										where element.Element.Id == tag.Element.Id
										select element).FirstOrDefault();
									if (numbered != null)
									{
										this.Form.dataGridView1.Rows[i].Tag = numbered;
										this.Form.dataGridView1.Rows[i].Cells[compClassColumn].Value = tag.RefCompClassVisible;
										// Red marks a class missing from RuleSetCodeMap; otherwise
										// grey means locked and white unlocked.
										if (!CodeItemSelectors2.RuleSetCodeMap.ContainsKey(tag.RefCompClass))
										{
											this.Form.dataGridView1.Rows[i].Cells[compClassColumn].Style.BackColor = Color.PaleVioletRed;
										}
										else
										{
											this.Form.dataGridView1.Rows[i].Cells[compClassColumn].Style.BackColor =
												(tag.ParameterStatus.RefCompClassLocked ? Color.LightGray : Color.White);
										}
										// Optional columns are written only when found, which the
										// code signals by an index other than -1.
										if (compRefStringColumn != -1)
										{
											this.Form.dataGridView1.Rows[i].Cells[compRefStringColumn].Value = tag.RefString;
										}
										if (autoTypeNo1 && compTypeNo1Column != -1)
										{
											this.Form.dataGridView1.Rows[i].Cells[compTypeNo1Column].Value = tag.RefCompTypeNo1;
										}
										if (autoTypeNo2 && compTypeNo2Column != -1)
										{
											this.Form.dataGridView1.Rows[i].Cells[compTypeNo2Column].Value = tag.RefCompTypeNo2;
										}
										if (autoOccNo && compOccNoColumn != -1)
										{
											this.Form.dataGridView1.Rows[i].Cells[compOccNoColumn].Value = tag.RefCompOccNo;
										}
									}
								}
							}
							transaction.Commit();
						}
					}
					break;
				case RequestId.OverrideRefPriSysComp:
					{
						ParameterData idRefPriSysComp = this.Form.Settings.IdRefPriSysComp;
						// The break leaves the case before any transaction is opened.
						if (string.IsNullOrEmpty(idRefPriSysComp.ParameterKey))
						{
							MessageBox.Show(ResourceStrings.LookupString(152449), ResourceStrings.LookupString(152510));
							break;
						}
						int sysCompColumn = CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(107126));
						CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(152263));
						int sysCompRefStringColumn = CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(106909));
						using (Transaction transaction = new Transaction(this.Doc, ResourceStrings.LookupString(152231) + this.Form.Settings.IdRefPriSysComp.Name))
						{
							transaction.Start();
							for (int i = 0; i < this.Form.SelectedRows.Count(); i++)
							{
								CodeStructure tag = this.Form.SelectedRows.ElementAt(i).Tag as CodeStructure;
								// Unavailable elements are skipped without a message; the out
								// string is reused by the check below.
								if (tag != null && SharedParameterFactory.ElementIsAvailable(tag.Element, out string message))
								{
									// Parameter validity is checked only on the first selected
									// row; a failure rolls back and ends the request.
									if (i == 0 && !CodeTrackerUtils.ParameterValid(tag, this.Form.Settings.IdRefPriSysComp, out message))
									{
										MessageBox.Show(message);
										transaction.RollBack();
										return;
									}
									bool valueSet = false;
									// An instance parameter is written on each non-member element.
									// A type parameter is written on the ElementType once per type
									// id, and later rows of that type count as set.
									if (idRefPriSysComp.Instance)
									{
										if (!tag.IsMember && this.SetParameterData(tag.Element, idRefPriSysComp, tag.RefPriSysComp))
										{
											valueSet = true;
										}
									}
									else if (!this.processedTypeIds.Contains(tag.IdType))
									{
										if (this.SetParameterData(tag.ElementType, idRefPriSysComp, tag.RefPriSysComp))
										{
											this.processedTypeIds.Add(tag.IdType);
											valueSet = true;
										}
									}
									else
									{
										valueSet = true;
									}
									// Member rows are always refreshed, even though nothing was
									// written for them, showing the values of their System.
									if (tag.IsMember || valueSet)
									{
										this.Form.SelectedRows.ElementAt(i).Cells[sysCompColumn].Value = tag.System.RefPriSysCompVisible;
										this.Form.SelectedRows.ElementAt(i).Cells[sysCompColumn].Style.BackColor = Color.LightGray;
										if (sysCompRefStringColumn != -1)
										{
											this.Form.SelectedRows.ElementAt(i).Cells[sysCompRefStringColumn].Value = tag.System.RefString;
										}
									}
								}
							}
							transaction.Commit();
						}
					}
					break;
				// Writes every tagged grid row, selected or not, to its element and counts the
				// elements that were available.
				case RequestId.Accept:
					try
					{
						CodeTrackerUtils.GetDataGridColumnIndex(this.Form.dataGridView1, ResourceStrings.LookupString(106909));
						int count = 0;
						using (Transaction transaction = new Transaction(this.Doc, ResourceStrings.LookupString(158748)))
						{
							transaction.Start();
							this.GlobalSettings = GlobalSettingsEx.GetSettings(this.Doc, false);
							for (int i = 0; i < this.Form.dataGridView1.Rows.Count; i++)
							{
								CodeStructure codeStructure = this.Form.dataGridView1.Rows[i].Tag as CodeStructure;
								if (codeStructure != null && SharedParameterFactory.ElementIsAvailable(codeStructure.Element, out _))
								{
									this.SetParameter(codeStructure.Element, ParameterIds.RefComplex, codeStructure.RefComplex);
									// The stored location drops its leading plus signs; see
									// TrimLocationPrefix.
									string location = this.TrimLocationPrefix(codeStructure.RefPriSysLoc);
									this.SetParameter(codeStructure.Element, ParameterIds.RefPriSysLoc, location);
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
									// IFC parameters follow the flags in GlobalSettings loaded
									// above.
									this.UpdateIfcParameters(codeStructure);
									count++;
								}
							}

							transaction.Commit();
						}
						// The count is the number of available elements processed, not the number
						// of parameters that were actually set.
						MessageBox.Show(ResourceStrings.LookupString(158732) + count.ToString() + ResourceStrings.LookupString(158965));
					}
					catch (Exception ex)
					{
						MessageBox.Show(ex.Message);
					}
					break;
				// These ids need no model work here, so they end without action, as does the
				// default.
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

		/// <summary>
		/// Revit's IExternalEventHandler contract requires a name; it is read from resources.
		/// </summary>
		public string GetName()
		{
			return ResourceStrings.LookupString(158947);
		}

		/// <summary>
		/// Null or empty input is returned unchanged. TrimStart removes every leading '+', so
		/// "++A1" becomes "A1" while "A+1" stays the same.
		/// </summary>
		private string TrimLocationPrefix(string location)
		{
			if (string.IsNullOrEmpty(location))
			{
				return location;
			}
			return location.TrimStart(new char[] {'+'});
		}

		/// <summary>
		/// Only door elements can qualify. The configured fire rating value needs more than one
		/// digit, e.g. "60" has two and qualifies while "5" does not. Failing that, GetFireRating
		/// decides.
		/// </summary>
		private bool IsFireRatedDoor(CodeStructure code)
		{
			if (code.Element.Category.Id == new ElementId(BuiltInCategory.OST_Doors))
			{
				if (CodeTrackerUtils.GetParameterDataValue(code, this.GlobalSettings.IdDoorFireRating, out string parameterDataValue) &&
				    parameterDataValue.Count(char.IsDigit) > 1)
				{
					return true;
				}
				if (CodeTrackerUtils.GetFireRating(code, out string fireRating))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Each enabled flag copies one code value to an IFC parameter: type to name, reference
		/// string to reference, classification code, and system class to presentation layer.
		/// </summary>
		private void UpdateIfcParameters(CodeStructure code)
		{
			if (code == null)
			{
				return;
			}
			Element element = code.Element;
			if (element == null || !element.IsValidObject)
			{
				return;
			}
			if (this.GlobalSettings.UpdateIfcName)
			{
				this.SetParameter(code.Element, ParameterIds.IfcName, code.RefCompType);
			}
			if (this.GlobalSettings.UpdateIfcReference)
			{
				this.SetParameter(code.Element, ParameterIds.IfcReference, code.RefString);
			}
			if (this.GlobalSettings.UpdateIfcClassification)
			{
				this.SetParameter(code.Element, ParameterIds.ClassificationCode, code.ClassificationCode);
			}
			if (this.GlobalSettings.UpdateIfcLayer)
			{
				this.SetParameter(code.Element, ParameterIds.IfcPresentationLayer, code.RefPriSysClass);
			}
		}

		/// <summary>
		/// When an old class exists, the text after the stored class is kept. Example: parameter
		/// "ABC12", stored class "ABC", new class "XYZ" gives "XYZ12". Remove needs the value to be
		/// at least as long as the stored class.
		/// </summary>
		private string GetRefPriSysClassValue(CodeStructure code, Parameter parameter)
		{
			string refPriSysClass = code.RefPriSysClass;
			if (!string.IsNullOrEmpty(code.RefPriSysClassOld))
			{
				string value;
				if (!CodeTrackerUtils.GetNonEmptyParameterString(parameter, out value))
				{
					return refPriSysClass;
				}
				if (CodeTrackerUtils.GetRefPriSysClass(code, this.Form.Settings, out string storedClass))
				{
					string suffix = value.Remove(0, storedClass.Length);
					return code.RefPriSysClass + suffix;
				}
			}
			return refPriSysClass;
		}

		/// <summary>
		/// Same suffix rule as the system class, except a suffix starting with a letter is dropped.
		/// Example: "DEA01" with stored "DEA" and new "DEB" gives "DEB01", but "DEAx" gives "DEB".
		/// </summary>
		private string GetRefCompClassValue(CodeStructure code, Parameter parameter)
		{
			string refCompClass = code.RefCompClass;
			if (!string.IsNullOrEmpty(code.RefCompClassOld))
			{
				if (!CodeTrackerUtils.GetNonEmptyParameterString(parameter, out string value))
				{
					return refCompClass;
				}
				if (CodeTrackerUtils.GetRefCompClass(code, this.Form.Settings, out string storedClass))
				{
					string suffix = value.Remove(0, storedClass.Length);
					if (suffix.Count() > 0 && char.IsLetter(suffix[0]))
					{
						suffix = "";
					}
					return code.RefCompClass + suffix;
				}
			}
			return refCompClass;
		}

		/// <summary>
		/// Returns false for a null or deleted element, a missing shared parameter or a read-only
		/// one; otherwise returns the result of Set.
		/// </summary>
		private bool SetParameter(Element element, Guid guid, string value)
		{
			if (element == null)
			{
				return false;
			}
			if (!element.IsValidObject)
			{
				return false;
			}
			Parameter parameter = element.get_Parameter(guid);
			if (parameter == null)
			{
				return false;
			}
			if (parameter.IsReadOnly)
			{
				return false;
			}
			return parameter.Set(value);
		}

		/// <summary>
		/// Same checks as SetParameter, but for a parameter already resolved by the caller.
		/// </summary>
		private bool SetParameterValue(Parameter parameter, string value)
		{
			if (parameter == null)
			{
				return false;
			}
			if (parameter.IsReadOnly)
			{
				return false;
			}
			return parameter.Set(value);
		}

		/// <summary>
		/// ElementId storage is refused because this method only writes strings.
		/// </summary>
		private bool SetBuiltInParameter(Element element, BuiltInParameter builtInParameter, string value)
		{
			if (element == null)
			{
				return false;
			}
			if (!element.IsValidObject)
			{
				return false;
			}
			Parameter parameter = element.get_Parameter(builtInParameter);
			if (parameter == null)
			{
				return false;
			}
			if (parameter.IsReadOnly)
			{
				return false;
			}
			if (parameter.StorageType == StorageType.ElementId)
			{
				return false;
			}
			return parameter.Set(value);
		}

		/// <summary>
		/// The key parses either to a Guid, for a shared parameter, or to an ElementId whose
		/// integer names a BuiltInParameter. Enum.TryParse accepts any integer string, so IsDefined
		/// makes an undefined integer return false.
		/// </summary>
		private bool SetParameterData(Element element, ParameterData parameterData, string value)
		{
			if (parameterData == null || string.IsNullOrEmpty(parameterData.ParameterKey))
			{
				return false;
			}
			if (!CodeTrackerUtils.ParseValue(parameterData.ParameterKey, out object data))
			{
				return false;
			}
			if (data is Guid guid)
			{
				return this.SetParameter(element, guid, value);
			}
			if (data is ElementId elementId)
			{
				if (Enum.TryParse<BuiltInParameter>(elementId.IntegerValue.ToString(), true, out BuiltInParameter builtInParameter) &&
				    Enum.IsDefined(typeof(BuiltInParameter), builtInParameter))
				{
					return this.SetBuiltInParameter(element, builtInParameter, value);
				}
			}
			return false;
		}
	}
}
