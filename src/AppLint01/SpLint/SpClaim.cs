/*
 * Represents one patent claim in a Word document and checks its wording. The constructor reads the
 * claim number from the heading text, and addParagraph collects the body paragraphs whose item
 * name matches that heading. Later passes then run the MeCab tagger over each paragraph, merge the
 * paragraphs' chunks into a surface list (チャンク) and a deep list (深層チャンク), and read citation
 * phrases from the surface list to fill m_CitationList and the multi-claim flags. The checks walk
 * the deep list and look up earlier claims through the shared SpClaimList to test 前記 antecedents,
 * citations, titles and vague words. Results go back to the surface chunks and into Word as
 * shading and comments.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Word;
using NMeCab.Specialized;
using Microsoft.VisualBasic;

namespace AppLint01.SpLint {
    /// <summary>
    /// Holds one claim's paragraphs, chunk lists and element tables. Other claims in the shared
    /// list read this object's flags and dic要素表 when they trace citations.
    /// </summary>
    class SpClaim : IDisposable {
        /// <summary>
        /// Built in the constructor and matches either full-width or ASCII digits inside the claim
        /// heading brackets.
        /// </summary>
        Regex m_rxClaim;
        /// <summary>
        /// The Word document that AddComment adds review comments to.
        /// </summary>
        Microsoft.Office.Interop.Word.Document wDocument;

        /// <summary>
        /// Antecedent state bits. The low four bits (mask 15) hold one count state: 1 means not
        /// present, 2 means first occurrence, 4 second, 8 later. The bits from 16 upward are flags,
        /// and CountUp keeps them with mask 496.
        /// </summary>
        public const int clNotExist = 1;  //1
        public const int clFirst = 2;     //2
        public const int clSecond = 4;    //4
        public const int clAfterSecond = 8;   //8
        /// <summary>
        /// A flag bit that 先行詞状態探索 carries over from cited claims into the combined state.
        /// </summary>
        public const int clMultiNZ = 16;      //16
        /// <summary>
        /// Set by 先行詞カウント on an occurrence that is itself an antecedent, not a 被前記 reference.
        /// </summary>
        public const int clAntecedentBasis = 32;//32
        /// <summary>
        /// Set by 前記チェック on every element it evaluates after a 前記.
        /// </summary>
        public const int clZenki = 64;//64
        /// <summary>
        /// Marks an element that cannot be traced. It is also the value 前記チェック stores for an
        /// element missing from any one cited claim.
        /// </summary>
        public const int clError = 128;//128
        /// <summary>
        /// Set when an antecedent occurs for the second time or later, which makes the reference
        /// ambiguous.
        /// </summary>
        public const int clWarning = 256;//256

        /// <summary>
        /// Maps an element string to the citation chain where it was not found. For example, claim
        /// 3 citing claims 1 and 2 and missing the element in both stores "1,2". An earlier claim's
        /// own chain is added in parentheses in front of its number.
        /// </summary>
        public Dictionary<string, string> dicエラー要素表 { get; set; }
        /// <summary>
        /// Maps an element string to its state bits. A value whose low four bits are 0 means
        /// registered but not yet evaluated, and 先行詞状態探索 then recurses into this claim.
        /// </summary>
        public Dictionary<string, int> dic要素表 { get; set; }
        /// <summary>
        /// Scratch table that 前記チェック rebuilds for each cited claim while it intersects the
        /// inherited elements.
        /// </summary>
        public Dictionary<string, int> dic2要素表 { get; set; }
        /// <summary>
        /// Stays 0 when the heading has no number. Valid citations are 1 up to this value minus 1,
        /// and they index m_請求項 at citation-1.
        /// </summary>
        public int m_請求項番号 { get; set; }
        /// <summary>
        /// Set in 引用部分解析 by ORing in each parsed Citation's flag. Later claims read it to decide
        /// whether they reference a multiple-dependent claim.
        /// </summary>
        public bool m_マルチクレーム {
            get; set;
        }
        public bool m_マルチクレーム参照 { get; set; }
        public bool m_マルチマルチクレーム { get; set; }
        public bool m_マルチマルチクレーム参照 { get; set; }
        /// <summary>
        /// When true, the analysis and check methods return early, and 連番チェック shades the claim and
        /// comments on it.
        /// </summary>
        public bool m_連番エラー { get; set; }
        /// <summary>
        /// Heading text of the claim. addParagraph compares it with each paragraph's 項目名, so
        /// paragraphs join only the claim whose heading text matches exactly.
        /// </summary>
        public string 項目 {
            get; set;
        }
        public Range 項目領域 {
            get; set;
        }
        /// <summary>
        /// Shared list of all claims. Flags and tables read from earlier entries are whatever those
        /// claims hold at the time of the call.
        /// </summary>
        public SpClaimList m_sp請求項リスト { get; set; }
        public string m_発明の名称 { get; set; }
        public string m_エラーメッセージ { get; set; }

        public List<SpParagraph> m_paragraphList = new List<SpParagraph>();
        /// <summary>
        /// Unique claim numbers cited anywhere in this claim, in first-seen order, filled by
        /// 引用部分解析.
        /// </summary>
        public List<int> m_CitationList = new List<int>();
        public List<int> m_titleCitationList = new List<int>();
        /// <summary>
        /// Surface chunks of all paragraphs in order. These are the same SpChunk objects as in each
        /// paragraph, so edits here change the paragraphs' chunks too.
        /// </summary>
        public LinkedList<SpChunk> チャンク = new LinkedList<SpChunk>();
        /// <summary>
        /// Deep chunks gathered from the paragraphs by 深層チャンク生成. All antecedent and citation checks
        /// work on this list.
        /// </summary>
        public LinkedList<SpChunk> 深層チャンク = new LinkedList<SpChunk>();
        public List<Citation> 引用部分リスト = new List<Citation>();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="aDocument"></param>
        /// <param name="a項目領域"></param>
        /// <param name="a請求項リスト"></param>
        public SpClaim(Microsoft.Office.Interop.Word.Document aDocument, Microsoft.Office.Interop.Word.Range a項目領域, SpClaimList a請求項リスト) {
            this.wDocument = aDocument;
            this.m_paragraphList.Clear();
            this.m_請求項番号 = 0;
            this.dicエラー要素表 = new Dictionary<string, string>();
            this.dicエラー要素表.Clear();
            this.dic要素表 = new Dictionary<string, int>();
            this.dic要素表.Clear();
            this.dic2要素表 = new Dictionary<string, int>();
            this.dic2要素表.Clear();
            this.m_発明の名称 = "";
            this.m_エラーメッセージ = "";
            this.m_CitationList.Clear();
            this.m_titleCitationList.Clear();

            this.項目領域 = a項目領域;
            this.m_sp請求項リスト = a請求項リスト;

            // A null heading range gives an empty heading, so the regex below finds no number and
            // m_請求項番号 stays 0.
            if (this.項目領域 == null) {
                this.項目 = "";
            } else {
                this.項目 = this.項目領域.Text;
            }
            this.チャンク.Clear();
            this.深層チャンク.Clear();
            this.m_マルチクレーム = false;
            this.m_マルチクレーム参照 = false;
            this.m_マルチマルチクレーム = false;
            this.m_マルチマルチクレーム参照 = false;
            this.m_連番エラー = false;

            this.m_rxClaim = new Regex(@"【請求項(?<number>[０-９0-9]+)】",
                RegexOptions.IgnoreCase | RegexOptions.Compiled);
            Match m = this.m_rxClaim.Match(this.項目);
            if (m.Success) {
                string strClaimNum = m.Groups["number"].Value;
                if (strClaimNum.Length > 0) {
                    // StrConv to Narrow turns full-width digits into ASCII before parsing. For
                    // example, "【請求項１２】" gives "１２", then "12", then 12. A digit run too long for
                    // int makes int.Parse throw OverflowException.
                    this.m_請求項番号 = int.Parse(Strings.StrConv(strClaimNum, VbStrConv.Narrow, 0));
                }
            }
            引用部分リスト.Clear();
        }

        /// <summary>
        /// クレアーム情報をクリアー
        /// </summary>
        public void Clear() {
            this.dicエラー要素表.Clear();
            this.dic要素表.Clear();
            this.dic2要素表.Clear();
            this.m_発明の名称 = "";
            this.m_エラーメッセージ = "";
            this.m_CitationList.Clear();
            this.m_titleCitationList.Clear();
            this.チャンク.Clear();
            this.深層チャンク.Clear();
            this.m_マルチクレーム = false;
            this.m_マルチクレーム参照 = false;
            this.m_マルチマルチクレーム = false;
            this.m_マルチマルチクレーム参照 = false;
            this.m_連番エラー = false;
            this.引用部分リスト.Clear();
        }

        /// <summary>
        /// paragraphのリストに追加
        /// </summary>
        /// <param name="spParagraph"></param>
        /// <returns></returns>
        public bool addParagraph(SpParagraph spParagraph) {
            // Accepts a paragraph only if its item name equals this heading and it has a text
            // range. Because of this, 記載マーキング can use 記載領域 without a null check. Otherwise it
            // returns false and adds nothing.
            if (spParagraph.項目名 == this.項目 && spParagraph.記載領域 != null) {
                m_paragraphList.Add(spParagraph);
                return true;
            } else {
                return false;
            }
        }

        /// <summary>
        /// 形態素解析の主処理部
        /// </summary>
        /// <param name="sw"></param>
        /// <param name="mecab"></param>
        public void 形態素解析(Stopwatch[] sw, MeCabIpaDicTagger mecab) {
            if (this.m_連番エラー == true) return;

            // Passed by ref through the paragraphs in order, so the comma or period state left by
            // one paragraph's 句点後の記載 carries into the next.
            bool bCommaState = false;
            for (int i = 0; i < this.m_paragraphList.Count; i++) {
                SpParagraph sp = this.m_paragraphList[i];
                sp.形態素解析(sw, mecab);
                sp.句点後の記載(ref bCommaState);
            }
            //発明の名称の抽出
            this.m_発明の名称 = string.Empty;
            // Runs from the last paragraph to the first. Each 発明の名称Join receives the title found
            // so far, and only a non-empty result replaces it. Each paragraph's preamble is
            // therefore checked against the title as known after that paragraph and the ones after
            // it.
            for (int i = this.m_paragraphList.Count - 1; i >= 0; i--) {
                SpParagraph sp = this.m_paragraphList[i];
                string 発明の名称 = sp.発明の名称Join(this.m_発明の名称);
                if (発明の名称.Length > 0) {
                    this.m_発明の名称 = 発明の名称;
                }
                //発明の名称のチェック
                sp.プリアンブル評価(this.m_発明の名称);
            }
        }

        /// <summary>
        /// 請求項のチャンクをリセットする。
        /// </summary>
        public void initialize() {
            // Delegates the chunk reset to each paragraph in order. A claim with a numbering error
            // is left untouched.
            if (this.m_連番エラー == true) return;

            for (int i = 0; i < this.m_paragraphList.Count; i++) {
                this.m_paragraphList[i].initialize();
            }
        }

        /// <summary>
        /// 文単位のチャンクからの表層チャンク生成
        /// </summary>
        public void 表層チャンク生成() {
            // The list is cleared before the error check, so a claim with a numbering error ends
            // with an empty チャンク and the later scans find nothing.
            this.チャンク.Clear();
            if (this.m_連番エラー == true) return;

            foreach (SpParagraph sp in this.m_paragraphList) {
                foreach (SpChunk chunk in sp.チャンク) {
                    this.チャンク.AddLast(chunk);
                }
            }
        }

        /// <summary>
        /// 請求項の連番チェック
        /// </summary>
        public void 連番チェック() {
            // Only reports: a comment on the heading plus light-yellow shading on every paragraph
            // of the claim.
            if (this.m_連番エラー == true) {
                this.AddComment項目("請求項が昇順に連続していません。" + this.項目, WdColor.wdColorAutomatic);
                this.記載マーキング(WdColor.wdColorLightYellow);
            }
        }

        /// <summary>
        /// 請求項の深層チャンク生成
        /// </summary>
        public void 深層チャンク生成() {
            // Cleared first, as in 表層チャンク生成, so a claim with an error has no deep chunks.
            this.深層チャンク.Clear();

            if (this.m_連番エラー == true) return;

            foreach (SpParagraph sp in this.m_paragraphList) {
                // Each paragraph builds its own deep chunks first, then they are appended in
                // paragraph order.
                sp.深層チャンク生成();
                foreach (SpChunk chunk in sp.深層チャンク) {
                    this.深層チャンク.AddLast(chunk);
                }
            }
        }
        /// <summary>
        /// 引用部分の解析主処理
        /// </summary>
        public void 引用部分解析() {
            //単位チャンクの入出力解析
            LinkedListNode<SpChunk> node = this.チャンク.First;
            // Discards tags and citation numbers left on chunks by an earlier run, so running the
            // analysis again starts from a clean state.
            for (node = this.チャンク.First; node != null; node = node.Next) {
                if (node.Value.品詞Lint判定(string.Empty)) {
                    //前段階の解析結果破棄
                    node.Value.品詞Lint設定(string.Empty, string.Empty, string.Empty);
                    if (node.Value.m_CitationList.Count > 0) node.Value.m_CitationList.Clear();
                }
            }
            node = this.チャンク.First;
            while (node != null) {
                // Stays empty. The phrase branch below attaches this empty list to the chunk that
                // follows the phrase.
                List<int> numbers = new List<int>();
                numbers.Clear();

                // The phrases are tried in this order, so "ことを特徴とする" is matched before its suffix
                // "特徴とする". On a match, node has already moved past the phrase's chunks, which are
                // tagged 引用部.
                if (文字列判定(ref node, "ことを特徴とする", "引用部")
                    || 文字列判定(ref node, "特徴とする", "引用部")
                    || 文字列判定(ref node, "実行させるための", "引用部")
                    || 文字列判定(ref node, "機能させるための", "引用部")) {
                    //引用部の解析
                    if (node == null) break;
                    引用先設定(ref node, numbers);
                    // The chunk after the phrase is scanned on the next pass without advancing,
                    // because 引用先設定 does not move node.
                    continue;
                } else if (node.Value.isPartOfSpeech("名詞", null, null, null, @"^(請求項|請求の範囲)$") == true) {
                    Citation citation = new Citation(ref node);
                    // A null node請求項 means no citation was recognised at this noun, and the
                    // Citation is disposed.
                    if (citation.node請求項 != null) {
                        //非引用部の解析
                        引用部分リスト.Add(citation);
                        citation.エラーメッセージ設定();
                        int n引用Count = citation.m_CitationList.Count;
                        for (int i = 0; i < n引用Count; i++) {
                            int iCitationNumber = citation.m_CitationList[i];
                            // Only references to earlier claims can inherit their multi-claim
                            // flags. Other numbers are reported by 引用要素チェック.
                            if ((1 <= iCitationNumber) && (iCitationNumber < this.m_請求項番号)) {
                                //請求項間のチェック
                                if (this.m_sp請求項リスト.m_請求項[iCitationNumber - 1].m_マルチクレーム
                                    || this.m_sp請求項リスト.m_請求項[iCitationNumber - 1].m_マルチクレーム参照) {
                                    citation.m_マルチクレーム参照 = true;
                                }
                                if (this.m_sp請求項リスト.m_請求項[iCitationNumber - 1].m_マルチマルチクレーム
                                    || this.m_sp請求項リスト.m_請求項[iCitationNumber - 1].m_マルチマルチクレーム参照) {
                                    citation.m_マルチマルチクレーム参照 = true;
                                }
                            }
                        }
                        //請求項へ請求項リストのプロモーション
                        foreach (int c in citation.m_CitationList) {
                            if (!this.m_CitationList.Contains(c)) {
                                this.m_CitationList.Add(c);
                            }
                        }
                        this.m_マルチクレーム |= citation.m_マルチクレーム;
                        this.m_マルチクレーム参照 |= citation.m_マルチクレーム参照;
                        this.m_マルチマルチクレーム参照 |= citation.m_マルチマルチクレーム参照;
                        // A citation counts as multi-multi when it is itself multiple-dependent
                        // and also refers to a multiple-dependent claim. It must be computed
                        // before the next line ORs it into the claim.
                        citation.m_マルチマルチクレーム |= citation.m_マルチクレーム & citation.m_マルチクレーム参照;
                        this.m_マルチマルチクレーム |= citation.m_マルチマルチクレーム;
                        //引用先の有無によるスキップ
                        if (citation.m_CitationList.Count > 0) {
                            //次ノードサーチ
                            if (node == null) break;
                            // The next noun or alphabet chunk gets this citation's number list. On
                            // success the loop restarts at the current node without advancing. If
                            // no such chunk remains, it falls through to node.Next.
                            if (引用先設定(ref node, citation.m_CitationList))
                                continue;
                        }
                    } else {
                        citation.Dispose();
                    }
                }
                //次ノードサーチ
                if (node == null) break;
                node = node.Next;
            }
        }

        /// <summary>
        /// 文字列判定
        /// </summary>
        /// <param name="a_node"></param>
        /// <param name="str0"></param>
        /// <param name="a_品詞Lint"></param>
        /// <returns></returns>
        private bool 文字列判定(ref LinkedListNode<SpChunk> a_node, string str0, string a_品詞Lint = "") {
            // Joins chunk surfaces starting at a_node and fails as soon as the joined text is
            // longer than str0 or is not a prefix of it. For example, with str0 "特徴とする" and chunks
            // "特徴", "と", "する", the third chunk completes the match. On failure, a_node is left
            // unchanged.
            string str = "";
            for (LinkedListNode<SpChunk> node = a_node; node != null; node = node.Next) {
                str += node.Value.全角表層形;
                if (str.Length > str0.Length) {
                    return false;
                }
                if (str.Length < str0.Length) {
                    if (str0.Substring(0, str.Length) != str) {
                        return false;
                    }
                } else {
                    if (str == str0) {
                        // Tags every chunk from the first to the matching one with a_品詞Lint, then
                        // moves a_node to the chunk after the phrase.
                        while (true) {
                            a_node.Value.品詞Lint設定(a_品詞Lint, "", "");
                            if (a_node == node) break;
                            a_node = a_node.Next;
                        }
                        a_node = node.Next;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 引用先設定処理
        /// </summary>
        /// <param name="a_node"></param>
        /// <param name="a_CitationList"></param>
        /// <returns></returns>
        private bool 引用先設定(ref LinkedListNode<SpChunk> a_node, List<int> a_CitationList) {
            // Finds the first noun or alphabet-symbol chunk from a_node onward and gives it the
            // list by reference. Every chunk given the same list shares one List<int>. a_node
            // itself is never moved.
            for (LinkedListNode<SpChunk> node = a_node; node != null; node = node.Next) {
                if (node != null) {
                    if (node.Value.isPartOfSpeech("名詞", null, null, null, null)
                        || node.Value.isPartOfSpeech("記号", "アルファベット", null, null, null)) {
                        node.Value.m_CitationList = a_CitationList;
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 引用要素のチェック
        /// </summary>
        public void 引用要素チェック() {
            if (this.m_連番エラー == true) return;
            LinkedListNode<SpChunk> node;
            // Walks the deep chunks from last to first.
            for (node = this.深層チャンク.Last; node != null; node = node.Previous) {
                if (node.Value.品詞Lint判定("") == true) {
                    string str = "";
                    foreach (int citation in node.Value.m_CitationList) {
                        // For each valid earlier cited claim whose title differs from this chunk's
                        // surface, the number is collected. For example, claim 4 citing 1 and 3
                        // with claim 3's title differing produces ":発明の名称または要素が請求項3と相違".
                        if ((1 <= citation) && (citation < this.m_請求項番号)) {
                            if (this.m_sp請求項リスト.m_請求項[citation - 1].m_発明の名称 != node.Value.全角表層形) {
                                str += citation + ",";
                            }
                        }
                    }
                    if (str.Length > 0) {
                        str = str.Substring(0, str.Length - 1);
                        node.Value.エラーメッセージ += ":発明の名称または要素が請求項" + str + "と相違";
                    }
                }
                if (node.Value.品詞Lint判定("引用部", "請求項") && node.Value.m_CitationList.Count > 0) {
                    string str = "";
                    foreach (int a in node.Value.m_CitationList) {
                        // Numbers below 1, or equal to or above this claim's own number, are
                        // invalid. For example, claim 3 citing 3 and 5 reports "3,5".
                        if (a < 1 || this.m_請求項番号 <= a) {
                            str += a + ",";
                        }
                    }
                    if (str != "") {
                        str = str.Substring(0, str.Length - 1);
                        node.Value.エラーメッセージ += ":引用する項番号" + str + "が不正";
                    }
                    // Reported only on citation chunks. Multi-multi takes precedence over a
                    // multi-multi reference, and at most one of the two is added.
                    if (this.m_マルチマルチクレーム) {
                        node.Value.エラーメッセージ += ":マルチマルチクレーム";
                    } else if (this.m_マルチマルチクレーム参照) {
                        node.Value.エラーメッセージ += ":マルチマルチクレーム参照";
                    }

                }
            }
        }
        /// <summary>
        /// 曖昧語のチェック
        /// </summary>
        public void 曖昧語チェック() {
            if (this.m_連番エラー == true) return;
            LinkedListNode<SpChunk> node;
            for (node = this.深層チャンク.Last; node != null; node = node.Previous) {
                // Appends a vague-wording message to each deep chunk that 品詞Lint判定 accepts for the
                // tag pair ("*", "曖昧").
                if (node.Value.品詞Lint判定("*", "曖昧")) {
                    node.Value.エラーメッセージ += ":「" + node.Value.全角表層形 + "」範囲を曖昧にし得る表現。";
                }
            }
        }
        /// <summary>
        /// 発明の名称のチェック
        /// </summary>
        /// <param name="aエラーメッセージ"></param>
        public void 発明の名称チェック(string aエラーメッセージ) {
            if (this.m_連番エラー == true) return;
            LinkedListNode<SpChunk> node;
            for (node = this.深層チャンク.First; node != null; node = node.Next) {
                // Appends the given message to every deep chunk tagged as a 要素 of kind 発明の名称. The
                // caller decides the message text.
                if (node.Value.品詞Lint判定("要素", "発明の名称"))
                    node.Value.エラーメッセージ += aエラーメッセージ;
            }
        }
        /// <summary>
        /// 前記のチェック
        /// </summary>
        public void 前記チェック() {
            // Any exception inside is caught and discarded, so the check just stops at the point
            // where the exception occurred.
            try {
                if (this.m_連番エラー == true) {
                    return;
                }
                int iState;
                LinkedListNode<SpChunk> node前記 = null;

                // First pass: the union of the element tables of all valid earlier cited claims.
                // Empty keys are skipped, and the first value seen for a key is kept.
                foreach (int citation in this.m_CitationList) {
                    if ((1 <= citation) && (citation < this.m_請求項番号)) {
                        foreach (KeyValuePair<string, int> kv in this.m_sp請求項リスト.m_請求項[citation - 1].dic要素表) {
                            if ((kv.Key.Length > 0) && !this.dic要素表.ContainsKey(kv.Key)) {
                                this.dic要素表.Add(kv.Key, kv.Value);
                            }
                        }
                    }
                }

                // Second pass: for each cited claim, entries that claim also has keep their value,
                // and entries it lacks become clError. For example, with claims 1 and 2 cited and
                // "軸" only in claim 1, "軸" ends as exactly clError. Once an entry is clError it
                // stays clError.
                foreach (int citation in this.m_CitationList) {
                    if ((1 <= citation) && (citation < this.m_請求項番号)) {
                        this.dic2要素表.Clear();

                        foreach (KeyValuePair<string, int> kv in this.dic要素表) {
                            if (this.m_sp請求項リスト.m_請求項[citation - 1].dic要素表.ContainsKey(kv.Key)) {
                                if (!this.dic2要素表.ContainsKey(kv.Key)) {
                                    this.dic2要素表.Add(kv.Key, kv.Value);
                                } else {
                                    this.dic2要素表[kv.Key] |= kv.Value;
                                }
                            } else {
                                if (!this.dic2要素表.ContainsKey(kv.Key)) {
                                    this.dic2要素表.Add(kv.Key, clError);
                                } else {
                                    this.dic2要素表[kv.Key] = clError;
                                }
                            }
                        }
                        this.dic要素表.Clear();
                        foreach (KeyValuePair<string, int> kv in this.dic2要素表) {
                            this.dic要素表.Add(kv.Key, kv.Value);
                        }
                    }
                }

                string str = string.Empty;
                iState = 0;

                // 単一クレーム内の複数Node間のチェック
                for (LinkedListNode<SpChunk> node = this.深層チャンク.First; node != null; node = node.Next) {
                    // Untagged chunks are retagged as standalone elements so that they also take
                    // part in the antecedent check.
                    if (node.Value.品詞Lint == "非要素") {
                        node.Value.品詞Lint設定("要素", "単独", null);
                    }
                }
                for (LinkedListNode<SpChunk> node = this.深層チャンク.First; node != null; node = node.Next) {
                    // A comma or period ends the scope of a pending 前記, so 前記 only governs
                    // elements in its own clause.
                    if (node.Value.isPartOfSpeech("記号", "読点", null, null, null) || node.Value.isPartOfSpeech("記号", "句点", null, null, null)) {
                        node前記 = null;
                    }
                    switch (node.Value.品詞Lint) {
                    // Two 前記 chunks in a row are flagged. The latest one becomes the pending 前記
                    // and its state is reset to 0.
                    case "前記":
                        if (node.Previous != null) {
                            if (node.Previous.Value.品詞Lint == "前記") {
                                node.Value.エラーメッセージ += ":前記が重複しています";
                            }
                        }
                        str = string.Empty;
                        node前記 = node;
                        node前記.Value.先行詞状態 = 0;
                        break;
                    case "要素":
                        string str要素 = node.Value.全角表層形;
                        str = string.Empty;
                        if (node.Previous != null) {
                            // When the element follows の, the chain of preceding plain or
                            // conjunction chunks is prepended. For example, chunks A, の, B give
                            // str "AのB". If no chunk qualifies, str is just the element.
                            if (node.Previous.Value.isPartOfSpeech("助詞", null, null, null, "の")) {
                                LinkedListNode<SpChunk> node2 = node.Previous.Previous;
                                while (node2 != null) {
                                    if (node2.Value.品詞Lint判定("") || node2.Value.isPartOfSpeech("接続詞", null, null, null, null)) {
                                        str = node2.Value.全角表層形 + str;
                                        node2 = node2.Previous;
                                        continue;
                                    }
                                    break;
                                }
                                if (str.Length > 0) {
                                    str += node.Previous.Value.全角表層形;
                                }
                            }
                        }
                        str += node.Value.全角表層形;
                        // Both the bare element and the qualified phrase are registered with state
                        // 0, meaning unevaluated, if they are new.
                        if (str要素.Length > 0) {
                            if (this.dic要素表.ContainsKey(str要素) == false) {
                                this.dic要素表.Add(str要素, 0);
                            }
                        }
                        if (str.Length > 0) {
                            if (this.dic要素表.ContainsKey(str) == false) {
                                this.dic要素表.Add(str, 0);
                            }
                        }
                        // An element is evaluated only when a pending 前記 governs it or its
                        // CPrevious is tagged 被前記.
                        if ((node前記 != null) || ((node.Value.CPrevious != null) && (node.Value.CPrevious.品詞Lint2 == "被前記"))) {
                            // Only the count bits are kept from the search result. Not present, or
                            // present only as a first occurrence, is an error. Second is
                            // acceptable. Anything else gets a warning.
                            iState = this.先行詞状態探索(str, node) & 15;
                            node.Value.先行詞状態 = iState;
                            switch (iState & 15) {
                            case clNotExist:
                            case clFirst:
                                node.Value.先行詞状態 |= clError;
                                node.Value.先行詞状態 |= clZenki;
                                if (node前記 != null) {
                                    node前記.Value.先行詞状態 |= clError;
                                }
                                if (this.dicエラー要素表.ContainsKey(str要素)) {
                                    // This assignment replaces any earlier message with the
                                    // citation chain before the "not mentioned before" text is
                                    // appended.
                                    node.Value.エラーメッセージ = "(" + this.dicエラー要素表[str要素] + ")";
                                }
                                node.Value.エラーメッセージ += ":「" + str + "」前記されていない";
                                break;
                            case clSecond:
                                node.Value.先行詞状態 |= clZenki;
                                break;

                            default:
                                node.Value.先行詞状態 |= clZenki;
                                node.Value.先行詞状態 |= clWarning;
                                if (node前記 != null) {
                                    node前記.Value.先行詞状態 |= clWarning;
                                }
                                break;
                            }
                            // Tags the chunks that spell str, from node backward, as 被前記 with the
                            // element's final state.
                            this.逆順ノード設定(node, str, node.Value.先行詞状態, "被前記");
                            // The pending 前記 is dropped when the element has no Parent or its
                            // Parent's surface contains it. Otherwise the same 前記 can still govern
                            // a following element.
                            if ((node.Value.Parent == null) || (node.Value.Parent.全角表層形.IndexOf(node.Value.全角表層形) >= 0)) {
                                node前記 = null;
                            }
                        }
                        str = string.Empty;
                        str要素 = string.Empty;
                        break;
                    default:
                        break;
                    }
                }
            } catch (Exception) {
            }
        }

        /// <summary>
        /// 先行詞状態探索処理
        /// </summary>
        /// <param name="前記付き名詞"></param>
        /// <param name="node"></param>
        /// <returns></returns>
        public int 先行詞状態探索(string 前記付き名詞, LinkedListNode<SpChunk> node = null) {
            // Returns the element's state for this claim and stores it in dic要素表. The recursion
            // always moves to a lower claim number, so it ends.
            int iState = clNotExist;
            // Starts at the highest count so that the loop keeps the lowest count bits seen across
            // the cited claims. For example, cited states 2 and 4 combine to 2.
            int iStateCount = clAfterSecond;     //第２クレーム以降
            int iStateFlags = 0;
            bool flagFound = false;
            string strCitations = string.Empty;
            string strCitation = string.Empty;

            // 引用先を辿る
            foreach (int citation in this.m_CitationList) {
                if ((1 <= citation) && (citation < this.m_請求項番号)) {
                    strCitation = string.Empty;
                    flagFound = true;
                    //次請求項の先行詞状態探索
                    SpClaim sc = this.m_sp請求項リスト.m_請求項[citation - 1];
                    if (sc.dic要素表.ContainsKey(前記付き名詞)) {
                        iState = sc.dic要素表[前記付き名詞];
                        // The cited claim has the element but has not evaluated it yet, so that
                        // claim's own citations and chunks are searched, starting from its last
                        // deep chunk.
                        if ((iState & 15) == 0) {
                            // 連鎖的な先行詞葉探索の追跡
                            iState = sc.先行詞状態探索(前記付き名詞);
                        }
                    } else {
                        iState = clNotExist;
                        // The cited claim lacks the element entirely, so it is recorded there as
                        // not present.
                        sc.dic要素表.Add(前記付き名詞, iState);
                    }
                    // An element not found in a cited claim adds that claim's number to the error
                    // chain, prefixed by that claim's own chain in parentheses when one exists.
                    if ((iState & 15) <= clNotExist) {
                        if (sc.dicエラー要素表.ContainsKey(前記付き名詞)) {
                            if (sc.dicエラー要素表[前記付き名詞].Length > 0) {
                                strCitation = "(" + sc.dicエラー要素表[前記付き名詞] + ")";
                            }
                        }
                        strCitation += citation;
                    }
                    if (strCitation.Length > 0) {
                        if (strCitations.Length > 0) {
                            strCitations += ",";
                        }
                        strCitations += strCitation;
                    }
                    if (iStateCount > (iState & 15)) {
                        iStateCount = iState & 15;
                    }
                    // Keeps only the flag bits from each cited claim and ORs them together.
                    iStateFlags |= iState & (clMultiNZ | clZenki | clError | clWarning);
                }
            }

            // When at least one valid claim was cited, the combined flags plus the lowest count
            // become the start state. 先行詞カウント then counts occurrences in this claim's own chunks.
            // If the element is not in this claim's table, the last state is stored as is.
            if (this.dic要素表.ContainsKey(前記付き名詞)) {
                if (flagFound) {
                    iState = (iStateFlags | iStateCount);
                }
                if (node == null) {
                    iState = this.先行詞カウント(this.深層チャンク.Last, 前記付き名詞, iState);
                } else {
                    iState = this.先行詞カウント(node, 前記付き名詞, iState);
                }
                this.dic要素表[前記付き名詞] = iState;
            } else {
                this.dic要素表.Add(前記付き名詞, iState);
            }
            if (strCitations.Length > 0) {
                this.dicエラー要素表[前記付き名詞] = strCitations;
            }
            return iState;
        }
        /// <summary>
        /// 先行詞カウント処理
        /// </summary>
        /// <param name="node"></param>
        /// <param name="前記付き名詞"></param>
        /// <param name="iState"></param>
        /// <returns></returns>
        private int 先行詞カウント(LinkedListNode<SpChunk> node, string 前記付き名詞, int iState) {
            LinkedListNode<SpChunk> node起点 = node;
            while (node != null) {
                // Walks back from the start node until it reaches an element chunk that already
                // ends the noun and carries a state, or the first chunk of the list.
                if ((node.Value.品詞Lint判定("要素", "*", "先行詞") || node.Value.品詞Lint判定("要素", "*", "被前記")) && this.逆順ノード比較(node, 前記付き名詞) != null && node.Value.先行詞状態 != 0 || node.Previous == null) {
                    break;
                }
                node = node.Previous;
            }
            while (node != null) {
                // Walks forward to the start node again. Each element chunk that ends a spelling
                // of the noun either adopts its stored state or counts one more occurrence. For
                // example, a start state of 1 with two untracked occurrences gives 2|32, then
                // 4|32|256.
                if (node.Value.品詞Lint判定("要素", "*") && (this.逆順ノード比較(node, 前記付き名詞) != null)) {
                    if (node.Value.先行詞状態 != 0) {
                        iState = node.Value.先行詞状態;
                    } else {
                        iState = this.CountUp(iState);
                    }
                    // Occurrences not tagged 被前記 are antecedents. They get clAntecedentBasis, a
                    // warning when they are a second or later occurrence, and the 先行詞 tag.
                    if (!node.Value.品詞Lint判定("要素", "*", "被前記")) {
                        iState |= clAntecedentBasis;
                        if ((iState & (clSecond | clAfterSecond)) != 0) {
                            iState |= clWarning;
                        }
                        this.逆順ノード設定(node, 前記付き名詞, iState, "先行詞");
                    } else {
                        this.逆順ノード設定(node, 前記付き名詞, iState);
                    }
                }
                if (node == node起点) {
                    break;
                }
                node = node.Next;
            }
            return iState;
        }
        /// <summary>
        /// 逆順ノード比較処理
        /// </summary>
        /// <param name="node"></param>
        /// <param name="前記付き名詞"></param>
        /// <returns></returns>
        private LinkedListNode<SpChunk> 逆順ノード比較(LinkedListNode<SpChunk> node, string 前記付き名詞) {
            // Grows a string backward from node while it stays a substring of the target and is
            // not longer than it. It returns the first chunk of a run that spells the target
            // exactly. For example, chunks "歯車", "軸" ending at "軸" return the "歯車" node.
            for (string str = node.Value.全角表層形; (str.Length <= 前記付き名詞.Length) && (前記付き名詞.IndexOf(str) >= 0); str = node.Value.全角表層形 + str) {
                if (str == 前記付き名詞) {
                    return node;
                }

                node = node.Previous;
                if (node == null) {
                    break;
                }
            }
            return null;
        }
        /// <summary>
        /// 逆順ノード設定処理
        /// </summary>
        /// <param name="node"></param>
        /// <param name="node先頭"></param>
        /// <param name="iState"></param>
        /// <param name="品詞Lint"></param>
        /// <returns></returns>
        private bool 逆順ノード設定(LinkedListNode<SpChunk> node, LinkedListNode<SpChunk> node先頭, int iState, string a品詞Lint = "") {
            // Sets the state, and the tag when one is given, on each chunk from node back to
            // node先頭. It returns false if node先頭 is never reached.
            while (node != null) {
                if (a品詞Lint.Length > 0) {
                    node.Value.品詞Lint2 = a品詞Lint;
                }
                node.Value.先行詞状態 = iState;
                if (node == node先頭) {
                    return true;
                }
                node = node.Previous;
            }
            return false;
        }
        /// <summary>
        /// 逆順ノード設定処理
        /// </summary>
        /// <param name="node"></param>
        /// <param name="前記付き名詞"></param>
        /// <param name="iState"></param>
        /// <param name="品詞Lint"></param>
        /// <returns></returns>
        private bool 逆順ノード設定(LinkedListNode<SpChunk> node, string 前記付き名詞, int iState, string a品詞Lint = "") {
            // Finds the first chunk of the spelling ending at node, then marks the whole run. It
            // returns false, changing nothing, when the chunks do not spell the noun.
            LinkedListNode<SpChunk> node先頭 = this.逆順ノード比較(node, 前記付き名詞);
            if (node先頭 != null) {
                this.逆順ノード設定(node, node先頭, iState, a品詞Lint);
                return true;
            }
            return false;
        }

        private int CountUp(int iState) {
            // Keeps the flag bits and moves the count one step: none or not present becomes first,
            // first becomes second, anything else becomes later. For example, 290 (256|32|2)
            // becomes 288|4 = 292.
            switch (iState & 15) {
            case 0:
            case clNotExist:
                iState &= 496;
                iState |= clFirst;
                break;
            case clFirst:
                iState &= 496;
                iState |= clSecond;
                break;
            default:
                iState &= 496;
                iState |= clAfterSecond;
                break;
            }
            return iState;
        }

        /// <summary>
        /// 深層から表層への再反映
        /// </summary>
        public void 深層から表層へ() {
            for (LinkedListNode<SpChunk> node = this.チャンク.First; node != null; node = node.Next) {
                // Tags and state are copied back only when a surface chunk has exactly one deep
                // form. Messages from all deep forms are appended, and the citation list ends as
                // the last deep form's list. An empty deep list leaves the chunk unchanged.
                foreach (SpChunk chunk in node.Value.chunk深層形リスト) {
                    if (node.Value.chunk深層形リスト.Count == 1) {
                        node.Value.品詞Lint = chunk.品詞Lint;
                        node.Value.品詞Lint1 = chunk.品詞Lint1;
                        node.Value.品詞Lint2 = chunk.品詞Lint2;
                        node.Value.先行詞状態 = chunk.先行詞状態;
                    }
                    node.Value.エラーメッセージ += chunk.エラーメッセージ;
                    node.Value.m_CitationList = chunk.m_CitationList;
                }
            }
        }
        /// <summary>
        /// 項目名の情報にコメントの追加
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="wdColor"></param>
        public void AddComment項目(string msg, WdColor wdColor) {
            // Puts the comment on the heading range. A null heading adds nothing.
            this.AddComment(this.項目領域, msg, wdColor);
        }
        /// <summary>
        /// 項目名の記載にマーキング
        /// </summary>
        /// <param name="wdColor"></param>
        public void 記載マーキング(WdColor wdColor) {
            // Replaces each paragraph range's shading with no texture, an automatic foreground and
            // the given background colour.
            foreach (SpParagraph sp in this.m_paragraphList) {
                sp.記載領域.Shading.Texture = WdTextureIndex.wdTextureNone;
                sp.記載領域.Shading.ForegroundPatternColor = WdColor.wdColorAutomatic;
                sp.記載領域.Shading.BackgroundPatternColor = wdColor;
            }
        }

        /// <summary>
        /// 該当範囲にコメントの追加
        /// </summary>
        /// <param name="range"></param>
        /// <param name="msg"></param>
        /// <param name="wdColor"></param>
        public void AddComment(Range range, string msg, WdColor wdColor) {
            // A null range is ignored. Otherwise the range is shaded and a Word comment is added
            // with a fixed author name.
            if (range != null) {
                range.Shading.Texture = WdTextureIndex.wdTextureNone;
                range.Shading.ForegroundPatternColor = WdColor.wdColorAutomatic;
                range.Shading.BackgroundPatternColor = wdColor;
                Microsoft.Office.Interop.Word.Comment comment = this.wDocument.Comments.Add(range, msg);
                comment.Author = "AppLint";
            }
        }


        #region "IDisposable Support"
        private bool disposedValue = false; // 重複する呼び出しを検出するには

        /// <summary>
        /// Only the paragraph and citation lists are cleared. The chunk lists, dictionaries and
        /// Citation objects are left as they are, and a second call does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (!disposedValue) {
                if (disposing) {
                    this.m_paragraphList.Clear();
                    this.m_CitationList.Clear();
                    this.m_titleCitationList.Clear();
                }

                disposedValue = true;
            }
        }
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

    }
}
