/*
 * Ribbon click handlers for a Word add-in that run checks and page formatting on the active
 * document. Each of the four check buttons first calls SpAuth.DoAuth with the add-in's name and
 * version, then wraps the active document in a checker object. Only when revision tracking is off
 * does the checker read paragraphs, clear old markers and comments, run morphological analysis and
 * add its marks. The erase and format buttons skip authentication. The version button shows a
 * dialog, and the cloud button toggles an authentication task pane, refreshing its status fields
 * before showing it.
 */
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools.Ribbon;
using System;
using System.Reflection;
using System.Windows.Forms;

namespace AppLint01
{
    public partial class spRibbon
    {
        /// <summary>
        /// These defaults are replaced in spRibbon_Load by the executing assembly's version and
        /// name. The two values are passed to every DoAuth and DoStatus call in this class.
        /// </summary>
        private string m_version = "1.3.2.6";
        private string m_appName = "Applint";

        private void spRibbon_Load(object sender, RibbonUIEventArgs e)
        {
            // Assembly version objects carry all four parts, so this gives a dotted four-part
            // string in the form of the default above.
            m_version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            m_appName = Assembly.GetExecutingAssembly().GetName().Name.ToString();
        }

        private void supportButton1_Click(object sender, RibbonControlEventArgs e)
        {
            SpLint.SpAuth spAuth = new SpLint.SpAuth();
            // On failure, the message joins the object's m_errorMessage with a fixed suffix.
            // spAuth is disposed on both paths.
            if (spAuth.DoAuth(m_appName, m_version))
            {
                SpLint.SpDocument spDocument = new SpLint.SpDocument(Globals.ThisAddIn.Application.ActiveDocument);
                // When revision tracking is on, the document is left untouched and the wrapper is
                // only disposed.
                if (spDocument.TrackRevisions == false)
                {
                    if (spDocument.DoReadParagraphs())
                    {
                        // The claims section is shown, then existing markers and comments are
                        // removed, before analysis adds new ones.
                        spDocument.請求の範囲表示();
                        spDocument.eraseMarker();
                        spDocument.deleteComment();
                        if (spDocument.DoMorphologicalAnalysis("サポート要件"))
                        {
                            spDocument.サポート要件();
                        }
                        // The warning step runs even when DoMorphologicalAnalysis returns false.
                        // Only the marking step depends on that result.
                        spDocument.サポート要件警告();
                    }
                }
                spDocument.Dispose();
            }
            else
            {
                MessageBox.Show(spAuth.m_errorMessage + "AppLintのユーザ認証に失敗しました");
            }
            spAuth.Dispose();
        }

        private void claimLintButton_Click(object sender, RibbonControlEventArgs e)
        {
            SpLint.SpAuth spAuth = new SpLint.SpAuth();
            if (spAuth.DoAuth(m_appName, m_version))
            {
                SpLint.AbDocument abDocument = new SpLint.AbDocument(Globals.ThisAddIn.Application.ActiveDocument);
                if (abDocument.TrackRevisions == false)
                {
                    if (abDocument.DoReadParagraphs())
                    {
                        abDocument.請求の範囲表示();
                        abDocument.eraseMarker();
                        abDocument.deleteComment();
                        // The same sequence as the support check, with a different analysis label
                        // and different marking and warning steps.
                        if (abDocument.DoMorphologicalAnalysis("前記検査"))
                        {
                            abDocument.前記検査マーク();
                        }
                        abDocument.前記チェック警告();
                    }
                }
                abDocument.Dispose();
            }
            else
            {
                MessageBox.Show(spAuth.m_errorMessage + "AppLintのユーザ認証に失敗しました");
            }
            spAuth.Dispose();
        }

        private void applicationButton_Click(object sender, RibbonControlEventArgs e)
        {
            SpLint.SpAuth spAuth = new SpLint.SpAuth();
            if (spAuth.DoAuth(m_appName, m_version))
            {
                SpLint.RNDocument rnDocument = new SpLint.RNDocument(Globals.ThisAddIn.Application.ActiveDocument);
                if (rnDocument.TrackRevisions == false)
                {
                    if (rnDocument.DoReadParagraphs())
                    {
                        rnDocument.明細書表示();
                        rnDocument.eraseMarker();
                        rnDocument.deleteComment();
                        if (rnDocument.DoMorphologicalAnalysis("符号検査"))
                        {
                            // Both steps run only when analysis succeeds, always in this order:
                            // dictionary building first, then marking.
                            rnDocument.明細書符号検査_辞書作成();
                            rnDocument.明細書符号検査_マーク();
                        }
                        // As with the other checks, the warning runs regardless of the analysis
                        // result.
                        rnDocument.明細書符号検査警告();
                    }
                }
                rnDocument.Dispose();
            }
            else
            {
                MessageBox.Show(spAuth.m_errorMessage + "AppLintのユーザ認証に失敗しました");
            }
            spAuth.Dispose();
        }

        /// <summary>
        /// No authentication is needed here. It only removes markers and comments, and only when
        /// revision tracking is off.
        /// </summary>
        private void buttonErase_Click(object sender, RibbonControlEventArgs e)
        {
            SpLint.FmtDocument fmtDocument = new SpLint.FmtDocument(Globals.ThisAddIn.Application.ActiveDocument);
            if (fmtDocument.TrackRevisions == false)
            {
                fmtDocument.eraseMarker();
                fmtDocument.deleteComment();
            }
            fmtDocument.Dispose();
        }

