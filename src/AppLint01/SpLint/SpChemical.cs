/*
 * Decides whether a run of chunks reads as a chemical formula. Chunk surface texts are joined into
 * m_ChemFormula, and 元素分解 splits that text into tokens with a regular expression. 判定スコア then adds
 * points per token and returns 0 for many tokens or bracket patterns it rejects. node反映 writes any
 * score of 10000 or more back into each held chunk, raising score化学式 and re-tagging 名詞 chunks as
 * Latin symbols. The one-chunk constructor scores at once, add appends further chunks without
 * scoring, eval scores the joined text, and typeOfStr accumulates bits across all chunks.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace AppLint01.SpLint
{
    /// <summary>
    /// 化学式
    /// Collects consecutive chunks into one candidate formula string and scores it. A score of
    /// 10000 or more marks the chunks as part of a formula.
    /// </summary>
    class SpChemical : IDisposable
    {
        /// <summary>
        /// Nothing but this flag changes on Dispose.
        /// </summary>
        private bool disposedValue = false;

        /// <summary>
        /// 格納しているチャンクを取り出す。
        /// </summary>
        public List<SpChunk> m_ChunkList = new List<SpChunk>();

        /// <summary>
        /// 化学式の文字列
        /// </summary>
        public string m_ChemFormula { get; set; } = null;

        /// <summary>
        /// 化学式の種類（ステート）
        /// </summary>
        public int typeOfStr { get; set; }

        /// <summary>
        /// 化学式の判定スコア
        /// </summary>
        public int score { get; set; }

        /// <summary>
        /// 元素記号文字列
        /// </summary>
        public List<string> m_elementList = new List<string>();

        /// <summary>
        /// 元素記号文字列の長さ
        /// </summary>
        public int m_elementLength { get; set; }

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public SpChemical()
        {
            // typeOfStr and score stay at their default of 0 here.
            m_ChunkList.Clear();
            m_elementList.Clear();
            m_ChemFormula = "";
        }

        /// <summary>
        /// 引数付きコンストラクタ
        /// </summary>
        /// <param name="achunk"></param>
        public SpChemical(SpChunk achunk)
        {
            // The chunk is stored even when its type bits rule it out, so m_ChunkList always holds
            // it after this constructor.
            m_ChunkList.Add(achunk);
            m_elementList.Clear();
            m_ChemFormula = achunk.全角表層形;
            typeOfStr = achunk.typeOfStr;

            // A chunk whose typeOfStr shares a bit with mask 283 cannot start a formula: the text
            // is emptied and score is set to -1.
            if ((typeOfStr & 283) != 0)
            {
                m_elementList.Clear();
                m_ChemFormula = "";
                score = -1;
            }
            else
            {   //上記以外

                // On a failed split the text is emptied and score stays at 0. On success the
                // single chunk is scored at once; "ＮａＣｌ" as one chunk, for example, scores 14000.
                if (元素分解(m_ChemFormula, m_elementList) == false)
                {
                    m_elementList.Clear();
                    m_ChemFormula = "";
                }
                else
                {
                    node反映();
                }
            }
            return;
        }

        /// <summary>
        /// 文字が追加できるかどうか
        /// </summary>
        /// <param name="achunk"></param>
        /// <returns></returns>
        public bool addEval(SpChunk achunk)
        {
            // Applies the constructor's mask to the new chunk alone and changes no state.
            if ((achunk.typeOfStr & 283) != 0)
            {
                return false;
            }
            return true;
        }

       public void add(SpChunk achunk)
        {
            // Bits are ORed in and never cleared here, so once any added chunk brings a bit of
            // mask 283, every later add returns at this point without appending.
            typeOfStr |= achunk.typeOfStr;
            if ((typeOfStr & 283) != 0)
            {
                return;
            }
            // A chunk preceded by padding restarts the candidate: earlier chunks and text are
            // dropped and this chunk becomes the first, so an added run never spans a gap.
            if (achunk.padding.Length != 0)
            {
                Clear();
            }
            m_ChunkList.Add(achunk);
            // add does not rescore; score and the token list change only when eval or node反映 runs.
            m_ChemFormula += achunk.全角表層形;
        }

        /// <summary>
        /// クリアする
        /// </summary>
        public void Clear()
        {
            // Clears chunks, tokens and text only; typeOfStr and score keep their values.
            m_ChunkList.Clear();
            m_elementList.Clear();
            m_ChemFormula = "";
        }

        /// <summary>
        /// 　化学式かどうかの評価を行う。
        /// </summary>
        public void eval()
        { 
            // On a failed split the token list is already empty and score keeps its previous
            // value.
            if ( 元素分解( m_ChemFormula , m_elementList) == false )
            { 
                return;
            }
            node反映();
        }

        /// <summary>
        /// 　ノードに記載する。
        /// </summary>
        public void node反映()
        { 
            score = 判定スコア();

            // Below 10000 nothing is written back. "Ｃ" alone scores 5000, two bare single letters
            // such as "ＣＯ" reach exactly 10000, and "ＣＯ２" scores 5000 + 8000 = 13000.
            if (score >= 10000)
            {
                foreach (SpChunk achunk in m_ChunkList)
                {
                    // A chunk covered by several candidates keeps the highest score any of them
                    // gave it.
                    if (score > achunk.score化学式)
                    {
                        achunk.score化学式 = score;
                    }
                    // Only 名詞 chunks are re-tagged; chunks with other parts of speech keep their
                    // tags.
                    if (achunk.isPartOfSpeech("名詞"))
                    {
                        achunk.品詞設定("記号", "アルファベット", "ラテン");
                    }
                }
            }
        }


        /// <summary>
        /// 化学式を分解してリストに表示します。
        /// </summary>
        /// <param name="a_Formula"></param>
        /// <returns></returns>
        public bool 元素分解(string a_Formula, List<string> aElementList = null)
        {
            bool ret = true;
            // With no list supplied, a throwaway list is used, so only the return value reaches
            // the caller.
            if ( aElementList == null )
            { 
                aElementList = new List<string>();
            }

            // The list is emptied first, so it never mixes tokens from two calls.
            aElementList.Clear();

            // Each pass matches at the start of the remaining text. The alternatives are: an
            // uppercase full-width letter with an optional lowercase one and any full-width
            // digits, a full-width round or square bracket, ｎ, or a digit run. For example,
            // "Ｃａ（ＯＨ）２" splits into Ｃａ, （, Ｏ, Ｈ, ）, ２.
            Regex regex = new Regex("^(?:[Ａ-Ｚ][ａ-ｚ]?[０-９]*|（|）|［|］|ｎ|[０-９]+)", RegexOptions.Compiled);

            // An empty formula skips the loop and returns true with no tokens, which later scores
            // 0.
            while (a_Formula.Length > 0)
            {
                Match match = regex.Match(a_Formula);
                if (match.Success)
                {
                    aElementList.Add(match.Value);
                    a_Formula = a_Formula.Substring(match.Length);
                }
                else
                {
                    // Any character that no alternative accepts, such as a lowercase letter other
                    // than ｎ at a token start, fails the whole split and empties the list.
                    ret = false;
                    aElementList.Clear();
                    break;
                }
            }

            return ret;
        }
        /// <summary>
        /// スコアを求める
        /// </summary>
        /// <returns></returns>
        public int 判定スコア()
        {
            // Points add up token by token. Many rejections return 0 at once, while some only
            // reset the running total to 0 and keep scanning, so later tokens can rebuild it.
            int ret = 0;

            // Unmatched brackets are kept in a string used as a stack, whose last character is the
            // innermost open bracket.
            string szKakkoStack = "";

            for ( int i = 0 ; i < m_elementList.Count ; i ++)
            { 
                string strE = m_elementList[i];     // 元素記号の１要素の文字列
                switch(strE)
                {
                // Each opening bracket adds 4000 and is pushed.
                case "（":
                        szKakkoStack += strE;
                        ret += 4000;
                        break;
                case "［":
                        szKakkoStack += strE;
                        ret += 4000;
                        break;
                case "）":
                        // A closing bracket pops only when the top of the stack is its own opener;
                        // otherwise it is pushed too, which forces 0 at the end. Closing brackets
                        // add no points.
                        if (szKakkoStack.Length == 0)
                        {
                            szKakkoStack += strE;
                        }
                        else if (szKakkoStack.Substring(szKakkoStack.Length - 1, 1) == "（")
                        {
                            szKakkoStack = szKakkoStack.Substring(0, szKakkoStack.Length - 1);
                        }
                        else
                        { 
                            szKakkoStack += strE;
                        }
                        break;

                case "］":
                        if (szKakkoStack.Length == 0)
                        {
                            szKakkoStack += strE;
                        }
                        else if (szKakkoStack.Substring(szKakkoStack.Length - 1, 1) == "［")
                        {
                            szKakkoStack = szKakkoStack.Substring(0, szKakkoStack.Length - 1);
                        }
                        else
                        { 
                            szKakkoStack += strE;
                        }
                    break;

                // Standing alone, the tokens ２, ３ and ｎ are multipliers. They add 4000 right after
                // ） or ］ and give 0 anywhere else, including as the first token. Other lone digit
                // runs such as ４ go to the default case and end with 0 there.
                case "２":
                    case "３":
                    case "ｎ":
                    // これらの数字が出てくるときは、直前の要素が）または］であること
                    if ( i == 0)
                        {
                            return 0;
                        }
                        else
                        {
                            string sz = m_elementList[i - 1];
                            if ( sz == "）"|| sz== "］")
                            {
                                ret += 4000;
                            }
                            else
                            {
                                ret = 0;
                                return ret;
                            }
                        }
                        break;

                    default:
                        // それ以外はアルファベットである場合だけを想定する。
                        string szFirst = "";
                        string szLast = "";
                        // A token is split into symbol and digit suffix: when its second character
                        // is a digit, the symbol is one letter. "Ｈ３" gives Ｈ and ３, while "Ｃａ２"
                        // gives Ｃａ and ２; char.IsDigit accepts full-width digits.
                        if (m_elementList[i].Length >= 2)
                        {
                            szFirst = m_elementList[i].Substring(0, 2);
                            if (char.IsDigit(Convert.ToChar(szFirst.Substring(1, 1))))
                            {
                                szFirst = szFirst.Substring(0, 1);
                            }
                        }
                        else
                        {
                            szFirst = m_elementList[i];
                        }

                        // szLast is the digit suffix, empty when the token has no digits.
                        szLast = m_elementList[i].Substring(szFirst.Length);

                        switch (szFirst)
                        {
                            // Ｃ adds 5000 bare or with an unlisted suffix such as ４, and 6000 with
                            // ２, ３, ６, １０ or ２７. A suffix of ０ or １ ends the scan with 0.
                            case "Ｃ":
                                switch (szLast)
                                {
                                    case "":
                                        ret += 5000;
                                        break;
                                    case "０":
                                    case "１":
                                        ret = 0;
                                        return ret;
                                    case "１０":
                                    case "２７":
                                    case "２":
                                    case "３":
                                    case "６":
                                        ret += 6000;
                                        break;
                                    default:
                                        ret += 5000;
                                        break;
                                }
                                break;
                            // Ｈ, Ｄ and Ｔ add 6000 for the listed suffixes and 5000 bare or with
                            // any other; ０ or １ ends the scan with 0. For example, Ｈ２Ｏ scores 6000
                            // + 5000 = 11000.
                            case "Ｈ":
                            case "Ｄ":
                            case "Ｔ":
                                switch (szLast)
                                {
                                    case "":
                                        ret += 5000;
                                        break;
                                    case "０":
                                    case "１":
                                        ret = 0;
                                        return ret;
                                    case "１２":
                                    case "４６":
                                    case "２":
                                    case "３":
                                    case "４":
                                    case "５":
                                    case "６":
                                    case "８":
                                        ret += 6000;
                                        break;
                                    default:
                                        ret += 5000;
                                        break;
                                }
                                break;
                            // Here a suffix of ０ or １ only resets the total to 0 and the scan goes
                            // on, so later tokens can still add points.
                            case "Ｆ":
                                switch (szLast)
                                {
                                    case "":
                                        ret += 5000;
                                        break;
                                    case "０":
                                    case "１":
                                        ret = 0;
                                        break;
                                    case "２":
                                    case "３":
                                    case "４":
                                    case "５":
                                    case "６":
                                        ret += 6000;
                                        break;
                                    default:
                                        ret += 5000;
                                        break;
                                }
                                break;
                            // Only the suffix ２ adds 6000; ０, １ and any other suffix reset the
                            // total to 0 without ending the scan.
                            case "Ｉ":
                                switch (szLast)
                                {
                                    case "":
                                        ret += 5000;
                                        break;
                                    case "０":
                                    case "１":
                                        ret = 0;
                                        break;
                                    case "２":
                                        ret += 6000;
                                        break;
                                    default:
                                        ret = 0;
                                        break;
                                }
                                break;
                            // ０ or １ ends the scan with 0, and ２ to ４ add 6000; other suffixes
                            // reset the total and the scan continues.
                            case "Ｋ":
                                switch (szLast)
                                {
                                    case "":
                                        ret += 5000;
                                        break;
                                    case "０":
                                    case "１":
                                        ret = 0;
                                        return ret;
                                    case "２":
                                    case "３":
                                    case "４":
                                        ret += 6000;
                                        break;
                                    default:
                                        ret = 0;
                                        break;
                                }
                                break;
                            // Same pattern as Ｋ, but only ２ and ３ add 6000.
                            case "Ｎ":
                                switch (szLast)
                                {
                                    case "":
                                        ret += 5000;
                                        break;
                                    case "０":
                                    case "１":
                                        ret = 0;
                                        return ret;
                                    case "２":
                                    case "３":
                                        ret += 6000;
                                        break;
                                    default:
                                        ret = 0;
                                        break;
                                }
                                break;
                            // Ｏ２ carries the highest weight among single letters, at 8000.
                            case "Ｏ":
                                switch (szLast)
                                {
                                    case "":
                                        ret += 5000;
                                        break;
                                    case "０":
                                    case "１":
                                        ret = 0;
                                        return ret;
                                    case "２":
                                        ret += 8000;
                                        break;
                                    case "３":
                                    case "４":
                                    case "５":
                                    case "７":
                                        ret += 6000;
                                        break;
                                    default:
                                        ret += 5000;
                                        break;
                                }
                                break;
                            // Only ２ adds 6000; ０ or １ ends the scan, while other suffixes reset
                            // the total and the scan continues.
                            case "Ｐ":
                                switch (szLast)
                                {
                                    case "":
                                        ret += 5000;
                                        break;
                                    case "０":
                                    case "１":
                                        ret = 0;
                                        return ret;
                                    case "２":
                                        ret += 6000;
                                        break;
                                    default:
                                        ret = 0;
                                        break;
                                }
                                break;
                            // Bare Ｕ adds 5000. With ２ the total resets to 0 and the scan
                            // continues; every other suffix returns 0.
                            case "Ｕ":
                                switch (szLast)
                                {
                                    case "":
                                        ret += 5000;
                                        break;
                                    case "０":
                                    case "１":
                                        ret = 0;
                                        return ret;
                                    case "２":
                                        ret = 0;
                                        break;
                                    default:
                                        ret = 0;
                                        return ret;
                                }
                                break;

                            // These letters add 5000 bare and 6000 with ２; any other suffix
                            // returns 0.
                            case "Ｓ":
                            case "Ｖ":
                            case "Ｗ":
                            case "Ｙ":
                                switch (szLast)
                                {
                                    case "":
                                        ret += 5000;
                                        break;
                                    case "０":
                                    case "１":
                                        ret = 0;
                                        return ret;
                                    case "２":
                                        ret += 6000;
                                        break;
                                    default:
                                        ret = 0;
                                        return ret;
                                }
                                break;

                            // Two-letter symbols weigh more: 7000 bare and 12000 with ２ or ３. So
                            // ＮａＣｌ scores 14000 and ＣａＣｌ２ scores 7000 + 12000 = 19000; other
                            // suffixes return 0.
                            case "Ａｌ":
                            case "Ａｃ":
                            case "Ａｇ":
                            case "Ａｍ":
                            case "Ａｒ":
                            case "Ａｓ":
                            case "Ａｔ":
                            case "Ａｕ":
                            case "Ｂａ":
                            case "Ｂｅ":
                            case "Ｂｈ":
                            case "Ｂｉ":
                            case "Ｂｋ":
                            case "Ｂｒ":
                            case "Ｃａ":
                            case "Ｃｄ":
                            case "Ｃｅ":
                            case "Ｃｆ":
                            case "Ｃｌ":
                            case "Ｃｍ":
                            case "Ｃｎ":
                            case "Ｃｏ":
                            case "Ｃｒ":
                            case "Ｃｓ":
                            case "Ｃｕ":
                            case "Ｄｂ":
                            case "Ｄｓ":
                            case "Ｄｙ":
                            case "Ｅｒ":
                            case "Ｅｓ":
                            case "Ｅｕ":
                            case "Ｆｅ":
                            case "Ｆｌ":
                            case "Ｆｍ":
                            case "Ｆｒ":
                            case "Ｇａ":
                            case "Ｇｄ":
                            case "Ｇｅ":
                            case "Ｈｅ":
                            case "Ｈｆ":
                            case "Ｈｇ":
                            case "Ｈｏ":
                            case "Ｈｓ":
                            case "Ｉｎ":
                            case "Ｉｒ":
                            case "Ｋｒ":
                            case "Ｌａ":
                            case "Ｌｉ":
                            case "Ｌｒ":
                            case "Ｌｕ":
                            case "Ｌｖ":
                            case "Ｍｃ":
                            case "Ｍｄ":
                            case "Ｍｇ":
                            case "Ｍｎ":
                            case "Ｍｏ":
                            case "Ｍｔ":
                            case "Ｎａ":
                            case "Ｎｂ":
                            case "Ｎｄ":
                            case "Ｎｅ":
                            case "Ｎｈ":
                            case "Ｎｉ":
                            case "Ｎｏ":
                            case "Ｎｐ":
                            case "Ｏｓ":
                            case "Ｏｇ":
                            case "Ｐａ":
                            case "Ｐｂ":
                            case "Ｐｄ":
                            case "Ｐｍ":
                            case "Ｐｏ":
                            case "Ｐｒ":
                            case "Ｐｔ":
                            case "Ｐｕ":
                            case "Ｒａ":
                            case "Ｒｂ":
                            case "Ｒｄ":
                            case "Ｒｅ":
                            case "Ｒｆ":
                            case "Ｒｇ":
                            case "Ｒｈ":
                            case "Ｒｎ":
                            case "Ｒｕ":
                            case "Ｓｂ":
                            case "Ｓｃ":
                            case "Ｓｅ":
                            case "Ｓｇ":
                            case "Ｓｉ":
                            case "Ｓｍ":
                            case "Ｓｎ":
                            case "Ｓｒ":
                            case "Ｔａ":
                            case "Ｔｂ":
                            case "Ｔｃ":
                            case "Ｔｅ":
                            case "Ｔｈ":
                            case "Ｔｉ":
                            case "Ｔｌ":
                            case "Ｔｍ":
                            case "Ｔｓ":
                            case "Ｘｅ":
                            case "Ｙｂ":
                            case "Ｚｎ":
                            case "Ｚｒ":
                                switch (szLast)
                                {
                                    case "":
                                        ret += 7000;
                                        break;
                                    case "０":
                                    case "１":
                                        ret = 0;
                                        return ret;
                                    case "２":
                                    case "３":
                                        ret += 12000;
                                        break;
                                    default:
                                        ret = 0;
                                        return ret;
                                }
                                break;
                            // A symbol not listed above, such as Ｂ or Ｅ, or a lone digit run ends
                            // the scan with 0.
                            default:
                                {
                                    ret = 0;
                                    return ret;
                                }
                        }
                        break;
                }
            }

            // Any bracket left unmatched at the end cancels the whole score. "（ＣＨ３" gives 0, while
            // "（ＣＨ３）２" gives 4000 + 5000 + 6000 + 4000 = 19000.
            if (szKakkoStack.Length > 0)
            {
                ret = 0;
            }
            return ret;
        }

        /// <summary>
        /// No member is released; disposing only sets the flag.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                disposedValue = true;
            }
        }

        /// <summary>
        /// IDisposable
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
