/*
 * Checks reference numerals in the description. 解析 analyses each description paragraph,
 * 明細書符号検査_辞書作成 then builds one numeral dictionary over all paragraphs, and 明細書符号検査_マーク judges and
 * marks each paragraph against it. The dictionary must therefore be built before marking.
 */
using System.ComponentModel;
using Microsoft.Office.Interop.Word;
using NMeCab.Specialized;

namespace AppLint01.SpLint
{
    /// <summary>
    /// 明細書の符号の検査
    /// </summary>
    internal class RNDocument : LintDocument
    {
        /// <summary>
        /// Shared by the two passes and released in Dispose before the base class.
        /// </summary>
        private ReferenceNumbers m_符号辞書 = new ReferenceNumbers();

        public RNDocument(Document aDocument) : base(aDocument)
        {
        }

        public void 明細書表示() => 書類表示("明細書");

        protected override void 解析(BackgroundWorker worker, MeCabIpaDicTagger mecab)
        {
            明細書の段落ごとに(worker, sp => sp.形態素解析(sw, mecab));
        }

        /// <summary>
        /// 明細書全体の符号辞書を作る (マークの前に)
        /// </summary>
        public void 明細書符号検査_辞書作成()
        {
            foreach (SpParagraph sp in m_明細書)
            {
                sp.深層チャンク生成();
                sp.符号辞書生成(m_符号辞書, sp.項目名);
            }
        }

        public void 明細書符号検査_マーク()
        {
            foreach (SpParagraph sp in m_明細書)
            {
                sp.符号エラー判定(m_符号辞書);
                sp.符号要素マーク(sw);
            }
        }

        /// <summary>
        /// Shows 明細書がありません when no description paragraph was read.
        /// </summary>
        public void 明細書符号検査警告() => 警告("符号検査", m_明細書.Count == 0 ? "明細書がありません" : null);

        protected override void Dispose(bool disposing)
        {
            m_符号辞書.Dispose();
            base.Dispose(disposing);
        }
    }
}
