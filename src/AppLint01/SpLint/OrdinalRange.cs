/*
 * Builds the list of ordinals lying strictly between two given ordinals, written in the notation
 * of the inputs. The constructor fills 序数リスト at once. When both strings are Arabic digits in half
 * or full width, the in-between numbers are added as full-width digits. When both are kanji
 * numerals parsed by Kansuji, they are added as kanji in the end value's style. Mixed notations,
 * an end not more than one above the start, a reversed pair or a gap of 10000 or more leave the
 * list empty.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace AppLint01.SpLint
{
    internal class OrdinalRange : IDisposable
    {
        /// <summary>
        /// Filled only by the constructor and emptied by Dispose.
        /// </summary>
        public List<string> 序数リスト { get; set; }

        private string 序数0 = "";
        private string 序数1 = "";

        public OrdinalRange(string a序数0, string a序数1) 
        {
            this.序数0 = a序数0;
            this.序数1 = a序数1;
            this.序数リスト = new List<string>();
            this.序数リスト.Clear();
            // The two character classes do not overlap, so at most one of the two branches below
            // adds entries.
            if (アラビア数字判定(this.序数0) && アラビア数字判定(this.序数1))
            {
                // Full-width digits are narrowed before parsing; "３" and "７" give 3 and 7, and the
                // loop adds "４", "５", "６" widened back to full width.
                long iStart = Convert.ToInt32(Microsoft.VisualBasic.Strings.StrConv(this.序数0, Microsoft.VisualBasic.VbStrConv.Narrow));
                long iEnd = Convert.ToInt32(Microsoft.VisualBasic.Strings.StrConv(this.序数1, Microsoft.VisualBasic.VbStrConv.Narrow));
                if ((iEnd - iStart) < 10000) 
                {
                    // Both ends are excluded: the loop starts one above the start value and stops
                    // before the end value.
                    for (long i = (iStart + 1); i < iEnd; i++) 
                    {
                        序数リスト.Add(Microsoft.VisualBasic.Strings.StrConv(i.ToString(), Microsoft.VisualBasic.VbStrConv.Wide));
                    }
                }
            }
            Kansuji ks0 = new Kansuji(this.序数0);
            Kansuji ks1 = new Kansuji(this.序数1);
            if (ks0.m_iskansuji && ks1.m_iskansuji) 
            {
                long iStart = ks0.m_value;
                long iEnd = ks1.m_value;
                if ((iEnd - iStart) < 10000)
                {
                    for (long i = (iStart + 1); i < iEnd; i++)
                    {
                        // The end value's style picks the output: 八 to 十二 (classic end) gives 九,
                        // 十, 十一, while 一〇一 to 一〇四 (ksArabic end) gives 一〇二, 一〇三.
                        if (ks1.m_style == Kansuji.ksClassic)
                        {
                            序数リスト.Add(to漢数字(i));
                        }
                        else
                        {
                            序数リスト.Add(to漢数字arabic(i));
                        }
                    }
                }
            }
            // The two Kansuji objects serve only for parsing and are disposed here.
            ks0.Dispose();
            ks1.Dispose();
        }
        private bool アラビア数字判定(string a序数)
        {
            Regex re = new Regex(@"^([０-９0-9]+)$", RegexOptions.Compiled);
            Match m = re.Match(a序数);
            return m.Success;
        }

        private string to漢数字(long number)
        {
            // Writes the number in four-digit groups for 兆, 億, 万 and ones. Inside a group, num0
            // drops 一 before 千, 百 and 十, so 10 is 十. A lone units digit takes num2, and one after
            // other digits takes num1. Example 12345: the 万 group 1 gives 一万 and the ones group
            // 2345 gives 二千三百四十五, so the result is 一万二千三百四十五. Empty groups add nothing, so
            // 100000005 gives 一億五.
            string ans = "";
            string[] num0 = new string[] { "", "", "二", "三", "四", "五", "六", "七", "八", "九" };
            string[] num1 = new string[] { "", "一", "二", "三", "四", "五", "六", "七", "八", "九" };
            string[] num2 = new string[] { "〇", "一", "二", "三", "四", "五", "六", "七", "八", "九" };
            if (number == 0)
                return "〇";
            // Values of 10^16 or more give an empty string, since the highest group unit is 兆.
            if (number >= 10000000000000000)
                return "";
            for (long unit = 1000000000000; unit != 0; unit /= 10000)
            {
                // Higher groups have already been subtracted from number, so num is below 10000
                // and fits the four digit places.
                long num = number / unit;
                string s = "";
                for (long factor = 1000; factor != 0; factor /= 10)
                {
                    long n = num / factor % 10;
                    if (n > 0)
                    {
                        number -= n * factor * unit;
                        switch (factor)
                        {
                            case 1000:
                                s += num0[n];
                                s += "千";
                                break;
                            case 100:
                                s += num0[n];
                                s += "百";
                                break;
                            case 10:
                                s += num0[n];
                                s += "十";
                                break;
                            case 1:
                                if (s.Length > 0)
                                    s += num1[n];
                                else
                                    s += num2[n];
                                break;
                        }
                    }
                }
                switch (unit)
                {
                    case 1000000000000:
                        if (s.Length > 0)
                            ans = ans + s + "兆";
                        break;
                    case 100000000:
                        if (s.Length > 0) 
                            ans = ans + s + "億";
                        break;
                    case 10000:
                        if (s.Length > 0) 
                            ans = ans + s + "万";
                        break;
                    case 1:
                        if (s.Length > 0)
                            ans += s;
                        break;
                }
            }
            return ans;
        }
        private string to漢数字arabic(long number)
        {
            // Writes each decimal digit as its kanji, building from the lowest digit up, so 105
            // gives 一〇五.
            string ans = "";
            string[] num0 = new string[] { "〇", "一", "二", "三", "四", "五", "六", "七", "八", "九" };
            if (number == 0)
                return "〇";
            if (number>=10000000000000000)
                return "";
            while(number>0)
            {
                long n = number % 10;
                ans = num0[n]+ ans;
                number /= 10;
            }
            return ans;
        }

        #region IDisposable Support
        private bool disposedValue = false; // 重複する呼び出しを検出するには

        /// <summary>
        /// Disposing empties the list itself, so a caller that still holds 序数リスト sees it cleared.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                if (disposing) 
                {
                    序数リスト.Clear();
                }
                disposedValue = true;
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
