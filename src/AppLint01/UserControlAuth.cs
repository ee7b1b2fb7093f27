/*
 * A fixed 300×100 panel showing three values, each a caption label at x=10 beside a value label at
 * x=90 on rows 15, 40 and 65. The three string properties read and write those value labels' Text
 * directly, so callers pass text that is already formatted.
 */
using System;
using System.Windows.Forms;

namespace AppLint01
{
    /// <summary>
    /// 認証状況の表示 (SID・有効期限・利用回数)
    /// </summary>
    public partial class UserControlAuth : UserControl
    {
        /// <summary>
        /// AutoSize widens a label to fit its text instead of wrapping it, so a long value can be
        /// cut off at the panel's right edge.
        /// </summary>
        private readonly Label labelSid = new Label { Left = 90, Top = 15, AutoSize = true };
        private readonly Label labelExpiredDate = new Label { Left = 90, Top = 40, AutoSize = true };
        private readonly Label labelAccessCount = new Label { Left = 90, Top = 65, AutoSize = true };

        public UserControlAuth()
        {
            this.Size = new System.Drawing.Size(300, 100);
            this.Controls.AddRange(new Control[] {
                new Label { Text = "SID", Left = 10, Top = 15, AutoSize = true }, labelSid,
                new Label { Text = "有効期限", Left = 10, Top = 40, AutoSize = true }, labelExpiredDate,
                new Label { Text = "利用回数", Left = 10, Top = 65, AutoSize = true }, labelAccessCount });
        }

        public string m_sid { get => labelSid.Text; set => labelSid.Text = value; }

        public string m_expiredDate { get => labelExpiredDate.Text; set => labelExpiredDate.Text = value; }

        public string m_accessCount { get => labelAccessCount.Text; set => labelAccessCount.Text = value; }
    }
}
