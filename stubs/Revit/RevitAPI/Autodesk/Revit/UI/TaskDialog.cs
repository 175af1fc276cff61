// Stands in for Autodesk Revit's API (RevitAPIUI.dll): see README.md.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.UI
{
    // The host's dialog: writes its texts and buttons to standard output and reads the answer (a button's name or number)
    // from standard input; an empty line or the end of input picks the default button.
    public class TaskDialog
    {
        private readonly List<Tuple<TaskDialogResult, string>> _links = new List<Tuple<TaskDialogResult, string>>();
        private bool _verificationChecked;

        public TaskDialog(string title) { Title = title; }

        public string Title { get; set; }
        public string MainInstruction { get; set; } = string.Empty;
        public string MainContent { get; set; } = string.Empty;
        public string ExpandedContent { get; set; } = string.Empty;
        public string FooterText { get; set; } = string.Empty;
        public string VerificationText { get; set; } = string.Empty;
        public TaskDialogCommonButtons CommonButtons { get; set; } = TaskDialogCommonButtons.None;
        public TaskDialogResult DefaultButton { get; set; } = TaskDialogResult.None;

        public void AddCommandLink(TaskDialogCommandLinkId id, string mainContent) => AddCommandLink(id, mainContent, string.Empty);

        public void AddCommandLink(TaskDialogCommandLinkId id, string mainContent, string supportingContent)
        {
            // Supporting content is joined to the main content with " - " here, while Revit shows
            // it as its own smaller line under the link.
            _links.Add(Tuple.Create((TaskDialogResult)(int)id, mainContent + (string.IsNullOrEmpty(supportingContent) ? string.Empty : " - " + supportingContent)));
        }

        public bool WasVerificationChecked() => _verificationChecked;

        public static TaskDialogResult Show(string title, string mainInstruction) =>
            Show(title, mainInstruction, TaskDialogCommonButtons.Close);

        public static TaskDialogResult Show(string title, string mainInstruction, TaskDialogCommonButtons buttons) =>
            new TaskDialog(title) { MainInstruction = mainInstruction, CommonButtons = buttons }.Show();

        public TaskDialogResult Show()
        {
            var buttons = new List<Tuple<TaskDialogResult, string>>(_links);
            foreach (var b in new[]
            {
                Tuple.Create(TaskDialogCommonButtons.Ok, TaskDialogResult.Ok), Tuple.Create(TaskDialogCommonButtons.Yes, TaskDialogResult.Yes),
                Tuple.Create(TaskDialogCommonButtons.No, TaskDialogResult.No), Tuple.Create(TaskDialogCommonButtons.Cancel, TaskDialogResult.Cancel),
                Tuple.Create(TaskDialogCommonButtons.Retry, TaskDialogResult.Retry), Tuple.Create(TaskDialogCommonButtons.Close, TaskDialogResult.Close),
            })
                if ((CommonButtons & b.Item1) != 0) buttons.Add(Tuple.Create(b.Item2, b.Item2.ToString()));
            if (buttons.Count == 0) buttons.Add(Tuple.Create(TaskDialogResult.Close, "Close"));
            TaskDialogResult fallback = buttons.Any(b => b.Item1 == DefaultButton) ? DefaultButton : buttons[0].Item1;

            Console.WriteLine("[TaskDialog] " + Title);
            // Expanded content is printed along with the rest here, while Revit keeps it hidden
            // until the user expands the dialog.
            foreach (string text in new[] { MainInstruction, MainContent, ExpandedContent, FooterText })
                if (!string.IsNullOrEmpty(text)) Console.WriteLine(text);
            for (int i = 0; i < buttons.Count; i++)
                Console.WriteLine("  " + (i + 1) + ") " + buttons[i].Item2 + (buttons[i].Item1 == fallback ? " (default)" : string.Empty));
            if (!string.IsNullOrEmpty(VerificationText)) Console.WriteLine("  [ ] " + VerificationText + " (answer with a trailing +)");

            string answer = Console.In.ReadLine()?.Trim() ?? string.Empty;
            if (answer.EndsWith("+"))
            {
                _verificationChecked = true;
                answer = answer.Substring(0, answer.Length - 1).Trim();
            }
            if (answer.Length == 0) return fallback;
            if (int.TryParse(answer, out int n) && n >= 1 && n <= buttons.Count) return buttons[n - 1].Item1;
            var named = buttons.FirstOrDefault(b => b.Item1.ToString().Equals(answer, StringComparison.OrdinalIgnoreCase)
                || b.Item2.Equals(answer, StringComparison.OrdinalIgnoreCase));
            return named?.Item1 ?? fallback;
        }
    }

    public enum TaskDialogResult
    {
        None = 0,
        Ok = 1,
        Cancel = 2,
        Retry = 4,
        Yes = 6,
        No = 7,
        Close = 8,
        CommandLink1 = 1001,
        CommandLink2 = 1002,
        CommandLink3 = 1003,
        CommandLink4 = 1004,
    }

    [Flags]
    public enum TaskDialogCommonButtons
    {
        None = 0,
        Ok = 1,
        Yes = 2,
        No = 4,
        Cancel = 8,
        Retry = 16,
        Close = 32,
    }

    public enum TaskDialogCommandLinkId
    {
        CommandLink1 = 1001,
        CommandLink2 = 1002,
        CommandLink3 = 1003,
        CommandLink4 = 1004,
    }
}
