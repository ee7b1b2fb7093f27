using System;
using Microsoft.Office.Tools;

namespace AppLint01
{
    public partial class ThisAddIn : AddInBase
    {
        /// <summary>
        /// Word hands in its application and factory when it loads the add-in.
        /// </summary>
        internal Microsoft.Office.Interop.Word.Application Application;

        /// <summary>
        /// 認証の作業ウィンドウ。spRibbon の認証ボタンで表示・非表示を切り替える。
        /// </summary>
        internal CustomTaskPane taskPaneAuth;

        public ThisAddIn(Microsoft.Office.Tools.Word.ApplicationFactory factory, Microsoft.Office.Interop.Word.Application application)
            : base(factory)
        {
            this.Application = application;
            Globals.Factory = factory;
            Globals.ThisAddIn = this;
            this.Startup += new EventHandler(ThisAddIn_Startup);
        }

        private void ThisAddIn_Startup(object sender, EventArgs e)
        {
            // The pane starts hidden. The first click on 認証 fetches the status and shows it.
            taskPaneAuth = this.CustomTaskPanes.Add(new UserControlAuth(), "認証");
            taskPaneAuth.Visible = false;
        }
    }

    internal sealed partial class Globals
    {
        private Globals()
        {
        }

        internal static ThisAddIn ThisAddIn { get; set; }

        internal static Microsoft.Office.Tools.Word.ApplicationFactory Factory { get; set; }
    }
}
