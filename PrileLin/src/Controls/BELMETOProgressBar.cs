/*
 * Shows a fixed-size, always-on-top dialog with two labelled bars that a background worker updates
 * while it runs. Every update goes through OnUIThread, which applies the change directly on the
 * window's thread and posts it with BeginInvoke from any other. The worker is therefore never held
 * up waiting for the UI. The Cancel button only calls CancelAsync, so the worker itself must check
 * CancellationPending and stop.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PrileLin.Controls
{
    /// <summary>
    /// A progress window for a background job: a primary bar, an optional secondary bar and a
    /// Cancel button that asks the worker to stop. The Update methods may be called from any
    /// thread.
    /// </summary>
    public class BELMETOProgressBar : Form
    {
        private readonly BackgroundWorker worker;
        private Label labelPrimary;
        private ProgressBar progressPrimary;
        private Label labelSecondary;
        private ProgressBar progressSecondary;
        private BELMETOButton buttonCancel;

        public BELMETOProgressBar(string title, BackgroundWorker worker)
        {
            this.worker = worker;
            InitializeComponent();
            Text = title;
            buttonCancel.Text = Program.Language["MB_CANCEL"];
            // Disabled when there is no worker or it cannot be cancelled, so the button never
            // offers a cancel that would do nothing.
            buttonCancel.Enabled = worker != null && worker.WorkerSupportsCancellation;
        }

        public void EnableSecondaryProgress(bool enable)
        {
            OnUIThread(() =>
            {
                labelSecondary.Visible = enable;
                progressSecondary.Visible = enable;
            });
        }

        /// <summary>
        /// Shows the message and leaves the bar where it is.
        /// </summary>
        public void UpdatePrimaryProgress(string message)
        {
            OnUIThread(() => labelPrimary.Text = message);
        }

        /// <summary>
        /// Shows the message and the percentage (clamped to 0..100).
        /// </summary>
        public void UpdatePrimaryProgress(string message, int percentage)
        {
            OnUIThread(() =>
            {
                labelPrimary.Text = message;
                // ProgressBar.Value throws outside 0..100, so the value is clamped first: 120
                // shows as 100 and -3 as 0.
                progressPrimary.Value = Math.Max(0, Math.Min(100, percentage));
            });
        }

        public void UpdateSecondaryProgress(string message, int percentage)
        {
            OnUIThread(() =>
            {
                labelSecondary.Text = message;
                progressSecondary.Value = Math.Max(0, Math.Min(100, percentage));
            });
        }

        private void OnUIThread(MethodInvoker action)
        {
            // Updates that arrive after the window has been disposed are dropped.
            if (IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                try
                {
                    // BeginInvoke does not wait for the change to be applied, so a call from the
                    // worker returns at once.
                    BeginInvoke(action);
                }
                catch (InvalidOperationException)
                {
                    // The window was closed meanwhile.
                }
            }
            else
            {
                action();
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (worker != null && worker.IsBusy && worker.WorkerSupportsCancellation)
            {
                worker.CancelAsync();
                // Disabled after one click, so further clicks do not call CancelAsync again.
                buttonCancel.Enabled = false;
            }
        }

        private void InitializeComponent()
        {
            labelPrimary = new Label();
            progressPrimary = new ProgressBar();
            labelSecondary = new Label();
            progressSecondary = new ProgressBar();
            buttonCancel = new BELMETOButton();
            SuspendLayout();

            labelPrimary.AutoEllipsis = true;
            labelPrimary.ForeColor = Properties.Settings.Default.TextColor;
            labelPrimary.Location = new Point(12, 12);
            labelPrimary.Name = "labelPrimary";
            labelPrimary.Size = new Size(376, 18);

            progressPrimary.Location = new Point(15, 33);
            progressPrimary.Name = "progressPrimary";
            progressPrimary.Size = new Size(370, 20);

            labelSecondary.AutoEllipsis = true;
            labelSecondary.ForeColor = Properties.Settings.Default.TextColor;
            labelSecondary.Location = new Point(12, 62);
            labelSecondary.Name = "labelSecondary";
            labelSecondary.Size = new Size(376, 18);

            progressSecondary.Location = new Point(15, 83);
            progressSecondary.Name = "progressSecondary";
            progressSecondary.Size = new Size(370, 20);

            buttonCancel.BackColor = Color.WhiteSmoke;
            buttonCancel.FlatStyle = FlatStyle.Popup;
            buttonCancel.Location = new Point(310, 115);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 24);
            buttonCancel.Text = "Cancel";
            buttonCancel.UseVisualStyleBackColor = false;
            buttonCancel.Click += new EventHandler(buttonCancel_Click);

            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = Properties.Settings.Default.BackgroundColor;
            ClientSize = new Size(400, 150);
            ControlBox = false;
            Controls.Add(labelPrimary);
            Controls.Add(progressPrimary);
            Controls.Add(labelSecondary);
            Controls.Add(progressSecondary);
            Controls.Add(buttonCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "BELMETOProgressBar";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            ResumeLayout(false);
        }
    }
}
