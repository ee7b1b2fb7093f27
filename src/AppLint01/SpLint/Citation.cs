/*
 * Parses a citation such as 請求項１～３のいずれか一項に記載の from a linked list of chunks. The constructor reads
 * the numbers after the head chunk, expanding ranges and noting connectives, then consumes a
 * closing phrase. It tags every consumed chunk as 引用部 and advances the caller's node past them.
 * Errors are only collected here; エラーメッセージ設定 copies them onto the head chunk afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.VisualBasic;

namespace AppLint01.SpLint
{
    /// <summary>
    /// 請求項の引用部分 (請求項１又は２に記載の、請求項１～３のいずれか一項に記載の、請求項一に記載の)
    /// </summary>
    internal class Citation : IDisposable
    {
        /// <summary>
        /// 引用の先頭 (請求項、請求の範囲) のチャンク。引用でなければ null。
        /// </summary>
        public LinkedListNode<SpChunk> node請求項 { get; set; }

        /// <summary>
        /// 引用する請求項の番号
        /// </summary>
        public List<int> m_CitationList = new List<int>();

        public bool m_マルチクレーム { get; set; }
        public bool m_マルチクレーム参照 { get; set; }
        public bool m_マルチマルチクレーム { get; set; }
        public bool m_マルチマルチクレーム参照 { get; set; }

        private readonly List<SpChunk> m_ChunkList = new List<SpChunk>();
        private string m_エラーメッセージ = "";

        /// <summary>
        /// Matched against chunk text accumulated one chunk at a time, so an ending may span
        /// several chunks.
        /// </summary>
        private static readonly string[] 引用の結び = { "のいずれか一項に記載の", "のいずれか１項に記載の", "のいずれかに記載の", "に記載の", "記載の", "の" };

        /// <summary>
        /// node の位置から引用部分を解析し、node を引用部分の次のチャンクへ進める。
        /// </summary>
        public Citation(ref LinkedListNode<SpChunk> node)
        {
            LinkedListNode<SpChunk> start = node;
            node = node.Next;
            node請求項 = null;

            // 請求項の直後 (同じチャンクに続く番号も含む) から番号と接続語を読む
            string rest = Regex.Replace(start.Value.全角表層形, "^(請求項|請求の範囲)", "");
            int last = -1;
            string op = "";
            bool fAnd = false;
            if (rest.Length > 0 && !番号(rest, ref last, ref op))
            {
                return;
            }
            // Only chunks with no padding can continue the citation. A number, a connective or まで
            // is consumed, and any other chunk stops the scan.
            while (node != null && node.Value.padding.Length == 0)
            {
                string str = node.Value.全角表層形;
                if (番号(str, ref last, ref op))
                {
                }
                else if (Regex.IsMatch(str, "^(、|，|又は|または|或いは|あるいは|若しくは|もしくは)$"))
                {
                    op = "又は";
                }
                else if (Regex.IsMatch(str, "^(及び|および|並びに|ならびに|と)$"))
                {
                    op = "及び";
                    fAnd = true;
                }
                else if (Regex.IsMatch(str, "^(～|〜|乃至|ないし|から)$"))
                {
                    op = "～";
                }
                else if (str != "まで")
                {
                    break;
                }
                m_ChunkList.Add(node.Value);
                node = node.Next;
            }
            // With no cited number, the consumed chunks are released and the node goes back to
            // just after the head, so the caller resumes there with node請求項 still null.
            if (m_CitationList.Count == 0)
            {
                m_ChunkList.Clear();
                node = start.Next;
                return;
            }

            // 「のいずれか一項に記載の」などの結び
            string tail = "";
            for (LinkedListNode<SpChunk> n = node; n != null; n = n.Next)
            {
                tail += n.Value.全角表層形;
                if (!引用の結び.Any(s => s.StartsWith(tail, StringComparison.Ordinal)))
                {
                    break;
                }
                if (引用の結び.Contains(tail))
                {
                    // On an exact ending match the node moves past n, but the loop keeps extending
                    // tail. A longer ending such as のいずれか一項に記載の therefore wins over の.
                    while (node != n.Next)
                    {
                        m_ChunkList.Add(node.Value);
                        node = node.Next;
                    }
                }
            }

            node請求項 = start;
            m_ChunkList.Insert(0, start.Value);
            m_マルチクレーム = m_CitationList.Count > 1 || tail.StartsWith("のいずれか", StringComparison.Ordinal);
            // A conjunctive connective (及び and the like) used with more than one cited claim is
            // recorded as a non-alternative citation error.
            if (fAnd && m_CitationList.Count > 1)
            {
                m_エラーメッセージ += ":引用が択一的ではありません";
            }
            foreach (SpChunk chunk in m_ChunkList)
            {
                chunk.品詞Lint設定("引用部", "請求項", null);
            }
            // The head chunk receives its own copy of the cited numbers.
            start.Value.m_CitationList.Clear();
            start.Value.m_CitationList.AddRange(m_CitationList);
        }

        /// <summary>
        /// 算用数字・漢数字の番号なら引用先に加える。範囲 (～) の後なら間の番号も加える。
        /// </summary>
        private bool 番号(string str, ref int last, ref string op)
        {
            int number;
            if (Regex.IsMatch(str, "^[０-９0-9]+$"))
            {
                number = int.Parse(Strings.StrConv(str, VbStrConv.Narrow, 0));
            }
            else
            {
                using (Kansuji ks = new Kansuji(str))
                {
                    if (!ks.m_iskansuji || ks.m_value <= 0 || ks.m_value > 10000)
                    {
                        return false;
                    }
                    number = (int)ks.m_value;
                }
            }
            // After a range connective, the numbers between the previous number and this one are
            // added first. For １～３, last is 1, so 2 is added, then 3. When the new number is not
            // larger, nothing is filled and the error text is appended.
            if (op == "～" && last >= 0)
            {
                if (number <= last)
                {
                    m_エラーメッセージ += ":引用の範囲が不正";
                }
                for (int i = last + 1; i < number; i++)
                {
                    m_CitationList.Add(i);
                }
            }
            if (!m_CitationList.Contains(number))
            {
                m_CitationList.Add(number);
            }
            last = number;
            // op is reset so that a range connective applies only to the number right after it.
            op = "";
            return true;
        }

        /// <summary>
        /// 解析で見つけた誤りを引用の先頭チャンクに書く。
        /// </summary>
        public void エラーメッセージ設定()
        {
            if (node請求項 != null && m_エラーメッセージ.Length > 0)
            {
                node請求項.Value.エラーメッセージ += m_エラーメッセージ;
            }
        }

        public void Dispose()
        {
            m_ChunkList.Clear();
        }
    }
}
