/*
 * Checks whether claim terms are supported by the description. The base class analyses the claims
 * with a user dictionary, and 解析 then builds deep chunks for the claims and analyses the
 * description. サポート要件 builds a fresh numeral dictionary from the description and judges and marks
 * each claim paragraph against it.
 */
using System.ComponentModel;
using Microsoft.Office.Interop.Word;
using NMeCab.Specialized;

namespace AppLint01.SpLint
{
    /// <summary>
    /// サポート要件の検査: 請求項の用語が明細書に記載されているか
    /// </summary>
    internal class SpDocument : LintDocument
    {
        public SpDocument(Document aDocument) : base(aDocument)
        {
        }

        protected override bool ユーザ辞書を使う => true;

        public void 請求の範囲表示() => 書類表示("特許請求の範囲");

        protected override void 解析(BackgroundWorker worker, MeCabIpaDicTagger mecab)
        {
            foreach (SpClaim claim in m_sp請求項リスト.m_請求項)
            {
                claim.深層チャンク生成();
            }
            明細書の段落ごとに(worker, sp =>
            {
                sp.形態素解析(sw, mecab);
                sp.深層チャンク生成();
            });
        }

        public void サポート要件()
        {
            // This dictionary lives only for one call and is disposed at the end.
            ReferenceNumbers sp符号辞書 = new ReferenceNumbers();
            foreach (SpParagraph sp in m_明細書)
            {
                sp.符号辞書生成(sp符号辞書, sp.項目名);
            }
            foreach (SpClaim claim in m_sp請求項リスト.m_請求項)
            {
                foreach (SpParagraph sp in claim.m_paragraphList)
                {
                    sp.サポート要件判定(sp符号辞書);
                    sp.サポート要件マーク(sw);
                }
            }
            sp符号辞書.Dispose();
        }

        public void サポート要件警告() =>
            警告("サポート要件", m_sp請求項リスト.m_請求項.Count == 0 ? "請求項がありません" : m_明細書.Count == 0 ? "明細書がありません" : null);
    }
}
