namespace AppLint01
{
    partial class spRibbon : Microsoft.Office.Tools.Ribbon.RibbonBase
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public spRibbon()
            : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();
        }

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(spRibbon));
            this.AppLint = this.Factory.CreateRibbonTab();
            this.gpAppLint = this.Factory.CreateRibbonGroup();
            this.claimLintButton = this.Factory.CreateRibbonButton();
            this.applicationButton = this.Factory.CreateRibbonButton();
            this.supportButton1 = this.Factory.CreateRibbonButton();
            this.buttonSentenceLength = this.Factory.CreateRibbonButton();
            this.buttonFmt40x50 = this.Factory.CreateRibbonButton();
            this.buttonFmt36x29 = this.Factory.CreateRibbonButton();
            this.buttonErase = this.Factory.CreateRibbonButton();
            this.buttonVersion = this.Factory.CreateRibbonButton();
            this.buttonCloud = this.Factory.CreateRibbonButton();
            this.AppLint.SuspendLayout();
            this.gpAppLint.SuspendLayout();
            this.SuspendLayout();
            // 
            // AppLint
            // 
            this.AppLint.ControlId.ControlIdType = Microsoft.Office.Tools.Ribbon.RibbonControlIdType.Office;
            this.AppLint.Groups.Add(this.gpAppLint);
            this.AppLint.Label = "AppLint";
            this.AppLint.Name = "AppLint";
            // 
            // gpAppLint
            // 
            this.gpAppLint.Items.Add(this.claimLintButton);
            this.gpAppLint.Items.Add(this.applicationButton);
            this.gpAppLint.Items.Add(this.supportButton1);
            this.gpAppLint.Items.Add(this.buttonSentenceLength);
            this.gpAppLint.Items.Add(this.buttonFmt40x50);
            this.gpAppLint.Items.Add(this.buttonFmt36x29);
            this.gpAppLint.Items.Add(this.buttonErase);
            this.gpAppLint.Items.Add(this.buttonVersion);
            this.gpAppLint.Items.Add(this.buttonCloud);
            this.gpAppLint.Label = "Lint";
            this.gpAppLint.Name = "gpAppLint";
            // 
            // claimLintButton
            // 
            this.claimLintButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.claimLintButton.Image = global::AppLint01.Properties.Resources.AppLint;
            this.claimLintButton.Label = "請求項";
            this.claimLintButton.Name = "claimLintButton";
            this.claimLintButton.ScreenTip = "請求項のチェック";
            this.claimLintButton.ShowImage = true;
            this.claimLintButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.claimLintButton_Click);
            // 
            // applicationButton
            // 
            this.applicationButton.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.applicationButton.Image = global::AppLint01.Properties.Resources.Application;
            this.applicationButton.Label = "明細書符号";
            this.applicationButton.Name = "applicationButton";
            this.applicationButton.ScreenTip = "明細書の符号チェック";
            this.applicationButton.ShowImage = true;
            this.applicationButton.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.applicationButton_Click);
            // 
            // supportButton1
            // 
            this.supportButton1.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.supportButton1.Label = "サポート要件";
            this.supportButton1.Name = "supportButton1";
            this.supportButton1.OfficeImageId = "RelatedItemViewGallery";
            this.supportButton1.ScreenTip = "サポート要件のチェック";
            this.supportButton1.ShowImage = true;
            this.supportButton1.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.supportButton1_Click);
            // 
            // buttonSentenceLength
            // 
            this.buttonSentenceLength.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.buttonSentenceLength.Image = global::AppLint01.Properties.Resources.LenChk;
            this.buttonSentenceLength.Label = "明細書文章";
            this.buttonSentenceLength.Name = "buttonSentenceLength";
            this.buttonSentenceLength.ShowImage = true;
            this.buttonSentenceLength.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonSentenceLength_Click);
            // 
            // buttonFmt40x50
            // 
            this.buttonFmt40x50.Label = "40x50";
            this.buttonFmt40x50.Name = "buttonFmt40x50";
            this.buttonFmt40x50.OfficeImageId = "FormatAsTableGallery";
            this.buttonFmt40x50.ScreenTip = "40文字50行";
            this.buttonFmt40x50.ShowImage = true;
            this.buttonFmt40x50.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonFmt40x50_Click);
            // 
            // buttonFmt36x29
            // 
            this.buttonFmt36x29.Label = "36x29";
            this.buttonFmt36x29.Name = "buttonFmt36x29";
            this.buttonFmt36x29.OfficeImageId = "FormatAsTableGallery";
            this.buttonFmt36x29.ScreenTip = "36文字29行";
            this.buttonFmt36x29.ShowImage = true;
            this.buttonFmt36x29.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonFmt36x29_Click);
            // 
            // buttonErase
            // 
            this.buttonErase.Image = ((System.Drawing.Image)(resources.GetObject("buttonErase.Image")));
            this.buttonErase.Label = "消去";
            this.buttonErase.Name = "buttonErase";
            this.buttonErase.ScreenTip = "ver.1.3.0.0";
            this.buttonErase.ShowImage = true;
            this.buttonErase.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonErase_Click);
            // 
            // buttonVersion
            // 
            this.buttonVersion.Label = "バージョン";
            this.buttonVersion.Name = "buttonVersion";
            this.buttonVersion.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonVersion_Click);
            // 
            // buttonCloud
            // 
            this.buttonCloud.Label = "認証";
            this.buttonCloud.Name = "buttonCloud";
            this.buttonCloud.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.buttonCloud_Click);
            // 
            // spRibbon
            // 
            this.Name = "spRibbon";
            this.RibbonType = "Microsoft.Word.Document";
            this.Tabs.Add(this.AppLint);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.spRibbon_Load);
            this.AppLint.ResumeLayout(false);
            this.AppLint.PerformLayout();
            this.gpAppLint.ResumeLayout(false);
            this.gpAppLint.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        internal Microsoft.Office.Tools.Ribbon.RibbonTab AppLint;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup gpAppLint;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton claimLintButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton applicationButton;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton supportButton1;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonSentenceLength;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonFmt40x50;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonFmt36x29;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonErase;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonVersion;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton buttonCloud;
    }

    [System.Diagnostics.DebuggerNonUserCode]
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Tools.Office.ProgrammingModel.dll", "16.0.0.0")]
    internal sealed class ThisRibbonCollection : Microsoft.Office.Tools.Ribbon.RibbonCollectionBase
    {
        internal spRibbon spRibbon
        {
            get { return this.GetRibbon<spRibbon>(); }
        }

        internal ThisRibbonCollection(Microsoft.Office.Tools.Ribbon.RibbonFactory factory)
            : base(factory)
        {
        }
    }
}
