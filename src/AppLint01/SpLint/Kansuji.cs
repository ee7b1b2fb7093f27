/*
 * Parses a string of kanji numerals into a long value and records which notation it uses. The
 * constructor does all the work: it checks that the whole string consists of kanji digits and unit
 * signs and only then computes m_value and m_style. Otherwise m_value stays -1 and the style is
 * ksNone. The three constants are the style codes that callers read from m_style.
 */
using System;
using System.Text.RegularExpressions;

namespace AppLint01.SpLint
{
    internal class Kansuji : IDisposable
    {
        public const int ksNone = 0;
        public const int ksClassic = 1;
        public const int ksArabic = 2;

        public string m_kansuji { get; set; }
        public bool m_iskansuji { get; set; }
        public long m_value { get; set; }
        public int m_style { get; set; }

        public Kansuji(string aKansuji) 
        {
            this.m_kansuji = aKansuji;
            this.m_value = -1;
            this.m_style = ksClassic;
            m_iskansuji = 漢数字判定();
            if (m_iskansuji) 
            {
                m_value = from漢数字();
                m_style = style();
            }
            else
            {
                m_style = ksNone;                
            }
        }

        public bool 漢数字判定()
        {
            // Matches only when every character is a listed digit or one of the unit signs 十百千万億兆;
            // an empty string fails because of the +.
            Regex re = new Regex(@"^([零〇一二三四五六七八九十百千万億兆]+)$", RegexOptions.Compiled);
            Match m = re.Match(this.m_kansuji);
            return m.Success;
        }
        public int style()
        {
            // Any unit sign or 零 makes the notation classic; a run of plain digits counts as
            // positional (ksArabic) only with three or more characters, so 一〇五 is ksArabic while
            // 二〇 and 五 are ksClassic.
            Regex re = new Regex(@"([零十百千万億兆])", RegexOptions.Compiled);
            Match m = re.Match(this.m_kansuji);
            if (m.Success)
                return ksClassic;
            if (m_kansuji.Length > 2)
                return ksArabic;
            else
                return ksClassic;
        }

        private long from漢数字() 
        {
            // nd holds the digit run not yet given a unit, na the sum below 万 in the current
            // group, and ans the completed 万/億/兆 groups; a unit with no digit before it counts as
            // one. Example 三千二百万五: 三→nd 3, 千→na 3000, 二→nd 2, 百→na 3200, 万→ans 32000000, 五→nd 5,
            // end→32000005. Adjacent digits build a positional number, so 二〇二 gives 202.
            long ans = 0;
            long na = 0;
            long nd = 0;
            foreach (char c in m_kansuji.ToCharArray()) 
            {
                // 零 passes 漢数字判定 but is in neither this digit list nor the switch, so it adds
                // nothing to the value.
                if ("〇一二三四五六七八九".IndexOf(c) >= 0)
                { 
                    nd *= 10;
                    nd += "〇一二三四五六七八九".IndexOf(c);
                    continue;
                }
                switch (c) 
                {
                    case '十':
                        if (nd == 0)
                            nd = 1;
                        na += nd * 10;
                        nd = 0;
                        break;
                    case '百':
                        if (nd == 0)
                            nd = 1;
                        na += nd * 100;
                        nd = 0;
                        break;
                    case '千':
                        if (nd == 0)
                            nd = 1;
                        na += nd * 1000;
                        nd = 0;
                        break;
                    case '万':
                        // A large unit with nothing pending before it, as 万 alone, counts as one
                        // of that unit, 10000.
                        if (nd + na == 0) 
                        {
                            nd = 1;
                            na = 0;
                        }
                        ans += (na + nd) * 10000;
                        na = 0;
                        nd = 0;
                        break;
                    case '億':
                        if (nd + na == 0)
                        {
                            nd = 1;
                            na = 0;
                        }
                        ans += (na + nd) * 10000*10000;
                        na = 0;
                        nd = 0;
                        break;
                    case '兆':
                        if (nd + na == 0)
                        {
                            nd = 1;
                            na = 0;
                        }
                        ans += (na + nd) * 10000 * 10000 * 10000;
                        na = 0;
                        nd = 0;
                        break;
                }
            }
            // Whatever remains below 万 after the last character is added as the final group.
            ans += (na + nd);
            return ans;
        }

        #region IDisposable Support
        private bool disposedValue = false; // 重複する呼び出しを検出するには

        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            //このコードを変更しないでください。クリーンアップ コードを上の Dispose(bool disposing) に記述します。
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
