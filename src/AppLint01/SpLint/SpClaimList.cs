/*
 * Builds claims from paragraphs in document order; paragraphs read before the first claim heading
 * are dropped.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Word;

namespace AppLint01.SpLint
{
    /// <summary>
    /// 請求項のリスト。m_請求項[n-1] が請求項ｎ。
    /// </summary>
    class SpClaimList : IDisposable
    {
        public List<SpClaim> m_請求項 = new List<SpClaim>();

        /// <summary>
        /// 【請求項ｎ】の段落で請求項を始め、続く段落は最後の請求項に加える。
        /// 番号が次の番号でない請求項と、それ以降の請求項は連番エラー。
        /// </summary>
        public void addParagraph(Document aDocument, SpParagraph sp)
        {
            if (sp.項目 != null && sp.項目.StartsWith("【請求項", StringComparison.Ordinal))
            {
                SpClaim claim = new SpClaim(aDocument, sp.項目領域, this);
                // The error carries forward. For headings 1, 3, 3, the second is flagged because 2
                // was expected, and the third inherits the flag even though 3 is the expected
                // number.
                claim.m_連番エラー = claim.m_請求項番号 != m_請求項.Count + 1 || (m_請求項.Count > 0 && m_請求項[m_請求項.Count - 1].m_連番エラー);
                m_請求項.Add(claim);
            }
            if (m_請求項.Count > 0)
            {
                // A heading paragraph is also added to the claim it starts.
                m_請求項[m_請求項.Count - 1].addParagraph(sp);
            }
        }

        public void Dispose()
        {
            foreach (SpClaim claim in m_請求項)
            {
                claim.Dispose();
            }
            m_請求項.Clear();
        }
    }
}
