/*
 * Holds one Word paragraph. The constructor splits its text into an optional 【…】 heading (項目) and
 * a body (記載) and inherits heading context from the previous paragraph, and the Word ranges of
 * both parts are built on first read. 形態素解析 parses 記載 with MeCab into the チャンク linked list, then
 * runs a fixed chain of passes that relabel and merge neighbouring chunks and link chunks passing
 * 要素判定 to the alphanumeric chunks scored after them. 深層チャンク生成 flattens the chunks' deep forms into
 * 深層チャンク, which the dictionary and error passes read before copying results back to the parent
 * chunks. The marking methods then shade ranges and add comments.
 */
using Microsoft.Office.Interop.Word;
using NMeCab;
using NMeCab.Specialized;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace AppLint01.SpLint
{
    /// <summary>
    /// Owns its SpChunk objects: a chunk removed through ノード削除 or 句点後の記載 is disposed at once, and
    /// Dispose releases those still in チャンク. A chunk reference held outside this class can
    /// therefore point to a disposed chunk once a merge has run.
    /// </summary>
    class SpParagraph : IDisposable
    {
        /// <summary>
        /// Document in which ranges are created from character positions and to which comments are
        /// added. It must be the document that contains para, because every position is taken from
        /// para.Range.
        /// </summary>
        Document wDocument;

        /// <summary>
        /// Previous paragraph, read only by the constructor to copy 書類名, 項目名, 段落番号 and 数化表名
        /// forward.
        /// </summary>
        SpParagraph paraPrev = null;

        //■■■■■■■■■■■■■■■■■■■
        //■■■■■■ プロパティ
        //■■■■■■■■■■■■■■■■■■■

        public Microsoft.Office.Interop.Word.Paragraph para { get; set; }
        /// <summary>
        /// Text of the paragraph range, taken once at construction and including the trailing
        /// paragraph mark. The heading and body indexes below are offsets into this string.
        /// </summary>
        public string pText { get; set; }
        //----------------------
        //  書誌区分
        //----------------------
        public string 項目 { get; set; }        //　項目と記載の分離の時点で代入
        /// <summary>
        /// Char index in pText where the heading starts. si項目 holds the text before it, and that
        /// text's length in text elements is the Word character offset of the heading.
        /// </summary>
        public int idx項目 { get; set; }        //　項目と記載の分離の時点で代入
        public StringInfo si項目 { get; set; }  //　項目と記載の分離の時点で代入
        /// <summary>
        /// Cache behind 項目領域, cleared through the setter in the constructor.
        /// </summary>
        private Range _項目領域 { get; set; }
        public Range 項目領域 { 
            get {
                // 項目 stays null for paragraphs holding equations, tables or inline shapes, because
                // the constructor skips the split for them, so no range exists.
                if (項目 == null)
                {
                    return null;
                }
                // Built once and only for a non-empty heading. For "【書類名】明細書" si項目 is empty, so
                // SetText2Rng covers Word characters 1 to 5 of the paragraph. A null result is not
                // cached, so the next read tries again.
                if (項目.Length > 0 && this._項目領域 == null)
                {   //  項目文字列があれば
                    this._項目領域 = SetText2Rng(para.Range, si項目.LengthInTextElements, 項目);
                }
                return this._項目領域;
            }
            set
            {
                this._項目領域 = value;
            }
        }

        /// <summary>
        /// Body text. It is null for paragraphs that are not plain text; otherwise the constructor
        /// sets it on every path, possibly to an empty string.
        /// </summary>
        public string 記載 { get; set; }        //　項目と記載の分離の時点で代入
        /// <summary>
        /// Char index of the body in pText. si記載 holds the text before it, counted in text elements
        /// for the Word offset.
        /// </summary>
        public int idx記載 { get; set; }        //　項目と記載の分離の時点で代入
        public StringInfo si記載 { get; set; }  //　項目と記載の分離の時点で代入
        private Range _記載領域 { get; set; }
        /// <summary>
        /// Word range of the body, derived from si記載 and the length of 記載 in text elements. An
        /// empty body yields null.
        /// </summary>
        public Range 記載領域 {
            get
            {
                // Same rule as 項目領域: null when the paragraph was never split.
                if (記載 == null)
                {
                    return null;
                }
                // For "【０００１】本発明は" the prefix before the body is 6 text elements, so the range
                // spans characters 7 to 10 of the paragraph. チャンクリスト設定 reads this property, so
                // creating the first chunk triggers the lookup.
                if (記載.Length > 0 && this._記載領域 == null)
                {   //  記載文字列があれば
                    this._記載領域 = SetText2Rng(para.Range, si記載.LengthInTextElements, 記載);
                }
                return this._記載領域;
            }
            set
            {
                this._記載領域 = value;
            }
        }
        // 継承されるフィールド
        public string 書類名 { get; set; }
        /// <summary>
        /// These four fields are copied from the previous paragraph. A field is overwritten only
        /// when this paragraph's heading is of the matching kind, so a heading keeps applying to
        /// the following paragraphs until another one replaces it.
        /// </summary>
        public string 項目名 { get; set; }
        public string 段落番号 { get; set; }
        public string 数化表名 { get; set; }

        //------------------------------
        //  作業用フィールド
        //------------------------------
        public string dbgChunk00 { get; set; }
        /// <summary>
        /// Text snapshots from debugOut2: dbgChunk00 after parsing, dbgChunk01 after 括弧接続,
        /// dbgChunk02 after 符号本判定, and dbgDeepChunk02 after 深層チャンク生成. initialize clears all four.
        /// </summary>
        public string dbgChunk01 { get; set; }
        public string dbgChunk02 { get; set; }
        public string dbgDeepChunk02 { get; set; }

        /// <summary>
        /// initialize resets both flags to false, and no method in this class sets them to true.
        /// </summary>
        public bool m_マルチクレーム { get; set; }
        public bool m_マルチマルチクレーム { get; set; }

        /// <summary>
        /// Surface chunks in text order as parsed from 記載. Each join pass merges neighbours in
        /// place, so the count shrinks as the passes run.
        /// </summary>
        public LinkedList<SpChunk> チャンク = new LinkedList<SpChunk>();
        /// <summary>
        /// Rebuilt from each chunk's chunk深層形リスト by 深層チャンク生成. The dictionary, error and support
        /// passes read only this list.
        /// </summary>
        public LinkedList<SpChunk> 深層チャンク = new LinkedList<SpChunk>();

        /// <summary>
        /// initialize and Dispose clear both lists, and no method in this class adds to them.
        /// </summary>
        public List<int> m_CitationList = new List<int>();       //  引用部分
        public List<int> m_titleCitationList = new List<int>();     //  題名中の引用部分

        //■■■■■■■■■■■■■■■■■■■
        //■■■■■■ メソッド
        //■■■■■■■■■■■■■■■■■■■

        //============================================================================================
        //  コンストラクタ
        //============================================================================================
        public SpParagraph(Document aDocument, Microsoft.Office.Interop.Word.Paragraph paragraph, SpParagraph aParaPrev = null)
        {
            // The document is stored first because the 項目領域 and 記載領域 getters, which are reached
            // during parsing, create ranges through it.
            wDocument = aDocument;

            para = paragraph;   //  MS Word Paragraph クラス
            // Read from the Word range only once, so later edits to the document are not seen by
            // the split or by the parser.
            pText = para.Range.Text;  // 段落テキスト

            // Kept only for the inheritance step below.
            paraPrev = aParaPrev;      //  前のパラグラフ

            // 書編の情報を継承する
            if (paraPrev != null)
            {
                // A new paragraph starts in the context of the one before it. The heading checks
                // further down then overwrite whichever field this paragraph's own heading
                // defines.
                書類名 = paraPrev.書類名;
                項目名 = paraPrev.項目名;
                段落番号 = paraPrev.段落番号;
                数化表名 = paraPrev.数化表名;
            }
            else
            {
                // Empty strings rather than null let 項目判定, debugOut2 and the 項目名 comparisons in
                // 形態素解析 run on the first paragraph.
                書類名 = "";
                項目名 = "";
                段落番号 = "";
                数化表名 = "";
            }

            // Both caches are cleared through their setters, and the getters rebuild them on
            // demand.
            項目領域 = null;
            記載領域 = null;

            //  初期化
            initialize();

            //  段落が数式、表、図形でなければ
            if (para.Range.OMaths.Count == 0 && para.Range.Tables.Count == 0 && para.Range.InlineShapes.Count == 0)
            {
                //  ハイライトを消して、現状の状態を整える
                para.Range.Font.Shading.BackgroundPatternColor = WdColor.wdColorAutomatic;
                // Shading from an earlier run is cleared, so the marking methods start from
                // automatic colors. Paragraphs with equations, tables or shapes keep their shading
                // and stay unsplit, with 項目 and 記載 left null.
                para.Range.Shading.ForegroundPatternColor = WdColor.wdColorAutomatic;

                //  【書誌区分】がない段落の場合
                if (pText.IndexOf("【", 0, pText.Length, StringComparison.Ordinal) == -1)
                {
                    // When the text has no 【, the whole text minus these control characters at
                    // both ends becomes the body, and the heading is empty.
                    char[] trimList = new char[] { '\r', '\x08', '\f' };    //　'\r', '\x08', '\f' タブは含めない

                    //  項目を抽出
                    項目 = "";
                    項目領域 = null;

                    // Tabs and spaces survive the trim, so indentation stays part of 記載. For
                    // "\f本文\r" the body is "本文".
                    記載 = pText.TrimStart(trimList).TrimEnd(trimList);

                    // An empty body leaves idx記載 at 0 and si記載 null. The 記載領域 getter tolerates
                    // this because it checks the length of 記載 first.
                    if (記載.Length > 0)
                    {
                        //  記載領域を決定
                        idx記載 = pText.IndexOf(記載, 0, pText.Length, StringComparison.Ordinal);
                        // For "\f本文\r", idx記載 is 1 and the prefix "\f" counts one text element, so
                        // the body range starts at Word character 2.
                        si記載 = new StringInfo(pText.Substring(0, idx記載));
                    }
                }
                else
                {
                    //  【書誌区分】を含んでいるかチェック
                    Regex rg = new Regex(@"(?:[\f　 \t]*)(?<item>【\S+】|)(?<contents>[\S \t　]*)",
                        RegexOptions.Compiled);
                    // Matching on the end-trimmed text keeps the group indexes valid for pText,
                    // because TrimEnd removes only characters after them. Leading form feeds,
                    // full-width spaces, spaces and tabs are skipped. The item group is either a 【
                    // plus non-whitespace plus 】 run or empty, and contents takes the following
                    // non-whitespace, spaces, tabs and full-width spaces.
                    Match m = rg.Match(pText.TrimEnd());  // パラグラフテキストの最後にはどんな場合でも改行が付く

                    if (m.Success == true)
                    {
                        //  項目を抽出
                        idx項目 = m.Groups["item"].Index;
                        si項目 = new StringInfo(pText.Substring(0, this.idx項目));

                        // Empty when the text does not begin, after the skipped whitespace, with a
                        // 【…】 run. For "本文【図１】" the whole text becomes 記載 and no context field
                        // changes.
                        項目 = m.Groups["item"].Value;

                        //  記載領域を決定

                        idx記載 = m.Groups["contents"].Index;
                        // idx記載 is the index right after the heading, or right after the leading
                        // whitespace when there is no heading. si記載 counts the text elements
                        // before that index.
                        si記載 = new StringInfo(pText.Substring(0, idx記載));

                        記載 = m.Groups["contents"].Value;

                        //  パラグラフ情報を入れておく
                        if (項目.Length != 0)
                        {
                            //  【書類名】の段落(不要な文字も除去しておく)
                            if (項目 == "【書類名】")
                            {
                                // A 【書類名】 heading starts a new document context: the paragraph
                                // number and 数化表名 are cleared and 項目名 becomes the heading itself.
                                // 書類名 takes the body with spaces, full-width spaces, tabs, CR and
                                // backspace removed from both ends.
                                char[] trimChars = new char[] { ' ', '　', '\t', '\r', '\x08' };
                                書類名 = 記載.Trim(trimChars);

                                段落番号 = "";
                                数化表名 = "";
                                項目名 = 項目;
                            }
                            else
                            {
                                //  段落番号をセット
                                Regex rgx = new Regex("【[０-９]{4,4}】");
                                // A heading of exactly four full-width digits, such as 【０００１】,
                                // sets the paragraph number and clears 数化表名, while 項目名 keeps its
                                // inherited value.
                                if (rgx.Match(項目).Success == true)
                                {
                                    段落番号 = 項目;
                                    数化表名 = "";
                                }
                                else
                                {
                                    // 数化表名をセット
                                    rgx = new Regex("【(?:数|化|表)?[０-９]+】");
                                    // An optional 数, 化 or 表 followed by full-width digits, such as
                                    // 【表１】 or 【数１２】, sets only 数化表名. A bare four-digit heading has
                                    // already been taken by the check above.
                                    if (rgx.Match(項目).Success == true)
                                    {
                                        数化表名 = 項目;
                                    }
                                    else
                                    {
                                        //  書編名をセット
                                        項目名 = 項目;
                                        // Any other heading, such as 【符号の説明】, becomes 項目名 and
                                        // clears 数化表名, while 段落番号 keeps its inherited value. 形態素解析
                                        // compares 項目名 with 【符号の説明】 to choose its passes.
                                        数化表名 = "";
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Fallback with no heading: only trailing CR and backspace are removed
                        // from the body.
                        char[] trimChars = new char[] { '\r', '\x08' };

                        //  項目を抽出
                        項目 = "";
                        項目領域 = null;

                        //  記載を抽出
                        記載 = pText.TrimEnd(trimChars);
                    }
                }
            }
        }
        //============================================================================================
        //  クリア
        //============================================================================================
        public void initialize()
        {
            // Resets the per-paragraph analysis state but not the split or the inherited context.
            // The constructor calls it before the split.
            m_マルチクレーム = false;
            m_マルチマルチクレーム = false;

            // Both chunk lists are emptied, so a following analysis starts from a fresh parse.
            チャンク.Clear();

            深層チャンク.Clear();

            m_CitationList.Clear();
            m_titleCitationList.Clear();
            dbgChunk00 = "";
            dbgChunk01 = "";
            dbgChunk02 = "";
            dbgDeepChunk02 = "";
        }
        //======================================================================
        //  項目判定
        //  「項目」を判定に使用する関数。引数は項目の名称。
        //  Trueなら成立、Falseなら未成立。
        //======================================================================
        public bool 項目判定(string 項目正規表現)
        {
            // A new Regex is built from the argument on every call and matched against 項目名, the
            // inherited heading, not against this paragraph's own 項目. With 項目名 "【符号の説明】" the
            // pattern "符号" succeeds.
            Regex rg = new Regex(項目正規表現, RegexOptions.None);
            return rg.Match(項目名).Success;
        }
        //============================================================================================
        //  項目領域・記載領域作成関数
        //============================================================================================
        private Range SetText2Rng(Range rng, int idx, string str)
        {
            // idx is the number of text elements before str in the paragraph. Word character
            // indexes start at 1, so the range runs from character idx+1 to character idx+length;
            // for idx 6 and a four-element str that is characters 7 to 10. Any exception, such as
            // an index past the end of the paragraph, returns null.
            try
            {
                if (str.Length == 0)
                {
                    return null;
                }
                //  マルチバイト文字対応
                StringInfo s = new StringInfo(str);
                if (s.LengthInTextElements == 0)
                {
                    return null;
                }
                // The code counts each text element as one Word character when it turns offsets
                // into Characters indexes.
                object start1 = rng.Characters[idx + 1].Start;
                object end1 = rng.Characters[idx + s.LengthInTextElements].End;
                //  Microsoft Word オブジェクトを生成する
                return wDocument.Range(ref start1, ref end1);
            }
            catch (Exception)
            {
                return null;
            }
        }
        //============================================================================================
        //  チャンク領域作成関数
        //============================================================================================
        private Range SetText2Rng(SpChunk spChunk)
        {
            // Same arithmetic as the overload above, but using the chunk's own base range and its
            // offset in text elements. A zero-length chunk or any exception yields null.
            try
            {
                if (spChunk.LengthInTextElements == 0)
                {
                    return null;
                }
                object start1 = spChunk.rng.Characters[spChunk.indexInTextElements + 1].Start;
                object end1 = spChunk.rng.Characters[spChunk.indexInTextElements + spChunk.LengthInTextElements].End;
                //  Microsoft Word オブジェクトを生成する
                return wDocument.Range(ref start1, ref end1);
            }
            catch (Exception)
            {
                return null;
            }
        }
        //============================================================================================
        //  テキストか
        //============================================================================================
        private bool isText()
        {
            //  段落が数式、表、図形であれば評価不要
            if (para.Range.Tables.Count == 0 && para.Range.OMaths.Count == 0 && para.Range.InlineShapes.Count == 0)
            {
                // Same test the constructor uses before splitting, so a false result also means 項目
                // and 記載 are null. Callers run this check before they touch 記載.
                return true;
            }
            return false;
        }
        //============================================================================================
        //  形態素解析のみ
        //============================================================================================
        public void シンプル形態素解析(Stopwatch[] sw, MeCabIpaDicTagger mecab)
        {
            //  段落が数式、表、図形であれば評価不要
            if (isText() == false)
            {
                // sw needs at least one stopwatch, and nothing is timed for paragraphs that are
                // not plain text.
                return;
            }
            //  [0]形態素解析(MeCab)
            sw[0].Start();
            MorphologicalAnalysis(mecab);
            sw[0].Stop();
        }
        //============================================================================================
        //  形態素解析と品詞連結
        //============================================================================================
        public void 形態素解析(Stopwatch[] sw, MeCabIpaDicTagger mecab)
        {
            //  段落が数式、表、図形であれば評価不要
            if (isText() == false)
            {
                // sw must hold at least 18 stopwatches, since indices up to 17 are used. Each pass
                // below reads labels and scores left by the earlier ones, so the order of the
                // calls is part of the logic.
                return;
            }
            //  [0]形態素解析(MeCab)
            sw[0].Start();
            // Fills チャンク from 記載, and every later pass works on this list.
            MorphologicalAnalysis(mecab);
            sw[0].Stop();

            //  [1]「前記」に対する品詞Lint付加
            sw[1].Start();
            // Runs before any join, so words such as 前記 are already prefixes when the noun passes
            // look at them.
            this.前記設定();
            sw[1].Stop();

            //  [2]隣接チャンク接続
            sw[2].Start();
            // Digits and letters are merged first, so later passes see whole numbers and codes.
            // The untimed 引用部分マーク that follows then labels fixed phrases and 請求項 citations.
            JoinChunk_ank2();
            sw[2].Stop();
            //
            引用部分マーク();
            //  [6]数式判定
            sw[6].Start();
            // 【符号の説明】 paragraphs skip formula and unit detection and take a separate candidate
            // pass below.
            if (this.項目名 != "【符号の説明】")
            {
                this.数式判定();
            }
            sw[6].Stop();

            //  [8]単位系判定
            sw[8].Start();
            // Unit detection gives numbers and units score非符号 15000. 英数仮判定 later reads that value
            // when it looks at candidates after a chunk.
            if (this.項目名 != "【符号の説明】")
            {
                this.単位系判定();
            }
            sw[8].Stop();

            //  [7]符号要素仮判定
            sw[7].Start();
            // 符号の説明の符号仮判定 scores candidates without looking for a preceding 要素判定 chunk, while
            // 符号要素仮判定 tests the chunk right after each such chunk.
            if (this.項目名 == "【符号の説明】")
            {
                this.符号の説明の符号仮判定();
            }
            else
            {
                this.符号要素仮判定();
            }
            sw[7].Stop();

            //  [9]
            sw[9].Start();
            sw[9].Stop();

            //  [10]番号句判定
            sw[10].Start();
            // Ordinal phrases with 第 are built here, and 番号句処理 later reads their 番号句リスト and links.
            this.番号句判定();
            sw[10].Stop();

            //  [15]括弧つなぎ
            sw[15].Start();
            // 括弧接続 skips a （ that already has a score符号, so it must run after the candidate
            // passes.
            this.括弧接続();
            dbgChunk01 = debugOut2(チャンク);
            sw[15].Stop();

            //  [11]動詞系品詞連結
            sw[11].Start();
            // The verb join and the first backward noun join share stopwatch 11.
            this.JoinChunkVerb2();
            this.名詞逆順接続();
            sw[11].Stop();

            //  [12]名詞系品詞連結(逆順)
            sw[12].Start();
            this.名詞逆順接続2();
            sw[12].Stop();

            //  [13]名詞系品詞連結(順方向)
            sw[13].Start();
            // The forward noun join and the suffix pass share stopwatch 13.
            this.JoinChunkNoun3();
            this.接尾辞処理();
            sw[13].Stop();

            // [14]番号句の処理
            sw[14].Start();
            // 番号句処理 attaches each ordinal phrase to the noun after it, once the noun joins have
            // finished building that noun.
            this.番号句処理();
            sw[14].Stop();

            // [16]符号を囲む括弧をクリア
            sw[16].Start();
            // A （…） holding only scored chunks loses its bracket state before 符号本判定, so its
            // contents count as outside the bracket.
            this.ClearBracketAtRefNum();
            sw[16].Stop();

            //   [17]符号判定
            sw[17].Start();
            // Final pass: labels chunks passing 要素判定 and links them to scored runs. 項目名 selects a
            // backward search for 【符号の説明】.
            this.符号本判定(this.項目名);
            dbgChunk02 = debugOut2(チャンク);
            sw[17].Stop();
        }
        //============================================================================================
        //  形態素解析
        //============================================================================================
        public void MorphologicalAnalysis(MeCabIpaDicTagger mecab)
        {
            // Public entry point that re-checks isText and an empty body itself, so it can also
            // run without 形態素解析. Any exception ends parsing and keeps the chunks added so far.
            try
            {
                //  段落が数式、表、図形であれば評価不要
                if (isText() == false)
                {
                    return;
                }
                // 記載 is non-null here because isText succeeded, which is the same condition the
                // constructor used for its split.
                if (記載.Length == 0)
                {
                    return;
                }

                // Position in 記載 just after the last placed chunk, as returned by チャンクリスト設定. It is
                // used to check each node's surface before the node is placed.
                int idx = 0;
                foreach (MeCabIpaDicNode node in mecab.Parse(記載))
                {
                    //  記載の最後の文字を表示すると、終了「'\0' (char)」が表示される
                    if (記載.IndexOf(node.Surface, idx, StringComparison.Ordinal) < 0)
                    {
                        // The first surface not found from idx onward ends parsing, and the nodes
                        // after it are dropped.
                        break;
                    }
                    //  先頭１文字がアポストロフィ
                    if (node.Surface.Length >= 2 &&
                        "'＇″'\"".Contains(node.Surface.Substring(0, 1)) == true)
                    {
                        //  一文字ずつチャンクリストに入れる。
                        for (int i = 0; i < node.Surface.Length; i++)
                        {
                            // A surface of two or more characters that starts with an
                            // apostrophe-like mark is re-parsed one character at a time, keeping
                            // only the first node of each parse. "'ab" becomes the three chunks ',
                            // a and b.
                            MeCabIpaDicNode[] nodeAnk = mecab.Parse(node.Surface.Substring(i, 1));
                            idx = チャンクリスト設定(nodeAnk[0], 記載);
                        }
                    }
                    else
                    {
                        idx = チャンクリスト設定(node, 記載);
                    }
                }
                // Snapshot after parsing only; dbgChunk01 and dbgChunk02 record later stages.
                dbgChunk00 = debugOut2(チャンク);
            }
            catch (Exception)
            {
            }
        }
        //============================================================================================
        //  解析結果をクラスに格納
        //============================================================================================
        private int チャンクリスト設定(MeCabIpaDicNode mecabNode, string 文章)
        {
            try
            {
                // Appends one chunk for a MeCab node and returns the index in 文章 just after its
                // surface, or a negative value when the surface is not found. str括弧 is the stack
                // of open brackets, innermost first, inherited from the previous chunk.
                string str括弧 = "";
                //  チャンク情報を取得
                int idx = 0;
                // The search start comes from the last chunk, not from the caller. A last chunk at
                // index 4 with surface 本発明 makes the search start at 7.
                LinkedListNode<SpChunk> chunkNode = チャンク.Last;
                if (chunkNode != null)
                {
                    idx = chunkNode.Value.index + chunkNode.Value.表層形.Length;
                    str括弧 = chunkNode.Value.brackets;

                    // A closing chunk still carries its bracket, and the chunk after it drops the
                    // innermost opening bracket when the two form a pair. For A（B）C the stacks are
                    // "", （, （, （ and "".
                    if (str括弧.Length > 0)
                    {
                        if (str括弧.Substring(0, 1) == "（" && chunkNode.Value.全角表層形 == "）"
                            || str括弧.Substring(0, 1) == "《" && chunkNode.Value.全角表層形 == "》"
                            || str括弧.Substring(0, 1) == "〈" && chunkNode.Value.全角表層形 == "〉"
                            || str括弧.Substring(0, 1) == "［" && chunkNode.Value.全角表層形 == "］"
                            || str括弧.Substring(0, 1) == "「" && chunkNode.Value.全角表層形 == "」"
                            || str括弧.Substring(0, 1) == "｛" && chunkNode.Value.全角表層形 == "｝"
                            || str括弧.Substring(0, 1) == "〔" && chunkNode.Value.全角表層形 == "〕"
                            || str括弧.Substring(0, 1) == "『" && chunkNode.Value.全角表層形 == "』"
                            )
                        {
                            str括弧 = str括弧.Substring(1);
                        }
                    }
                }
                // 文章 is searched from idx, so text MeCab skipped, such as spaces, lies between idx
                // and end. A missing surface returns -1 without adding a chunk.
                int end = 文章.IndexOf(mecabNode.Surface, idx, StringComparison.Ordinal);   //  文章は行単位で取得
                if (end < 0)
                {
                    return end;
                }
                // The chunk receives its char offset, the skipped text between chunks, the number
                // of text elements before it, and the 記載 range, which is built on its first
                // access.
                StringInfo s = new StringInfo(文章.Substring(0, end));
                string strPadding = 文章.Substring(idx, end - idx);
                SpChunk spChunk = new SpChunk(mecabNode, strPadding, end, wDocument, 記載領域, s.LengthInTextElements);
                // Index just past this surface, returned to the caller.
                idx = end + mecabNode.Surface.Length;

                // An opening bracket is pushed onto the front of the stack and stored on the
                // chunk, so inside 「 then （ the stack reads （「. A closer keeps the current stack
                // and is tagged 括弧閉.
                if ("（《〈［「｛〔『".Contains(spChunk.全角表層形) == true)
                {
                    str括弧 = spChunk.全角表層形 + str括弧;
                    spChunk.brackets = str括弧;
                    spChunk.品詞設定("記号", "括弧開", null, null);
                }
                else
                if ("）》〉］」｝〕』".Contains(spChunk.全角表層形) == true)
                {
                    spChunk.brackets = str括弧;
                    spChunk.品詞設定("記号", "括弧閉", null, null);
                }
                else
                {
                    spChunk.brackets = str括弧;
                }

                //  アポストロフィを記号に変換
                //　曖昧の品詞を削除
                if ("'＇″'\"".Contains(spChunk.表層形) == true)
                {
                    // Apostrophe-like surfaces become plain 記号 with empty subcategories, so later
                    // passes treat them as symbols.
                    spChunk.品詞設定("記号", "", "", null);
                }
                // A node whose fourth part-of-speech field is 曖昧 gets its lint fields updated
                // before the chunk is stored.
                if (spChunk.isPartOfSpeech(null, null, null, "曖昧", null) == true)
                {
                    spChunk.品詞Lint設定(null, "", null);
                }

                チャンク.AddLast(spChunk);

                return idx;
            }
            catch (Exception)
            {
                // On an exception 0 is returned. The caller then checks the next surface from the
                // start of 記載, while the next call here still resumes after the last chunk.
                return 0;
            }
        }
        //============================================================================================
        //  「前記」、「上記」→接頭詞名詞接続に変換
        //============================================================================================
        private void 前記設定()
        {
            try
            {
                // Visits every chunk once. The anchored pattern matches only chunks that are
                // exactly 前記, 上記, 当該 or 該, not compounds that contain them.
                if (チャンク.Count == 0)
                {
                    return;
                }
                for (LinkedListNode<SpChunk> node = チャンク.First; node != null; node = node.Next)
                {
                    //  －－－－－－－－－－－－－－－－－－－－
                    //  「前記」、「上記」
                    //　「当該」を「接頭詞名詞接続」に置き換え
                    //  －－－－－－－－－－－－－－－－－－－－
                    //  2種類のタイプがある
                    if (node.Value.isPartOfSpeech("接頭詞", "名詞接続", null, null, "^(前記|上記|当該|該)$") == true)
                    {
                        // A chunk already read as a 名詞接続 prefix only gets the 前記 lint.
                        node.Value.品詞Lint設定("前記", "", "");
                    }
                    else
                    if (node.Value.isPartOfSpeech("名詞", "サ変接続", null, null, "^(前記|上記|当該|該)$") == true ||
                        node.Value.isPartOfSpeech("名詞", "一般", null, null, "^(前記|上記|当該|該)$") == true)
                    {
                        // Noun readings are also retagged as 名詞接続 prefixes with 独立, so later
                        // passes handle both readings the same way.
                        node.Value.品詞Lint設定("前記", "", "");
                        node.Value.品詞設定("接頭詞", "名詞接続", "独立", null);
                    }
                    //  '接頭句'を変換
                    if (node.Value.isPartOfSpeech("名詞", null, null, "接頭句", null) == true)
                    {
                        // Independently of the checks above, a noun whose fourth field is 接頭句 gets
                        // a lint update.
                        node.Value.品詞Lint設定("", null, null);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        //============================================================================================
        //  形態素解析(MeCab)  結合作業  アルファベットと数字
        //============================================================================================
        public void JoinChunk_ank2()
        {
            try
            {
                if (チャンク.Count == 0)
                {
                    return;
                }
                // Walks forward. After a merge the loop continues on the same node, so the grown
                // chunk is tested again against the chunk that now follows it and can absorb
                // several in turn.
                LinkedListNode<SpChunk> node = チャンク.First;
                //  次ノードがある
                while (node != null && node.Next != null)
                {
                    //  次のチャンクがパディングを持っているか、
                    //　現在のチャンクの品詞が付いているか
                    if (node.Next != null && node.Next.Value.padding.Length != 0 ||
                        node.Value.品詞Lint判定("", null, null) == true)
                    {
                        node = node.Next;
                        continue;
                    }
                    //  現在のチャンクが名詞-数-アラビア
                    if (node.Value.isPartOfSpeech("名詞", "数", "アラビア", null, null) == true)
                    {
                        // A 名詞-数-アラビア chunk absorbs a following number, a 記号-アルファベット chunk, a
                        // single prime or quote mark, or a single full-width letter, as in ３Ａ or
                        // ３′.
                        if (node.Next.Value.isPartOfSpeech("名詞", "数", "アラビア", null, null) == true)
                        {
                            次ノード追加(node);
                            continue;
                        }
                        else
                        if (node.Next.Value.isPartOfSpeech("記号", "アルファベット", null, null, null) == true)
                        {
                            次ノード追加(node);
                            continue;
                        }
                        //  （´′’”）アポストロフィ
                        else
                        if (node.Next.Value.isPartOfSpeech("記号", null, null, null, "^[´′’″”]$") == true)
                        {
                            次ノード追加(node);
                            continue;
                        }
                        //  全角英字
                        else
                        if (node.Next.Value.isPartOfSpeech("名詞", null, null, null, "^[Ａ-Ｚａ-ｚ]$") == true)
                        {
                            次ノード追加(node);
                            continue;
                        }
                    }
                    //  現在のチャンクが名詞-数-漢
                    else
                    if (node.Value.isPartOfSpeech("名詞", "数", "漢", null, null) == true)
                    {
                        // Kanji numerals join only other kanji numerals.
                        if (node.Next.Value.isPartOfSpeech("名詞", "数", "漢", null, null) == true)
                        {
                            次ノード追加(node);
                            continue;
                        }
                    }
                    //  現在のチャンクが記号-アルファベット
                    else
                    if (node.Value.isPartOfSpeech("記号", "アルファベット", null, null, null) == true)
                    {
                        // Alphabet symbols join each other, so letters split by MeCab form one
                        // code.
                        if (node.Next.Value.isPartOfSpeech("記号", "アルファベット", null, null, null) == true)
                        {
                            次ノード追加(node);
                            continue;
                        }
                        else
                        if (node.Value.LengthInTextElements >= 3 &&     //  ３文字以上
                            node.Next.Value.isPartOfSpeech("名詞", "数", "アラビア", null, null) == true)  //次チャンクが数
                        {
                            // An alphabet chunk of three or more text elements before a number: if
                            // its full-width form is all uppercase, such as ＣＰＵ, it is retagged as
                            // a general noun instead of absorbing the number, and the loop
                            // examines it again under that tag. Otherwise, as with Ｖｃｃ, it absorbs
                            // the number.
                            Regex rg = new Regex("^([Ａ-Ｚ]+)$", RegexOptions.Compiled);
                            //  大文字だけなら名詞にする
                            if (rg.Match(node.Value.全角表層形).Success == true)
                            {
                                node.Value.品詞設定("名詞", "一般", null, null);
                                continue;
                            }
                            else
                            {
                                次ノード追加(node);
                                continue;
                            }
                        }
                    }
                    //  現在のチャンクが名詞
                    else
                   if (node.Value.isPartOfSpeech("名詞", null, null, null, null) == true && node.Value.typeOfStr == SpChunk.tosAlphabet)
                    {
                        // An alphabetic noun absorbs an adjacent alphabetic chunk with no gap
                        // before it and is retagged 記号-アルファベット-ラテン, so the alphabet rules can keep
                        // growing the result.
                        if (node.Next.Value.typeOfStr == SpChunk.tosAlphabet && node.Next.Value.padding.Length == 0)
                        {
                            次ノード追加(node);
                            node.Value.品詞設定("記号", "アルファベット", "ラテン");
                            continue;
                        }
                        else if (node.Next.Value.isPartOfSpeech("名詞", "接尾", "一般", "^接尾辞", null) == true)
                        {
                            // Before a 接尾辞 suffix the noun absorbs it and becomes a general noun.
                            // In this branch the loop moves on rather than retesting the node.
                            次ノード追加(node);
                            node.Value.品詞設定("名詞", "一般", "", null);
                        }
                    }

                    // Reached when no rule merged, or after the suffix merge.
                    node = node.Next;
                }
            }
            catch (Exception)
            {
            }
        }
        //============================================================================================
        //  引用部分のマーク
        //============================================================================================
        public void 引用部分マーク()
        {
            try
            {
                // Each successful 文字列判定 moves node past the matched chunks. ことを特徴とする is tried
                // before 特徴とする, so the longer phrase wins when both fit.
                LinkedListNode<SpChunk> node = チャンク.First;
                while (node != null)
                {
                    if (文字列判定(ref node, "ことを特徴とする", "引用部") == true)
                    {
                    }
                    else
                    if (文字列判定(ref node, "特徴とする", "引用部") == true)
                    {
                    }
                    else
                    if (文字列判定(ref node, "実行させるための", "引用部") == true)
                    {
                    }
                    else
                    if (文字列判定(ref node, "機能させるための", "引用部") == true)
                    {
                    }
                    else
                    if (node.Value.isPartOfSpeech("名詞", null, null, null, "^(請求項|請求の範囲)$") == true)
                    {
                        // node is passed by reference, so scanning resumes wherever the Citation
                        // constructor leaves it. The object is disposed at once.
                        Citation citation = new Citation(ref node);
                        citation.Dispose();
                    }
                    else
                    if (node != null)
                    {
                        // Advances only when nothing matched, because a match has already moved
                        // node.
                        node = node.Next;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        //============================================================================================
        //  数式判定
        //============================================================================================
        public void 数式判定()
        {
            try
            {
                // Consecutive chunks that addEval accepts form one run, which eval judges. A
                // rejected chunk ends the run and is not added, so it cannot start the next run.
                // The final eval handles a run that reaches the end of the list.
                using (var spFormula = new SpFormula())
                {
                    for (LinkedListNode<SpChunk> node = チャンク.First; node != null; node = node.Next)
                    {
                        if (spFormula.addEval(node.Value) == true)
                        {
                            spFormula.add(node.Value);
                        }
                        else
                        {
                            spFormula.eval();
                            spFormula.Clear();
                        }
                    }
                    spFormula.eval();
                }
            }
            catch (Exception)
            {
            }
        }
        //============================================================================================
        //  単位系判定
        //============================================================================================
        public void 単位系判定()
        {
            try
            {
                // Walks backward, so a unit is found before the number in front of it is labelled.
                // Merges here absorb only chunks after node, so node.Previous stays valid.
                LinkedListNode<SpChunk> node = チャンク.Last;
                while (node != null)
                {
                    //  －－－－－－－－－－－－－－－－－－－－
                    //  常用単位
                    //  －－－－－－－－－－－－－－－－－－－－
                    if (node.Value.isPartOfSpeech("名詞", "接尾", "助数詞", null, null) == true &&
                        node.Previous != null &&
                        node.Previous.Value.isPartOfSpeech("名詞", "数", "アラビア", null, null) == true)
                    {
                        // A 助数詞 suffix preceded by an Arabic number absorbs the counters after it,
                        // and any separator-plus-counter pairs. For １０, ｍ, ／, ｓ the chunk ｍ
                        // absorbs ／ and ｓ and becomes ｍ／ｓ.
                        LinkedListNode<SpChunk> nodeTmp = node;
                        while (nodeTmp != null)
                        {
                            if (nodeTmp.Next != null &&
                                nodeTmp.Next.Value.isPartOfSpeech("名詞", "接尾", "助数詞", null, null) == true)
                            {
                                次ノード追加(nodeTmp);
                            }
                            else
                            if (nodeTmp.Next != null &&
                                nodeTmp.Next.Value.isPartOfSpeech("記号", null, null, null, "^[・／－]$") == true &&
                                nodeTmp.Next.Next != null &&
                                nodeTmp.Next.Next.Value.isPartOfSpeech("名詞", "接尾", "助数詞", null, null) == true)
                            {
                                次ノード追加(nodeTmp);
                                次ノード追加(nodeTmp);
                            }
                            else
                            {
                                break;
                            }
                        }

                        //  （１）文字種の条件、または（２）２文字以上の単位
                        if (((node.Value.typeOfStr & SpChunk.tosSymbol) != 0 ||
                            node.Value.LengthInTextElements >= 2) == true)
                        {
                            // Only a unit with the tosSymbol bit, or one of two or more text
                            // elements, labels the numbers. A one-element unit without that bit
                            // leaves number and unit unlabelled, although the counters have
                            // already been merged.
                            for (nodeTmp = node.Previous; nodeTmp != null; nodeTmp = nodeTmp.Previous)
                            {
                                if (nodeTmp.Value.isPartOfSpeech("名詞", "数", "アラビア", null, null) == false)
                                {
                                    break;
                                }
                                //  数字と助数詞
                                nodeTmp.Value.品詞Lint設定("数値", "", "");
                                // Number and unit both get score非符号 15000. 英数仮判定 reads that value
                                // and then marks the chunk it is testing candidates for as 非要素.
                                nodeTmp.Value.score非符号 = 15000;  //  非符号
                                node.Value.品詞Lint設定("単位", "", "");
                                node.Value.score非符号 = 15000;  //  非符号
                                // Together with the loop step this skips one chunk. When the chunk
                                // before a number passes 接続判定, the number before that chunk is
                                // labelled too, so every number in a list joined by such chunks is
                                // marked.
                                nodeTmp = nodeTmp.Previous;
                                if (nodeTmp == null || nodeTmp.Value.接続判定() == false)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    node = node.Previous;
                }
            }
            catch (Exception)
            {
            }
        }
        //============================================================================================
        //  文字列判定
        //============================================================================================
        private bool 文字列判定(ref LinkedListNode<SpChunk> a_node, string str0, string a_品詞Lint = "")
        {
            try
            {
                // Concatenates full-width surfaces forward from a_node and fails as soon as the
                // text is longer than str0 or stops being its prefix. A match therefore needs
                // chunk boundaries that line up with str0.
                string strWd = "";
                for (LinkedListNode<SpChunk> pNode = a_node; pNode != null; pNode = pNode.Next)
                {
                    strWd += pNode.Value.全角表層形;
                    //  長ければ　文字列判定なし
                    if (strWd.Length > str0.Length)
                    {
                        return false;
                    }
                    //  短い場合　先頭部分が同じか判定
                    if (strWd.Length < str0.Length)
                    {
                        if (str0.Substring(0, strWd.Length) != strWd)
                        {
                            return false;
                        }
                    }
                    else
                    {   // 100%一致
                        if (strWd == str0)
                        {
                            // On a full match, every chunk from a_node through pNode gets the
                            // lint, and a_node moves to the chunk after the match. For 特徴とする over
                            // 特徴, と and する, all three chunks are tagged.
                            while (true)
                            {
                                a_node.Value.品詞Lint設定(a_品詞Lint, "", "");
                                if (a_node == pNode)
                                {
                                    break;
                                }
                                a_node = a_node.Next;
                            }
                            a_node = pNode.Next;
                            return true;
                        }
                    }
                }
                // Running out of chunks before a full match also returns false and leaves a_node
                // unchanged.
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        //============================================================================================
        //  化学式判定
        //============================================================================================
        public void 化学式判定()
        {
            try
            {
                // Works like 数式判定, but only 記号 chunks can extend a run. Any other chunk, or a
                // symbol that addEval rejects, closes the run without joining it.
                using (var spChemical = new SpChemical())
                {
                    for (LinkedListNode<SpChunk> node = チャンク.First; node != null; node = node.Next)
                    {
                        if (node.Value.isPartOfSpeech("記号"))
                        {
                            if (spChemical.addEval(node.Value) == true)
                            {
                                spChemical.add(node.Value);
                            }
                            else
                            {
                                spChemical.eval();
                                spChemical.Clear();
                            }
                        }
                        else
                        {
                            spChemical.eval();
                            spChemical.Clear();
                        }
                    }
                    spChemical.eval();
                }
            }
            catch (Exception)
            {
            }
        }
        //============================================================================================
        //  符号要素仮判定
        //============================================================================================
        public void 符号要素仮判定()
        {
            try
            {
                // For each chunk passing 要素判定 or one of the listed tags, the chunk after it is
                // tested as the start of a candidate run, which 英数仮判定 scores against it. Chunks
                // passing the 品詞Lint判定("", null, null) check are skipped.
                for (LinkedListNode<SpChunk> node = チャンク.First; node != null; node = node.Next)
                {
                    if (node.Value.品詞Lint判定("", null, null) == true)
                    {   //  品詞Lintでチェック済みの項目はスルー
                        continue;
                    }

                    // Chunks passing 要素判定, some suffix and 接続詞的 nouns, and 自立 verbs in 連用形 or
                    // 体言接続特殊２ of two or more text elements can all own candidates.
                    if (node.Value.要素判定() == true ||
                        node.Value.isPartOfSpeech("名詞", "接尾", "特殊") == true ||
                        node.Value.isPartOfSpeech("名詞", "接尾", "副詞可能") == true ||
                        node.Value.isPartOfSpeech("名詞", "接続詞的") == true ||
                        node.Value.isPartOfSpeech("動詞", "自立")
                            && (node.Value.活用型 == "連用形" || node.Value.活用型 == "体言接続特殊２")
                            && node.Value.LengthInTextElements >= 2
                        )
                    {
                        LinkedListNode<SpChunk> next = node.Next;
                        if (next == null)
                        {
                            // Such a chunk at the end of the list ends the pass.
                            break;
                        }
                        // A gap before the next chunk, or a score数式 or score化学式 of 10000 or more
                        // on it, means no candidate is tested for this chunk.
                        if (next.Value.padding.Length > 0 ||    //  直前にパディングがある
                            next.Value.score数式 >= 10000 ||    //  直後が数式
                            next.Value.score化学式 >= 10000    //  直後が化学式
                            )
                        {
                            continue;
                        }
                        if (next.Value.isPartOfSpeech("記号", "括弧開", null, null, "（") == true)
                        {
                            //  次が括弧開の場合、括弧の中を判定する
                            LinkedListNode<SpChunk> node括弧開 = next;

                            // Inside a round bracket the run must end at ）. On success the loop
                            // resumes at the chunk returned, because node is set to its
                            // predecessor before the for step.
                            next = 英数仮判定(next.Next, node, node括弧開);
                            if (next != null)
                            {
                                node = next.Previous;
                                continue;
                            }

                            // Otherwise the bracket is skipped. For 装置（１０）が, SkipBracket returns
                            // が, and that chunk is tested instead.
                            next = SkipBracket(node);
                            if (next == null)
                            {
                                break;
                            }
                        }

                        // A failed test leaves node unchanged, so the loop moves on to the chunk
                        // after it.
                        next = 英数仮判定(next, node);
                        if (next != null)
                        {
                            node = next.Previous;
                        }

                        continue;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        //============================================================================================
        //  【符号の説明】における英数ノード判定
        //============================================================================================
        public void 符号の説明の符号仮判定()
        {
            try
            {
                // Holds the last accepted candidate, so the next candidate must share its pattern.
                // It is not reset between runs, so after a run closed by a 終端判定 chunk, the next
                // run's first candidate must match that earlier run.
                LinkedListNode<SpChunk> node記号 = null;

                LinkedListNode<SpChunk> node = チャンク.First;
                while (node != null && node.Next != null)
                {
                    while (node != null)
                    {
                        // 英数ノード仮判定 moves node past the candidate even when it later returns null
                        // for a pattern mismatch. A chunk that fails the first score check leaves
                        // node where it was.
                        node記号 = 英数ノード仮判定(ref node, node記号);
                        if (node記号 == null)
                        {
                            break;
                        }
                        if (node == null || node.Value.終端判定() == true)
                        {
                            // The chunk after the candidate is passed in the element position. At
                            // the end of the list that chunk is null, and a null element gives
                            // score符号 10000 and score非符号 0.
                            英数ノードadd2(node記号, node);
                            break;
                        }
                        if (node.Value.接続判定() == true)
                        {
                            // A 接続判定 chunk after the candidate keeps the run going, as in １０、２０,
                            // and the next candidate must match the pattern of the one before it.
                            英数ノードadd2(node記号, node);
                            node = node.Next;
                        }
                        else
                        {
                            // A candidate followed by neither a 終端判定 nor a 接続判定 chunk is not
                            // scored, and scanning moves one chunk on.
                            node = node.Next;
                            break;
                        }
                    }
                    if (node == null)
                    {
                        break;
                    }
                    // The outer loop steps once more before it looks for a new run.
                    node = node.Next;
                }
            }
            catch (Exception)
            {
            }
        }
        //============================================================================================
        //  英数仮判定
        //============================================================================================
        private LinkedListNode<SpChunk> 英数仮判定(LinkedListNode<SpChunk> node符号, LinkedListNode<SpChunk> node要素,
            LinkedListNode<SpChunk> node括弧開 = null)
        {
            try
            {
                // Collects in nodes a run of candidates that starts at node符号 and is separated by
                // 接続判定 chunks. At the end it scores them all against node要素 and returns the chunk
                // where scanning stopped, or null. With node括弧開 set, the run must end right before
                // ）, or nothing is scored.
                LinkedListNode<SpChunk> node英数 = null;
                List<LinkedListNode<SpChunk>> nodes = new List<LinkedListNode<SpChunk>>();
                nodes.Clear();
                //  前に「括弧開」がある場合、後ろに「括弧閉」があることを確認して処理すること
                while (node符号 != null)
                {
                    // A score数式 or score化学式 chunk ends the run. Candidates already collected are
                    // still scored, but null is returned.
                    if (node符号.Value.score数式 >= 10000 ||    //  数式
                        node符号.Value.score化学式 >= 10000)    //  化学式
                    {
                        node符号 = null;
                        break;
                    }
                    // A chunk with score非符号 of 15000 or more, as set by the unit pass, marks
                    // node要素 as 非要素 through 品詞細分類3 and its lint.
                    if (node符号.Value.score非符号 >= 15000)
                    {
                        node要素.Value.品詞細分類3 = "非要素";
                        node要素.Value.品詞Lint設定("非要素", "", "");
                    }

                    //  次ノードが要素、符号判定
                    node英数 = 英数ノード仮判定(ref node符号, node英数);
                    // The call has moved node符号 past the candidate and required the same pattern
                    // as the previous candidate. On failure, candidates collected outside a
                    // bracket are still scored, while inside a bracket they are discarded.
                    if (node英数 == null)
                    {
                        node符号 = null;
                        if (node括弧開 == null)
                        {
                            break;
                        }
                        else
                        {
                            nodes.Clear();
                            break;
                        }
                    }
                    //  終端
                    if (node符号 == null)
                    {
                        // Reaching the end of the list closes the run with this candidate.
                        nodes.Add(node英数);
                        break;
                    }
                    if (node符号.Value.接続判定() == true)
                    {
                        // Two 接続判定 chunks in a row are merged into one before scanning moves past
                        // them.
                        nodes.Add(node英数);
                        if (node符号.Next != null && node符号.Next.Value.接続判定() == true)
                        {
                            次ノード追加(node符号);
                        }
                        node符号 = node符号.Next;
                    }
                    else
                    {
                        if (node括弧開 != null)
                        {
                            //  前に括弧開が存在、後ろに括弧閉を確認
                            if (node符号.Value.isPartOfSpeech("記号", "括弧閉", null, null, "）") == true)
                            {
                                // Inside a bracket only an immediate ） accepts the run. Anything
                                // else returns null and nothing is scored.
                                nodes.Add(node英数);
                                break;
                            }
                            else
                            {
                                nodes.Clear();
                                return null;
                            }
                        }
                        else
                            if (node符号.Value.終端判定() == true ||
                            node英数.Value.isPartOfSpeech("名詞", null, null, null, null) == false && node符号.Value.要素判定() == true)
                        {
                            // A 終端判定 chunk, or a 要素判定 chunk after a non-noun candidate, closes the
                            // run with this candidate.
                            nodes.Add(node英数);
                            break;
                        }
                        else
                            if (node符号.Value.isPartOfSpeech("名詞", null, null, null, "^[内等間中]$") == true)
                        {
                            // A following 内, 等, 間 or 中 is retagged as a 接尾辞 suffix, and 等 also
                            // gets a lint update. The candidate closes the run, and that suffix
                            // chunk is returned.
                            node符号.Value.品詞設定("名詞", "接尾", "一般", "接尾辞");
                            if (node符号.Value.isPartOfSpeech("名詞", null, null, null, "^[等]$") == true)
                            {
                                node符号.Value.品詞Lint設定(null, "", null);
                            }

                            nodes.Add(node英数);
                            break;
                        }
                        else
                        {
                            // Anything else ends the run without this last candidate, and with no
                            // earlier candidate the whole test fails.
                            if (nodes.Count > 0)
                            {
                                break;
                            }
                            else
                            {
                                return null;
                            }
                        }
                    }
                }
                foreach (var _ in nodes)
                {
                    英数ノードadd2(_, node要素);
                }
                // May be null when the run reached the end of the list or a formula chunk.
                return node符号;
            }
            catch (Exception)
            {
                return null;
            }
        }
        //============================================================================================
        //  英数ノード判定
        //  符号要素判定の中にあるチェック
        //============================================================================================
        private LinkedListNode<SpChunk> 英数ノード仮判定(ref LinkedListNode<SpChunk> node, LinkedListNode<SpChunk> node前英数 = null)
        {
            try
            {
                // Tests whether node starts a candidate. On success node is left on the first
                // chunk after the candidate and the start node is returned. Nothing is merged
                // here; 英数ノードadd2 merges the accepted chunks later.
                LinkedListNode<SpChunk> node符号 = null;

                if (node == null)
                {
                    return null;
                }

                using (var spReferenceNumber = new SpReferenceNumber(node.Value))
                {

                    //  符号チェック
                    if (spReferenceNumber.判定スコア() == 0)
                    {
                        // A zero score returns before node moves.
                        return null;
                    }
                    node符号 = node;

                    node = node.Next;
                    while (node != null)
                    {
                        // Accepts the next chunk alone, or the next two together, advancing one or
                        // two chunks.
                        if (spReferenceNumber.addEval(node.Value, null) == true)
                        {
                            spReferenceNumber.add(node.Value, null);
                        }
                        else
                        if (node.Next != null &&
                            spReferenceNumber.addEval(node.Value, node.Next.Value) == true)
                        {
                            spReferenceNumber.add(node.Value, node.Next.Value);
                            node = node.Next;  // ２ノード分進める
                        }
                        else
                        {
                            break;
                        }
                        node = node.Next;
                    }
                    if (spReferenceNumber.判定スコア() > 0)
                    {
                        //  単体判定
                        if (spReferenceNumber.Count == 1 && node符号.Value.typeOfStr == SpChunk.tosAlphabet && node符号.Value.stat == MeCabNodeStat.Nor)
                        {
                            // With a single accepted chunk that is alphabetic with MeCab status
                            // Nor, the candidate is rejected if it is a noun of three or more text
                            // elements or a general noun of two or more, such as ＣＰＵ. && binds
                            // tighter than ||, so these are the two alternatives.
                            if (node符号.Value.isPartOfSpeech("名詞", null, null, null, null) == true &&
                                node符号.Value.LengthInTextElements >= 3 ||
                                node符号.Value.isPartOfSpeech("名詞", "一般", null, null, null) == true &&
                                node符号.Value.LengthInTextElements >= 2
                            )
                            {
                                return null;
                            }
                        }
                        if (node前英数 == null)
                        {
                            return node符号;
                        }

                        //  前ノードと同じ種類か判定
                        using (var sp前 = new SpReferenceNumber(node前英数.Value))
                        {
                            // The candidate must have the same 符号パターン as the previous candidate in
                            // the run.
                            if (spReferenceNumber.符号パターン() == sp前.符号パターン())
                            {
                                return node符号;
                            }
                        }
                        return null;
                    }
                }

                // Also reached when the score dropped to zero during extension, and node has
                // already moved by then.
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }
        //============================================================================================
        //  指定した英数ノードに後続ノードを結合し、スコアを設定する関数
        //============================================================================================
        private LinkedListNode<SpChunk> 英数ノードadd2(LinkedListNode<SpChunk> node英数, LinkedListNode<SpChunk> node要素)
        {
            try
            {
                //  符号が「…」「～」でない場合
                if (node英数.Value.isPartOfSpeech("記号", null, null, null, "^[…～]$") == false)
                {
                    // Except for … and ～, the acceptance rules of 英数ノード仮判定 are replayed, but now
                    // each accepted chunk or pair is merged into node英数, so the run becomes one
                    // chunk.
                    using (var spReferenceNumber = new SpReferenceNumber(node英数.Value))
                    {
                        // 判定スコア is checked again after every merge.
                        while (spReferenceNumber.判定スコア() > 0)
                        {
                            if (node英数.Next == null)
                            {
                                break;
                            }
                            //  次ノードの単体チェック
                            if (spReferenceNumber.addEval(node英数.Next.Value, null) == true)
                            {
                                spReferenceNumber.add(node英数.Next.Value, null);
                                次ノード追加(node英数);
                            }
                            else
                            if (node英数.Next.Next != null &&
                                spReferenceNumber.addEval(node英数.Next.Value, node英数.Next.Next.Value) == true)
                            {
                                spReferenceNumber.add(node英数.Next.Value, node英数.Next.Next.Value);
                                次ノード追加(node英数);
                                次ノード追加(node英数);
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
                // The scores depend on node要素: null gives score符号 10000 and score非符号 0, a chunk
                // passing 非要素判定 gives 0 and 15000, and any other gives 10000 for both. 符号判定 later
                // sets final values for the chunks it reaches.
                if (node要素 == null)
                {
                    //  要素がない場合は符号
                    node英数.Value.score非符号 = 0;
                    node英数.Value.score符号 = 10000;
                }
                else
                if (node要素.Value.非要素判定() == true)
                {
                    //  非要素の場合は非符号
                    node英数.Value.score非符号 = 15000;
                    node英数.Value.score符号 = 0;
                }
                else
                {
                    //  符号要素のデフォルト
                    node英数.Value.score非符号 = 10000;
                    node英数.Value.score符号 = 10000;
                }

                // Part-of-speech tags are corrected last, and the correction checks 品詞Lint for 符号
                // or 非符号.
                英数ノード品詞修正(node英数);

                return node英数;
            }
            catch (Exception)
            {
                return null;
            }
        }
        //============================================================================================
        //  英数ノード品詞修正
        //============================================================================================
        private void 英数ノード品詞修正(LinkedListNode<SpChunk> node)
        {
            try
            {
                // Only chunks whose 品詞Lint is 符号 or 非符号 change. A leading full-width digit makes
                // the chunk 名詞-数-アラビア and anything else 記号-アルファベット-ラテン, so １０Ａ stays a number and
                // Ａ１０ becomes an alphabet symbol.
                if (node.Value.品詞Lint == "符号" || node.Value.品詞Lint == "非符号")
                {
                    if ("０１２３４５６７８９".Contains(node.Value.全角表層形.Substring(0, 1)) == true)
                    {
                        if (node.Value.isPartOfSpeech("名詞", "数", "アラビア", null, null) == false)
                        {
                            node.Value.品詞設定("名詞", "数", "アラビア", null);
                        }
                    }
                    else
                    if (node.Value.isPartOfSpeech("名詞", "数", "アラビア", null, null) == false)
                    {
                        //  アルファベットの場合は、品詞情報をセットする
                        node.Value.品詞設定("記号", "アルファベット", "ラテン", null);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        //============================================================================================
        //  SkipBracket
        //  括弧の中を読み飛ばした次のノードを返す
        //============================================================================================
        private LinkedListNode<SpChunk> SkipBracket(LinkedListNode<SpChunk> node)
        {
            try
            {
                if (node == null)
                {
                    return null;
                }
                // When the next chunk has a different bracket stack, the first later chunk with
                // the same stack as node is returned. Closing chunks keep the inner stack, so for
                // 装置（１０）が this is が. With no such chunk, or no bracket at all, node.Next is
                // returned.
                if (node.Next != null && node.Value.brackets != node.Next.Value.brackets)
                {
                    for (LinkedListNode<SpChunk> node2 = node.Next; node2 != null; node2 = node2.Next)
                    {
                        if (node2.Value.brackets == node.Value.brackets)
                        {
                            return node2;
                        }
                    }
                }
                return node.Next;
            }
            catch (Exception)
            {
                return null;
            }
        }
        //============================================================================================
        //  「接頭句」と「名詞」の結合
        //============================================================================================
        public void 接頭句接続()
        {
            try
            {
                Dictionary<string, int> occurrences = new Dictionary<string, int>();
                occurrences.Clear();
                for (LinkedListNode<SpChunk> node = チャンク.First; node != null; node = node.Next)
                {
                    if (node.Value.品詞Lint判定("", null, null) == true)
                    { //  品詞Lintでチェック済みの項目はスルー
                        continue;
                    }
                    // Looks for 前記 followed by a 接頭句 chunk, の and a 要素 chunk. The 要素 chunk absorbs
                    // the two chunks in front of it, while 前記 stays separate.
                    if (node.Value.品詞Lint != "前記")
                    {
                        continue;
                    }

                    // 「前記」の後ろが「接頭句」＋「の」＋「要素」になっているかをチェック
                    node = node.Next;
                    if (node.Value.品詞Lint != "接頭句")
                    {
                        continue;
                    }
                    if (node.Next == null)
                    {
                        continue;
                    }
                    if (node.Next.Value.isPartOfSpeech("助詞", null, null, null, "の") == false)
                    {
                        continue;
                    }

                    if (node.Next.Next == null)
                    {
                        continue;
                    }
                    if (node.Next.Next.Value.品詞Lint != "要素")
                    {
                        continue;
                    }

                    // Both merges go into the 要素 node, so the loop continues from the grown chunk.
                    node = node.Next.Next;
                    前ノード追加(node);
                    前ノード追加(node);

                    if (!occurrences.ContainsKey(node.Value.全角表層形))
                    {
                        occurrences.Add(node.Value.全角表層形, 1);
                    }

                }
            }
            catch (Exception)
            {
            }
        }
        //============================================================================================
        //  「発明の名称」の設定と結合
        //============================================================================================
        public string 発明の名称Join(string title)
        {
            try
            {
                // Marks the noun phrase at the end of the text as 要素 / 発明の名称 and returns its
                // surface, or an empty string. The phrase grows leftward by merging preceding
                // chunks into its last noun.
                LinkedListNode<SpChunk> nodeRet = null;
                LinkedListNode<SpChunk> node = null;

                //----------------------------------------
                //  (1)末尾が「。」か
                //----------------------------------------
                StringInfo s = new StringInfo(title);

                node = チャンク.Last;

                // When the title has text, the paragraph must end with 。, and the reverse match
                // moves node to the chunk before it.
                if (文字列逆順判定(ref node, "。") == false && s.LengthInTextElements != 0)
                {
                    return "";
                }

                //  -------------------------
                //  記号と括弧はスルー
                //  -------------------------
                while (node != null)
                {
                    if (node.Value.isPartOfSpeech("記号", null, null, null, null) == true ||
                        node.Value.brackets.Length > 0)
                    {
                        // Trailing symbols and bracketed chunks are stepped over.
                        node = node.Previous;
                        continue;
                    }
                    break;
                }

                if (node == null)
                {
                    return "";
                }

                if (node != null && node.Value.品詞Lint判定("要素", "発明の名称", null) == true)
                {
                    // A chunk marked earlier is returned as it is, so a repeated call does not
                    // grow it again.
                    return node.Value.全角表層形;
                }

                if (node != null)
                {
                    if (node.Value.isPartOfSpeech("名詞", null, null, null, null) == true ||
                        node.Value.isPartOfSpeech("記号", "アルファベット", null, null, null) == true)
                    {
                        // Only a noun or a 記号-アルファベット chunk can become the title chunk.
                        node.Value.品詞Lint設定("要素", "発明の名称", null);
                        nodeRet = node;
                        while (node.Previous != null)
                        {
                            // Growth stops once the chunk is at least as long as a non-empty
                            // title, or before a 格助詞-連語 particle.
                            if (s.LengthInTextElements > 0 && nodeRet.Value.LengthInTextElements >= s.LengthInTextElements ||
                                node.Previous.Value.isPartOfSpeech("助詞", "格助詞", "連語", null, null) == true)
                            {
                                break;
                            }
                            if (node.Previous.Value.isPartOfSpeech("動詞", "自立", null, null, null) == true)
                            {
                                if (node.Previous.Value.活用型 == "連用形" || node.Previous.Value.活用型 == "体言接続特殊２")
                                {
                                    if (node.Previous.Value.LengthInTextElements >= 2)
                                    {
                                        // A 自立 verb in 連用形 or 体言接続特殊２ of two or more text elements
                                        // is absorbed.
                                        前ノード追加(node);
                                        continue;
                                    }
                                }
                            }

                            if (node.Previous.Value.isPartOfSpeech("助詞", null, null, null, null) == true)
                            {
                                if (!node.Previous.Value.品詞Lint判定("", null, null))
                                {
                                    LinkedListNode<SpChunk> node2 = node.Previous.Previous;
                                    if (node2 != null)
                                    {
                                        if (node2.Value.isPartOfSpeech("名詞", null, null, null, null) ||
                                            node2.Value.isPartOfSpeech("記号", "アルファベット", null, null, null) ||
                                            (node2.Value.isPartOfSpeech("動詞", "自立", null, null, null) == true
                                            && (node2.Value.活用型 == "連用形" || node2.Value.活用型 == "体言接続特殊２") == true
                                            )
                                        )
                                        {
                                            // A particle preceded by a noun, alphabet symbol or
                                            // such a verb is absorbed together with that word. The
                                            // word must not pass the 品詞Lint判定 check and must not
                                            // be 記載 or ため. 処理, の, 装置 become 処理の装置.
                                            if (!node2.Value.品詞Lint判定("", null, null) && node2.Value.全角表層形 != "記載" && node2.Value.全角表層形 != "ため")
                                            {
                                                //  Join「助詞」
                                                前ノード追加(node);
                                                //  Join「語」
                                                前ノード追加(node);
                                                continue;
                                            }
                                        }
                                    }
                                    //  Join「助詞」
                                    if (node2 != null &&
                                        node2.Value.isPartOfSpeech("助詞", null, null, null, null) == true &&
                                        !node.Previous.Value.品詞Lint判定("", null, null))
                                    {
                                        LinkedListNode<SpChunk> node3 = node2.Previous;
                                        if (node3 != null)
                                        {
                                            if (node3.Value.isPartOfSpeech("名詞", null, null, null, null) == true ||
                                                node3.Value.isPartOfSpeech("記号", "アルファベット", null, null, null) == true ||
                                                (node3.Value.isPartOfSpeech("動詞", "自立", null, null, null) == true
                                                && (node3.Value.活用型 == "連用形" || node3.Value.活用型 == "体言接続特殊２") == true
                                                )
                                            )
                                            {
                                                if (!node3.Value.品詞Lint判定("", null, null) && node3.Value.全角表層形 != "記載" && node3.Value.全角表層形 != "ため")
                                                {
                                                    //  Join「助詞」
                                                    前ノード追加(node);
                                                    // Two particles in a row before such a word are
                                                    // absorbed together with it, three merges in all.
                                                    前ノード追加(node);
                                                    //  Join「語」
                                                    前ノード追加(node);
                                                    continue;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            //  接頭詞
                            if (node.Previous.Value.isPartOfSpeech("接頭詞", null, null, null, null) == true)
                            {
                                // A prefix is absorbed and growth goes on, and anything else stops
                                // it.
                                前ノード追加(node);
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }

                if (nodeRet == null)
                {
                    return "";
                }

                return nodeRet.Value.全角表層形;
            }
            catch (Exception)
            {
                return "";
            }
        }
        //============================================================================================
        //  プリアンブルの評価
        //============================================================================================
        public void プリアンブル評価(string title)
        {
            try
            {
                StringInfo si = new StringInfo(title);
                // Checks that the text ends with one of eight fixed phrases and, before the
                // phrase, with the title. A mismatch appends a message to the chunk before the
                // phrase.
                LinkedListNode<SpChunk> node = チャンク.Last;

                //----------------------------------------
                //  (1)"において"が一致するか
                //----------------------------------------
                if (文字列逆順判定(ref node, "において、") == false &&
                    文字列逆順判定(ref node, "において") == false &&
                    文字列逆順判定(ref node, "に於いて、") == false &&
                    文字列逆順判定(ref node, "に於いて") == false &&
                    文字列逆順判定(ref node, "で有って、") == false &&
                    文字列逆順判定(ref node, "で有って") == false &&
                    文字列逆順判定(ref node, "であって、") == false &&
                    文字列逆順判定(ref node, "であって") == false &&
                    si.LengthInTextElements != 0
                    )
                {
                    // The phrase checks run in order and stop at the first match, which moves node
                    // before the phrase; the forms ending in 、 come first. With no match and a
                    // non-empty title, nothing is reported.
                    return;
                }

                while (node != null)
                {
                    // 記号と括弧はスルー
                    if (node.Value.isPartOfSpeech("記号", null, null, null, null) == true ||
                        node.Value.brackets.Length > 0)
                    {
                        node = node.Previous;
                        continue;
                    }
                    break;
                }
                if (node == null)
                {
                    return;
                }

                if (node != null)
                {
                    // The title check runs only when the chunk before the phrase is a noun, an
                    // alphabet symbol or passes the 品詞Lint判定 check. For 機械において、 with title 装置 the
                    // message goes on 機械, while 装置において、 passes.
                    if (node.Value.品詞Lint判定("", null, null) == true ||
                        node.Value.isPartOfSpeech("名詞", null, null, null, null) == true ||
                        node.Value.isPartOfSpeech("記号", "アルファベット", null, null, null) == true
                        )
                    {
                        //----------------------------------------
                        //  (2)発明の名称が記載されているか
                        //----------------------------------------
                        if (文字列逆順判定(ref node, title) == false)
                        {
                            node.Value.エラーメッセージ += ":プリアンブルには「" + title + "」を記載";
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        //============================================================================================
        //  句点後の記載
        //  LinkedListの末尾を切り落としていく
        //============================================================================================
        public void 句点後の記載(ref bool fRet)
        {
            try
            {
                // fRet is carried across paragraphs by the caller. Once a 。 outside brackets has
                // been seen, every chunk of each later paragraph is disposed and removed.
                if (fRet == true)
                {
                    while (チャンク.Count > 0)
                    {
                        チャンク.Last.Value.Dispose();
                        チャンク.RemoveLast();
                    }

                    return;
                }
                for (LinkedListNode<SpChunk> node = チャンク.First; node != null; node = node.Next)
                {
                    //  括弧外の句点
                    if (node.Value.brackets.Length == 0 && node.Value.全角表層形 == "。")
                    {
                        // Chunks after the first 。 outside brackets are dropped and the 。 itself
                        // is kept; for Ａである。Ｂ only Ｂ is removed.
                        fRet = true;
                        while (チャンク.Count > 0 && node != チャンク.Last)
                        {
                            チャンク.Last.Value.Dispose();
                            チャンク.RemoveLast();
                        }
                        return;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        //============================================================================================
        //  文字列逆順判定
        //============================================================================================
        private bool 文字列逆順判定(ref LinkedListNode<SpChunk> a_node, string str0)
        {
            try
            {
                // Mirror of 文字列判定 that builds a suffix backward and only moves a_node, labelling
                // nothing. For において、 over the chunks に, おい, て and 、, the suffix grows to 、, て、,
                // おいて、 and において、. a_node then moves to the chunk before に, or to null at the start
                // of the list.
                string strWd = "";
                for (LinkedListNode<SpChunk> pNode = a_node; pNode != null; pNode = pNode.Previous)
                {
                    strWd = pNode.Value.全角表層形 + strWd;
                    //  長ければ　文字列判定なし
                    if (strWd.Length > str0.Length)
                    {
                        return false;
                    }
                    // 短い場合　文字列同士の最後の部分が同じか判定
                    if (strWd.Length < str0.Length)
                    {
                        if (str0.Substring(str0.Length - strWd.Length) != strWd)
                        {
                            return false;
                        }
                    }
                    else
                    {   //  100%一致すると
                        if (strWd == str0)
                        {
                            a_node = pNode.Previous;
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        //============================================================================================
        //  括弧接続
        //============================================================================================
        public int 括弧接続()
        {
            try
            {
                // Counts the bracket groups merged and returns that count.
                int retIdx = 0;
                LinkedListNode<SpChunk> nextNode = チャンク.First;
                while (nextNode != null && nextNode.Next != null)
                {
                    if (nextNode.Value.品詞Lint判定("", null, null) == true)
                    {   //  品詞Lintでチェック済みの項目はスルー
                        nextNode = nextNode.Next;
                        continue;
                    }
                    // Chunks passing 要素判定, certain suffixes, and 記号-アルファベット chunks with an empty
                    // 品詞Lint may absorb a following （…）.
                    if (nextNode.Value.要素判定() == true ||
                        nextNode.Value.isPartOfSpeech("名詞", "接尾", "一般") == true ||
                        nextNode.Value.isPartOfSpeech("名詞", "接尾", "特殊") == true ||
                        nextNode.Value.isPartOfSpeech("名詞", "接尾", "副詞可能") == true ||
                        (nextNode.Value.isPartOfSpeech("記号", "アルファベット", null, null, null) == true &&
                        nextNode.Value.品詞Lint == "")
                        )
                    {
                        // The （ must have score数式 under 5000 and no score化学式 or score符号.
                        if (nextNode.Next != null &&
                            nextNode.Next.Value.isPartOfSpeech("記号", "括弧開", null, null, "（") == true &&
                            nextNode.Next.Value.score数式 < 5000 &&
                            nextNode.Next.Value.score化学式 == 0 &&
                            nextNode.Next.Value.score符号 == 0
                            )
                        {
                            string mt表層 = nextNode.Value.全角表層形;
                            //  閉じ括弧を探す
                            for (LinkedListNode<SpChunk> prevNode = nextNode.Next; prevNode != null; prevNode = prevNode.Next)
                            {
                                // The matching ） is the first one whose bracket stack equals that
                                // of the （, because both carry the stack of the group they open
                                // and close. An inner pair, whose stack is one level deeper, is
                                // passed over.
                                if (prevNode.Value.isPartOfSpeech("記号", "括弧閉", null, null, "）") == true &&
                                     nextNode.Next != null && nextNode.Next.Value.brackets == prevNode.Value.brackets)
                                {
                                    while (nextNode.Next != null &&
                                           nextNode.Next != prevNode)
                                    {
                                        次ノード追加(nextNode);
                                    }
                                    // Everything through the ） is merged, and the deep forms are
                                    // replaced by one built from the surface before the merge, so
                                    // 装置（表示部） keeps 装置 as its deep form.
                                    次ノード追加(nextNode);
                                    nextNode.Value.chunk深層形リスト.Clear();
                                    SpChunk new深層形Item = new SpChunk(mt表層, nextNode.Value);
                                    nextNode.Value.chunk深層形リスト.Add(new深層形Item);
                                    retIdx++;
                                    if (nextNode.Next == null)
                                    {
                                        break;
                                    }
                                    // When the chunk after the group also qualifies, the grown
                                    // chunk is merged into it as well.
                                    if (nextNode.Next.Value.要素判定() == false &&
                                        nextNode.Next.Value.isPartOfSpeech("名詞", "接尾", "一般", "^接尾辞", null) == false &&
                                        nextNode.Next.Value.isPartOfSpeech("名詞", "接尾", "特殊", "^接尾辞", null) == false &&
                                        nextNode.Next.Value.isPartOfSpeech("名詞", "接尾", "副詞可能", "^接尾辞", null) == false &&
                                        (nextNode.Next.Value.isPartOfSpeech("記号", "アルファベット", null, null, null) == false ||
                                        nextNode.Next.Value.品詞Lint != ""
                                        )
                                    )
                                    {
                                        break;
                                    }
                                    nextNode = nextNode.Next;
                                    前ノード追加(nextNode);
                                    break;
                                }
                                //  括弧内に符号がある
                                if (prevNode.Value.score符号 >= 10000)
                                {
                                    // A chunk with score符号 of 10000 or more inside the bracket
                                    // stops the search and leaves the group unmerged.
                                    prevNode = null;
                                    break;
                                }
                            }
                        }
                    }

                    nextNode = nextNode.Next;
                }
                return retIdx;
            }
            catch (Exception)
            {
                return 0;
            }
        }
        //============================================================================================
        //  番号句の判定
        //============================================================================================
        public void 番号句判定()
        {
            try
            {
                LinkedListNode<SpChunk> node次 = null;
                if (チャンク.Count == 0)
                {
                    return;
                }
                // Builds ordinal phrases. 第 plus a number becomes one chunk labelled 番号句, with the
                // number in 番号句リスト and a following の absorbed. Lists and ranges such as 第１～第３ are
                // then linked through CPrevious/CNext, and ranges are expanded.
                LinkedListNode<SpChunk> node要素始め = チャンク.First;
                while (node要素始め != null)
                {
                    if (node要素始め.Value.品詞Lint判定("", null, null) == true)
                    {   //  品詞Lintでチェック済みの項目はスルー
                        node要素始め = node要素始め.Next;
                        continue;
                    }

                    node次 = null;

                    // 接頭句
                    if (node要素始め.Value.isPartOfSpeech("接頭詞", "数接続", null, null, "第") == true &&
                        node要素始め.Next != null &&
                        node要素始め.Next.Value.isPartOfSpeech("名詞", "数", null, null, null) == true)
                    {
                        // The number's surface, such as １ for 第１, is recorded before the number is
                        // merged.
                        node要素始め.Value.番号句リスト.Add(node要素始め.Next.Value.全角表層形);
                        次ノード追加(node要素始め);
                        node要素始め.Value.品詞Lint設定("番号句", "", "");
                        // 助詞が後続する場合、あわせて結合する
                        if (node要素始め.Next.Value.isPartOfSpeech("助詞", null, null, null, "の") == true)
                        {
                            次ノード追加(node要素始め);
                            node要素始め.Value.助詞 = "の";
                        }

                        // spSave is the last phrase or 範囲句判定 chunk of the chain being linked.
                        SpChunk spSave = node要素始め.Value;
                        while (node要素始め != null && node要素始め.Next != null)
                        {
                            // A noun ends the chain.
                            if (node要素始め.Value.isPartOfSpeech("名詞", null, null, null, null) == true)
                            {
                                break;
                            }

                            node要素始め = node要素始め.Next;
                            if (node要素始め == null)
                            {
                                break;
                            }
                            while (node要素始め != null && node要素始め.Value.接続判定() == true)
                            {
                                // A 接続判定 chunk that also passes 範囲句判定, such as ～ in 第１～第３, is
                                // linked after the previous phrase when spSave passes the 品詞Lint判定
                                // check. It is kept in node次 for expansion.
                                if (node要素始め.Value.範囲句判定() == true &&
                                    spSave.品詞Lint判定("", null, null)
                                    )
                                {
                                    番号句チャンク接続(spSave, node要素始め.Value);
                                    spSave = node要素始め.Value;
                                    node次 = node要素始め;
                                }
                                node要素始め = node要素始め.Next;
                            }
                            if (node要素始め == null)
                            {
                                break;
                            }
                            while (node要素始め != null && node要素始め.Value.isPartOfSpeech("接頭詞", null, null, null, null) == true &&
                                node要素始め.Value.isPartOfSpeech("接頭詞", "数接続", null, null, "第") == false)
                            {
                                // Other prefixes are skipped, while 第 is handled next.
                                node要素始め = node要素始め.Next;
                            }
                            if (node要素始め == null)
                            {
                                break;
                            }

                            if (node要素始め.Value.isPartOfSpeech("接頭詞", "数接続", null, null, "第") == true &&
                                node要素始め.Next != null &&
                                node要素始め.Next.Value.isPartOfSpeech("名詞", "数", null, null, null) == true)
                            {   //  「第１または第２」の形
                                // Another 第 phrase continues the chain, as in 第１または第２.
                                node要素始め.Value.番号句リスト.Add(node要素始め.Next.Value.全角表層形);
                                次ノード追加(node要素始め);
                                node要素始め.Value.品詞Lint設定("番号句", "", "");
                                // 助詞が後続する場合、あわせて結合する
                                if (node要素始め.Next.Value.isPartOfSpeech("助詞", null, null, null, "の") == true)
                                {
                                    次ノード追加(node要素始め);
                                    node要素始め.Value.助詞 = "の";
                                }

                                //  範囲の序数を展開
                                if (node次 != null && node次.Value.CPrevious.番号句リスト.Count > 0 && node要素始め.Value.番号句リスト.Count > 0)
                                {
                                    // After a range chunk both ends are known, so OrdinalRange
                                    // fills the range chunk's 番号句リスト from the ordinal before it up
                                    // to this one.
                                    string s = node次.Value.CPrevious.番号句リスト[0];
                                    string e = node要素始め.Value.番号句リスト[0];
                                    OrdinalRange range = new OrdinalRange(s, e);
                                    foreach (string i in range.序数リスト)
                                    {
                                        node次.Value.番号句リスト.Add(i);
                                    }
                                }
                                番号句チャンク接続(spSave, node要素始め.Value);
                                spSave = node要素始め.Value;
                                node次 = null;
                                continue;
                            }

                            if (node要素始め.Value.isPartOfSpeech("名詞", "数", null, null, null) == true)
                            {   //  「第１～５」の形

                                // A bare number after the range chunk, as in 第１～５, is also
                                // recorded and retagged as 接頭句 with 数接続.
                                node要素始め.Value.番号句リスト.Add(node要素始め.Value.全角表層形);
                                node要素始め.Value.品詞Lint設定("番号句", "", "");
                                node要素始め.Value.品詞設定("接頭句", "数接続", null, null);

                                // 助詞が後続する場合、あわせて結合する
                                if (node要素始め.Next.Value.isPartOfSpeech("助詞", null, null, null, "の") == true)
                                {
                                    次ノード追加(node要素始め);
                                    node要素始め.Value.助詞 = "の";
                                }

                                //  範囲の序数を展開
                                if (node次 != null && node次.Value.CPrevious.番号句リスト.Count > 0 && node要素始め.Value.番号句リスト.Count > 0)
                                {
                                    string s = node次.Value.CPrevious.番号句リスト[0];
                                    string e = node要素始め.Value.番号句リスト[0];
                                    OrdinalRange range = new OrdinalRange(s, e);
                                    foreach (string i in range.序数リスト)
                                    {
                                        node次.Value.番号句リスト.Add(i);
                                    }
                                }
                                // 番号句連結
                                番号句チャンク接続(spSave, node要素始め.Value);
                                spSave = node要素始め.Value;
                                node次 = null;
                                continue;
                            }
                            // Anything else ends the chain.
                            break;
                        }
                    }
                    if (node要素始め == null)
                    {
                        break;
                    }
                    // Resumes after the last chunk the chain reached.
                    node要素始め = node要素始め.Next;
                }
            }
            catch (Exception)
            {
            }
        }
        //============================================================================================
        //  番号句の仮判定
        //============================================================================================
        private string 番号句仮判定(LinkedListNode<SpChunk> node)
        {
            try
            {
                // Returns the ordinal right after 第 when no gap separates them: a number's
                // surface, or the first character of a noun if Kansuji's 漢数字判定 accepts it.
                // Anything else gives an empty string.
                if (node != null &&
                    node.Value.isPartOfSpeech("接頭詞", "数接続", null, null, "第") == true)
                {
                    if (node.Next == null)
                    {
                        return "";
                    }
                    if (node.Next.Value.padding.Length != 0)
                    {
                        return "";
                    }
                    if (node.Next.Value.isPartOfSpeech("名詞", "数", null, null, null) == true)
                    {
                        return node.Next.Value.全角表層形;
                    }
                    else
                    if (node.Next.Value.isPartOfSpeech("名詞", null, null, null, null) == true &&
                        new Kansuji(node.Next.Value.全角表層形.Substring(0, 1)).漢数字判定() == true)
                    {
                        return node.Next.Value.全角表層形.Substring(0, 1);
                    }
                }
                return "";
            }
            catch (Exception)
            {
                return "";
            }
        }
        //============================================================================================
        //  動詞系品詞連結
        //============================================================================================
        public void JoinChunkVerb2()
        {
            try
            {
                if (チャンク.Count == 0)
                {
                    return;
                }
                // Walks backward. node moves to the previous chunk only in the skip branch and the
                // final else, so after any merge the grown chunk is tested again.
                LinkedListNode<SpChunk> node = チャンク.Last;
                while (node != null && node.Previous != null)
                {
                    //  現在のチャンクがパディングを持っているか、品詞Lintが付いているか
                    if (node.Value.padding.Length != 0 ||
                        node.Value.品詞Lint判定("", null, null) == true)
                    {
                        node = node.Previous;
                        continue;
                    }

                    //  形容動詞語幹＋助動詞
                    if (node.Value.isPartOfSpeech("助動詞") == true &&
                        node.Previous != null)
                    {
                        // An 助動詞 after a 形容動詞語幹 absorbs the stem and becomes 形容動詞. It then absorbs
                        // preceding 一般, サ変接続, 接尾 and 数 nouns.
                        if (node.Previous.Value.isPartOfSpeech("名詞", "形容動詞語幹") == true ||
                        node.Previous.Value.isPartOfSpeech("名詞", "接尾", "形容動詞語幹") == true)
                        {
                            前ノード追加(node);
                            node.Value.品詞設定("形容動詞");
                            while (node.Previous != null && (node.Previous.Value.isPartOfSpeech("名詞", "一般") == true ||
                                node.Previous.Value.isPartOfSpeech("名詞", "サ変接続") == true ||
                                node.Previous.Value.isPartOfSpeech("名詞", "接尾", null, null, null) == true ||
                                node.Previous.Value.isPartOfSpeech("名詞", "数", null, null, null) == true))
                            {
                                前ノード追加(node);
                            }
                            continue;
                        }
                    }
                    //  名詞＋サ変・スル
                    if (node.Value.isPartOfSpeech("動詞", "自立") == true &&
                        node.Value.活用形 == "サ変・スル")
                    {
                        if (node.Previous != null)
                        {
                            // A サ変・スル verb absorbs preceding 一般, サ変接続, 固有名詞 and 形容動詞語幹 nouns, and
                            // the rules below still see the grown chunk.
                            while (node.Previous != null && (node.Previous.Value.isPartOfSpeech("名詞", "一般") == true ||
                                node.Previous.Value.isPartOfSpeech("名詞", "サ変接続") == true ||
                                node.Previous.Value.isPartOfSpeech("名詞", "固有名詞") == true ||
                                        node.Previous.Value.isPartOfSpeech("名詞", "形容動詞語幹") == true))
                            {
                                前ノード追加(node);
                            }
                        }
                    }
                    //  接頭詞＋サ変接続
                    if (node.Value.isPartOfSpeech("名詞", "サ変接続") == true &&
                        node.Previous.Value.isPartOfSpeech("接頭詞", "動詞接続") == true)
                    {
                        前ノード追加(node);
                    }
                    else
                    {
                        //  名詞＋動詞連用形
                        if (node.Value.isPartOfSpeech("動詞", "自立") == true)
                        {
                            if (node.Value.活用型 == "連用形" || node.Value.活用型 == "体言接続特殊２")
                            {
                                if (node.Previous != null)
                                {
                                    // A 自立 verb in 連用形 or 体言接続特殊２ absorbs a preceding noun whose
                                    // third field starts with 独立, or a 固有名詞 or 形容動詞語幹.
                                    if (node.Previous.Value.isPartOfSpeech("名詞", "一般", "^独立") == true ||
                                        node.Previous.Value.isPartOfSpeech("名詞", "サ変接続", "^独立") == true ||
                                        node.Previous.Value.isPartOfSpeech("名詞", "固有名詞") == true ||
                                        node.Previous.Value.isPartOfSpeech("名詞", "形容動詞語幹") == true)
                                    {
                                        前ノード追加(node);
                                        continue;
                                    }
                                }
                            }
                        }
                        if (node.Value.isPartOfSpeech("動詞") == true &&
                            node.Previous != null &&
                            node.Previous.Value.isPartOfSpeech("接頭詞", "動詞接続") == true)
                        {
                            前ノード追加(node);
                        }
                        else
                        if (node.Value.isPartOfSpeech("動詞") == true &&
                            node.Previous != null &&
                            node.Previous.Value.isPartOfSpeech("名詞", "サ変接続") == true)
                        {
                            // After a サ変接続 noun is absorbed into a verb, one more noun of these
                            // kinds before it may follow.
                            前ノード追加(node);
                            if (node.Previous != null && (node.Previous.Value.isPartOfSpeech("名詞", "一般") == true ||
                                node.Previous.Value.isPartOfSpeech("名詞", "固有名詞") == true ||
                                node.Previous.Value.isPartOfSpeech("名詞", "サ変接続") == true ||
                                node.Previous.Value.isPartOfSpeech("名詞", "形容動詞語幹") == true))
                            {
                                前ノード追加(node);
                            }
                        }
                        else
                        {
                            if (node.Value.isPartOfSpeech("助動詞") == true &&
                                node.Previous != null)
                            {
                                if (node.Previous.Value.isPartOfSpeech("名詞", "形容動詞語幹") == true ||
                                    node.Previous.Value.isPartOfSpeech("名詞", "接尾", "形容動詞語幹") == true)
                                {
                                    前ノード追加(node);
                                    node.Value.品詞設定("形容動詞");
                                    while (node.Previous != null && (node.Previous.Value.isPartOfSpeech("名詞", "一般") == true ||
                                        node.Previous.Value.isPartOfSpeech("名詞", "サ変接続") == true))
                                    {
                                        前ノード追加(node);
                                    }
                                    continue;
                                }
                            }
                            //  形容詞＋接尾特殊
                            if (node.Value.isPartOfSpeech("名詞", "接尾", "特殊") == true &&
                                    node.Previous != null &&
                                node.Previous.Value.isPartOfSpeech("形容詞", "自立") == true &&
                                node.Previous.Value.typeOfStr == SpChunk.tosKanji)
                            {
                                // A 接尾-特殊 suffix after a kanji-only 形容詞 is absorbed, and the chunk
                                // becomes a general noun.
                                前ノード追加(node);
                                node.Value.品詞設定("名詞", "一般");
                            }
                            else
                            {
                                node = node.Previous;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        //============================================================================================
        //  名詞系品詞連結(文末から)
        //============================================================================================
        public void 名詞逆順接続()
        {
            try
            {
                if (チャンク.Count == 0)
                {
                    return;
                }
                // Walks backward with the same stepping rule: node moves back only when nothing
                // merged.
                LinkedListNode<SpChunk> node = チャンク.Last;
                while (node != null && node.Previous != null)
                {
                    //  現在のチャンクがパディングを持っているか、品詞Lintが付いているか
                    if (node.Value.padding.Length != 0 ||
                        node.Value.品詞Lint判定("", null, null) == true)
                    {
                        node = node.Previous;
                        continue;
                    }
                    if (node.Value.isPartOfSpeech("名詞", "一般") == true ||
                        node.Value.isPartOfSpeech("名詞", "固有名詞") == true ||
                        node.Value.isPartOfSpeech("名詞", "サ変接続") == true ||
                        node.Value.isPartOfSpeech("名詞", "形容動詞語幹") == true
                    )
                    {
                        if (node.Previous != null &&
                            node.Previous.Value.isPartOfSpeech("記号", "アルファベット", null, null, null) == true)
                        {
                            // A noun absorbs a preceding 記号-アルファベット chunk.
                            前ノード追加(node);
                            continue;
                        }
                        if (node.Previous != null &&
                            node.Previous.Value.isPartOfSpeech("記号", null, null, null, "^[・／－]$") == true &&
                            node.Previous.Previous != null &&
                            node.Previous.Value.padding.Length == 0)
                        {
                            if (node.Previous.Previous.Value.isPartOfSpeech("名詞", "一般") == true ||
                                node.Previous.Previous.Value.isPartOfSpeech("名詞", "固有名詞") == true ||
                                node.Previous.Previous.Value.isPartOfSpeech("名詞", "サ変接続") == true ||
                                node.Previous.Previous.Value.isPartOfSpeech("名詞", "形容動詞語幹") == true ||
                                node.Previous.Previous.Value.isPartOfSpeech("記号", "アルファベット") == true
                            )
                            {
                                // A ・, ／ or － with no gap before it, together with a noun or
                                // alphabet symbol before that, is absorbed in two merges, so 入力,
                                // ・, 出力 become 入力・出力.
                                前ノード追加(node);
                                前ノード追加(node);
                                continue;
                            }
                        }
                    }
                    if (node.Value.isPartOfSpeech("名詞", "接尾", "特殊", "接尾辞", "^[\\S]{2,}$") == true &&
                        node.Previous != null &&
                        node.Previous.Value.isPartOfSpeech("名詞", "サ変接続") == true)
                    {
                        // A 接尾-特殊 接尾辞 of two or more characters after a サ変接続 noun absorbs that
                        // noun, becomes a general noun and is labelled 要素.
                        前ノード追加(node);
                        node.Value.品詞設定("名詞", "一般", "*", "*");
                        node.Value.品詞Lint設定("要素", "", "");
                    }
                    else
                    {
                        node = node.Previous;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        //============================================================================================
        //  名詞系品詞連結-逆順（文末から）
        //============================================================================================
        public void 名詞逆順接続2()
        {
            try
            {
                if (チャンク.Count == 0)
                {
                    return;
                }
                // Backward pass with many rules tried in order. node moves back only where a rule
                // says so or at the last else, so a grown chunk is tested again.
                LinkedListNode<SpChunk> node = チャンク.Last;
                while (node != null && node.Previous != null)
                {
                    // Skipped when the previous chunk has padding in front of it, or when this
                    // chunk passes the 品詞Lint判定 check.
                    if (node.Previous != null && node.Previous.Value.padding.Length != 0 || node.Value.品詞Lint判定("", null, null) == true)
                    {
                        node = node.Previous;
                        continue;
                    }

                    if (node != null && node.Value.isPartOfSpeech("名詞", "数", "アラビア", null, null) == false)
                    {
                        if (node.Previous != null &&
                            (node.Previous.Value.isPartOfSpeech("名詞", "接尾", "一般", "非要素", null) == true ||
                            node.Previous.Value.isPartOfSpeech("名詞", "接尾", "一般", "単体非要素", null) == true))
                        {
                            // A general suffix before a chunk that is not an Arabic number loses a
                            // 非要素 or 単体非要素 fourth field, which is reset to *.
                            node.Previous.Value.品詞設定("名詞", "接尾", "一般", "*");
                        }
                    }

                    //  名詞＋接尾辞
                    if (node != null &&
                        (node.Value.isPartOfSpeech("名詞", "接尾", "地域", null, null) == true ||
                        node.Value.isPartOfSpeech("名詞", "接尾", "形容動詞語幹", null, null) == true ||
                        node.Value.isPartOfSpeech("名詞", "接尾", "助数詞", null, null) == true && (node.Value.typeOfStr & SpChunk.tosKanji) != 0 || //  単位系
                        node.Value.isPartOfSpeech("名詞", "接続詞的", null, null, null) == true ||
                        node.Value.isPartOfSpeech("名詞", "接尾", "一般", "^接尾辞", null) == true ||
                        node.Value.isPartOfSpeech("名詞", "副詞可能", "*", "^接尾辞", null) == true ||
                        node.Value.isPartOfSpeech("名詞", "特殊") == true))
                    {
                        if (node.Previous != null)
                        {
                            if (node.Previous.Value.isPartOfSpeech("名詞", "一般", "^独立", null, null) == true ||
                                node.Previous.Value.isPartOfSpeech("名詞", "サ変接続", "^独立", null, null) == true ||
                                node.Previous.Value.isPartOfSpeech("名詞", "固有名詞") == true ||
                                node.Previous.Value.isPartOfSpeech("名詞", "数", "漢", null, null) == true ||
                                node.Previous.Value.isPartOfSpeech("名詞", "形容動詞語幹", null, null, null) == true)
                            {
                                // When 品詞細分類3 is 非要素, the suffix absorbs the noun before it.
                                // Otherwise the earlier noun absorbs the suffix, a 接頭句 fourth
                                // field on it is reset, and a kanji numeral becomes a general
                                // noun.
                                if (node.Value.品詞細分類3 == "非要素")
                                {
                                    前ノード追加(node);
                                    continue;
                                }
                                else
                                {
                                    node = node.Previous;
                                    次ノード追加(node);
                                    if (node.Value.品詞細分類3 == "接頭句")
                                    {
                                        node.Value.品詞細分類3 = "*";
                                    }
                                    if (node.Value.isPartOfSpeech("名詞", "数", "漢", null, null) == true)
                                    {
                                        node.Value.品詞設定("名詞", "一般", "*", "*");
                                    }
                                    continue;
                                }
                            }
                        }
                    }
                    //  名詞の前方連結
                    if (node != null)
                    {
                        if (node.Value.isPartOfSpeech("名詞", "一般", null, null, null) == true ||
                            node.Value.isPartOfSpeech("名詞", "固有名詞") == true ||
                            node.Value.isPartOfSpeech("名詞", "サ変接続") == true ||
                            node.Value.isPartOfSpeech("名詞", "形容動詞語幹") == true ||
                    node.Value.isPartOfSpeech("名詞", "接尾", "一般", "^接尾辞", null) == true)
                        {
                            if (node.Previous != null)
                            {
                                if (node.Previous.Value.isPartOfSpeech("記号", null, null, null, "^[・／－]$") == true ||
                                    node.Previous.Value.isPartOfSpeech("記号", "アルファベット", null, null, null) == true)
                                {
                                    if (node.Previous.Previous == null)
                                    {
                                        // A separator or alphabet symbol at the very start of the
                                        // list ends the whole pass.
                                        break;
                                    }
                                    if (node.Previous.Previous.Value.padding.Length != 0)
                                    {
                                        // A gap before the word in front of the separator steps
                                        // node back one chunk.
                                        node = node.Previous;
                                        continue;
                                    }
                                    if (node.Previous.Previous != null)
                                    {
                                        if (node.Previous.Previous.Value.isPartOfSpeech("名詞", "一般") == true ||
                                            node.Previous.Previous.Value.isPartOfSpeech("名詞", "サ変接続") == true ||
                                            node.Previous.Previous.Value.isPartOfSpeech("名詞", "固有名詞") == true ||
                                            node.Previous.Previous.Value.isPartOfSpeech("名詞", "形容動詞語幹") == true)
                                        {
                                            // The separator or alphabet symbol and the noun before
                                            // it are absorbed together.
                                            前ノード追加(node);
                                            前ノード追加(node);
                                            continue;
                                        }
                                    }
                                }
                                if (node.Previous.Value.isPartOfSpeech("記号", "アルファベット", null, null, null) == true &&
                                    node.Previous.Value.品詞Lint != "化学式" &&
                                    node.Previous.Value.品詞Lint != "符号" &&
                                    node.Previous.Value.品詞Lint != "非符号")
                                {
                                    // A plain alphabet symbol is absorbed unless it is labelled
                                    // 化学式, 符号 or 非符号.
                                    前ノード追加(node);
                                    continue;
                                }
                                if (node.Previous.Value.isPartOfSpeech("名詞", "接尾", "サ変接続", null, null) == true ||
                                    node.Previous.Value.isPartOfSpeech("名詞", "接尾", "一般", null, null) == true ||
                                    node.Previous.Value.isPartOfSpeech("名詞", "接尾", "特殊", null, null) == true ||
                    node.Previous.Value.isPartOfSpeech("名詞", "接尾", "副詞可能", null, null) == true)
                                {
                                    // Suffix nouns before the noun are absorbed.
                                    前ノード追加(node);
                                    continue;
                                }
                                if (node.Previous.Value.isPartOfSpeech("名詞", "副詞可能", "*", "^接尾辞", null) == true &&
                                    node.Previous.Value.typeOfStr == SpChunk.tosKanji)
                                {
                                    前ノード追加(node);
                                    continue;
                                }
                                if (node.Previous.Value.isPartOfSpeech("接頭詞", "名詞接続", "*", null, null) == true)
                                {
                                    前ノード追加(node);
                                    continue;
                                }
                                if (node.Previous.Value.isPartOfSpeech("形容詞", null, null, null, null) == true &&
                                    node.Previous.Value.活用型 == "ガル接続" &&
                                    node.Previous.Value.typeOfStr == SpChunk.tosKanji)
                                {
                                    前ノード追加(node);
                                    continue;
                                }
                                if (node.Previous != null && node.Previous.Value.isPartOfSpeech("動詞", "自立", null, null, null) == true)
                                {
                                    if (node.Previous.Value.活用型 == "連用形" || node.Previous.Value.活用型 == "体言接続特殊２")
                                    {
                                        if ((node.Previous.Value.typeOfStr & SpChunk.tosKanji) != 0 &&
                                            (node.Previous.Value.LengthInTextElements >= 4 || node.Previous.Value.LengthInTextElements >= node.Value.LengthInTextElements))
                                        {
                                            // A kanji-containing 自立 verb in 連用形 or 体言接続特殊２ is
                                            // absorbed if it has at least four text elements or is
                                            // at least as long as the noun, so a two-element verb
                                            // before a two-element noun joins.
                                            前ノード追加(node);
                                            continue;
                                        }
                                    }
                                }
                                if (node.Previous != null &&
                                    node.Previous.Value.isPartOfSpeech("動詞", "自立", null, null, null) == true)
                                {
                                    if (node.Previous.Value.活用型 == "体言接続特殊２")
                                    {
                                        // A 体言接続特殊２ verb is absorbed whatever its length.
                                        前ノード追加(node);
                                        continue;
                                    }
                                }
                                if (node.Previous != null)
                                {
                                    if (node.Previous.Value.isPartOfSpeech("名詞", "一般", null, null, null) == true ||
                                        node.Previous.Value.isPartOfSpeech("名詞", "固有名詞") == true ||
                                        node.Previous.Value.isPartOfSpeech("名詞", "サ変接続") == true ||
                                        node.Previous.Value.isPartOfSpeech("名詞", "形容動詞語幹") == true)
                                    {
                                        // Two adjacent nouns of these kinds merge into one.
                                        前ノード追加(node);
                                        continue;
                                    }
                                }
                            }
                        }
                    }
                    //  名詞＋接尾サ変接続
                    if (node.Value.isPartOfSpeech("名詞", "接尾", "サ変接続") == true ) 
                    {
                        if(
                            node.Previous.Value.isPartOfSpeech("名詞", "一般", "^独立", null, null) == true ||
                            node.Previous.Value.isPartOfSpeech("名詞", "サ変接続", "^独立", null, null) == true ||
                            node.Previous.Value.isPartOfSpeech("名詞", "固有名詞") == true ||
                            node.Previous.Value.isPartOfSpeech("名詞", "形容動詞語幹") == true)
                        {
                            // A 接尾-サ変接続 after an independent noun is merged into that noun, and
                            // the result is tagged サ変接続. node then moves to the chunk after the
                            // result, which is tested next.
                            node = node.Previous;
                            次ノード追加(node);
                            node.Value.品詞設定("名詞", "サ変接続");
                            if (node.Next == null)
                            {
                                continue;
                            }
                            node = node.Next;
                            continue;
                        }
                    }
                    //  接尾＋接尾
                    if (node.Value.isPartOfSpeech("名詞", "接続詞的") == true ||
                        node.Value.isPartOfSpeech("名詞", "特殊") == true ||
                        node.Value.isPartOfSpeech("名詞", "接尾", "一般", "^接尾辞", null) == true)
                    {
                        if ( node.Previous != null &&
                            (    node.Previous.Value.isPartOfSpeech("名詞", "接尾", "一般", null, null) == true ||
                            node.Previous.Value.isPartOfSpeech("名詞", "接尾", "特殊", null, null) == true ||
                            node.Previous.Value.isPartOfSpeech("名詞", "接尾", "副詞可能", null, null) == true
                            )
                        )
                        {
                            // A suffix after another suffix is merged into the earlier one, and
                            // node again moves to the chunk after the result.
                            node = node.Previous;
                            次ノード追加(node);
                            if (node.Next == null)
                            {
                                continue;
                            }
                            node = node.Next;
                            continue;
                        }
                    }
                    if (node.Value.isPartOfSpeech("名詞", "接尾", "一般", "^接尾辞", null) == true ||
                        node.Value.isPartOfSpeech("名詞", "接尾", "特殊", "^接尾辞", null) == true)
                    {
                        if (node.Previous != null && node.Previous.Value.isPartOfSpeech("名詞", "接尾", "特殊", null, null) == true)
                        {
                            // A 接尾辞 suffix after a 接尾-特殊 chunk absorbs it.
                            前ノード追加(node);
                            continue;
                        }
                    }
                    if (node.Value.isPartOfSpeech("名詞", "接尾", "特殊") == true &&
                        node.Previous != null &&
                        node.Previous.Value.isPartOfSpeech("名詞", "副詞可能") == true)
                    {
                        // A 接尾-特殊 after a 副詞可能 noun absorbs it and becomes a general suffix, and
                        // node stays in place for another round.
                        前ノード追加(node);
                        node.Value.品詞設定("名詞", "接尾", "一般", null);
                    }
                    //  化学式＋助数詞
                    else
                    if (node.Value.isPartOfSpeech("名詞", "接尾", "助数詞") == true &&
                        node.Previous != null &&
                        node.Previous.Value.isPartOfSpeech("名詞", "一般", "化学式") == true)
                    {
                        // A counter after a 化学式 noun is merged into it, and node moves to the
                        // chunk after the result.
                        node = node.Previous;
                        次ノード追加(node);
                        if (node.Next != null)
                        {
                            node = node.Next;
                        }
                    }
                    else
                    {
                        if (node.Value.isPartOfSpeech("名詞", "一般", null, null, null) == true
                            || node.Value.isPartOfSpeech("名詞", "サ変接続", null, null, null) == true
                            || node.Value.isPartOfSpeech("名詞", "固有名詞", null, null, null) == true
                            || node.Value.isPartOfSpeech("名詞", "形容動詞語幹", null, null, null) == true)
                        {
                            if (node.Previous != null &&
                                node.Previous.Value.isPartOfSpeech("名詞", "非自立", "副詞可能", null, null) == true &&
                                node.Previous.Value.typeOfStr == SpChunk.tosKanji)
                            {
                                // A noun absorbs a kanji-only 非自立-副詞可能 noun before it, and
                                // anything else moves node back.
                                前ノード追加(node);
                                continue;
                            }
                        }
                        node = node.Previous;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        //============================================================================================
        //  名詞系品詞連結(順方向)
        //============================================================================================
        public void JoinChunkNoun3()
        {
            try
            {
                if (チャンク.Count == 0)
                {
                    return;
                }
                // Forward pass. After a merge node is set to the chunk before the result, so the
                // result is tested again on the next round. A gap before the next chunk, or the
                // 品詞Lint判定 check on this chunk, skips the pair.
                LinkedListNode<SpChunk> node = チャンク.First;
                while (node != null && node.Next != null)
                {
                    //  次のチャンクがパディングを持っているか、現在のチャンクの品詞Lintが付いているか
                    if (node.Next != null && node.Next.Value.padding.Length != 0 ||
                        node.Value.品詞Lint判定("", null, null) == true)
                    {
                        node = node.Next;
                        continue;
                    }

                    //  名詞＋英字・漢数字＋名詞
                    if (node.Value.isPartOfSpeech("名詞", "サ変接続", null, null, null) == true
                        || node.Value.isPartOfSpeech("名詞", "一般", null, null, null) == true
                        || node.Value.isPartOfSpeech("名詞", "固有名詞", null, null, null) == true
                        || node.Value.isPartOfSpeech("名詞", "形容動詞語幹", null, null, null) == true
                        || node.Value.isPartOfSpeech("名詞", "接続詞的", null, null, null) == true
                        || node.Value.isPartOfSpeech("名詞", "特殊", null, null, null) == true
                        || node.Value.isPartOfSpeech("名詞", "接尾", "助数詞", "*", null) == true
                       )

                    {
                        if (node.Next == null)
                        {
                            break;
                        }
                        if (node.Next != null)
                        {
                            if (node.Next.Value.isPartOfSpeech("記号", "アルファベット", null, null, null) == true
                                || node.Next.Value.isPartOfSpeech("名詞", "数", "漢", null, null) == true
                            )
                            {
                                // Without a third chunk, or with a gap before it, node moves onto
                                // the middle chunk.
                                if (node.Next.Next == null || node.Next.Next.Value.padding.Length != 0)
                                {
                                    node = node.Next;
                                    continue;
                                }
                                if (node.Next.Next != null)
                                {
                                    if (node.Next.Next.Value.isPartOfSpeech("名詞", "サ変接続", null, null, null) == true
                                    || node.Next.Next.Value.isPartOfSpeech("名詞", "一般", "*", "*", null) == true
                                    || node.Next.Next.Value.isPartOfSpeech("名詞", "固有名詞", null, null, null) == true
                                    || node.Next.Next.Value.isPartOfSpeech("名詞", "形容動詞語幹", null, null, null) == true
                                    || node.Next.Next.Value.isPartOfSpeech("名詞", "接続詞的", null, null, null) == true
                                    || node.Next.Next.Value.isPartOfSpeech("名詞", "特殊", null, null, null) == true)
                                    {
                                        次ノード追加(node);
                                        node = node.Next;
                                        前ノード追加(node);
                                        if (node.Previous == null)
                                        {
                                            continue;
                                        }
                                        node = node.Previous;
                                        continue;
                                    }
                                }
                            }
                        }
                    }

                    //  助数詞＋名詞
                    if (node.Value.isPartOfSpeech("名詞", "接尾", "助数詞", "*", null) == true &&
                        node.Next != null)
                    {
                        if (node.Next.Value.isPartOfSpeech("名詞", "サ変接続", null, null, null) == true ||
                            node.Next.Value.isPartOfSpeech("名詞", "接尾", "一般", "^接尾辞", null) == true ||
                            node.Next.Value.isPartOfSpeech("名詞", "一般", null, null, null) == true ||
                            node.Next.Value.isPartOfSpeech("名詞", "固有名詞", null, null, null) == true ||
                            node.Next.Value.isPartOfSpeech("名詞", "形容動詞語幹", null, null, null) == true ||
                            node.Next.Value.isPartOfSpeech("名詞", "接続詞的", null, null, null) == true ||
                            node.Next.Value.isPartOfSpeech("名詞", "特殊", null, null, null) == true
                           )
                        {
                            node = node.Next;
                            前ノード追加(node);
                            if (node.Previous == null)
                            {
                                continue;
                            }
                            node = node.Previous;
                            continue;
                        }
                    }
                    //  英字＋名詞
                    if (node.Value.isPartOfSpeech("記号", "アルファベット", null, null, null) == true &&
                       node.Value.品詞Lint != "化学式" &&
                       node.Value.品詞Lint != "符号" &&
                       node.Value.品詞Lint != "非符号" &&
                       node.Next != null)
                    {
                        if (node.Next.Value.isPartOfSpeech("名詞", "一般", "*", "*", null) == true
                            || node.Next.Value.isPartOfSpeech("名詞", "固有名詞", null, null, null) == true
                            || node.Next.Value.isPartOfSpeech("名詞", "サ変接続", null, null, null) == true
                            || node.Next.Value.isPartOfSpeech("名詞", "形容動詞語幹", null, null, null) == true
                            )
                        {
                            if (node.Previous == null || node.Previous.Value.終端判定() == true || node.Previous.Value.品詞Lint判定("", null, null))
                            {
                                node = node.Next;
                                前ノード追加(node);
                                if (node.Previous == null)
                                {
                                    continue;
                                }
                                node = node.Previous;
                                continue;
                            }
                        }
                    }
                    //  数＋助数詞、数＋名詞
                    if (node.Value.isPartOfSpeech("名詞", "数", "漢", null, null) == true ||
                        node.Value.isPartOfSpeech("名詞", "数", "アラビア", null, null) == true && node.Value.score符号 == 0 && node.Value.score数式 < 5000)
                    {
                        if (node.Next != null &&
                            node.Next.Value.isPartOfSpeech("名詞", "接尾", "助数詞", "*", null) == true)
                        {
                            if (node.Previous != null && node.Previous.Value.終端判定() == false && node.Previous.Value.品詞Lint判定("", null, null) == false)
                            {
                                node = node.Next;
                                continue;
                            }
                            node = node.Next;
                            前ノード追加(node);
                            if (node.Previous == null)
                            {
                                continue;
                            }
                            node = node.Previous;
                            continue;
                        }
                        if (node.Next != null)
                        {
                            if (node.Next.Value.isPartOfSpeech("名詞", "一般", "*", "*", null) == true
                                || node.Next.Value.isPartOfSpeech("名詞", "固有名詞", null, null, null) == true
                                || node.Next.Value.isPartOfSpeech("名詞", "サ変接続", null, null, null) == true
                                || node.Next.Value.isPartOfSpeech("名詞", "形容動詞語幹", null, null, null) == true
                                )
                            {
                                if (node.Previous == null || node.Previous.Value.終端判定() == true || node.Previous.Value.品詞Lint判定("", null, null))
                                {
                                    node = node.Next;
                                    前ノード追加(node);
                                    if (node.Previous == null)
                                    {
                                        continue;
                                    }
                                    node = node.Previous;
                                    continue;
                                }
                            }
                        }
                    }
                    node = node.Next;
                }
            }
            catch (Exception)
            {
            }
        }
        //============================================================================================
        //  接尾辞処理
        //============================================================================================
        public void 接尾辞処理()
        {
            try
            {
                LinkedListNode<SpChunk> node = チャンク.Last;
                while (node != null && node.Previous != null)
                {
                    if (node.Value.品詞Lint判定("", null, null) == true)
                    {
                        node = node.Previous;
                        continue;
                    }
                    if (node.Value.要素判定() == true ||
                        node.Value.isPartOfSpeech("名詞", "接尾", "特殊", "^接尾辞", null) == true ||
                        node.Value.isPartOfSpeech("名詞", "接尾", "副詞可能", "^接尾辞", null) == true)
                    {
                        if (
                            node.Value.brackets.Contains("「") == false &&
                            node.Value.brackets.Contains("『") == false &&
                            node.Value.score化学式 < 10000 &&
                            node.Value.score数式 < 10000
                            )
                        {
                            while (node.Previous != null)
                            {
                                if (node.Value.padding.Length != 0)
                                {
                                    break;
                                }
                                if (node.Previous.Value.要素判定() == true ||
                                    node.Previous.Value.isPartOfSpeech("名詞", "接尾", "特殊") == true ||
                                    node.Previous.Value.isPartOfSpeech("名詞", "接尾", "副詞可能") == true
                                )
                                {
                                    前ノード追加(node);
                                    continue;
                                }
                                if (node.Previous.Value.score符号 < 10000 &&
                                    node.Previous.Value.score非符号 < 10000 &&
                                    node.Previous.Value.isPartOfSpeech("記号", "アルファベット") == true)
                                {
                                    前ノード追加(node);
                                    continue;
                                }
                                //  区切り記号を挟む場合
                                if (node.Previous.Value.isPartOfSpeech("記号", null, null, null, "^[・／－]$") == true &&
                                    node.Previous.Value.padding.Length == 0 &&
                                    node.Previous.Previous != null)
                                {
                                    if (node.Previous.Previous.Value.要素判定() == true ||
                                        node.Previous.Previous.Value.isPartOfSpeech("名詞", "接尾", "特殊") == true ||
                                        node.Previous.Previous.Value.isPartOfSpeech("名詞", "接尾", "副詞可能") == true ||
                                        node.Previous.Previous.Value.isPartOfSpeech("名詞", "接尾", "助数詞") == true
                                    )
                                    {
                                        前ノード追加(node);
                                        前ノード追加(node);
                                        continue;
                                    }

                                    if (node.Previous.Previous.Value.score符号 < 10000 &&
                                        node.Previous.Previous.Value.score非符号 < 10000 &&
                                        node.Previous.Previous.Value.isPartOfSpeech("記号", "アルファベット") == true)
                                    {
                                        前ノード追加(node);
                                        前ノード追加(node);
                                        continue;
                                    }
                                }

                                break;
                            }
                            node = node.Previous;
                            continue;
                        }
                    }
                    if (node.Value.isPartOfSpeech("名詞", "接尾", "特殊", "接尾辞") == true ||
                    node.Value.isPartOfSpeech("名詞", "接尾", "副詞可能", "接尾辞") == true

                    )
                    {
                        if (node.Previous != null && node.Previous.Value.isPartOfSpeech("動詞") == true)
                        {
                            node.Value.品詞設定("名詞", "一般");
                        }
                    }
                    node = node.Previous;
                }
            }
            catch (Exception)
            {
            }
        }
        //============================================================================================
        //  番号句の処理
        //  番号句に対して、後続の名詞と一つにしていく
        //============================================================================================
        public void 番号句処理()
        {
            try
            {
                LinkedListNode<SpChunk> node範囲句 = null;
                SpChunk next深層形Item = null;
                LinkedListNode<SpChunk> node要素名詞 = チャンク.Last;
                while (node要素名詞 != null && node要素名詞.Previous != null)
                {
                    if (node要素名詞.Value.品詞Lint判定("", null, null) == true)
                    {   //  品詞Lintでチェック済みの項目はスルー
                        node要素名詞 = node要素名詞.Previous;
                        continue;
                    }

                    if (node要素名詞.Value.isPartOfSpeech("名詞") == true && node要素名詞.Previous != null)
                    {
                        if (node要素名詞.Previous.Value.品詞Lint判定("", null, null) == true)
                        {
                            string str要素名詞 = node要素名詞.Value.全角表層形;
                            node範囲句 = node要素名詞.Previous;
                            string str助詞 = node範囲句.Value.助詞;
                            前ノード追加(node要素名詞);
                            next深層形Item = node要素名詞.Value.chunk深層形リスト[0];
                            if (node要素名詞.Value.非要素判定() == true)
                            {
                                node要素名詞.Value.品詞Lint設定("非要素", "", null);
                            }
                            else
                            {
                                node要素名詞.Value.品詞Lint設定("要素", "単独", null);
                            }

                            node範囲句 = node要素名詞;
                            node要素名詞 = node要素名詞.Previous;

                            while (node要素名詞 != null && (
                                node要素名詞.Value.番号句リスト.Count > 0 ||
                                node要素名詞.Value.範囲句判定() == true ||
                                node要素名詞.Value.接続判定() == true ||
                                node要素名詞.Value.品詞Lint判定("", null, null) == true))
                            {
                                if (node要素名詞.Value.品詞Lint判定("", null, null) == true)
                                {   //  品詞Lintでチェック済みの項目はスルー
                                    node要素名詞 = node要素名詞.Previous;
                                    continue;
                                }
                                if (node要素名詞.Value.接続判定() == true &&
                                    node要素名詞.Value.番号句リスト.Count == 0)
                                {
                                    if (node要素名詞.Previous == null ||
                                        node要素名詞.Previous.Value.isPartOfSpeech("名詞") == true)
                                    {
                                        break;
                                    }
                                    node要素名詞 = node要素名詞.Previous;
                                    continue;
                                }

                                node要素名詞.Value.助詞 = str助詞;
                                node要素名詞.Value.chunk深層形リスト.Clear();
                                if (node範囲句.Value.非要素判定() == true)
                                {
                                    node要素名詞.Value.品詞Lint設定("非要素", "", null);
                                }
                                else
                                {
                                    node要素名詞.Value.品詞Lint設定("要素", "単独", null);
                                }
                                foreach (string i in node要素名詞.Value.番号句リスト)
                                {
                                    SpChunk new深層形Item = new SpChunk("第" + i + str助詞 + str要素名詞, node要素名詞.Value);
                                    node要素名詞.Value.chunk深層形リスト.Add(new深層形Item);
                                }
                                for (int i = node要素名詞.Value.chunk深層形リスト.Count - 1; i >= 0; i--)
                                {
                                    番号句チャンク接続(node要素名詞.Value.chunk深層形リスト[i], next深層形Item);
                                    next深層形Item = node要素名詞.Value.chunk深層形リスト[i];
                                }
                                node要素名詞 = node要素名詞.Previous;
                            }
                            if (node要素名詞 == null)
                            {
                                break;
                            }
                            continue;
                        }
                    }
                    if (node要素名詞 == null)
                    {
                        break;
                    }
                    node要素名詞 = node要素名詞.Previous;
                }
            }
            catch (Exception)
            {
            }
        }
        //============================================================================================
        //  クラスの接続
        //============================================================================================
        private void 番号句チャンク接続(SpChunk chunk, SpChunk next)
        {
            try
            {
                if (next != null)
                {
                    next.CPrevious = chunk;
                }
                if (chunk != null)
                {
                    chunk.CNext = next;
                }
            }
            catch (Exception)
            {
            }
        }
        //============================================================================================
        //  符号を囲む括弧の消去
        //============================================================================================
        public void ClearBracketAtRefNum()
        {
            try
            {
                for (LinkedListNode<SpChunk> node = チャンク.First; node != null; node = node.Next)
                {
                    if (node.Value.isPartOfSpeech("記号", "括弧開", null, null, "（") == false)
                    {
                        continue;
                    }
                    LinkedListNode<SpChunk> nextNode = node.Next;
                    while (nextNode != null)
                    {
                        if (nextNode.Value.score符号 == 0)
                        {
                            break;
                        }
                        nextNode = nextNode.Next;
                        if (nextNode.Value.isPartOfSpeech("記号", "括弧閉", null, null, "）") == true)
                        {
                            for (LinkedListNode<SpChunk> tempNode = node; tempNode != null; tempNode = tempNode.Next)
                            {
                                if (node.Previous == null)
                                {
                                    tempNode.Value.brackets = "";
                                }
                                else
                                {
                                    tempNode.Value.brackets = node.Previous.Value.brackets;
                                }
                                if (tempNode.Value.isPartOfSpeech("記号", "括弧閉", null, null, "）") == true)
                                {
                                    break;
                                }
                            }
                            break;
                        }
                        if (nextNode.Value.接続判定() == false)
                        {
                            break;
                        }
                        while (nextNode.Value.接続判定() == true)
                        {
                            nextNode = nextNode.Next;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        //============================================================================================
        //  符号本判定
        //============================================================================================
        public void 符号本判定(string 項目)
        {
            try
            {
                LinkedListNode<SpChunk> nextNode = null;
                for (LinkedListNode<SpChunk> node = チャンク.First; node != null; node = node.Next)
                {
                    if (node.Value.品詞Lint判定("", null, null) == true)
                    {   //  品詞Lintでチェック済みの項目
                        if (node.Next != null &&
                            (node.Next.Value.isPartOfSpeech("名詞", "接尾", "特殊") == true ||
                            node.Next.Value.isPartOfSpeech("名詞", "接尾", "副詞可能") == true))
                        {
                            node.Next.Value.品詞Lint設定("", null, null);
                        }
                        continue;
                    }
                    if (node.Value.要素判定() == true ||
                        node.Value.isPartOfSpeech("動詞", "自立") == true
                        && (node.Value.活用型 == "連用形" || node.Value.活用型 == "体言接続特殊２")
                        && node.Value.LengthInTextElements >= 2 
                       )
                    {
                        if (node.Value.score化学式 < 10000 && node.Value.score数式 < 10000)
                        {
                            RevJoinBracket(node);
                            if (node.Value.要素判定() == true)
                            {
                                if (node.Value.isPartOfSpeech("名詞", null, null, "接頭句", null) == true && node.Next != null && node.Next.Value.isPartOfSpeech("助詞", null, null, null, "の") == true)
                                {
                                    node.Value.品詞Lint設定("接頭句", "", null);
                                }
                                else if (node.Value.非要素判定() == true)
                                {
                                    node.Value.品詞Lint設定("非要素", "", null);
                                }
                                else
                                {
                                    node.Value.品詞Lint設定("要素", "単独", null);
                                }
                            }
                            if (項目 == "【符号の説明】")
                            {
                                nextNode = 符号逆探索(node);
                            }
                            else
                            {
                                nextNode = node.Next;
                            }
                            if (nextNode != null)
                            {
                                LinkedListNode<SpChunk> RefNode = GetReferenceNumber(nextNode, node);
                                LinkedListNode<SpChunk> node要素 = node;
                                if (RefNode != null &&
                                    node要素.Value.chunk深層形リスト.Count > 0 &&
                                    RefNode.Value.chunk深層形リスト.Count > 0)
                                {
                                    SpChunk chunk要素 = node要素.Value.chunk深層形リスト[0];
                                    SpChunk chunk符号 = RefNode.Value.chunk深層形リスト[0];
                                    while (true)
                                    {
                                        chunk要素.符号チャンクリスト.Add(chunk符号);
                                        chunk符号.要素チャンクリスト.Add(chunk要素);
                                        if (node.Value.非要素判定() == true)
                                        {
                                            chunk要素.Parent.品詞Lint設定("非要素", "", null);
                                        }
                                        else
                                        {
                                            chunk要素.Parent.品詞Lint設定("要素", "", null);
                                        }
                                        if (chunk要素.CPrevious == null && chunk符号.CPrevious == null)
                                        {
                                            break;
                                        }
                                        if (chunk要素.CPrevious != null)
                                        {
                                            chunk要素 = chunk要素.CPrevious;
                                        }
                                        if (chunk符号.CPrevious != null)
                                        {
                                            chunk符号 = chunk符号.CPrevious;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        //============================================================================================
        //  指定したノードより前にある符号を探す
        //============================================================================================
        private LinkedListNode<SpChunk> 符号逆探索(LinkedListNode<SpChunk> node)
        {
            try
            {
                if (node == null)
                {
                    return null;
                }
                if (node.Value.brackets.Length != 0)
                {
                    return null;
                }
                for (var node2 = node.Previous; node2 != null; node2 = node2.Previous)
                {
                    if (node2.Previous == null)
                    {
                        if (node2.Value.score符号 < 10000)
                        {
                            continue;
                        }
                        return node2;
                    }
                    if (node2.Value.score符号 >= 10000)
                    {
                        if (node2.Previous.Value.終端判定() == true)
                        {
                            return node2;
                        }
                        if (node2.Previous.Value.接続判定() == true)
                        {
                            if (node2.Previous.Previous != null && node2.Previous.Previous.Value.score符号 < 10000)
                            {
                                return node2;
                            }
                        }
                    }
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }
        //============================================================================================
        //  直前の「」で囲まれた部分を結合
        //============================================================================================
        private void RevJoinBracket(LinkedListNode<SpChunk> node)
        {
            try
            {
                if (node == null)
                {
                    return;
                }
                if (node.Previous != null && node.Previous.Value.isPartOfSpeech("記号", "括弧閉", null, null, "」") == true)
                {
                    for (LinkedListNode<SpChunk> node2 = node.Previous; node2 != null; node2 = node2.Previous)
                    {
                        if (node2 != null && node2.Value.isPartOfSpeech("記号", "括弧開", null, null, "「") == true)
                        {
                            while (node.Previous != null)
                            {
                                if (node.Previous == node2)
                                {
                                    前ノード追加(node);
                                    break;
                                }
                                前ノード追加(node);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        //============================================================================================
        //  参照番号のノードを取得
        //============================================================================================
        private LinkedListNode<SpChunk> GetReferenceNumber(LinkedListNode<SpChunk> node, LinkedListNode<SpChunk> node要素)
        {
            try
            {
                if (node == null)
                {
                    return null;
                }
                LinkedListNode<SpChunk> retNode = null;
                if (node.Value.isPartOfSpeech("記号", "括弧開", null, null, "（")==true)
                {
                    retNode = GetReferenceNumber2(node.Next, node要素, node);
                }
                else
                {
                    retNode = GetReferenceNumber2(node, node要素);
                }
                return retNode;
            }
            catch (Exception)
            {
                return null;
            }
        }
        //============================================================================================
        //  参照番号のノードを取得
        //============================================================================================
        private LinkedListNode<SpChunk> GetReferenceNumber2(LinkedListNode<SpChunk> node, LinkedListNode<SpChunk> node要素,
            LinkedListNode<SpChunk> node括弧開 = null)
        {
            try
            {
                if (node == null)
                {
                    return null;
                }
                LinkedListNode<SpChunk> retNode = null;
                LinkedListNode<SpChunk> rangeNode = null;
                SpChunk prevChunk = null;
                LinkedListNode<SpChunk> Prev符号 = null;

                while (node != null)
                {   
                    //  数式、化学式、または符号でも非符号でもない場合
                    if (node.Value.score数式 >= 10000 ||
                        node.Value.score化学式 >= 10000 ||
                        (node.Value.score符号 == 0 && node.Value.score非符号 == 0))
                    {
                        break;
                    }
                    retNode = node;

                    if (Prev符号 != null && rangeNode != null)
                    {   //  範囲句の展開
                        if (rangeNode.Value.範囲句判定() == true)
                        {
                            using (var spRange = new ReferenceNumberRange(Prev符号.Value.全角表層形, retNode.Value.全角表層形))
                            {
                                rangeNode.Value.chunk深層形リスト.Clear();
                                foreach (string i in spRange.符号範囲リスト)
                                {
                                    SpChunk retChunk  = new SpChunk(i, rangeNode.Value);
                                    符号判定(retChunk, node要素.Value);
                                    英数チャンク接続(retChunk, prevChunk);
                                    rangeNode.Value.chunk深層形リスト.Add(retChunk);
                                    prevChunk = retChunk;
                                }
                            }
                        }
                        if (retNode.Value.chunk深層形リスト.Count > 0)
                        {
                            英数チャンク接続(retNode.Value.chunk深層形リスト[0], prevChunk);
                        }

                    }
                    if (node.Next == null)
                    {   
                        break;
                    }
                    if (node.Next.Value.接続判定() == true)
                    {
                        符号判定(retNode.Value, node要素.Value);
                        if (retNode.Value.chunk深層形リスト.Count > 0)
                        {
                            符号判定(retNode.Value.chunk深層形リスト[0], node要素.Value);
                            prevChunk = retNode.Value.chunk深層形リスト[0];
                        }
                        rangeNode = node.Next;
                        Prev符号 = retNode;
                        node = node.Next.Next;
                    }
                    else
                    if (node括弧開 == null && (node.Next.Value.終端判定() == true || node.Next.Value.要素判定() == true))
                    {
                        符号判定(retNode.Value, node要素.Value);
                        if (retNode.Value.chunk深層形リスト.Count > 0)
                        {
                            符号判定(retNode.Value.chunk深層形リスト[0], node要素.Value);
                            break;
                        }
                        break;
                    }
                    else
                        if (node括弧開 != null && node.Next.Value.isPartOfSpeech("記号", "括弧閉", null, null, "）")==true)
                    {
                        if (node.Next.Next == null ||    //終端
                            node.Next.Next.Value.終端判定() == true ||   //終端
                            node.Next.Next.Value.接続判定() == true ||   //接続
                            (node.Next.Next.Value.要素判定() == true && (retNode.Value.score符号 > 5000 || retNode.Value.score非符号 > 5000)))
                        {
                            符号判定(retNode.Value, node要素.Value);
                            if (retNode.Value.chunk深層形リスト.Count > 0)
                            {
                                符号判定(retNode.Value.chunk深層形リスト[0], node要素.Value);
                            }
                            return retNode;
                        }
                        break;
                    }
                    else
                    {
                        break;
                    }
                }

                return retNode;
            }
            catch (Exception)
            {
                return null;
            }
        }
        //============================================================================================
        //  符号判定関数
        //============================================================================================
        private void 符号判定(SpChunk chunk, SpChunk 要素)
        {
            try
            {
                if (chunk == null)
                {
                    return;
                }
                if (要素.非要素判定() == true)
                {
                    chunk.score符号 = 0;
                    chunk.score非符号 = 15000;
                }
                else
                {
                    chunk.score符号 = 10000;
                    chunk.score非符号 = 0;
                }
            }
            catch (Exception)
            {
            }
        }
        //============================================================================================
        //  英数用chunk前後連結処理
        //============================================================================================
        private void 英数チャンク接続(SpChunk chunk, SpChunk Prev)
        {
            try
            {
                if (Prev != null)
                {
                    Prev.CNext = chunk;
                }
                if (chunk != null)
                {
                    chunk.CPrevious = Prev;
                }
            }
            catch (Exception)
            {
            }
        }
        //============================================================================================
        //  深層チャンク作成
        //============================================================================================
        public void 深層チャンク生成()
        {
            try
            {
                深層チャンク.Clear();
                for (LinkedListNode<SpChunk> node = チャンク.First; node != null; node = node.Next)
                {
                    foreach (SpChunk spItem in node.Value.chunk深層形リスト)
                    {   
                        if (node.Value.chunk深層形リスト.Count == 1)
                        {   //深層形が一つのチャンクには親チャンクの素性を継承させる
                            spItem.品詞Lint = node.Value.品詞Lint;
                            spItem.品詞Lint1 = node.Value.品詞Lint1;
                            spItem.品詞Lint2 = node.Value.品詞Lint2;
                            spItem.m_CitationList = node.Value.m_CitationList;
                        }
                        深層チャンク.AddLast(spItem);
                    }
                }
                dbgDeepChunk02 = debugOut2(深層チャンク);
            }
            catch (Exception)
            {
            }
        }
        //============================================================================================
        //  ユーザ辞書の用語学習
        //============================================================================================
        public void ユーザ辞書生成(Dictionary<string, string> dicユーザ辞書表)
        {
            try
            {
                for (LinkedListNode<SpChunk> node = 深層チャンク.First; node != null; node = node.Next)
                {
                    //  「発明の名称」の用語はユーザー辞書に登録しない
                    if (node.Value.品詞Lint判定("", null, null) == false ||
                        node.Value.全角表層形.Length == 0 ||
                        node.Value.品詞Lint判定("要素", "発明の名称", null) == true)
                    {
                        continue;
                    }
                    //  区切り文字以降を除外
                    string[] tl = node.Value.全角表層形.Split('。', '、', '，', ',', '～', '（', '）', '［', '］', '｛', '｝', '《', '》');
                    if (tl.Length == 0)
                    {
                        continue;
                    }
                    string ステータスChunk = tl[0];
                    if (ステータスChunk.Length == 0)
                    {
                        continue;
                    }
                    //  番号句を除去
                    Match match = Regex.Match(ステータスChunk, @"^第[０-９0-9〇一二三四五六七八九〇十百千万]+[の]?");
                    if (match.Value.Length != 0)
                    {
                        ステータスChunk = ステータスChunk.Substring(match.Value.Length);
                    }
                    if (!dicユーザ辞書表.ContainsKey(ステータスChunk))
                    {
                        dicユーザ辞書表.Add(ステータスChunk, node.Value.品詞Lint2);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        //============================================================================================
        //  符号辞書の用語学習
        //============================================================================================
        public void 符号辞書生成(ReferenceNumbers sp符号辞書, string 位置 = "")
        {
            try
            {
                for (LinkedListNode<SpChunk> node = 深層チャンク.First; node != null; node = node.Next)
                {
                    if (node.Value.品詞Lint判定("要素", "", null) == true)
                    {
                        foreach (SpChunk chunk符号 in node.Value.符号チャンクリスト)
                        {
                            sp符号辞書.Add要素符号(node.Value.全角表層形, chunk符号.全角表層形, 位置);
                        }
                    }
                    if (node.Value.品詞Lint判定("要素", "単独", null) == true)
                    {
                        sp符号辞書.Add要素(node.Value.全角表層形);
                    }
                    else
                    if (node.Value.品詞Lint判定("", null, null) == true)
                    {
                        foreach (SpChunk chunk要素 in node.Value.要素チャンクリスト)
                        {
                            sp符号辞書.Add符号要素(node.Value.全角表層形, chunk要素.全角表層形, 位置);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        //============================================================================================
        //  符号エラー判定
        //============================================================================================
        public void 符号エラー判定(ReferenceNumbers sp符号辞書)
        {
            try
            {
                for (LinkedListNode<SpChunk> node = 深層チャンク.First; node != null; node = node.Next)
                {
                    if (node.Value.品詞Lint判定("要素", "", null) == true)
                    {
                        foreach (SpChunk chunk符号 in node.Value.符号チャンクリスト)
                        {
                            string str要素 = chunk符号.全角表層形;
                            if (sp符号辞書.dic正符号表.ContainsKey(str要素))
                            {
                                string str符号 = node.Value.全角表層形;
                                //  符号が異なる場合
                                if (sp符号辞書.dic正符号表.ContainsKey(str要素) &&
                                    sp符号辞書.dic正符号表[str要素] != str符号)
                                {
                                    string str正符号 = sp符号辞書.dic正符号表[str要素];
                                    node.Value.エラーメッセージ += ":エラー「" + str正符号 + str要素 + "」";
                                }
                            }
                        }
                    }
                    if (node.Value.品詞Lint判定("要素", "単独", null) == true)
                    {
                        string str要素 = node.Value.全角表層形;
                        if (sp符号辞書.dic正要素表.ContainsKey(str要素))
                        {
                            string str正符号 = sp符号辞書.dic正要素表[str要素];
                            node.Value.エラーメッセージ += ":符号「" + str正符号 + "」";
                        }
                    }
                    if (node.Value.品詞Lint判定("", null, null) == true)
                    {
                        foreach (SpChunk chunk要素 in node.Value.要素チャンクリスト)
                        {
                            string str要素 = chunk要素.全角表層形;
                            string str符号 = node.Value.全角表層形;
                            //  【符号の説明】にしか出現しない符号
                            if (sp符号辞書.dic出現位置.ContainsKey(str符号) &&
                                sp符号辞書.dic出現回数.ContainsKey(str符号) &&
                                sp符号辞書.dic出現回数[str符号] == 1 &&
                                sp符号辞書.dic出現位置[str符号] == "【符号の説明】")
                            {
                                node.Value.エラーメッセージ += ":未使用「" + str要素 + str符号 + "」";
                            }
                        }
                    }
                }
                深層チャンク反映();
            }
            catch (Exception)
            {
            }
        }
        //============================================================================================
        //  深層チャンクの結果を親チャンクに反映
        //============================================================================================
        private void 深層チャンク反映()
        {
            try
            {
                for (LinkedListNode<SpChunk> node = 深層チャンク.First; node != null; node = node.Next)
                {
                    SpChunk chunk = node.Value.Parent;
                    chunk.エラーメッセージ += node.Value.エラーメッセージ;
                    chunk.品詞Lint = node.Value.品詞Lint;
                    chunk.品詞Lint1 = node.Value.品詞Lint1;
                    chunk.品詞Lint2 = node.Value.品詞Lint2;
                }
            }
            catch (Exception)
            {
            }
        }
        //============================================================================================
        //  用語未サポートの判定
        //============================================================================================
        public void サポート要件判定(ReferenceNumbers sp符号辞書)
        {
            try
            {
                for (LinkedListNode<SpChunk> node = 深層チャンク.First; node != null; node = node.Next)
                {
                    if (node.Value.品詞Lint判定("", null, null) == true &&
                        sp符号辞書.dic単独要素表.ContainsKey(node.Value.全角表層形) == false &&
                        sp符号辞書.dic要素表.ContainsKey(node.Value.全角表層形) == false)
                    {
                        node.Value.エラーメッセージ += ":未サポート" + node.Value.表層形;
                    }
                }
                深層チャンク反映();
            }
            catch (Exception)
            {
            }
        }
        //============================================================================================
        //  符号・要素をマークする
        //============================================================================================
        public void 符号要素マーク(Stopwatch[] sw)
        {
            try
            {
                //  段落が数式、表、図形であれば評価不要
                if (isText() == false)
                {
                    return;
                }
                if (記載.Length == 0)
                {
                    return;
                }
                if (チャンク.Count == 0)
                {
                    return;
                }
                foreach (SpChunk chunk in チャンク)
                {
                    if ((chunk.brackets.Length == 0 && chunk.品詞Lint.Length > 0) ||
                        chunk.brackets.Length != 0)
                    {
                        if (chunk.品詞Lint判定("要素", "", null) == true)
                        {
                            sw[19].Start();
                            Range range = chunk.SetText2Rng();
                            sw[19].Stop();
                            range.Shading.BackgroundPatternColor = WdColor.wdColorLightTurquoise;
                            if (chunk.エラーメッセージ.Length > 0)
                            {
                                AddComment(range, chunk.エラーメッセージ, (WdColor)0x00FFDFFF);
                            }
                        }
                        else
                        if (chunk.品詞Lint判定("", null, null) == true)
                        {
                            sw[19].Start();
                            Range range = chunk.SetText2Rng();
                            sw[19].Stop();
                            range.Shading.BackgroundPatternColor = WdColor.wdColorLightGreen;
                            if (chunk.エラーメッセージ.Length > 0)
                            {
                                AddComment(range, chunk.エラーメッセージ, (WdColor)0x00FFDFFF);
                            }
                        }
                        else
                        if (chunk.品詞Lint判定("要素", "単独", null) == true)
                        {
                            sw[19].Start();
                            Range range = chunk.SetText2Rng();
                            sw[19].Stop();
                            if (chunk.エラーメッセージ.Length > 0)
                            {
                                range.Shading.BackgroundPatternColor = WdColor.wdColorGray10;
                            }
                        }
                        else
                        if (chunk.品詞Lint判定("", null, null) == true)
                        {
                            sw[19].Start();
                            Range range = chunk.SetText2Rng();
                            sw[19].Stop();
                            range.Shading.BackgroundPatternColor = (WdColor)0x00DFFFFF;
                        }
                        else
                        if (chunk.品詞Lint判定("", null, null) == true)
                        {
                            sw[19].Start();
                            Range range = chunk.SetText2Rng();
                            sw[19].Stop();
                            range.Shading.BackgroundPatternColor = (WdColor)0x00DFDFFF;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        //============================================================================================
        //  サポート要件をマークする
        //	「特許請求の範囲」用
        //============================================================================================
        public void サポート要件マーク(Stopwatch[] sw)
        {
            try
            {
                //  段落が数式、表、図形であれば評価不要
                if (isText() == false)
                {
                    return;
                }
                if (記載.Length == 0)
                {
                    return;
                }
                if (チャンク.Count == 0)
                {
                    return;
                }
                foreach (SpChunk chunk in チャンク)
                {
                    if ((chunk.brackets.Length == 0 && chunk.品詞Lint.Length > 0) ||
                        chunk.brackets.Length != 0)
                    {
                        if (chunk.品詞Lint判定("要素", "", null) == true)
                        {
                            sw[19].Start();
                            Range range = chunk.SetText2Rng();
                            sw[19].Stop();
                            range.Shading.BackgroundPatternColor = WdColor.wdColorLightTurquoise;
                            if (chunk.エラーメッセージ.Length > 0)
                            {
                                AddComment(range, chunk.エラーメッセージ, (WdColor)0x00FFDFFF);
                            }
                        }
                        else
                        if (chunk.品詞Lint判定("", null, null) == true)
                        {
                            sw[19].Start();
                            Range range = chunk.SetText2Rng();
                            sw[19].Stop();
                            range.Shading.BackgroundPatternColor = WdColor.wdColorLightGreen;
                            if (chunk.エラーメッセージ.Length > 0)
                            {
                                AddComment(range, chunk.エラーメッセージ, (WdColor)0x00FFDFFF);
                            }
                        }
                        else
                        if (chunk.品詞Lint判定("要素", "単独", null) == true ||
                            chunk.品詞Lint判定("要素", "発明の名称", null) == true)
                        {
                            sw[19].Start();
                            Range range = chunk.SetText2Rng();
                            sw[19].Stop();
                            range.Shading.BackgroundPatternColor = WdColor.wdColorLightTurquoise;
                            if (chunk.エラーメッセージ.Length > 0)
                            {
                                AddComment(range, chunk.エラーメッセージ, (WdColor)0x00FFDFFF);
                            }
                        }
                        else
                        if (chunk.品詞Lint判定("", null, null) == true)
                        {
                            sw[19].Start();
                            Range range = chunk.SetText2Rng();
                            sw[19].Stop();
                            range.Shading.BackgroundPatternColor = WdColor.wdColorLightYellow;
                            if (chunk.エラーメッセージ.Length > 0)
                            {
                                AddComment(range, chunk.エラーメッセージ, (WdColor)0x00FFDFFF);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        //============================================================================================
        //  先行詞のマーク
        //============================================================================================
        public void 先行詞マーク(Stopwatch[] sw)
        {
            try
            {
                //  段落が数式、表、図形であれば評価不要
                if (isText() == false)
                {
                    return;
                }
                if (記載.Length == 0)
                {
                    return;
                }
                if (チャンク.Count == 0)
                {
                    return;
                }
                foreach (SpChunk chunk in チャンク)
                {
                    if (chunk.brackets.Length == 0)
                    {
                        if (chunk.品詞Lint判定("*", "*", "先行詞") == true)
                        {
                            sw[19].Start();
                            Range range = chunk.SetText2Rng();
                            sw[19].Stop();
                            if ((chunk.先行詞状態 & SpClaim.clWarning) != 0)
                            {
                                range.Shading.BackgroundPatternColor = WdColor.wdColorGray10;
                            }
                            else
                            {
                                range.Shading.BackgroundPatternColor = WdColor.wdColorLightTurquoise;
                            }
                            if (chunk.エラーメッセージ.Length > 0)
                            {
                                AddComment(range, chunk.エラーメッセージ, (WdColor)0x00FFDFDF);
                            }
                        }
                        else
                        if (chunk.品詞Lint判定("", null, null) == true ||
                            chunk.品詞Lint判定("*", "*", "被前記") == true)
                        {
                            sw[19].Start();
                            Range range = chunk.SetText2Rng();
                            sw[19].Stop();
                            if ((chunk.先行詞状態 & SpClaim.clError) != 0)
                            {
                                range.Shading.BackgroundPatternColor = (WdColor)0x00E2C5E6;
                            }
                            else
                            {
                                range.Shading.BackgroundPatternColor = WdColor.wdColorLightGreen;
                            }
                            if (chunk.エラーメッセージ.Length > 0)
                            {
                                AddComment(range, chunk.エラーメッセージ, (WdColor)0x00FFDFDF);
                            }
                        }
                        else
                        if (chunk.品詞Lint判定("", null, null) == true)
                        {
                            sw[19].Start();
                            Range range = chunk.SetText2Rng();
                            sw[19].Stop();
                            range.Shading.BackgroundPatternColor = WdColor.wdColorLightYellow;
                            if (chunk.エラーメッセージ.Length > 0)
                            {
                                AddComment(range, chunk.エラーメッセージ, (WdColor)0x00FFDFDF);
                            }
                        }
                        else
                        if (chunk.品詞Lint判定("要素", "発明の名称", null) == true)
                        {
                            sw[19].Start();
                            Range range = chunk.SetText2Rng();
                            sw[19].Stop();
                            range.Shading.BackgroundPatternColor = WdColor.wdColorGray10;
                            if (chunk.エラーメッセージ.Length > 0)
                            {
                                AddComment(range, chunk.エラーメッセージ, (WdColor)0x00FFDFDF);
                            }
                        }
                        else
                        if (chunk.品詞Lint判定("要素", "*", null) == true)
                        {
                            sw[19].Start();
                            Range range = chunk.SetText2Rng();
                            sw[19].Stop();
                            range.Shading.BackgroundPatternColor = WdColor.wdColorGray10;
                            if (chunk.エラーメッセージ.Length > 0)
                            {
                                AddComment(range, chunk.エラーメッセージ, (WdColor)0x00FFDFDF);
                            }
                        }
                        if (chunk.品詞Lint判定("*", "曖昧", null) == true)
                        {
                            sw[19].Start();
                            Range range = chunk.SetText2Rng();
                            sw[19].Stop();
                            range.Shading.BackgroundPatternColor = WdColor.wdColorGray10;
                            if (chunk.エラーメッセージ.Length > 0)
                            {
                                AddComment(range, chunk.エラーメッセージ, (WdColor)0x00FFDFFF);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        //============================================================================================
        //  コメント追加処理
        //============================================================================================
        public void AddComment(Range range, string msg, WdColor wdColor)
        {
            if (range != null)
            {
                range.Shading.Texture = WdTextureIndex.wdTextureNone;
                range.Shading.ForegroundPatternColor = WdColor.wdColorAutomatic;
                range.Shading.BackgroundPatternColor = wdColor;
                wDocument.Comments.Add(range, msg).Author = "AppLint";
            }
        }
        //============================================================================================
        //  チャンクリストを結合してデバッグ表示する
        //============================================================================================
        public string debugOut2(LinkedList<SpChunk> a_ChunkList)
        {
            string retStr = "";
            retStr += 書類名 + 項目名 + 段落番号;

            foreach (SpChunk chunk in a_ChunkList)
            { //デバッグ表示
                retStr += " " + chunk.debugOut();
            }
            return retStr;
        }
        //============================================================================================
        //  ノードを別のノードに追加
        //============================================================================================
        private void 前ノード追加(LinkedListNode<SpChunk> node)
        {
            if (node != null && node.Previous != null)
            {
                node.Value.addPrev(node.Previous.Value);
                ノード削除(node.Previous);
            }
        }
        private void 次ノード追加(LinkedListNode<SpChunk> node)
        {
            if (node != null && node.Next != null)
            {
                node.Value.add(node.Next.Value);
                ノード削除(node.Next);
            }
        }
        private void ノード削除(LinkedListNode<SpChunk> node)
        {
            if (node != null)
            {
                チャンク.Remove(node);
                node.Value.Dispose();
            }
        }
        //===================================================================================================
        //  IDisposable
        //===================================================================================================
        private bool disposedValue = false; // 重複する呼び出しを検出するには

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    for (LinkedListNode<SpChunk> node = チャンク.Last; node != null; node = node.Previous)
                    {
                        node.Value.Dispose();
                    }
                    for (LinkedListNode<SpChunk> node = チャンク.Last; node != null; node = node.Previous)
                    {
                        チャンク.Remove(node);
                    }
                    チャンク.Clear();
                    m_CitationList.Clear();
                    m_titleCitationList.Clear();
                }
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
