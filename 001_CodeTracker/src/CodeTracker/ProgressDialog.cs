/*
 * Shows a modeless progress window that the caller updates from its own long-running loop. Each
 * text or bar change goes through Pump, which calls Application.DoEvents while the window is
 * visible, so repaints and Cancel clicks are handled between the caller's steps and the caller
 * polls CancelPending. The expected order is construct, RunDialog, updates, then CloseIt; changes
 * made before RunDialog are stored but not pumped. An optional pass counter appends
 * "(index/count)" to the text.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace CodeTracker
{
    /// <summary>
    /// A progress window for long runs. It lives on the caller's (UI) thread: every change lets the window
    /// process its messages, so it repaints and a press on Cancel sets CancelPending.
    /// </summary>
    public partial class ProgressDialog : Form
    {
        private readonly Stopwatch watch = new Stopwatch();
        private string progressTextPrefix = string.Empty;
        private string progressText = string.Empty;
        /// <summary>
        /// Zero means no pass counter is shown.
        /// </summary>
        private int numberOfFunctions;
        private int functionIndex;

        public ProgressDialog()
        {
            InitializeComponent();
        }

        public ProgressDialog(string caption, string text, int minimum, int value, int maximum, bool topMost, bool canCancel)
            : this()
        {
            Text = caption;
            progressText = text;
            // Minimum and Maximum are set before Value, because a ProgressBar throws when Value
            // lies outside its range.
            progressBar.Minimum = minimum;
            progressBar.Maximum = maximum;
            progressBar.Value = value;
            TopMost = topMost;
            btnCancel.Enabled = canCancel;
            UpdateText();
        }

        /// <summary>The user asked to stop.</summary>
        public bool CancelPending { get; private set; }

        /// <summary>Shows the elapsed time while the dialog runs.</summary>
        public bool UseTimer
        {
            get { return timer.Enabled; }
            set
            {
                timer.Enabled = value;
                lbTime.Visible = value;
            }
        }

        public string ProgressTextPrefix
        {
            set
            {
                progressTextPrefix = value;
                UpdateText();
            }
        }

        public string ProgressText
        {
            set
            {
                progressText = value;
                UpdateText();
            }
        }

        public int ProgressMin
        {
            set
            {
                progressBar.Minimum = value;
                Pump();
            }
        }

        public int ProgressMax
        {
            set
            {
                progressBar.Maximum = value;
                Pump();
            }
        }

        public int ProgressValue
        {
            set
            {
                // Clamped into range so that an increment past the end stops at Maximum instead of
                // throwing: with range 0 to 100 and value 98, a step of 5 gives 100.
                progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, value));
                Pump();
            }
        }

        /// <summary>Shows the dialog without waiting for it.</summary>
        public void RunDialog()
        {
            // Restarted so that the time shown counts from this call.
            watch.Restart();
            Show();
            Pump();
        }

        public void ProgressIncrement(int step)
        {
            ProgressValue = progressBar.Value + step;
        }

        /// <summary>Sets how many passes use the progress bar one after the other.</summary>
        public void SetNumberOfFunctionsUsingProgressBar(int count)
        {
            numberOfFunctions = count;
            // The index starts at 0, so with a count of 3 the text shows "(0/3)" until
            // IncrementFunctionIndex is first called.
            functionIndex = 0;
            UpdateText();
        }

        /// <summary>Goes on to the next pass.</summary>
        public void IncrementFunctionIndex()
        {
            functionIndex++;
            UpdateText();
        }

        /// <summary>Closes the dialog; a second call does nothing.</summary>
        public void CloseIt()
        {
            timer.Enabled = false;
            // Close disposes a form shown with Show, so the IsDisposed check turns a second call
            // into a no-op.
            if (!IsDisposed)
            {
                Close();
            }
        }

        private void UpdateText()
        {
            string text = progressTextPrefix + progressText;
            if (numberOfFunctions > 0)
            {
                // Example: prefix "Zones: ", text "Reading", count 3 and index 1 give "Zones:
                // Reading (1/3)".
                text = string.Format("{0} ({1}/{2})", text, functionIndex, numberOfFunctions);
            }
            lbProgress.Text = text;
            Pump();
        }

        private void Pump()
        {
            if (Visible)
            {
                // DoEvents runs pending messages on this thread, Cancel clicks included, so event
                // handlers can run re-entrantly here.
                Application.DoEvents();
            }
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            CancelPending = true;
            // Disabled so that the request shows as taken and cannot be sent again.
            btnCancel.Enabled = false;
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            lbTime.Text = watch.Elapsed.ToString(@"hh\:mm\:ss");
        }

        private void ProgressDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A close with reason UserClosing also counts as a cancel request.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                CancelPending = true;
            }
        }
    }
}
