/*
 * Shared base for the document checks. It turns every Word paragraph into an SpParagraph, sorts
 * the paragraphs into claims and description by 書類名, and runs MeCab analysis, each step in a modal
 * progress dialog on a background worker. The expected order is DoReadParagraphs, then
 * DoMorphologicalAnalysis, which analyses the claims (twice when ユーザ辞書を使う is true) and then calls
 * the subclass's 解析. The subclass's marking methods come after that. The stopwatches, paragraph
 * lists and claim list are shared with subclasses and released in Dispose.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using MeCabWrapper;
using Microsoft.Office.Interop.Word;
using NMeCab.Specialized;

namespace AppLint01.SpLint
{
    /// <summary>
    /// 検査する文書 (AbDocument, SpDocument, RNDocument, SlDocument の共通部分)。
    /// 段落を読み、請求項と明細書の段落に分け、形態素解析する。マーカーとコメントの消去は FmtDocument に任せる。
    /// </summary>
    internal abstract class LintDocument : IDisposable
    {
        /// <summary>
        /// The Word document being checked; subclasses read it directly, for example SlDocument
        /// passes it to each sentence.
        /// </summary>
        protected Document wDocument = null;
        private readonly FmtDocument fmtDocument;

        public bool TrackRevisions { get; set; }

        /// <summary>
        /// 文書の全段落 (文書順)
        /// </summary>
        public List<SpParagraph> m_paragraphList = new List<SpParagraph>();

        /// <summary>
        /// 【書類名】特許請求の範囲 の請求項
        /// </summary>
        public SpClaimList m_sp請求項リスト = new SpClaimList();

        /// <summary>
        /// 【書類名】明細書 の段落
        /// </summary>
        public List<SpParagraph> m_明細書 = new List<SpParagraph>();

        /// <summary>
        /// 解析の各段階の計時 (SpParagraph が sw[0]～sw[19] を使う)
        /// </summary>
        protected Stopwatch[] sw = Enumerable.Range(0, 20).Select(i => new Stopwatch()).ToArray();

        /// <summary>
        /// 変更履歴の記録がオンなら FmtDocument と同じく警告し、何も変更しない。
        /// </summary>
        protected LintDocument(Document aDocument)
        {
            wDocument = aDocument;
            fmtDocument = new FmtDocument(aDocument);
            // TrackRevisions is read once here from FmtDocument and is not refreshed later.
            this.TrackRevisions = fmtDocument.TrackRevisions;
        }

        public void eraseMarker() => fmtDocument.eraseMarker();

        public void deleteComment() => fmtDocument.deleteComment();

        /// <summary>
        /// 請求項を解析する検査は、請求項の要素をユーザ辞書に登録して解析し直す。
        /// </summary>
        protected virtual bool ユーザ辞書を使う => false;

        /// <summary>
        /// 検査ごとの解析 (請求項の解析のあと)
        /// </summary>
        protected abstract void 解析(BackgroundWorker worker, MeCabIpaDicTagger mecab);

        /// <summary>
        /// 段落の読み込み
        /// </summary>
        public bool DoReadParagraphs() => DoProgress("段落の読み込み", ProgressDialog_Support_DoReadParagraphs);

        /// <summary>
        /// 形態素解析
        /// </summary>
        public bool DoMorphologicalAnalysis(string 検査名) => DoProgress(検査名, ProgressDialog_Support_DoMorphologicalAnalysis);

        /// <summary>
        /// 作業を進捗ダイアログで行う。キャンセルとエラーは false。
        /// </summary>
        private bool DoProgress(string caption, DoWorkEventHandler doWork)
        {
            // Blocks until the worker finishes and the form closes itself. Cancel and Abort are
            // reported to the user and give false; any other result gives true.
            bool retCode = true;
            ProgressForm progressDialog = new ProgressForm(caption, doWork, 0);
            DialogResult ret = progressDialog.ShowDialog();

            if (ret == DialogResult.Cancel)
            {
                MessageBox.Show("キャンセルされました");
                retCode = false;
            }
            else if (ret == DialogResult.Abort)
            {
                Exception error = progressDialog.Error;
                MessageBox.Show("エラー: " + error.Message);
                retCode = false;
            }

            progressDialog.Dispose();
            return retCode;
        }

        /// <summary>
        /// Runs on the worker thread. Paragraphs whose 書類名 is neither the claims nor the
        /// description are kept only in m_paragraphList.
        /// </summary>
        private void ProgressDialog_Support_DoReadParagraphs(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            SpParagraph prev = null;
            int iPara = 0;
            int nPara = wDocument.Paragraphs.Count;
            foreach (Paragraph paragraph in wDocument.Paragraphs)
            {
                // 書類名・項目名・段落番号は前の段落から引き継がれる
                prev = new SpParagraph(wDocument, paragraph, prev);
                m_paragraphList.Add(prev);
                if (prev.書類名 == "特許請求の範囲")
                {
                    m_sp請求項リスト.addParagraph(wDocument, prev);
                }
                else if (prev.書類名 == "明細書")
                {
                    m_明細書.Add(prev);
                }
                // On cancellation, 進捗 sets e.Cancel and the loop stops, leaving e.Result unset.
                if (進捗(worker, e, ++iPara, nPara))
                {
                    return;
                }
            }
            e.Result = 0;
        }

        private void ProgressDialog_Support_DoMorphologicalAnalysis(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            using (GenUserDic genUserDic = new GenUserDic())
            {
                // The first tagger has no user dictionary. Whichever tagger mecab refers to last
                // is disposed in finally.
                MeCabIpaDicTagger mecab = MeCabIpaDicTagger.Create(genUserDic.applintPath, new string[0]);
                try
                {
                    if (ユーザ辞書を使う)
                    {
                        // 1回目の解析で得た請求項の要素をユーザ辞書にして、請求項を解析し直す
                        Dictionary<string, string> dicユーザ辞書表 = new Dictionary<string, string>();
                        請求項の形態素解析(mecab);
                        foreach (SpClaim claim in m_sp請求項リスト.m_請求項)
                        {
                            // Deep chunks built from the first analysis feed ユーザ辞書生成 for each
                            // claim paragraph.
                            claim.深層チャンク生成();
                            foreach (SpParagraph sp in claim.m_paragraphList)
                            {
                                sp.ユーザ辞書生成(dicユーザ辞書表);
                            }
                        }
                        // Any earlier generated dictionary is deleted before the new entries are
                        // added.
                        genUserDic.deleteDictionary();
                        foreach (string str要素 in dicユーザ辞書表.Keys)
                        {
                            genUserDic.addNounElement(str要素, "*");
                        }
                        string userDic = genUserDic.generateDictionary();
                        // If generation yields no dictionary path, the base tagger is kept, and
                        // the claims are still reset and analysed again with it.
                        if (userDic.Length > 0)
                        {
                            // The old tagger is disposed before the variable is replaced, since
                            // finally disposes only the current one.
                            mecab.Dispose();
                            mecab = MeCabIpaDicTagger.Create(genUserDic.applintPath, new[] { userDic });
                        }
                        foreach (SpClaim claim in m_sp請求項リスト.m_請求項)
                        {
                            claim.initialize();
                        }
                        請求項の形態素解析(mecab);
                    }
                    // Cancellation is checked only here, between claim analysis and 解析.
                    // Cancellation during 解析 is picked up after it returns.
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                    解析(worker, mecab);
                    e.Cancel = worker.CancellationPending;
                    e.Result = 0;
                }
                finally
                {
                    mecab.Dispose();
                }
            }
        }

        /// <summary>
        /// 請求項を番号順に解析する
        /// </summary>
        private void 請求項の形態素解析(MeCabIpaDicTagger mecab)
        {
            foreach (SpClaim claim in m_sp請求項リスト.m_請求項)
            {
                claim.形態素解析(sw, mecab);
            }
        }

        /// <summary>
        /// 明細書の段落ごとに処理し、進捗を報告する。キャンセルなら途中でやめる。
        /// </summary>
        protected void 明細書の段落ごとに(BackgroundWorker worker, Action<SpParagraph> action)
        {
            int iPara = 0;
            foreach (SpParagraph sp in m_明細書)
            {
                action(sp);
                if (進捗(worker, null, ++iPara, m_明細書.Count))
                {
                    return;
                }
            }
        }

        private bool 進捗(BackgroundWorker worker, DoWorkEventArgs e, int iPara, int nPara)
        {
            if (worker.CancellationPending)
            {
                if (e != null)
                {
                    e.Cancel = true;
                }
                return true;
            }
            // The percentage is rounded down: 3 of 7 paragraphs gives 300 / 7 = 42. Math.Max keeps
            // the division valid when nPara is 0.
            worker.ReportProgress(iPara * 100 / Math.Max(1, nPara), iPara.ToString());
            return false;
        }

        /// <summary>
        /// 見出し (【書類名】…) に選択を移して表示する
        /// </summary>
        protected void 書類表示(string 書類名)
        {
            // Only the first 【書類名】 heading with that 書類名 counts. Start and end are both set to its
            // start, which collapses the selection to a caret there; nothing happens if no such
            // heading exists.
            SpParagraph sp = m_paragraphList.FirstOrDefault(p => p.項目 == "【書類名】" && p.書類名 == 書類名);
            if (sp != null)
            {
                wDocument.Application.Selection.Start = sp.para.Range.Start;
                wDocument.Application.Selection.End = sp.para.Range.Start;
            }
        }

        /// <summary>
        /// 検査の結果の件数 (この検査で付けたコメントの数)
        /// </summary>
        protected void 警告(string 検査名, string 対象がない)
        {
            if (対象がない != null)
            {
                MessageBox.Show(対象がない, 検査名);
            }
            else
            {
                // The count is every comment in the Word document, including ones not added by
                // this check.
                MessageBox.Show(検査名 + "の指摘: " + wDocument.Comments.Count + "件", 検査名);
            }
        }

        #region IDisposable Support
        private bool disposedValue;

        protected virtual void Dispose(bool disposing)
        {
            // disposedValue makes repeated calls do nothing. The claim list is released before the
            // paragraphs and lists, and FmtDocument last.
            if (!this.disposedValue)
            {
                if (disposing)
                {
                    m_sp請求項リスト.Dispose();
                    foreach (SpParagraph sp in m_paragraphList)
                    {
                        sp.Dispose();
                    }
                    m_paragraphList.Clear();
                    m_明細書.Clear();
                    fmtDocument.Dispose();
                }
                this.disposedValue = true;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
