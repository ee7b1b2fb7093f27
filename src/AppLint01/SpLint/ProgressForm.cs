/*
 * Modal progress dialog that runs a DoWork handler on a BackgroundWorker once the form is shown
 * and updates a bar and a label from progress reports. When the worker completes, the form closes
 * itself by setting DialogResult. The caller reads Result or Error after ShowDialog returns.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace AppLint01.SpLint
{
    /// <summary>
    /// 進捗ダイアログ。DoWork を BackgroundWorker で実行し、終わると自分で閉じる。
    /// ShowDialog は完了で OK (Result = e.Result)、キャンセルで Cancel、例外で Abort (Error = 例外) を返す。
    /// </summary>
    public class ProgressForm : Form
    {
        private readonly BackgroundWorker backgroundWorker = new BackgroundWorker();
        private readonly ProgressBar progressBar = new ProgressBar { Left = 12, Top = 12, Width = 300, Height = 20 };
        private readonly Label labelMessage = new Label { Left = 12, Top = 40, Width = 300 };
        private readonly Button buttonCancel = new Button { Text = "キャンセル", Left = 237, Top = 65 };
        /// <summary>
        /// Passed unchanged to RunWorkerAsync, so the handler sees it as e.Argument.
        /// </summary>
        private readonly object workerArgument;

        public object Result { get; private set; }

        public Exception Error { get; private set; }

        public ProgressForm(string caption, DoWorkEventHandler doWork, object argument)
        {
            this.Text = caption;
            this.workerArgument = argument;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ControlBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new System.Drawing.Size(324, 100);
            this.Controls.AddRange(new Control[] { progressBar, labelMessage, buttonCancel });

            backgroundWorker.WorkerReportsProgress = true;
            backgroundWorker.WorkerSupportsCancellation = true;
            backgroundWorker.DoWork += doWork;
            backgroundWorker.ProgressChanged += backgroundWorker_ProgressChanged;
            backgroundWorker.RunWorkerCompleted += backgroundWorker_RunWorkerCompleted;
            // The button only requests cancellation; the work stops only if the handler polls
            // CancellationPending.
            buttonCancel.Click += (sender, e) => backgroundWorker.CancelAsync();
            // Work starts when the dialog is first shown, so completion, which sets DialogResult,
            // finds the form already open.
            this.Shown += (sender, e) => backgroundWorker.RunWorkerAsync(workerArgument);
        }

        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Clamped to the bar's range: a report of 120 shows 100, and a negative one shows 0.
            progressBar.Value = Math.Max(progressBar.Minimum, Math.Min(progressBar.Maximum, e.ProgressPercentage));
            // A UserState that is not a string gives null and clears the label.
            labelMessage.Text = e.UserState as string;
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Error is tested first and Result is read only in the last branch, because
            // RunWorkerCompletedEventArgs.Result throws when the work failed or was cancelled.
            // Setting DialogResult closes the modal form.
            if (e.Error != null)
            {
                Error = e.Error;
                this.DialogResult = DialogResult.Abort;
            }
            else if (e.Cancelled)
            {
                this.DialogResult = DialogResult.Cancel;
            }
            else
            {
                Result = e.Result;
                this.DialogResult = DialogResult.OK;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                backgroundWorker.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
