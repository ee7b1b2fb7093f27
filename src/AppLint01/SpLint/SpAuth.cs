/*
 * Runs a network check behind a modal progress dialog and copies the results into public fields.
 * DoAuth and DoStatus each hand a worker method to ProgressForm, wait for the dialog, and turn its
 * result into a bool. Each worker starts an asynchronous GET through m_Ipv4 and polls it every 100
 * ms, reporting progress, with a 30-second limit. It then passes the parsed body to m_Auth and
 * copies back id, name, error code and the other values. Setting m_error also sets m_errorMessage,
 * so each copied error code updates the text.
 */
using System;
using System.Net;
using NetworkAuth;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;

namespace AppLint01.SpLint
{
    /// <summary>
    /// ネットワーク認証クラス
    /// </summary>
    class SpAuth : IDisposable
    {
        // エラー
        public const int e_NONE     = 0;
        /// <summary>
        /// The codes are single bits, but the m_error setter matches exact values only, so a
        /// combination such as 3 leaves m_errorMessage unchanged.
        /// </summary>
        public const int e_NETWORK  = 1;    // ネットワークエラー
        public const int e_SERVER   = 2;    // サーバのエラー
        public const int e_TIMEOVER = 4;    // タイムオーバー

        /// <summary>
        /// Makes a second Dispose call a no-op.
        /// </summary>
        private bool disposedValue = false;

        /// <summary>
        /// These strings start empty and are overwritten by the worker methods from the replies of
        /// m_Ipv4 and m_Auth.
        /// </summary>
        public string m_appName { get; set; } = string.Empty;

        public string m_version { get; set; } = string.Empty;

        public string m_rex{ get; set; } = string.Empty;

        public string m_id { get; set; } = string.Empty;

        public string m_policy { get; set; } = string.Empty;

        public string m_name { get; set; } = string.Empty;

        public string m_cnt { get; set; } = string.Empty;

        /// <summary>
        /// Stays at MinValue until a worker copies it from m_Auth.
        /// </summary>
        public DateTime m_EffectiveDate { get; set; } = DateTime.MinValue;

        /// <summary>
        /// Set once, to the local time when the object is built.
        /// </summary>
        public DateTime m_now { get; set; } 

        public string m_errorMessage { get; set; } = string.Empty;

        /// <summary>
        /// Setting a code rewrites m_errorMessage: e_TIMEOVER, for example, sets the time-over
        /// text, and e_NONE clears it. Values outside the four codes leave the previous message in
        /// place.
        /// </summary>
        public int m_error
        {
            get
            {
                return _m_error;
            }

            set
            {
                _m_error = value;
                switch (_m_error)
                { 
                    case e_NONE:
                        m_errorMessage = string.Empty;
                        break;
                    case e_NETWORK:
                        m_errorMessage = "ネットワークのエラー";
                        break;
                    case e_SERVER:
                        m_errorMessage = "サーバのエラー";
                        break;
                    case e_TIMEOVER:
                        m_errorMessage = "認証サーバのタイムオーバ";
                        break;
                    default: 
                        break;
                }
            }
        }

        /// <summary>
        /// Backing store, read and written only through m_error.
        /// </summary>
        private int _m_error { get; set; } = e_NONE;

        /// <summary>
        /// Both helpers are built in the constructor with the same server address and are disposed
        /// in Dispose.
        /// </summary>
        private Bipv4 m_Ipv4 { get; set; } = null;

        private nAuth m_Auth { get; set; } = null;

        public SpAuth()
        {
            m_name = string.Empty;
            m_appName = string.Empty;
            m_version = string.Empty;
            m_rex = string.Empty;
            m_id = string.Empty;
            m_policy = string.Empty;
            m_error = e_NONE;
            m_now = DateTime.Now;
            m_errorMessage = string.Empty;
            m_cnt = string.Empty;

            m_Ipv4 = new Bipv4("https://auth-server.example");
            m_Auth = new nAuth("https://auth-server.example");
        }

