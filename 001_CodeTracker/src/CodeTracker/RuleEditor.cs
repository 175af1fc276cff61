/*
 * Loads the ruleset file into a list of Rule objects, lets the user add and remove rules, and
 * saves the list to the same path on OK. The rules list is the only state that matters: FillGrid
 * rebuilds the grid from it after every change, and each row's Tag points back to its Rule. A
 * parameter picked with the selector is held in source until the next Add, which copies it into
 * the new rule and clears it. If the file cannot be read, the editor starts with no rules, and OK
 * then saves that list.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace CodeTracker
{
    /// <summary>
    /// Edits the ruleset for systems (SourceType.TFMSystem) or components (SourceType.TFMComponentType):
    /// the file at CodeTrackerUtils.GetDefaultRulesetPath that RuleSetStorageEx reads for the classification.
    /// Rules are evaluated in the order of the list; the sort order only changes the view.
    /// </summary>
    public partial class RuleEditor : System.Windows.Forms.Form
    {
        private readonly Document doc;
        private readonly string rulesetPath;
        private readonly List<Rule> rules = new List<Rule>();
        /// <summary>
        /// The parameter picked for the next rule. While it is null, the new rule tests the chosen
        /// code property, or the family and type name, just as Rule.Evaluate does for a rule whose
        /// Source is null.
        /// </summary>
        private ParameterData source;

        public RuleEditor(Document doc, SourceType sourceType)
        {
            InitializeComponent();

            this.doc = doc;
            rulesetPath = CodeTrackerUtils.GetDefaultRulesetPath(sourceType);
            Text = (sourceType == SourceType.TFMSystem ? "Ruleset Systems - " : "Ruleset Component - ") + rulesetPath;

            // The empty first entry means no property. SelectedItem as PropertyId? then gives
            // null, so Rule.GetPropertyText falls through to the family and type name.
            cbProperty.Items.Add(string.Empty);
            cbProperty.Items.AddRange(Enum.GetValues(typeof(PropertyId)).Cast<object>().ToArray());
            cbProperty.SelectedIndex = 0;
            cbCompareType.Items.AddRange(Enum.GetValues(typeof(CompareType)).Cast<object>().ToArray());
            // Contains matches the default of Rule.CompareType, so a new rule behaves as an
            // unedited Rule would.
            cbCompareType.SelectedItem = CompareType.Contains;
            cbOperator.Items.AddRange(Enum.GetValues(typeof(Operator)).Cast<object>().ToArray());
            cbOperator.SelectedItem = Operator.OR;
            cbSortOrder.Items.AddRange(Enum.GetValues(typeof(RuleSetSortOrder)).Cast<object>().ToArray());
            cbSortOrder.SelectedItem = RuleSetSortOrder.AsEvaluated;

            if (File.Exists(rulesetPath))
            {
                // On a read error the message is shown with the path as its caption, and rules
                // stays empty.
                if (CodeTrackerUtils.Deserialize<List<Rule>>(rulesetPath, out string error, out List<Rule> saved))
                {
                    rules.AddRange(saved);
                }
                else
                {
                    MessageBox.Show(error, rulesetPath);
                }
            }
            FillGrid();
        }

        private void FillGrid()
        {
            dgvRules.Rows.Clear();
            IEnumerable<Rule> shown = rules;
            // The sort builds a separate view. The rules list, whose order is the evaluation
            // order, is never reordered, so sorting cannot change which rule wins.
            if ((cbSortOrder.SelectedItem as RuleSetSortOrder?) == RuleSetSortOrder.ByClassification)
            {
                // SortByStringComparer puts numbered classes in numeric order, for example "360.2"
                // before "360.10". OrderBy is stable, so rules with the same classification keep
                // their list order.
                shown = rules.OrderBy(r => r.Classification, new SortByStringComparer());
            }
            foreach (Rule rule in shown)
            {
                // The second column shows the parameter name when a Source is set. Otherwise it
                // shows the property name, and an empty cell there means the family and type name
                // is tested.
                int index = dgvRules.Rows.Add(rule.Classification,
                    rule.Source == null || rule.Source.NotSet ? (rule.Property?.ToString() ?? string.Empty) : rule.Source.Name,
                    rule.CompareType, rule.Operator, string.Join("; ", rule.Values));
                // The Tag lets Remove find the Rule by reference, so removal works in either sort
                // order.
                dgvRules.Rows[index].Tag = rule;
            }
        }

        private void BtnParameter_Click(object sender, EventArgs e)
        {
            // -1 is the same SelectionId that the _Global entry uses in SourceSettingsUI. The
            // current source is passed in so the selector can start from it.
            using (var selector = new ParameterSelector(CodeTrackerUtils.GetParameters(doc, -1), source))
            {
                if (selector.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                source = selector.ParameterItem;
                tbParameter.Text = source?.Name;
                // The selector's regex box switches the operator to RGX, so Rule.Matches treats
                // every value as a case-insensitive regular expression.
                if (selector.RegexCheckBox.Checked)
                {
                    cbOperator.SelectedItem = Operator.RGX;
                }
            }
        }

        private void BtnAdd_Click(object sender, EventArgs e)
        {
            // Each non-blank line becomes one trimmed value. For example, the lines "  pipe ", ""
            // and "duct" give ["pipe", "duct"].
            var values = tbValues.Lines.Select(v => v.Trim()).Where(v => v.Length > 0).ToList();
            // Without a classification or any value the click is ignored. Rule.Matches never
            // matches a rule whose Values list is empty.
            if (string.IsNullOrWhiteSpace(tbClassification.Text) || values.Count == 0)
            {
                return;
            }
            rules.Add(new Rule
            {
                Classification = tbClassification.Text.Trim(),
                Property = cbProperty.SelectedItem as PropertyId?,
                Source = source,
                CompareType = (CompareType)cbCompareType.SelectedItem,
                Operator = (Operator)cbOperator.SelectedItem,
                Values = values,
            });
            // Only the parameter and the texts are reset. Property, compare type and operator stay
            // selected for the next rule.
            source = null;
            tbParameter.Text = string.Empty;
            tbClassification.Text = string.Empty;
            tbValues.Text = string.Empty;
            FillGrid();
        }

        private void BtnRemove_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in dgvRules.SelectedRows)
            {
                rules.Remove(row.Tag as Rule);
            }
            FillGrid();
        }

        private void CbSortOrder_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillGrid();
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // CreateDirectory also creates any missing parent folders, and does nothing if the
            // folder exists. The list is then saved in evaluation order, not in the sort shown.
            Directory.CreateDirectory(Path.GetDirectoryName(rulesetPath));
            CodeTrackerUtils.SaveXML(rules, rulesetPath);
            DialogResult = DialogResult.OK;
        }
    }
}
