/*
 * A fixed-size dialog, without resize, minimize or maximize, that shows the name and version of
 * the assembly holding this code, read once when the form is built. Its only button returns
 * DialogResult.OK and is the AcceptButton, so clicking it or pressing Enter ends ShowDialog with
 * OK.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace AppLint01
{
    /// <summary>
    /// バージョン情報。アドインの名前とバージョンはアセンブリから取る。
    /// </summary>
    public partial class VersionForm : Form
    {
        public VersionForm()
        {
            AssemblyName assemblyName = Assembly.GetExecutingAssembly().GetName();
            this.Text = "バージョン情報";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ClientSize = new System.Drawing.Size(280, 110);

            Label labelName = new Label { Text = assemblyName.Name, Left = 20, Top = 20, AutoSize = true };
            Label labelVersion = new Label { Text = "バージョン " + assemblyName.Version.ToString(), Left = 20, Top = 45, AutoSize = true };
            Button buttonOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 185, Top = 72 };
            this.Controls.AddRange(new Control[] { labelName, labelVersion, buttonOK });
            this.AcceptButton = buttonOK;
        }
    }
}
