/*
 * Checks sentences in the description after a lighter morphological analysis of each description
 * paragraph. 明細書文章長さ_マーク splits each numbered paragraph's chunks into SlSentence objects, then
 * checks and marks each one.
 */
using System.ComponentModel;
using Microsoft.Office.Interop.Word;
using NMeCab.Specialized;

namespace AppLint01.SpLint
{
    /// <summary>
    /// 明細書の文章の検査 (文の長さ、主語、句読点、行頭のスペース)
    /// </summary>
    internal class SlDocument : LintDocument
    {
        public SlDocument(Document aDocument) : base(aDocument)
        {
        }

        protected override void 解析(BackgroundWorker worker, MeCabIpaDicTagger mecab)
        {
            明細書の段落ごとに(worker, sp => sp.シンプル形態素解析(sw, mecab));
        }

        /// <summary>
        /// 段落のチャンクを文 (スペース、括弧) に分けて検査し、コメントを付ける
        /// </summary>
        public void 明細書文章長さ_マーク()
        {
            foreach (SpParagraph sp in m_明細書)
            {
                // 見出し (【書類名】, 【発明の名称】など) は文ではない: 番号付きの段落の中だけを検査する
                if (string.IsNullOrEmpty(sp.段落番号) || sp.記載 == null || sp.記載.Length == 0 || sp.チャンク.Count == 0)
                {
                    continue;
                }
                SlSentence sentence = new SlSentence(wDocument);
                foreach (SpChunk chunk in sp.チャンク)
                {
                    // When a chunk does not fit, the finished sentence is checked and disposed,
                    // and the chunk starts the next sentence.
                    if (!sentence.addChunk(chunk))
                    {
                        検査(sentence, sp.書類名);
                        sentence = new SlSentence(wDocument);
                        sentence.addChunk(chunk);
                    }
                }
                // Only the last sentence of a paragraph gets SetRange here before its check.
                sentence.SetRange();
                検査(sentence, sp.書類名);
            }
        }

        /// <summary>
        /// The grammar, wording and space checks run before マーク, and the sentence is disposed at
        /// the end, so it cannot be used after 検査.
        /// </summary>
        private static void 検査(SlSentence sentence, string 書類名)
        {
            sentence.文法検査(書類名);
            sentence.文章検査(書類名);
            sentence.スペース検査(書類名);
            sentence.マーク(書類名);
            sentence.Dispose();
        }
    }
}