        private void buttonFmt40x50_Click(object sender, RibbonControlEventArgs e)
        {
            // This handler never sets f40x50, so it uses whatever value the FmtDocument
            // constructor leaves.
            SpLint.FmtDocument fmtDocument = new SpLint.FmtDocument(Globals.ThisAddIn.Application.ActiveDocument);
            if (fmtDocument.TrackRevisions == false)
            {
                // Runs the same five-step sequence as the 36x29 button, and in the same order.
                fmtDocument.垂直タブを改行に();
                fmtDocument.段組みと文字の向き();
                fmtDocument.eraseMarker();
                fmtDocument.DoPageSetup();
                fmtDocument.段落設定();
            }
            fmtDocument.Dispose();
        }

        private void buttonSentenceLength_Click(object sender, RibbonControlEventArgs e)
        {
            SpLint.SpAuth spAuth = new SpLint.SpAuth();
            if (spAuth.DoAuth(m_appName, m_version))
            {
                SpLint.SlDocument slDocument = new SpLint.SlDocument(Globals.ThisAddIn.Application.ActiveDocument);
                if (slDocument.TrackRevisions == false)
                {
                    if (slDocument.DoReadParagraphs())
                    {
                        slDocument.eraseMarker();
                        slDocument.deleteComment();
                        if (slDocument.DoMorphologicalAnalysis("文章長さ"))
                        {
                            // Unlike the other checks, there is no section display and no warning
                            // step. Only marks are added, and only when analysis succeeds.
                            slDocument.明細書文章長さ_マーク();
                        }
                    }
                }
                slDocument.Dispose();
            }
            else
            {
                MessageBox.Show(spAuth.m_errorMessage + "AppLintのユーザ認証に失敗しました");
            }
            spAuth.Dispose();
        }

        private void buttonFmt36x29_Click(object sender, RibbonControlEventArgs e)
        {
            SpLint.FmtDocument fmtDocument = new SpLint.FmtDocument(Globals.ThisAddIn.Application.ActiveDocument);
            if (fmtDocument.TrackRevisions == false)
            {
                // f40x50 is set before the formatting steps run, so DoPageSetup and 段落設定 see the
                // 36x29 setting.
                fmtDocument.f40x50 = false;
                fmtDocument.垂直タブを改行に();
                fmtDocument.段組みと文字の向き();
                fmtDocument.eraseMarker();
                fmtDocument.DoPageSetup();
                fmtDocument.段落設定();
            }
            fmtDocument.Dispose();
        }

        // バージョン情報________________________________________________________________________________

        private void buttonVersion_Click(object sender, RibbonControlEventArgs e)
        {
            VersionForm versionForm = new VersionForm();
            versionForm.StartPosition = FormStartPosition.CenterScreen;
            // The dialog result is discarded. A form shown with ShowDialog is not disposed when it
            // closes, so it is disposed explicitly after it returns.
            _ = versionForm.ShowDialog();
            versionForm.Dispose();
        }

        // クラウドの認証状況___________________________________________________________________________

        private void buttonCloud_Click(object sender, RibbonControlEventArgs e)
        {
            // If the task pane was never created, the button does nothing.
            if (Globals.ThisAddIn.taskPaneAuth != null)
            {
                // Status is fetched only when the pane is about to be shown. Hiding a visible pane
                // needs no server call.
                if (!Globals.ThisAddIn.taskPaneAuth.Visible)
                {
                    using (SpLint.SpAuth spAuth = new SpLint.SpAuth())
                    {
                        // On success, the id, expiry date and access count are copied into the
                        // pane's control. On failure, all three are set to empty strings so stale
                        // values are not shown.
                        if (spAuth.DoStatus(m_appName, m_version))
                        {
                            // clientの帳票へ転送
                            ((UserControlAuth)Globals.ThisAddIn.taskPaneAuth.Control).m_sid = spAuth.m_id;
                            ((UserControlAuth)Globals.ThisAddIn.taskPaneAuth.Control).m_expiredDate = spAuth.m_EffectiveDate.ToString();
                            ((UserControlAuth)Globals.ThisAddIn.taskPaneAuth.Control).m_accessCount = spAuth.m_cnt;
                        }
                        else
                        {
                            ((UserControlAuth)Globals.ThisAddIn.taskPaneAuth.Control).m_sid = string.Empty;
                            ((UserControlAuth)Globals.ThisAddIn.taskPaneAuth.Control).m_expiredDate = string.Empty;
                            ((UserControlAuth)Globals.ThisAddIn.taskPaneAuth.Control).m_accessCount = string.Empty;
                        }
                        // The pane was hidden when this branch was entered, so this toggle always
                        // shows it.
                        Globals.ThisAddIn.taskPaneAuth.Visible = !Globals.ThisAddIn.taskPaneAuth.Visible;
                        spAuth.Dispose();
                    }
                }
                else
                {
                    // The pane is visible in this branch, so the toggle hides it.
                    Globals.ThisAddIn.taskPaneAuth.Visible = !Globals.ThisAddIn.taskPaneAuth.Visible;
                }
            }
        }
    }
}