        public bool DoAuth(string szAppName, string szVersion)
        {
            bool ret = true;
            m_appName = szAppName;
            m_version = szVersion;
            // Resetting the code here also clears any message left over from an earlier call.
            m_error = e_NONE;

            // ShowDialog blocks until the dialog closes, while the worker method passed here does
            // the network work.
            var progressForm = new ProgressForm("ネットワーク認証", ProgressDialog_Support_DoAuth, 16);
            var dr = progressForm.ShowDialog();

            // Cancel and Abort both return false after a message box; Abort shows the message of
            // the exception held in progressForm.Error.
            if (dr == DialogResult.Cancel)
            {
                MessageBox.Show("キャンセルされました");
                ret = false;
            }
            else if (dr == DialogResult.Abort)
            {
                var error = progressForm.Error;
                MessageBox.Show("エラー: " + error.Message);
                ret = false;
            }
            else if (dr == DialogResult.OK)
            {
                // A result of 0 counts as success. The worker sets e.Result to 0 after a good
                // reply, and to 1 on timeout or on an error code from m_Auth.
                if (((int)progressForm.Result) == 0)
                {
                    ret = true;
                }
                else
                { 
                    // ネットワーク通信ができなかった。タイムオーバーだったかもしれない。
                    ret = false;
                }
            }

            // Disposed on every path before returning.
            progressForm.Dispose();
            return ret;
        }


        //============================================================================
        /// <summary>
        /// 認証手続き（ネットワークとの通信）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [Obsolete]
        private void ProgressDialog_Support_DoAuth(object sender, DoWorkEventArgs e)
        {
            // sender is the BackgroundWorker running this method, so cancellation checks and
            // progress reports go through it.
            var worker = (BackgroundWorker)sender;
            var arg = (int)e.Argument;

            {
                // Starts the request without waiting; the loop below polls the returned
                // IAsyncResult.
                IAsyncResult iasync_1 = m_Ipv4.http_get_async(30000, m_appName);

                {
                    // Start time in ticks. One tick is 100 ns, so dividing a tick difference by
                    // 10,000 gives milliseconds.
                    var sw = DateTime.Now.Ticks;
                    while (true)
                    {
                        // Cancellation is checked first on each pass, so a cancel is seen within
                        // about one 100 ms sleep.
                        if (worker.CancellationPending == true)
                        {
                            e.Cancel = true;
                            return;
                        }

                        var now = DateTime.Now.Ticks;
                        var msec = (now - sw) / 10000;
                        var sec = msec / 1000.0;
                        // Progress is elapsed time measured against 30,000 ms; for example, 15,000
                        // ms gives 50 percent.
                        var percent = msec * 100 / 30000;

                        worker.ReportProgress((int)percent, string.Format("{0:F3}秒 終了しました", sec));

                        // 300,000,000 ticks is 30 seconds; past that the worker stops with result
                        // 1 even if the request is still pending.
                        if (now - sw > 300000000)
                        {
                            e.Result = 1;
                            return;
                        }

                        if (iasync_1.IsCompleted)
                        {
                            Thread.Sleep(100);
                            m_Ipv4.deserialize();

                            // Name and policy come from the parsed body only on an OK status with
                            // a body. m_getBody is passed to exec2 either way, and m_name is
                            // assigned again from m_Auth afterwards.
                            if (m_Ipv4.m_status == HttpStatusCode.OK && m_Ipv4.m_getBody != null)
                            {
                                m_name = m_Ipv4.m_getBody.name;
                                m_policy = m_Ipv4.m_getBody.policy;
                            }

                            m_Auth.exec2(m_appName, m_version, m_Ipv4.m_getBody);

                            m_id = m_Auth.m_id;
                            m_name = m_Auth.m_name;
                            // Goes through the setter, so m_errorMessage follows m_Auth's code.
                            m_error = m_Auth.m_error;
                            m_rex = m_Auth.m_rex;
                            m_EffectiveDate = m_Auth.m_EffectiveDate;
                            m_cnt = m_Auth.m_cnt;

                            // break leaves the loop so the result becomes 0; any other code ends
                            // the worker with result 1.
                            if (m_error == e_NONE)
                            {
                                break;
                            }
                            else
                            {
                                e.Result = 1;
                                return;
                            }
                        }

                        // Polling interval between checks of the request.
                        Thread.Sleep(100);
                    }
                    e.Result = 0;
                }
            }
            return;
        }
        //============================================================================

