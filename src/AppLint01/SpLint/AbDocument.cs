/*
 * Runs the 前記 check over the claims of a Word document. The base class reads the paragraphs and
 * analyses the claims with a user dictionary before 解析 checks each claim. 前記検査マーク then marks every
 * claim paragraph, and 前記チェック警告 reports the result.
 */
using System.ComponentModel;
using Microsoft.Office.Interop.Word;
using NMeCab.Specialized;

namespace AppLint01.SpLint
{
    /// <summary>
    /// 請求項の検査 (前記検査)
    /// </summary>
    internal class AbDocument : LintDocument
    {
        public AbDocument(Document aDocument) : base(aDocument)
        {
        }

        protected override bool ユーザ辞書を使う => true;

        public void 請求の範囲表示() => 書類表示("特許請求の範囲");

        /// <summary>
        /// 前記検査: 請求項ごとに引用部分、前記、引用要素、曖昧語を調べ、結果を表層のチャンクに戻す
        /// </summary>
        protected override void 解析(BackgroundWorker worker, MeCabIpaDicTagger mecab)
        {
            foreach (SpClaim claim in m_sp請求項リスト.m_請求項)
            {
                claim.表層チャンク生成();
                claim.引用部分解析();
                claim.深層チャンク生成();
                claim.前記チェック();
                claim.引用要素チェック();
                claim.曖昧語チェック();
            }
            // Results are copied back to the surface chunks only after every claim has finished
            // all its checks in the first loop.
            foreach (SpClaim claim in m_sp請求項リスト.m_請求項)
            {
                claim.深層から表層へ();
            }
        }

        public void 前記検査マーク()
        {
            foreach (SpClaim claim in m_sp請求項リスト.m_請求項)
            {
                claim.連番チェック();
                foreach (SpParagraph sp in claim.m_paragraphList)
                {
                    sp.先行詞マーク(sw);
                }
            }
        }

        /// <summary>
        /// Shows 請求項がありません when no claim was read.
        /// </summary>
        public void 前記チェック警告() => 警告("前記検査", m_sp請求項リスト.m_請求項.Count == 0 ? "請求項がありません" : null);
    }
}
