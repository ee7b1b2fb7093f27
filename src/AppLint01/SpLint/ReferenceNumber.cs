/*
 * Scores reference-number strings and lists the codes lying between two of them. ReferenceNumber
 * widens its input to full-width characters and maps each character to a class letter. It then
 * run-length compresses that class string, capping counts at 4, and looks the result up in a fixed
 * table to get a score. The constructor must run these three steps in order, because each one
 * reads the field the step before it set. The class also offers regex checks of the raw input's
 * shape. ReferenceNumberRange splits two codes into seven regex groups and, when they differ in
 * one letter or number position, fills 符号範囲リスト with the codes strictly between them.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace AppLint01.SpLint
{
    class ReferenceNumber :
        IDisposable
    {
        /// <summary>
        /// Holds the input exactly as given. 判定詳細 and 判定厳密 match against this value, not the
        /// widened copy, so half-width characters here fail their full-width character classes.
        /// </summary>
        public string m_ReferenceNumber { get; set; }
        /// <summary>
        /// Full-width copy made with locale 1041 (Japanese). The class coding reads only this copy,
        /// so half-width ASCII letters and digits are classified the same way as their full-width
        /// forms.
        /// </summary>
        public string m_全角RN { get; set; }
        /// <summary>
        /// One class letter per character, for example "Ａ１２" gives "ANN". It becomes just "X" as
        /// soon as an unclassified character appears.
        /// </summary>
        string m_Code { get; set; }
        /// <summary>
        /// Run-length form of m_Code, for example "ANN" gives "A1N2". It is the key that スコア判定
        /// looks up, and its first letter is what 符号パターン returns.
        /// </summary>
        string m_Code2 { get; set; }
        /// <summary>
        /// Set once by the constructor from スコア判定. The setter is public, so 判定スコア() returns
        /// whatever value was assigned last.
        /// </summary>
        public int score { get; set; }

        /// <summary>
        /// A null a_str cannot get past the Length check without an exception. Every other string
        /// is accepted and gets a score, even if that score is 0.
        /// </summary>
        public ReferenceNumber(string a_str)
        {
            m_ReferenceNumber = a_str;
            m_全角RN = Strings.StrConv(m_ReferenceNumber, VbStrConv.Wide, 1041);

            // The 0 set here is overwritten below. Empty input still ends with score 0, because
            // its m_Code2 is "", which matches no case in スコア判定.
            if (m_ReferenceNumber.Length == 0)
            {
                score = 0;
            }

            // Order matters: コード圧縮 reads m_Code and スコア判定 reads m_Code2, so swapping these calls
            // would score an unset pattern.
            m_Code = 参照番号のコード化();
            m_Code2 = コード圧縮();
            score = スコア判定();
        }

        /// <summary>
        /// Tests each widened character in a fixed order: full-width Latin letter (A upper, a
        /// lower), Greek block (G), any Unicode number character via char.IsNumber (N), one of the
        /// five prime-like marks (D), then full-width plus or minus (H). The first test that
        /// matches decides the letter.
        /// </summary>
        string 参照番号のコード化()
        {
            string Code = "";
            foreach(char c in m_全角RN)
            {
                if (IsAlphabet(c))
                {
                    if (IsUpper(c))
                    {
                        Code += "A";
                    }
                    else
                    {
                        Code += "a";
                    }
                }
                else
                if (IsGreek(c))
                {
                    Code += "G";
                }
                else
                if (char.IsNumber(c))
                {
                    Code += "N";
                }
                else
                if (IsDash(c))
                {
                    Code += "D";
                }
                else
                if (IsHyphen(c))
                {
                    Code += "H";
                }
                else
                {
                    // Discards everything built so far and stops. For example "Ａ＃１" yields "X",
                    // which compresses to "X1" and scores 0.
                    Code = "X";
                    break;
                }
            }

            return Code;
        }

        /// <summary>
        /// Run-length encodes m_Code as letter plus count, capping each count at 4. For example
        /// "NNNNNNA" gives "N4A1": the run of six digits is recorded as 4, so every run of four or
        /// more looks the same to the score table.
        /// </summary>
        string コード圧縮()
        {
            string Code = "";
            string pre = "";
            int cont = 0;
            foreach (var item in m_Code)
            {
                // Only the seven class letters pass through. Any other character is skipped by
                // continue, so it neither starts nor ends a run.
                switch (item)
                {
                    case 'A':
                    case 'D':
                    case 'G':
                    case 'H':
                    case 'N':
                    case 'X':
                    case 'a':
                        break;

                    default:
                        continue;
                }

                // The first accepted character opens the first run with count 1.
                if (pre.Length == 0)
                {
                    pre = item.ToString();
                    cont = 1;
                }
                else
                if (pre == item.ToString())
                {
                    cont++;
                }
                else
                {
                    // 桁数の上限を4に設定
                    if (4 < cont) cont = 4;
                    // When the letter changes, the finished run is written out with its capped
                    // count and a new run starts at the current letter.
                    Code += pre + cont.ToString();

                    pre = item.ToString();
                    cont = 1;
                }
            }

            // Writes out the last run, which the loop never flushes. An empty m_Code leaves pre
            // empty, so the result is "".
            if (pre.Length != 0)
            {
                // 桁数の上限を4に設定
                if (4 < cont) cont = 4;
                Code += pre + cont.ToString();
            }

            return Code;
        }

        /// <summary>
        /// Exact string lookup on m_Code2. Any pattern not listed, including "", returns 0. For
        /// example "１２３" is "N3" and scores 20000, "１２－３" is "N2H1N1" and scores 10000, "Ｂ１２" is
        /// "A1N2" and scores 10000, and "ＡＢ" is "A2" and scores 7000.
        /// </summary>
        public int スコア判定()
        {
            int スコア = 0;
            switch (m_Code2)
            {
                case "A1":
                case "A1D1":
                case "a1":
                case "a1D1":
                case "G1":
                case "G1D1":
                    // A single letter or Greek letter, optionally followed by one prime-like mark.
                    スコア = 9000; break;
                case "A2":
                case "A2D1":
                case "A1a1":
                case "A1a1D1":
                case "a2":
                case "a2D1":
                case "G1A1":
                case "G1A1D1":
                case "G1a1":
                case "G1a1D1":
                    // Two letters, or a Greek letter followed by one letter, with an optional
                    // mark.
                    スコア = 7000; break;
                case "A3":
                case "A3D1":
                case "A1a2":
                case "A1a2D1":
                case "G1A2":
                case "G1A2D1":
                case "G1a2":
                case "G1a2D1":
                    // Three letters, or a Greek letter followed by two letters, with an optional
                    // mark; these score the same as two letters.
                    スコア = 7000; break;

                // A letter prefix of one or two characters followed by a digit run. The digit
                // count reaches 4, so any longer run also lands here through the cap.
                case "A1N1":
                case "A1N2":
                case "A1N3":
                case "A1N4":
                case "A2N1":
                case "A2N2":
                case "A2N3":
                case "A2N4":
                case "A1a1N1":
                case "A1a1N2":
                case "A1a1N3":
                case "A1a1N4":

                case "a1N1":
                case "a1N2":
                case "a1N3":
                case "a1N4":
                case "a2N1":
                case "a2N2":
                case "a2N3":
                case "a2N4":

                case "G1N1":
                case "G1N2":
                case "G1N3":
                case "G1N4":
                case "G1A1N1":
                case "G1A1N2":
                case "G1A1N3":
                case "G1A1N4":
                case "G1a1N1":
                case "G1a1N2":
                case "G1a1N3":
                case "G1a1N4":
                case "G1A1a1N1":
                case "G1A1a1N2":
                case "G1A1a1N3":
                case "G1A1a1N4":

                    スコア = 10000; break;
                // The same letter-then-digit forms followed by a mark score lower than without the
                // mark.
                case "A1N1D1":
                case "A1N2D1":
                case "A1N3D1":
                case "A1N4D1":
                case "A2N1D1":
                case "A2N2D1":
                case "A2N3D1":
                case "A2N4D1":
                case "A1a1N1D1":
                case "A1a1N2D1":
                case "A1a1N3D1":
                case "A1a1N4D1":

                case "a1N1D1":
                case "a1N2D1":
                case "a1N3D1":
                case "a1N4D1":
                case "a2N1D1":
                case "a2N2D1":
                case "a2N3D1":
                case "a2N4D1":

                case "G1N1D1":
                case "G1N2D1":
                case "G1N3D1":
                case "G1N4D1":
                case "G1A1N1D1":
                case "G1A1N2D1":
                case "G1A1N3D1":
                case "G1A1N4D1":
                case "G1a1N1D1":
                case "G1a1N2D1":
                case "G1a1N3D1":
                case "G1a1N4D1":

                    スコア = 7000; break;
                // Letters, digits, then a letter suffix. Here the digit count only reaches 3, so
                // "Ａ１２３４Ｂ" ("A1N4A1") is not listed and scores 0.
                case "A1N1A1":
                case "A1N2A1":
                case "A1N3A1":

                case "A2N1A1":
                case "A2N2A1":
                case "A2N3A1":

                case "A1N1a1":
                case "A1N2a1":
                case "A1N3a1":

                case "A2N1a1":
                case "A2N2a1":
                case "A2N3a1":

                case "A1N1A2":
                case "A1N2A2":
                case "A1N3A2":

                case "A2N1A2":
                case "A2N2A2":
                case "A2N3A2":

                case "A1N1a2":
                case "A1N2a2":
                case "A1N3a2":

                case "A2N1a2":
                case "A2N2a2":
                case "A2N3a2":

                case "G1N1A1":
                case "G1N2A1":
                case "G1N3A1":

                case "G1N1a1":
                case "G1N2a1":
                case "G1N3a1":

                case "G1A1N1A1":
                case "G1A1N2A1":
                case "G1A1N3A1":

                case "G1A1N1a1":
                case "G1A1N2a1":
                case "G1A1N3a1":

                case "G1a1N1A1":
                case "G1a1N2A1":
                case "G1a1N3A1":

                case "G1a1N1a1":
                case "G1a1N2a1":
                case "G1a1N3a1":

                    スコア = 7000; break;

                // Forms that start with digits and have no sign: digits alone, digits with a
                // letter suffix, digits with letters and one to three more digits, or digits with
                // letters and a trailing mark.
                case "N1":
                case "N2":
                case "N3":
                case "N4":
                case "N1A1":
                case "N1A2":
                case "N1A1a1":
                case "N1A3":
                case "N1A1a2":
                case "N2A1":
                case "N2A2":
                case "N2A1a1":
                case "N2A3":
                case "N2A1a2":
                case "N3A1":
                case "N3A2":
                case "N3A1a1":
                case "N3A3":
                case "N3A1a2":
                case "N4A1":
                case "N4A2":
                case "N4A1a1":
                case "N4A3":
                case "N4A1a2":

                case "N1a1":
                case "N1a2":
                case "N1a3":
                case "N2a1":
                case "N2a2":
                case "N2a3":
                case "N3a1":
                case "N3a2":
                case "N3a3":
                case "N4a1":
                case "N4a2":
                case "N4a3":

                case "N1A1N1":
                case "N1A2N1":
                case "N1A3N1":
                case "N2A1N1":
                case "N2A2N1":
                case "N2A3N1":
                case "N3A1N1":
                case "N3A2N1":
                case "N3A3N1":
                case "N4A1N1":
                case "N4A2N1":
                case "N4A3N1":

                case "N1a1N1":
                case "N1a2N1":
                case "N1a3N1":
                case "N2a1N1":
                case "N2a2N1":
                case "N2a3N1":
                case "N3a1N1":
                case "N3a2N1":
                case "N3a3N1":
                case "N4a1N1":
                case "N4a2N1":
                case "N4a3N1":

                case "N1A1N2":
                case "N1A2N2":
                case "N1A3N2":
                case "N2A1N2":
                case "N2A2N2":
                case "N2A3N2":
                case "N3A1N2":
                case "N3A2N2":
                case "N3A3N2":
                case "N4A1N2":
                case "N4A2N2":
                case "N4A3N2":

                case "N1a1N2":
                case "N1a2N2":
                case "N1a3N2":
                case "N2a1N2":
                case "N2a2N2":
                case "N2a3N2":
                case "N3a1N2":
                case "N3a2N2":
                case "N3a3N2":
                case "N4a1N2":
                case "N4a2N2":
                case "N4a3N2":

                case "N1A1N3":
                case "N1A2N3":
                case "N1A3N3":
                case "N2A1N3":
                case "N2A2N3":
                case "N2A3N3":
                case "N3A1N3":
                case "N3A2N3":
                case "N3A3N3":
                case "N4A1N3":
                case "N4A2N3":
                case "N4A3N3":

                case "N1a1N3":
                case "N1a2N3":
                case "N1a3N3":
                case "N2a1N3":
                case "N2a2N3":
                case "N2a3N3":
                case "N3a1N3":
                case "N3a2N3":
                case "N3a3N3":
                case "N4a1N3":
                case "N4a2N3":
                case "N4a3N3":

                case "N1D1":
                case "N2D1":
                case "N3D1":
                case "N4D1":
                case "N1A1D1":
                case "N1A2D1":
                case "N1A3D1":
                case "N2A1D1":
                case "N2A2D1":
                case "N2A3D1":
                case "N3A1D1":
                case "N3A2D1":
                case "N3A3D1":
                case "N4A1D1":
                case "N4A2D1":
                case "N4A3D1":

                case "N1a1D1":
                case "N1a2D1":
                case "N1a3D1":
                case "N2a1D1":
                case "N2a2D1":
                case "N2a3D1":
                case "N3a1D1":
                case "N3a2D1":
                case "N3a3D1":
                case "N4a1D1":
                case "N4a2D1":
                case "N4a3D1":

                    // Digit-first forms without a sign score highest of all patterns.
                    スコア = 20000; break;
                // Digit-first forms that contain a full-width sign. The digit run after the sign
                // only reaches 3, so "１－２３４５" ("N1H1N4") is not listed and scores 0.
                case "N1H1N1":
                case "N2H1N1":
                case "N3H1N1":
                case "N4H1N1":
                case "N1H1N2":
                case "N2H1N2":
                case "N3H1N2":
                case "N4H1N2":
                case "N1H1N3":
                case "N2H1N3":
                case "N3H1N3":
                case "N4H1N3":
                case "N1H1N1A1":
                case "N2H1N1A1":
                case "N3H1N1A1":
                case "N4H1N1A1":
                case "N1H1N2A1":
                case "N2H1N2A1":
                case "N3H1N2A1":
                case "N4H1N2A1":
                case "N1H1N3A1":
                case "N2H1N3A1":
                case "N3H1N3A1":
                case "N4H1N3A1":
                case "N1H1N1a1":
                case "N2H1N1a1":
                case "N3H1N1a1":
                case "N4H1N1a1":
                case "N1H1N2a1":
                case "N2H1N2a1":
                case "N3H1N2a1":
                case "N4H1N2a1":
                case "N1H1N3a1":
                case "N2H1N3a1":
                case "N3H1N3a1":
                case "N4H1N3a1":
                case "N1H1A1":
                case "N2H1A1":
                case "N3H1A1":
                case "N4H1A1":
                case "N1H1A2":
                case "N1H1A1a1":
                case "N2H1A2":
                case "N2H1A1a1":
                case "N3H1A2":
                case "N3H1A1a1":
                case "N4H1A2":
                case "N4H1A1a1":
                case "N1H1A3":
                case "N1H1A1a2":
                case "N2H1A3":
                case "N2H1A1a2":
                case "N3H1A3":
                case "N3H1A1a2":
                case "N4H1A3":
                case "N4H1A1a2":
                case "N1H1a1":
                case "N2H1a1":
                case "N3H1a1":
                case "N4H1a1":
                case "N1H1a2":
                case "N2H1a2":
                case "N3H1a2":
                case "N4H1a2":
                case "N1H1a3":
                case "N2H1a3":
                case "N3H1a3":
                case "N4H1a3":
                case "N1A1H1N1":
                case "N1A2H1N1":
                case "N1A3H1N1":
                case "N1A1H1N2":
                case "N1A2H1N2":
                case "N1A3H1N2":
                case "N1A1H1N3":
                case "N1A2H1N3":
                case "N1A3H1N3":
                case "N1a1H1N1":
                case "N1a2H1N1":
                case "N1a3H1N1":
                case "N1a1H1N2":
                case "N1a2H1N2":
                case "N1a3H1N2":
                case "N1a1H1N3":
                case "N1a2H1N3":
                case "N1a3H1N3":
                case "N2A1H1N1":
                case "N2A2H1N1":
                case "N2A3H1N1":
                case "N2A1H1N2":
                case "N2A2H1N2":
                case "N2A3H1N2":
                case "N2A1H1N3":
                case "N2A2H1N3":
                case "N2A3H1N3":
                case "N2a1H1N1":
                case "N2a2H1N1":
                case "N2a3H1N1":
                case "N2a1H1N2":
                case "N2a2H1N2":
                case "N2a3H1N2":
                case "N2a1H1N3":
                case "N2a2H1N3":
                case "N2a3H1N3":
                case "N3A1H1N1":
                case "N3A2H1N1":
                case "N3A3H1N1":
                case "N3A1H1N2":
                case "N3A2H1N2":
                case "N3A3H1N2":
                case "N3A1H1N3":
                case "N3A2H1N3":
                case "N3A3H1N3":
                case "N3a1H1N1":
                case "N3a2H1N1":
                case "N3a3H1N1":
                case "N3a1H1N2":
                case "N3a2H1N2":
                case "N3a3H1N2":
                case "N3a1H1N3":
                case "N3a2H1N3":
                case "N3a3H1N3":
                case "N4A1H1N1":
                case "N4A2H1N1":
                case "N4A3H1N1":
                case "N4A1H1N2":
                case "N4A2H1N2":
                case "N4A3H1N2":
                case "N4A1H1N3":
                case "N4A2H1N3":
                case "N4A3H1N3":
                case "N4a1H1N1":
                case "N4a2H1N1":
                case "N4a3H1N1":
                case "N4a1H1N2":
                case "N4a2H1N2":
                case "N4a3H1N2":
                case "N4a1H1N3":
                case "N4a2H1N3":
                case "N4a3H1N3":
                case "N1A1H1A1":
                case "N1A2H1A1":
                case "N1A3H1A1":
                case "N1A1H1A2":
                case "N1A2H1A2":
                case "N1A3H1A2":
                case "N1A1H1A3":
                case "N1A2H1A3":
                case "N1A3H1A3":
                case "N1A1H1a1":
                case "N1A2H1a1":
                case "N1A3H1a1":
                case "N1A1H1a2":
                case "N1A2H1a2":
                case "N1A3H1a2":
                case "N1A1H1a3":
                case "N1A2H1a3":
                case "N1A3H1a3":
                case "N2A1H1A1":
                case "N2A2H1A1":
                case "N2A3H1A1":
                case "N2A1H1A2":
                case "N2A2H1A2":
                case "N2A3H1A2":
                case "N2A1H1A3":
                case "N2A2H1A3":
                case "N2A3H1A3":
                case "N2A1H1a1":
                case "N2A2H1a1":
                case "N2A3H1a1":
                case "N2A1H1a2":
                case "N2A2H1a2":
                case "N2A3H1a2":
                case "N2A1H1a3":
                case "N2A2H1a3":
                case "N2A3H1a3":
                case "N3A1H1A1":
                case "N3A2H1A1":
                case "N3A3H1A1":
                case "N3A1H1A2":
                case "N3A2H1A2":
                case "N3A3H1A2":
                case "N3A1H1A3":
                case "N3A2H1A3":
                case "N3A3H1A3":
                case "N3A1H1a1":
                case "N3A2H1a1":
                case "N3A3H1a1":
                case "N3A1H1a2":
                case "N3A2H1a2":
                case "N3A3H1a2":
                case "N3A1H1a3":
                case "N3A2H1a3":
                case "N3A3H1a3":
                case "N4A1H1A1":
                case "N4A2H1A1":
                case "N4A3H1A1":
                case "N4A1H1A2":
                case "N4A2H1A2":
                case "N4A3H1A2":
                case "N4A1H1A3":
                case "N4A2H1A3":
                case "N4A3H1A3":
                case "N4A1H1a1":
                case "N4A2H1a1":
                case "N4A3H1a1":
                case "N4A1H1a2":
                case "N4A2H1a2":
                case "N4A3H1a2":
                case "N4A1H1a3":
                case "N4A2H1a3":
                case "N4A3H1a3":
                    // Digit-first forms with a sign, including those with letters before or after
                    // the sign, score 10000.
                    スコア = 10000; break;

                // The pattern produced by any unclassified character. It gets the same 0 as
                // unlisted patterns.
                case "X1": スコア = 0; break;
            }
            return スコア;
        }

        /// <summary>
        /// Tests only the full-width A–Z and a–z ranges, so half-width ASCII letters return false.
        /// That is why the constructor widens the input before coding it.
        /// </summary>
        public static bool IsAlphabet(char c)
        {
            if ('\uFF21' <= c && c <= '\uFF3A')
            {
                //英字（大文字）の場合
                return true;
            }
            else if ('\uFF41' <= c && c <= '\uFF5A')
            {
                //英字（小文字）の場合
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Same full-width capital range as the first branch of IsAlphabet. It is only consulted
        /// after IsAlphabet has already returned true.
        /// </summary>
        public static bool IsUpper(char c)
        {
            if ('\uFF21' <= c && c <= '\uFF3A')
            {
                //英字（大文字）の場合
                return true;
            }

            return false;
        }

        /// <summary>
        /// Full-width lowercase range only. The coding step does not call it and uses IsUpper's
        /// false result instead.
        /// </summary>
        public static bool IsLower(char c)
        {
            if ('\uFF41' <= c && c <= '\uFF5A')
            {
                //英字（小文字）の場合
                return true;
            }

            return false;
        }

        /// <summary>
        /// Covers the whole Cyrillic block. The coding step does not call it, so Cyrillic
        /// characters still code as X.
        /// </summary>
        public static bool IsCyrillic(char c)
        {
            //キリル文字のUnicodeは0x0400～0x04FF (1024～1279)
            return 1024 <= c && c <= 1279;
        }        
        /// <summary>
        /// Covers CJK Unified Ideographs up to U+9FCF, the compatibility ideograph block and
        /// Extension A. The coding step does not call it.
        /// </summary>
        public static bool IsKanji(char c)
        {
            if ('\u4E00' <= c && c <= '\u9FCF')
            {
                return true;
            }
            else if ('\uF900' <= c && c <= '\uFAFF')
            {
                return true;
            }
            else if ('\u3400' <= c && c <= '\u4DBF')
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Covers the whole Greek and Coptic block, punctuation and numeral signs included, not
        /// just letters.
        /// </summary>
        public static bool IsGreek(char c)
        {
            if ('\u0370' <= c && c <= '\u03FF')
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// The five marks are acute accent, right single and double quotation marks, prime and
        /// double prime. These are the same five marks the regexes below accept in their mark
        /// group.
        /// </summary>
        public static bool IsDash(char c)
        {
            switch (c)
            {
                case '\u00B4':
                case '\u2019':
                case '\u201D':
                case '\u2032':
                case '\u2033':
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Only full-width plus and minus count. Any other hyphen-like character falls to X in the
        /// coding step.
        /// </summary>
        public static bool IsHyphen(char c)
        {
            if (c == '\uFF0B' || c == '\uFF0D')
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks its argument, not the stored field, and checks only the set of characters, not
        /// their order. The + in the pattern means the empty string fails.
        /// </summary>
        bool 判定概要(string aReferenceNumber)
        {
            Regex r = new Regex(@"^([Ａ-Ｚａ-ｚα-ωΑ-Ω０-９－＋´′″’”]+)$", RegexOptions.Compiled);
            Match m = r.Match(aReferenceNumber);

            if (m.Success)
            {
                // マッチ成功
                return true;
            }
            else
            {
                // マッチ失敗
                return false;
            }
        }

        /// <summary>
        /// Requires a non-empty body of full-width letters, Greek letters or digits, then at most
        /// one mark, then an optional full-width minus or plus, then an optional full-width letter
        /// or digit tail. For example "Ａ１２′－３" and "１２－" match, but "１２－－３" fails because the tail
        /// cannot contain a second sign.
        /// </summary>
        public bool 判定詳細()
        {
            Regex r = new Regex(@"^(([Ａ-Ｚａ-ｚα-ωΑ-Ω０-９]+)([´′″’”]|))(?:([－＋]|)([０-９Ａ-Ｚａ-ｚ]*|))$", RegexOptions.Compiled);
            Match m = r.Match(m_ReferenceNumber);

            if (m.Success)
            {
                // マッチ成功
                return true;
            }
            else
            {
                // マッチ失敗
                return false;
            }
        }

        /// <summary>
        /// Requires a fixed order: letters, digits, letters, one mark, a full-width minus (plus is
        /// not allowed), then an alphanumeric tail. Every part may be empty, so "" matches. For
        /// example "ＡＢ１２ｃ″－３" matches and "１２＋３" fails.
        /// </summary>
        public bool 判定厳密()
        {
            Regex r = new Regex(@"^([Ａ-Ｚａ-ｚα-ωΑ-Ω]*)([０-９]*)([Ａ-Ｚａ-ｚα-ωΑ-Ω]*|)([´′″’”]|)([－]|)([０-９Ａ-Ｚａ-ｚ]*|)$", RegexOptions.Compiled);
            Match m = r.Match(m_ReferenceNumber);

            if (m.Success)
            {
                // マッチ成功
                return true;
            }
            else
            {
                // マッチ失敗
                return false;
            }
        }
        /// <summary>
        /// Returns the score stored at construction; nothing is recomputed.
        /// </summary>
        public int 判定スコア()
        {
            return score;
        }
        /// <summary>
        /// Ignores the instance state. It returns 10000 when the argument starts with a full-width
        /// digit and otherwise has the shape 判定詳細 checks, else 5000. For example "１Ａ－２" gives 10000
        /// and "Ａ１" gives 5000.
        /// </summary>
        public int 判定スコア(string aReferenceNumber)
        {
            Regex r = new Regex(@"^(([０-９][Ａ-Ｚａ-ｚα-ωΑ-Ω０-９]*)([´′″’”]|))(?:([－＋]|)([０-９Ａ-Ｚａ-ｚ]*|))$", RegexOptions.Compiled);
            Match m = r.Match(aReferenceNumber);

            if (m.Success)
            {
                // マッチ成功
                return 10000;
            }
            else
            {
                // マッチ失敗
                return 5000;
            }
        }

        /// <summary>
        /// Returns the first class letter of the pattern, for example "N" for "N2H1N1". For empty
        /// input m_Code2 is "", and Substring(0,1) then throws ArgumentOutOfRangeException.
        /// </summary>
        public string 符号パターン()
        {
            return m_Code2.Substring(0,1);
        }

        #region IDisposable Support
        /// <summary>
        /// A plain flag; Dispose in this class releases nothing and only sets it.
        /// </summary>
        private bool disposedValue;
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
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

    /// <summary>
    /// All work happens in the constructor. Callers read 符号範囲リスト afterwards, and both endpoints
    /// themselves are never included in it.
    /// </summary>
    class ReferenceNumberRange :
        IDisposable
    {
        /// <summary>
        /// Raw endpoints. After decomposition only the two group lists are read.
        /// </summary>
        string 符号0;
        string 符号1;
        /// <summary>
        /// Each list holds exactly seven groups: leading letters, first digit run, letters after
        /// it, one mark, one full-width minus, second digit run, and trailing full-width letters.
        /// </summary>
        List<string> 符号0リスト = new List<string>();
        List<string> 符号1リスト = new List<string>();

        /// <summary>
        /// Output list, public and mutable. Dispose clears it, so callers must copy it first if
        /// they need it afterwards.
        /// </summary>
        public List<string> 符号範囲リスト = new List<string>();

        public ReferenceNumberRange(string a符号0, string a符号1)
        {
            // 符号0 と 符号1 より 符号範囲 を返す
            符号0 = a符号0;
            符号分解(符号0, 符号0リスト);

            符号1 = a符号1;
            符号分解(符号1, 符号1リスト);

            符号範囲リスト.Clear();

            // First case: every group equal except the letters after the first number.
            if (符号0リスト[0] == 符号1リスト[0] &&
                    符号0リスト[1] == 符号1リスト[1] &&
                    符号0リスト[2] != 符号1リスト[2] &&
                    符号0リスト[3] == 符号1リスト[3] &&
                    符号0リスト[4] == 符号1リスト[4] &&
                    符号0リスト[5] == 符号1リスト[5] &&
                    符号0リスト[6] == 符号1リスト[6])
            {
                // Only single-letter groups are expanded. For example "１２Ａ" and "１２Ｄ" give "１２Ｂ"
                // and "１２Ｃ".
                if (符号0リスト[2].Length == 1 && 符号1リスト[2].Length == 1)
                {
                    char[] c0 = 符号0リスト[2].ToCharArray();
                    char[] c1 = 符号1リスト[2].ToCharArray();

                    // Both letters must be the same case. char.IsUpper and char.IsLower accept
                    // full-width and Greek letters too. Mixed case adds nothing.
                    if (char.IsLower(c0[0]) && char.IsLower(c1[0]) ||
                        char.IsUpper(c0[0]) && char.IsUpper(c1[0]))
                    {
                        // 符号0,符号1 のいずれも大文字、小文字が同じ場合
                        c0[0]++;

                        // c0 was already advanced past the start and the loop stops before c1, so
                        // both endpoints are excluded. If the start letter is not below the end
                        // letter, nothing is added.
                        while (c0[0] < c1[0])
                        {
                            符号範囲リスト.Add(符号0リスト[0] + 符号0リスト[1] + new string(c0) + 符号0リスト[3] + 符号0リスト[4] + 符号0リスト[5] + 符号0リスト[6]);
                            c0[0]++;
                        }
                    }
                }
            }
            else
            if (符号0リスト[0] == 符号1リスト[0])
            {
                // Same prefix, but the first number or the letter after it differs.
                if (符号0リスト[1] != 符号1リスト[1] ||
                    符号0リスト[2] != 符号1リスト[2])
                    {
                        // Everything after the first number's letter must match, and both first
                        // digit runs must be non-empty to be parsed.
                        if (符号0リスト[3] == 符号1リスト[3] &&
                            符号0リスト[4] == 符号1リスト[4] &&
                            符号0リスト[5] == 符号1リスト[5] &&
                            符号0リスト[6] == 符号1リスト[6] &&
                            符号0リスト[1].Length > 0 &&
                            符号1リスト[1].Length > 0)
                        {
                            // Narrowing turns full-width digits into ASCII so Convert.ToInt32 can
                            // parse them. Leading zeros are lost when numbers are rebuilt, and a
                            // digit run too long for an int throws OverflowException.
                            int i0 = System.Convert.ToInt32(
                                Strings.StrConv(符号0リスト[1], VbStrConv.Narrow, 0));

                            int i1 = System.Convert.ToInt32(
                                Strings.StrConv(符号1リスト[1], VbStrConv.Narrow, 0));

                            // A gap of 10000 or more produces nothing. When i1 is not above i0,
                            // the loop below runs zero times.
                            if (i1 - i0 < 10000)
                            {
                                // Both end numbers are excluded. For example "Ａ０８" to "Ａ１１" gives
                                // i0 = 8 and i1 = 11, adding "Ａ９" and "Ａ１０".
                                for (int i = i0 + 1; i < i1; i++)
                                {
                                    // With no letter on either side, each intermediate number is
                                    // widened back to full-width and placed between the prefix and
                                    // the unchanged rest.
                                    if (符号0リスト[2].Length == 0 && 符号1リスト[2].Length == 0)
                                    {
                                        // 符号0,符号1 のいずれにも追加の文字列が無い場合
                                        符号範囲リスト.Add(符号0リスト[0]
                                            + Strings.StrConv(i.ToString(), VbStrConv.Wide, 0)
                                            + 符号0リスト[2]
                                            + 符号0リスト[3] + 符号0リスト[4] + 符号0リスト[5] + 符号0リスト[6]);
                                    }
                                    else
                                    if (符号0リスト[2].Length == 1 && 符号1リスト[2].Length == 1)
                                    {
                                        // 符号0,符号1 のいずれも1桁の場合
                                        char[] c0 = 符号0リスト[2].ToCharArray();
                                        char[] c1 = 符号1リスト[2].ToCharArray();
                                        // For each intermediate number, only the letters strictly
                                        // between the two endpoint letters are added. For example
                                        // "１Ａ" to "３Ｄ" gives just "２Ｂ" and "２Ｃ". If only one side
                                        // has a letter, nothing is added.
                                        if (char.IsLower(c0[0]) && char.IsLower(c1[0]) ||
                                            char.IsUpper(c0[0]) && char.IsUpper(c1[0]))
                                        {
                                            // 符号0,符号1 のいずれも大文字、小文字が同じ場合
                                            c0[0]++;

                                            while (c0[0] < c1[0])
                                            {
                                                符号範囲リスト.Add(符号0リスト[0]
                                                    + Strings.StrConv(i.ToString(), VbStrConv.Wide, 0)
                                                    + new string(c0)
                                                    + 符号0リスト[3] + 符号0リスト[4] + 符号0リスト[5] + 符号0リスト[6]);
                                                c0[0]++;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

            }

            // Checked whether or not the first block ran. This block needs the first number and
            // its letter equal, while the first block only adds when one of them differs, so at
            // most one block contributes entries.
            if (符号0リスト[0] == 符号1リスト[0] &&
                    符号0リスト[1] == 符号1リスト[1] &&
                    符号0リスト[2] == 符号1リスト[2] &&
                    符号0リスト[3] == 符号1リスト[3] &&
                    符号0リスト[4] == 符号1リスト[4] &&
                    符号0リスト[5] == 符号1リスト[5] &&
                    符号0リスト[6] != 符号1リスト[6])
            {
                // Expands a single trailing letter. For example "１－２Ａ" to "１－２Ｄ" gives "１－２Ｂ" and
                // "１－２Ｃ".
                if (符号0リスト[6].Length == 1 && 符号1リスト[6].Length == 1)
                {
                    char[] c0 = 符号0リスト[6].ToCharArray();
                    char[] c1 = 符号1リスト[6].ToCharArray();
                    if (char.IsLower(c0[0]) && char.IsLower(c1[0]) ||
                        char.IsUpper(c0[0]) && char.IsUpper(c1[0]))
                    {
                        // 符号0,符号1 のいずれも大文字、小文字が同じ場合
                        c0[0]++;

                        while (c0[0] < c1[0])
                        {
                            符号範囲リスト.Add(符号0リスト[0] + 符号0リスト[1] + 符号0リスト[2]
                                + 符号0リスト[3] + 符号0リスト[4] + 符号0リスト[5] 
                                + new string(c0));
                            c0[0]++;
                        }
                    }

                    return;
                }
            }
            else
            if (符号0リスト[0] == 符号1リスト[0] &&
                    符号0リスト[1] == 符号1リスト[1] &&
                    符号0リスト[2] == 符号1リスト[2] &&
                    符号0リスト[3] == 符号1リスト[3] &&
                    符号0リスト[4] == 符号1リスト[4])
            {
                // Same first five groups, but the second digit run or the trailing letter differs.
                if (符号0リスト[5] != 符号1リスト[5] || 符号0リスト[6] != 符号1リスト[6])
                {
                    // Both second digit runs must be non-empty to be parsed. They are parsed with
                    // the same narrowing, gap limit and exclusive bounds as the first number.
                    if (符号0リスト[5].Length > 0 &&
                        符号1リスト[5].Length > 0)
                    {
                        int i0 = System.Convert.ToInt32(
                            Strings.StrConv(符号0リスト[5], VbStrConv.Narrow, 0));

                        int i1 = System.Convert.ToInt32(
                            Strings.StrConv(符号1リスト[5], VbStrConv.Narrow, 0));

                        if (i1 - i0 < 10000)
                        {
                            for (int i = i0 + 1; i < i1; i++)
                            {
                                // For example "１－１" to "１－４" gives "１－２" and "１－３". The trailing
                                // letter group is left off because it is empty on both sides here.
                                if (符号0リスト[6].Length == 0 && 符号1リスト[6].Length == 0)
                                {
                                    // 符号0,符号1 のいずれにも追加の文字列が無い場合
                                    符号範囲リスト.Add(符号0リスト[0]
                                        + 符号0リスト[1] + 符号0リスト[2] + 符号0リスト[3] + 符号0リスト[4]
                                        + Strings.StrConv(i.ToString(), VbStrConv.Wide, 0));
                                }
                                else
                                if (符号0リスト[6].Length == 1 && 符号1リスト[6].Length == 1)
                                {
                                    // 符号0,符号1 のいずれも1桁の場合
                                    char[] c0 = 符号0リスト[6].ToCharArray();
                                    char[] c1 = 符号1リスト[6].ToCharArray();
                                    // As in the first block, each intermediate number gets only
                                    // the letters strictly between the endpoint letters, and only
                                    // when both letters are the same case.
                                    if (char.IsLower(c0[0]) && char.IsLower(c1[0]) ||
                                        char.IsUpper(c0[0]) && char.IsUpper(c1[0]))
                                    {
                                        // 符号0,符号1 のいずれも大文字、小文字が同じ場合
                                        c0[0]++;

                                        while (c0[0] < c1[0])
                                        {
                                            符号範囲リスト.Add(符号0リスト[0] 
                                                + 符号0リスト[1] + 符号0リスト[2] + 符号0リスト[3] + 符号0リスト[4]
                                                + Strings.StrConv(i.ToString(), VbStrConv.Wide, 0)
                                                + new string(c0));
                                            c0[0]++;
                                        }
                                    }
                                }

                            }

                        }

                    }
                }
            }

        }

        /// <summary>
        /// Clears the target and always adds exactly seven entries. The first three groups and the
        /// second digit run also accept half-width ASCII, but the trailing letters must be
        /// full-width. A failed match gives seven empty strings, because unsuccessful groups have
        /// an empty Value. The constructor's index reads therefore stay in range, and such input
        /// yields no range.
        /// </summary>
        void 符号分解(string a符号, List<string> a符号リスト)
        {
            Regex r = new Regex(@"^([Ａ-Ｚａ-ｚA-Za-zα-ωΑ-Ω]*)([０-９0-9]*)([Ａ-Ｚａ-ｚA-Za-zα-ωΑ-Ω]*|)([´′″’”]|)([－]|)([０-９0-9]*|)([Ａ-Ｚａ-ｚ]*|)$", RegexOptions.Compiled);
            Match m = r.Match(a符号);

            a符号リスト.Clear();
            // Groups 1 to 7 are the capture groups; group 0, the whole match, is skipped.
            for (int i = 1; i < 8; i++)
            {
                a符号リスト.Add(m.Groups[i].Value);
            }

        }

        #region IDisposable Support
        private bool disposedValue;
        /// <summary>
        /// Only the first call does anything. With disposing true it empties all three lists,
        /// including the public result.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    符号0リスト.Clear();
                    符号1リスト.Clear();
                    符号範囲リスト.Clear();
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
