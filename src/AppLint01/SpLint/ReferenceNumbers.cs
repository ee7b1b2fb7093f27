/*
 * Collects numeral–element pairs for the whole document. Both Add methods feed the same private
 * Add and differ only in argument order.
 */
using System;
using System.Collections.Generic;

namespace AppLint01.SpLint
{
    /// <summary>
    /// 符号辞書: 文書全体の符号と要素の対応 (SpParagraph.符号辞書生成 が作り、符号エラー判定・サポート要件判定 が読む)
    /// </summary>
    class ReferenceNumbers : IDisposable
    {
        /// <summary>符号 → 最初に対になった要素</summary>
        public Dictionary<string, string> dic正符号表 { get; } = new Dictionary<string, string>();
        /// <summary>要素 → 最初に対になった符号</summary>
        public Dictionary<string, string> dic正要素表 { get; } = new Dictionary<string, string>();
        /// <summary>符号 → 最初に現れた項目名</summary>
        public Dictionary<string, string> dic出現位置 { get; } = new Dictionary<string, string>();
        /// <summary>符号 → 現れた回数</summary>
        public Dictionary<string, int> dic出現回数 { get; } = new Dictionary<string, int>();
        /// <summary>符号なしで書かれた要素</summary>
        public Dictionary<string, string> dic単独要素表 { get; } = new Dictionary<string, string>();
        /// <summary>符号付きで書かれた要素 → 符号</summary>
        public Dictionary<string, string> dic要素表 { get; } = new Dictionary<string, string>();

        /// <summary>
        /// 要素の後に符号 (基板１０)
        /// </summary>
        public void Add要素符号(string 要素, string 符号, string 位置)
        {
            Add(要素, 符号, 位置);
        }

        /// <summary>
        /// 符号の後に要素 (【符号の説明】の「１０　基板」)
        /// </summary>
        public void Add符号要素(string 符号, string 要素, string 位置)
        {
            Add(要素, 符号, 位置);
        }

        /// <summary>
        /// 符号なしの要素
        /// </summary>
        public void Add要素(string 要素)
        {
            // Stored as a set keyed by the element, so adding the same element again changes
            // nothing.
            dic単独要素表[要素] = 要素;
        }

        /// <summary>
        /// The first pairing wins for 正符号表, 正要素表 and 出現位置, the last pairing wins for 要素表, and 出現回数
        /// counts every call. Example: Add(基板,１０,A) then Add(ウェハ,１０,B) gives 正符号表[１０]=基板,
        /// 出現位置[１０]=A and 出現回数[１０]=2, and both elements map to １０ in 正要素表.
        /// </summary>
        private void Add(string 要素, string 符号, string 位置)
        {
            if (!dic正符号表.ContainsKey(符号))
            {
                dic正符号表.Add(符号, 要素);
            }
            if (!dic正要素表.ContainsKey(要素))
            {
                dic正要素表.Add(要素, 符号);
            }
            if (!dic出現位置.ContainsKey(符号))
            {
                dic出現位置.Add(符号, 位置);
            }
            // A numeral seen for the first time starts at 1.
            dic出現回数[符号] = dic出現回数.TryGetValue(符号, out int n) ? n + 1 : 1;
            dic要素表[要素] = 符号;
        }

        public void Dispose()
        {
        }
    }
}