        public bool DoStatus(string szAppName, string szVersion)
        {
            // Same dialog handling as DoAuth, but its worker calls m_Auth.status instead of exec2.
            bool ret = true;
            m_appName = szAppName;
            m_version = szVersion;
            m_error = e_NONE;

            var progressForm = new ProgressForm("ネットワーク認証", ProgressDialog_Support_DoStatus, 16);
            var dr = progressForm.ShowDialog();

            if (dr == DialogResult.Cancel)
            {
                MessageBox.Show("キャンセルされました");
                ret = false;
            }
            else if (dr == DialogResult.Abort)
            {
                var error = progressForm.Error;
                MessageBox.Show("エラー: " + error.Message);
                ret = false;
            }
            else if (dr == DialogResult.OK)
            {
                if (((int)progressForm.Result) == 0)
                {
                    ret = true;
                }
                else
                { 
                    // ネットワーク通信ができなかった。タイムオーバーだったかもしれない。
                    ret = false;
                }
            }

            progressForm.Dispose();
            return ret;
        }


        //============================================================================
        /// <summary>
        /// 認証手続き（ネットワークとの通信）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [Obsolete]
        private void ProgressDialog_Support_DoStatus(object sender, DoWorkEventArgs e)
        {
            var worker = (BackgroundWorker)sender;
            var arg = (int)e.Argument;

            {
                IAsyncResult iasync_1 = m_Ipv4.http_get_async(30000, m_appName);

                {
                    var sw = DateTime.Now.Ticks;
                    while (true)
                    {
                        if (worker.CancellationPending == true)
                        {
                            e.Cancel = true;
                            return;
                        }

                        var now = DateTime.Now.Ticks;
                        var msec = (now - sw) / 10000;
                        var sec = msec / 1000.0;
                        var percent = msec * 100 / 30000;

                        worker.ReportProgress((int)percent, string.Format("{0:F3}秒 終了しました", sec));

                        if (now - sw > 300000000)
                        {
                            e.Result = 1;
                            return;
                        }

                        if (iasync_1.IsCompleted)
                        {
                            Thread.Sleep(100);
                            m_Ipv4.deserialize();

                            if (m_Ipv4.m_status == HttpStatusCode.OK && m_Ipv4.m_getBody != null)
                            {
                                m_name = m_Ipv4.m_getBody.name;
                                m_policy = m_Ipv4.m_getBody.policy;
                            }

                            // This is the only step that differs from the DoAuth worker; polling,
                            // timeout and copying are identical.
                            m_Auth.status(m_appName, m_version, m_Ipv4.m_getBody);

                            m_id = m_Auth.m_id;
                            m_name = m_Auth.m_name;
                            m_error = m_Auth.m_error;
                            m_rex = m_Auth.m_rex;
                            m_EffectiveDate = m_Auth.m_EffectiveDate;
                            m_cnt = m_Auth.m_cnt;

                            if (m_error == e_NONE)
                            {
                                break;
                            }
                            else
                            {
                                e.Result = 1;
                                return;
                            }
                        }

                        Thread.Sleep(100);
                    }
                    e.Result = 0;
                }
            }
            return;
        }

        //============================================================================


        /// <summary>
        /// IDisposable
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // Releases both helpers created in the constructor.
                    m_Ipv4.Dispose();
                    m_Auth.Dispose();
                }
                disposedValue = true;
            }
        }

        /// <summary>
        /// IDisposable
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

    }// end of public class SpAuth
}
