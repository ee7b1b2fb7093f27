/*
 * Collects consecutive chunks whose text uses only formula characters into one string. In eval,
 * all of them are marked with score数式 10000 when the string is a formula. addEval only tests a
 * chunk, add appends it, and Clear starts over.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace AppLint01.SpLint
{
    /// <summary>
    /// 数式。SpChemical と同じく連続するチャンクを集めて評価し、数式なら score数式 を付ける。
    /// </summary>
    internal class SpFormula : IDisposable
    {
        public List<SpChunk> m_ChunkList = new List<SpChunk>();

        /// <summary>
        /// 数式の文字列
        /// </summary>
        public string m_Formula { get; set; } = "";

        /// <summary>
        /// 項: 英字・ギリシャ文字・数字の並び (小数点、添字の括弧を含む)
        /// </summary>
        private const string 項 = @"[－＋]?(?:[Ａ-Ｚａ-ｚΑ-Ωα-ω０-９．（）［］]|[＾^])+";

        /// <summary>
        /// 関係演算子でつないだ項と演算子の並び: Ｙ＝ａＸ＋ｂ、Ｆ＝ｍ×ａ、ｘ≦１０
        /// </summary>
        private static readonly Regex rx数式 = new Regex("^" + 項 + "(?:[＋－×÷／＊・]" + 項 + ")*(?:[＝＜＞≦≧≠]" + 項 + "(?:[＋－×÷／＊・]" + 項 + ")*)+$", RegexOptions.Compiled);

        /// <summary>
        /// Any run of term characters or operators matches, so a lone operator chunk such as ＝ also
        /// passes.
        /// </summary>
        private static readonly Regex rx文字 = new Regex(@"^(?:[Ａ-Ｚａ-ｚΑ-Ωα-ω０-９．（）［］＾^]|[＝＜＞≦≧≠＋－×÷／＊・])+$", RegexOptions.Compiled);

        public SpFormula()
        {
            Clear();
        }

        /// <summary>
        /// 数式に使える文字だけのチャンクか
        /// </summary>
        public bool addEval(SpChunk achunk)
        {
            return rx文字.IsMatch(achunk.全角表層形);
        }

        public void add(SpChunk achunk)
        {
            m_ChunkList.Add(achunk);
            m_Formula += achunk.全角表層形;
        }

        public void Clear()
        {
            m_ChunkList.Clear();
            m_Formula = "";
        }

        /// <summary>
        /// 英字を含み、関係演算子で結ばれていれば数式 (10000)。チャンクの点数は下げない。
        /// </summary>
        public void eval()
        {
            // Needs at least one chunk, a full match containing at least one relational operator,
            // and a Latin or Greek letter. ｘ≦１０ passes; １０＝１０ fails the letter test.
            if (m_ChunkList.Count == 0 || !rx数式.IsMatch(m_Formula) || !Regex.IsMatch(m_Formula, "[Ａ-Ｚａ-ｚΑ-Ωα-ω]"))
            {
                return;
            }
            int score = 10000;
            foreach (SpChunk achunk in m_ChunkList)
            {
                // Only raises the score; a chunk already scored above 10000 keeps its value.
                if (score > achunk.score数式)
                {
                    achunk.score数式 = score;
                }
            }
        }

        public void Dispose()
        {
            Clear();
        }
    }
}
