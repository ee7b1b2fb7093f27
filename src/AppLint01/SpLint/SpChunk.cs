/*
 * Wraps one MeCab IPA-dictionary token so Japanese text in a Word document can be linted. The
 * constructor widens the surface to full-width, builds a bit mask of character classes, splits the
 * comma-separated feature into part-of-speech fields and retypes unknown tokens. Each chunk keeps
 * a list of deep-form chunks whose Parent points back to it. Lint labels and the four scores are
 * written through to those deep forms and to the parent, and the scores decide 品詞Lint. add and
 * addPrev merge neighbouring tokens by joining their texts and pairing every deep form of one with
 * every deep form of the other, and the judgement methods test the resulting fields.
 */
using Microsoft.Office.Interop.Word;
using Microsoft.VisualBasic;
using NMeCab;
using NMeCab.Specialized;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace AppLint01.SpLint
{
    internal class SpChunk : IDisposable
    {

        /// <summary>
        /// The backing fields are public so the setters and the second constructor can write a
        /// neighbour's value directly. If they wrote through the properties instead, a parent and
        /// its deep form would call each other's setters without end.
        /// </summary>
        public string _品詞Lint = "";
        public string _品詞Lint2 = "";
        public string _品詞Lint1 = "";

        /// <summary>
        /// The second constructor advances this by a UTF-16 position found with IndexOf, while
        /// indexInTextElements counts text elements. The two differ once a surrogate pair or a
        /// combining sequence comes before the chunk.
        /// </summary>
        public int index { get; set; }
        public int indexInTextElements { get; set; }
        public int LengthInTextElements { get; set; }

        /// <summary>
        /// Deep forms made by the second constructor share this same list object with their source,
        /// so a citation added through either shows in both.
        /// </summary>
        public List<int> m_CitationList = new List<int>();
        public Kansuji m_kansuji { get; set; }

        /// <summary>
        /// 文字コード設定 ORs one flag into typeOfStr for each character class it finds, and merges OR the
        /// masks of both chunks. 未知語設定 compares the mask for equality, so only a surface made of a
        /// single class matches one flag.
        /// </summary>
        public const int tosKanji = 0x01;
        public const int tosKatakana = 0x02;
        public const int tosAlphabet = 0x04;
        public const int tosGreek = 0x08;
        public const int tosCyrillic = 0x10;
        public const int tosSymbol = 0x20;
        public const int tosHiragana = 0x100;
        public const int tosNumber = 0x200;

        public Range rng { get; set; }
        public string 表層形 { get; set; }
        public string 全角表層形 { get; set; }
        /// <summary>
        /// The first constructor seeds this with one chunk holding the full-width surface. add and
        /// addPrev replace the list with every pairing of the two merged chunks' lists.
        /// </summary>
        public List<SpChunk> chunk深層形リスト { get; set; }
        /// <summary>
        /// Points to the chunk whose deep-form list holds this one; it is null for a chunk built
        /// from a MeCab node.
        /// </summary>
        public SpChunk Parent { get; set; }
        public string 品詞 { get; set; }
        public string 品詞細分類1 { get; set; }
        public string 品詞細分類2 { get; set; }
        public string 品詞細分類3 { get; set; }
        public string 活用形 { get; set; }
        public string 活用型 { get; set; }
        public string 原形 { get; set; }
        public string 読み { get; set; }
        public string 発音 { get; set; }

        public List<SpChunk> 符号チャンクリスト = new List<SpChunk>();
        public List<SpChunk> 要素チャンクリスト = new List<SpChunk>();

        public string padding { get; set; }
        public string feature { get; set; }
        /// <summary>
        /// Setting stores the value here, in every deep form and in the parent, going one level
        /// each way and only through the fields. A deep form's setter therefore updates its parent
        /// but not its sibling deep forms. 品詞Lint1 and 品詞Lint2 follow the same pattern.
        /// </summary>
        public string 品詞Lint {
            get { return _品詞Lint; }
            set {
                _品詞Lint = value;
                if(chunk深層形リスト != null ) {
                    foreach( SpChunk chunk in chunk深層形リスト ) {
                        chunk._品詞Lint = value;
                    }
                }
                if(Parent !=  null) {
                    Parent._品詞Lint = value;
                }
            } }
        public string 品詞Lint2 {
            get { return _品詞Lint2; }
            set {
                _品詞Lint2 = value;
                if (chunk深層形リスト != null) {
                    foreach (SpChunk chunk in chunk深層形リスト) {
                        chunk._品詞Lint2 = value;
                    }
                }
                if (Parent != null) {
                    Parent._品詞Lint2 = value;
                }
            }
        }
        public string 品詞Lint1 {
            get { return _品詞Lint1; }
            set {
                _品詞Lint1 = value;
                if (chunk深層形リスト != null) {
                    foreach (SpChunk chunk in chunk深層形リスト) {
                        chunk._品詞Lint1 = value;
                    }
                }
                if (Parent != null) {
                    Parent._品詞Lint1 = value;
                }
            }
        }
        public List<string> 番号句リスト { get; set; }
        public string 助詞 { get; set; }
        public int 先行詞状態 { get; set; }
        public SpChunk CNext { get; set; }
        public SpChunk CPrevious { get; set; }
        public int 番号句idx { get; set; }
        public int 符号idx { get; set; }
        public string brackets { get; set; }
        /// <summary>
        /// Built by 文字コード設定 from the tos flags. For example, "CO2" widens to "ＣＯ２", which gives
        /// tosAlphabet | tosNumber = 0x204.
        /// </summary>
        public int typeOfStr {  get; set; }

        /// <summary>
        /// Used by isHankaku to count Shift_JIS bytes.
        /// </summary>
        private static System.Text.Encoding sjisEnc = System.Text.Encoding.GetEncoding("Shift_JIS");

        private int _score非符号;
        /// <summary>
        /// Each score setter stores its value and recomputes 品詞Lint from all four scores with
        /// score2品詞. It then copies both the score and the new label into every deep form and into
        /// the parent by field.
        /// </summary>
        public int score非符号
        {
            get { return _score非符号; }
            set
            {
                _score非符号 = value;
                _品詞Lint = score2品詞();
                if (chunk深層形リスト != null) {
                    foreach (SpChunk chunk in chunk深層形リスト) {
                        chunk._score非符号 = value;
                        chunk._品詞Lint = _品詞Lint;
                    }
                }
                if(Parent != null) {
                    Parent._score非符号 = value;
                    Parent._品詞Lint = _品詞Lint;
                }
            }
        }
        private int _score化学式;
        public int score化学式
        {
            get { return _score化学式; }
            set
            {
                _score化学式 = value;
                _品詞Lint = score2品詞();
                if (chunk深層形リスト != null) {
                    foreach (SpChunk chunk in chunk深層形リスト) {
                        chunk._score化学式 = value;
                        chunk._品詞Lint = _品詞Lint;
                    }
                }
                if (Parent != null) {
                    // Here the parent's score goes through its property, so the parent's setter
                    // also runs. It recomputes the parent's label from the parent's own scores and
                    // writes it to the parent's deep forms and to the parent's own parent.
                    Parent.score化学式 = value;
                    Parent._品詞Lint = _品詞Lint;
                }
            }
        }
        private int _score符号;
        public int score符号
        {
            get { return _score符号; }
            set
            {
                _score符号 = value;
                _品詞Lint = score2品詞();
                if (chunk深層形リスト != null) {
                    foreach (SpChunk chunk in chunk深層形リスト) {
                        chunk._score符号 = value;
                        chunk._品詞Lint = _品詞Lint;
                    }
                }
                if (Parent != null) {
                    Parent._score符号 = value;
                    Parent._品詞Lint = _品詞Lint;
                }
            }
        }
        private int _score数式;
        public int score数式
        {
            get { return _score数式; }
            set
            {
                _score数式 = value;
                _品詞Lint = score2品詞();
                if (chunk深層形リスト != null) {
                    foreach (SpChunk chunk in chunk深層形リスト) {
                        chunk._score数式 = value;
                        chunk._品詞Lint = _品詞Lint;
                    }
                }
                if (Parent != null) {
                    Parent._score数式 = value;
                    Parent._品詞Lint = _品詞Lint;
                }
            }
        }
        /// <summary>
        /// Returns the score that is a strict maximum among the four as the label. When all scores
        /// are zero, or two or more share the top value, the current 品詞Lint is kept. Example: 数式 1,
        /// 化学式 3, 符号 2, 非符号 0 gives "化学式"; 化学式 3 and 符号 3 with the rest lower match no branch and
        /// keep the old label. Each branch needs a strict winner, so at most one branch can hold
        /// and their order does not matter.
        /// </summary>
        private string score2品詞()
        {
            string sz = 品詞Lint;
            if ((_score数式 != 0 || score化学式 != 0 || score符号 != 0 || score非符号 != 0) ) {
                if (_score数式 < score非符号 && score符号 < score非符号 && score化学式 < score非符号) {
                    sz = "非符号";
                } else if (_score数式 < score化学式 && score符号 < score化学式 && score非符号 < score化学式) {
                    sz = "化学式";
                } else if (_score数式 < score符号 && score化学式 < score符号 && score非符号 < score符号) {
                    sz = "符号";
                } else if (score化学式 < _score数式 && score符号 < _score数式 && score非符号 < _score数式) {
                    sz = "数式";
                }
            }
            return sz;
        }
        public string エラーメッセージ { get; set; }
        public MeCabNodeStat stat { get; set; }

        public SpChunk(MeCabIpaDicNode node, string aPadding, int aIndex = 0, Document document = null, Range aRange = null, int aIndexInTextElements = 0)
        {
            index = aIndex;
            indexInTextElements = aIndexInTextElements;
            表層形 = node.Surface;
            // 0x411 is the Japanese locale ID passed to the conversion. The character-class tests
            // and all surface matching read this full-width form.
            全角表層形 = Strings.StrConv(表層形, VbStrConv.Wide, 0x411);
            m_kansuji = new Kansuji(全角表層形);
            StringInfo sI = new StringInfo(表層形);
            // Counts text elements rather than UTF-16 units, so a surrogate pair or a base
            // character plus combining marks counts as one; SetText2Rng relies on this count.
            LengthInTextElements = sI.LengthInTextElements;

            // Must run before 未知語設定, which reads typeOfStr.
            文字コード設定();

            feature = node.Feature;
            // 品詞設定 resets the lint labels through their setters. At this point chunk深層形リスト and
            // Parent are still null, so no other chunk is touched.
            品詞設定();

            stat = node.Stat;
            padding = aPadding;

            // Needs stat and typeOfStr to be set first. It may rewrite the POS fields or change
            // stat to Unk.
            未知語設定();
            エラーメッセージ = "";

            m_CitationList.Clear();
            CNext = null;
            CPrevious = null;
            助詞 = "";
            符号チャンクリスト.Clear();
            要素チャンクリスト.Clear();
            rng = aRange;
            wDocument = document;

            chunk深層形リスト = new List<SpChunk>();
            chunk深層形リスト.Clear();
            // The one deep form holds the full-width surface. Its constructor copies this chunk's
            // still-empty labels and zero scores and writes them back here, which changes nothing.
            SpChunk pChunk = new SpChunk(全角表層形, this);
            chunk深層形リスト.Add(pChunk);
            Parent = null;
            先行詞状態 = 0;

        }

        /// <summary>
        /// Builds a deep form of src that holds surface and links back with Parent = src. If
        /// surface occurs in src.表層形, the offsets move to that occurrence; otherwise they stay at
        /// src's. Example: for src "ABC" at index 10, surface "ＢＣ" is not found in the half-width
        /// text, so index stays 10, while "BC" gives index 11 and one more text element.
        /// </summary>
        public SpChunk(string surface, SpChunk src)
        {
            int index0 = src.表層形.IndexOf(surface);
            if (index0 < 0) {
                index = src.index;
                indexInTextElements = src.indexInTextElements;
            } else {
                index = src.index + index0;
                StringInfo sI = new StringInfo(src.表層形.Substring(0, index0));
                indexInTextElements = src.indexInTextElements + sI.LengthInTextElements;
            }

            表層形 = surface;
            全角表層形 = Strings.StrConv(表層形, VbStrConv.Wide, 0x411);
            m_kansuji = new Kansuji(全角表層形);
            StringInfo si = new StringInfo(表層形);
            LengthInTextElements = si.LengthInTextElements;

            文字コード設定();

            feature = src.feature;
            品詞設定();

            stat = src.stat;
            brackets = src.brackets;
            padding = src.padding;

            未知語設定();
            エラーメッセージ = "";

            // Shares src's list object rather than copying it.
            m_CitationList = src.m_CitationList;
            助詞 = "";
            CNext = null;
            CPrevious = null;
            符号チャンクリスト.Clear();
            要素チャンクリスト.Clear();
            rng = src.rng;
            wDocument = src.wDocument;

            // A deep form starts with no deep forms of its own, so propagation from its setters
            // goes only upward to src.
            chunk深層形リスト = new List<SpChunk>();
            chunk深層形リスト.Clear();
            Parent = src;

            先行詞状態 = 0;

            // The Lints go through the property setters after Parent is set, so each value is also
            // written back to src. The first three scores go into their fields, and the last
            // setter recomputes 品詞Lint from all four and writes it back to src: a strict winner
            // among the copied scores overrides the 品詞Lint copied just above, and a tie keeps it.
            品詞Lint = src.品詞Lint;
            品詞Lint1 = src.品詞Lint1;
            品詞Lint2 = src.品詞Lint2;
            _score数式 = src.score数式;
            _score符号 = src.score符号;
            _score化学式 = src.score化学式;
            score非符号 = src.score非符号;
        }
        /// <summary>
        /// Classifies each UTF-16 unit of the full-width surface. Widening turns ASCII letters and
        /// digits into the full-width forms that IsAlphabet and Char.IsDigit accept. Hiragana is
        /// tested first, so U+30FC and U+30A0, which match both IsHiragana and IsKatakana, set
        /// tosHiragana. Anything unmatched, including each half of a surrogate pair, sets
        /// tosSymbol, and an empty surface leaves the mask at 0.
        /// </summary>
        private void 文字コード設定()
        {
            typeOfStr = 0;
            char[] charsリテラル = 全角表層形.ToCharArray();

            foreach (char z in charsリテラル) {
                if (IsHiragana(z)) typeOfStr |= tosHiragana;
                else if (IsKatakana(z)) typeOfStr |= tosKatakana;
                else if (IsKanji(z)) typeOfStr |= tosKanji;
                else if (IsAlphabet(z)) typeOfStr |= tosAlphabet;
                else if (IsGreek(z)) typeOfStr |= tosGreek;
                else if (Char.IsDigit(z)) typeOfStr |= tosNumber;
                else if (IsCyrillic(z)) typeOfStr |= tosCyrillic;
                else typeOfStr |= tosSymbol;
            }
        }
        /// <summary>
        /// Range.Characters is 1-based. For indexInTextElements 3 and length 2, the range runs from
        /// the start of character 4 to the end of character 5 in wDocument. A zero length, or any
        /// exception such as a null rng or an index past the end, returns null.
        /// </summary>
        public Range SetText2Rng()
        {
            try{
                if (LengthInTextElements == 0) return null;
                object oStart = rng.Characters[indexInTextElements+1].Start;
                object oEnd = rng.Characters[indexInTextElements+(LengthInTextElements)].End;
                return wDocument.Range(ref oStart, ref oEnd);
            }
            catch (Exception) {
                return null;
            }
        }
        /// <summary>
        /// Resets every feature-derived field, then fills them from the comma-separated feature by
        /// position; fields past the end keep their defaults. Split always returns at least one
        /// element, so 品詞 always comes from field 0, and an empty feature gives "" rather than
        /// "未定義".
        /// </summary>
        private void 品詞設定()
        {
            string[] づmBunkatsu = feature.Split(',');
            品詞 = "未定義";
            品詞細分類1 = "";
            品詞細分類2 = "";
            品詞細分類3 = "";
            活用形 = "";
            活用型 = "";
            原形 = "";
            読み = "";
            発音 = "";
            番号句リスト = new List<string> { };
            助詞 = "";
            品詞Lint = "";
            品詞Lint1 = "";
            品詞Lint2 = "";
            番号句idx = 0;
            符号idx = 0;
            if (1 <= づmBunkatsu.Count()) {
                品詞 = づmBunkatsu[0];
            }
            if (2 <= づmBunkatsu.Count()) {
                品詞細分類1 = づmBunkatsu[1];
            }
            if (3 <= づmBunkatsu.Count()) {
                品詞細分類2 = づmBunkatsu[2];
            }
            if (4 <= づmBunkatsu.Count()) {
                品詞細分類3 = づmBunkatsu[3];
            }
            if (5 <= づmBunkatsu.Count()) {
                活用形 = づmBunkatsu[4];
            }
            if (6 <= づmBunkatsu.Count()) {
                活用型 = づmBunkatsu[5];
            }
            if (7 <= づmBunkatsu.Count()) {
                原形 = づmBunkatsu[6];
            }
            if (8 <= づmBunkatsu.Count()) {
                読み = づmBunkatsu[7];
            }
            if (9 <= づmBunkatsu.Count()) {
                発音 = づmBunkatsu[8];
            }

        }
        /// <summary>
        /// For an unknown token whose mask is exactly one class (Latin, Greek, Cyrillic or symbol),
        /// the POS is replaced by a 記号 entry and 原形 is set to the surface. Mixed masks such as
        /// Latin plus digits (0x204) keep what MeCab gave. 読み is not reset here.
        /// </summary>
        private void 未知語設定()
        {
            if (stat == MeCabNodeStat.Unk) {
                if ( typeOfStr == tosAlphabet) {
                    品詞 = "記号";
                    品詞細分類1 = "アルファベット";
                    品詞細分類2 = "ラテン";
                    品詞細分類3 = "*";
                    活用形 = "*";
                    活用型 = "*";
                    原形 = 表層形;
                    発音 = "";
                } else if (typeOfStr == tosGreek) {
                    品詞 = "記号";
                    品詞細分類1 = "アルファベット";
                    品詞細分類2 = "ギリシャ";
                    品詞細分類3 = "*";
                    活用形 = "*";
                    活用型 = "*";
                    原形 = 表層形;
                    発音 = "";
                } else if (typeOfStr == tosCyrillic) {
                    品詞 = "記号";
                    品詞細分類1 = "アルファベット";
                    品詞細分類2 = "キリル";
                    品詞細分類3 = "*";
                    活用形 = "*";
                    活用型 = "*";
                    原形 = 表層形;
                    発音 = "";
                } else if (typeOfStr == tosSymbol) {
                    品詞 = "記号";
                    品詞細分類1 = "一般";
                    品詞細分類2 = "*";
                    品詞細分類3 = "*";
                    活用形 = "*";
                    活用型 = "*";
                    原形 = 表層形;
                    発音 = "";
                }
            } else {
                // A known one-element Latin letter or Arabic digit is marked Unk. Code reading
                // stat then treats it like an unknown token, and add and addPrev carry that mark
                // into merges.
                if (品詞 == "記号" && 品詞細分類1 == "アルファベット" && LengthInTextElements == 1) {
                    stat = MeCabNodeStat.Unk;
                } else if (品詞 == "名詞" && 品詞細分類1 == "数" && 品詞細分類2 == "アラビア" && LengthInTextElements == 1) {
                    stat = MeCabNodeStat.Unk;
                }
            }

        }
        /// <summary>
        /// A null pattern matches anything, as does an empty pattern for the subcategories; a
        /// leading "^" negates a pattern. The 品詞 test is skipped on exact equality, so "^名詞"
        /// against "名詞" still reaches the negation check and fails.
        /// </summary>
        public bool isPartOfSpeech(string sz品詞,
            string sz品詞細分類1 = null,
            string sz品詞細分類2 = null,
            string sz品詞細分類3 = null,
            string sz正規表現 = null
            )
        {
            if(sz品詞 != null && 品詞 != sz品詞) {
                if (sz品詞.Substring(0, 1) == "^") {
                    if (品詞 == sz品詞.Substring(1)) return false;
                } else {
                    if (品詞 != sz品詞) return false;
                }
            }
            if (sz品詞細分類1 != null && sz品詞細分類1.Length > 0) {
                if (sz品詞細分類1.Substring(0, 1) == "^") {
                    if (品詞細分類1 == sz品詞細分類1.Substring(1)) return false;
                } else {
                    if (品詞細分類1 != sz品詞細分類1) return false;
                }
            }
            if (sz品詞細分類2 != null && sz品詞細分類2.Length > 0) {
                if (sz品詞細分類2.Substring(0, 1) == "^") {
                    if (品詞細分類2 == sz品詞細分類2.Substring(1)) return false;
                } else {
                    if (品詞細分類2 != sz品詞細分類2) return false;
                }
            }
            // 品詞細分類3 is matched as a "|"-separated list. With value "A|B", the pattern "B" matches
            // because "|A|B|" contains "|B|", but "AB" does not match.
            if (sz品詞細分類3 != null && sz品詞細分類3.Length > 0) {
                if (sz品詞細分類3.Substring(0, 1) == "^") {
                    if (("|" + 品詞細分類3 + "|").Contains("|" + sz品詞細分類3.Substring(1) + "|")) return false;
                } else {
                    if (!("|" + 品詞細分類3 + "|").Contains("|" + sz品詞細分類3 + "|")) return false;
                }
            }
            // The surface test runs last and behaves like 表層形判定.
            if (sz正規表現 != null) {
                if (sz正規表現.Length == 0) return true;
                if (sz正規表現.Length == 1) {
                    if (全角表層形 == sz正規表現) return true;
                } else {
                    if (isHankaku( sz正規表現.Substring(0, 1) )) {
                        if (System.Text.RegularExpressions.Regex.IsMatch(全角表層形, sz正規表現)) return true;
                    } else {
                        if (全角表層形 == sz正規表現) return true;
                    }
                }
            } else {
                return true;
            }
            return false;
        }
        /// <summary>
        /// A null or empty pattern matches. A one-character pattern is compared with the full-width
        /// surface. A longer pattern is run as a regular expression when its first character is
        /// half-width and compared literally otherwise. Example: "^[０-９]+$" starts with a
        /// half-width "^" and runs as a regex, while "括弧閉" is compared literally.
        /// </summary>
        public bool 表層形判定(
            string sz正規表現
            )
        {
            if (sz正規表現 == null || sz正規表現.Length == 0) return true;
            if (sz正規表現.Length == 1) {
                if (全角表層形 == sz正規表現) return true;
            } else {
                if (isHankaku(sz正規表現.Substring(0, 1))) {
                    if (System.Text.RegularExpressions.Regex.IsMatch(全角表層形, sz正規表現)) return true;
                } else {
                    if (全角表層形 == sz正規表現) return true;
                }
            }
            return false;
        }
        /// <summary>
        /// True when every character takes one byte in Shift_JIS, which holds for ASCII and
        /// half-width katakana. The callers in this class pass only the first character of a
        /// pattern.
        /// </summary>
        public static bool isHankaku(string str) => sjisEnc.GetByteCount(str) == str.Length;


        /// <summary>
        /// A null 品詞 keeps the current value, but a null subcategory is written as "*" rather than
        /// left unchanged. Conjugation, base form and readings are not touched.
        /// </summary>
        public void 品詞設定(
                string sz品詞,
                string sz品詞細分類1 = null,
                string sz品詞細分類2 = null,
                string sz品詞細分類3 = null
               )
        {
            if (sz品詞 != null) {
                品詞 = sz品詞;
            }
            if (sz品詞細分類1 != null) {
                品詞細分類1 = sz品詞細分類1;
            } else {
                品詞細分類1 = "*";
            }
            if (sz品詞細分類2 != null) {
                品詞細分類2 = sz品詞細分類2;
            } else {
                品詞細分類2 = "*";
            }
            if (sz品詞細分類3 != null) {
                品詞細分類3 = sz品詞細分類3;
            } else {
                品詞細分類3 = "*";
            }
        }

        /// <summary>
        /// Each label passes when its argument is null or "*", and otherwise only on exact
        /// equality. For example, ("符号", "*") requires 品詞Lint "符号" and ignores the other two
        /// labels.
        /// </summary>
        public bool 品詞Lint判定(
                string sz品詞Lint,
                string sz品詞Lint1 = null,
                string sz品詞Lint2 = null
               )
        {
            if (sz品詞Lint != null) {
                if (sz品詞Lint != "*" && 品詞Lint != sz品詞Lint) {
                    return false;
                }
            }
            if (sz品詞Lint1 != null) {
                if (sz品詞Lint1 != "*" && 品詞Lint1 != sz品詞Lint1) {
                    return false;
                }
            }
            if (sz品詞Lint2 != null) {
                if (sz品詞Lint2 != "*" && 品詞Lint2 != sz品詞Lint2) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A null argument leaves its label unchanged. A non-null one goes through the setter, so
        /// it also reaches the deep forms and the parent.
        /// </summary>
        public void 品詞Lint設定(
                string sz品詞Lint,
                string sz品詞Lint1 = null,
                string sz品詞Lint2 = null
               )
        {
            if (sz品詞Lint != null) {
                品詞Lint = sz品詞Lint;
            }
            if (sz品詞Lint1 != null) {
                品詞Lint1= sz品詞Lint1;
            }
            if (sz品詞Lint2 != null) {
                品詞Lint2= sz品詞Lint2;
            }
        }

        /// <summary>
        /// SetText2Rng builds ranges from this document, and deep forms receive the same document.
        /// </summary>
        private Document wDocument;

        /// <summary>
        /// Each test checks a single UTF-16 unit. The hiragana and katakana tests overlap at
        /// U+30A0, U+30FC and U+3099–U+309C, so the caller's test order decides the class.
        /// Ideographs outside the BMP arrive as surrogate pairs and match none of these tests.
        /// </summary>
        public static bool IsHiragana(char c) => ('\u3041' <= c && c <= '\u309F' || c == '\u30FC' || c == '\u30A0');
        public static bool IsKatakana(char c) => '\u30A0' <= c && c <= '\u30FA' || '\u30FC' <= c && c <= '\u30FF' || '\u31F0' <= c && c <= '\u31FF' || '\u3099' <= c && c <= '\u309C' || '\uFF65' <= c && c <= '\uFF9F';
        /// <summary>
        /// Only full-width Latin letters qualify, which is why the tests are run on the widened
        /// surface.
        /// </summary>
        public static bool IsAlphabet(char c) => '\uFF21' <= c && c <= '\uFF3A' || '\uFF41' <= c && c <= '\uFF5A';
        public static bool IsCyrillic(char c) => 'Ѐ' <= c && c <= 'ӿ';
        public static bool IsKanji(char c) => '\u4E00' <= c && c <= '\u9FCF' || '\uF900' <= c && c <= '\uFAFF' || '\u3400' <= c && c <= '\u4DBF';
        public static bool IsGreek(char c) => 'Ͱ' <= c && c <= 'Ͽ';

        /// <summary>
        /// True for the General Punctuation, Currency Symbols, Letterlike Symbols and Arrows
        /// blocks, and for the katakana middle dot U+30FB.
        /// </summary>
        public static bool isMySymbol(char c) => '\u2000' <= c && c <= '\u206F' || '\u20A0' <= c && c <= '\u20CF' || '\u2100' <= c && c <= '\u214F' || '\u2190' <= c && c <= '\u21FF' || '\u2190' <= c && c <= '\u21FF' || c == '\u30FB';
        /// <summary>
        /// add clears both of these labels on every merge; addPrev clears 単体非要素 only when a noun or
        /// verb comes first.
        /// </summary>
        public bool 非要素判定()
        {
            if (品詞細分類3 == "非要素" || 品詞細分類3 == "単体非要素") {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns true only in these cases: a 記号/アルファベット token whose ReferenceNumber on the
        /// full-width surface has score 0; a 名詞 in サ変接続, 固有名詞, 特殊 or 形容動詞語幹; a 名詞 一般 unless it is
        /// numerals followed by つ; and a 名詞 接尾 一般 or 助数詞 with 品詞細分類3 "*". Every other case,
        /// including 接尾 特殊 and 非自立, falls through to false.
        /// </summary>
        public bool 要素判定()
        {
            bool ret = false;
            if (品詞 == "記号") {
                switch (品詞細分類1) {
                case "アルファベット":
                    using (ReferenceNumber s = new ReferenceNumber(全角表層形)) {
                        if (s.score == 0) return true;
                    }
                    break;;
                }
            } else if (品詞 == "名詞") {
                switch (品詞細分類1) {
                case "サ変接続":
                    return true;;
                case "一般":
                    // "三つ" and "１２つ" match this pattern and give false, while "三角" does not match
                    // and returns true.
                    if (System.Text.RegularExpressions.Regex.IsMatch(全角表層形, "^([１２３４５６７８９０〇一二三四五六七八九十百千万億兆]+つ)$"))
                        break;
                    return true;;
                case "固有名詞":
                case "特殊":
                case "形容動詞語幹":
                    return true;;
                case "接尾":
                    switch (品詞細分類2) {
                    case "特殊":
                        break;;
                    case "副詞可能":
                        break;;
                    case "一般":
                        if (品詞細分類3 != "*") break;
                        return true;;
                    case "助数詞":
                        if (品詞細分類3 != "*") break;
                        return true;;
                    }
                    break;;
                case "非自立":
                    switch (品詞細分類2) {
                    case "副詞可能":
                        break;;
                    }
                    break;;
                }
            }
            return ret;
        }

        /// <summary>
        /// True for any 接続詞, 接続助詞 or 並立助詞, for the 格助詞 と (引用) and から (一般), for a 読点, and for a 記号
        /// whose surface occurs within "～→⇔←；：，". That last test checks for a substring, so an
        /// empty surface also passes.
        /// </summary>
        public bool 接続判定()
        {
            switch (品詞) {
            case "接続詞":
                return true;;
            case "助詞":
                switch (品詞細分類1) {
                case "格助詞":
                    switch (品詞細分類2) {
                    case "引用":
                        if (表層形 != "と") break;
                        return true;;
                    case "一般":
                        if (表層形 != "から") break;
                        return true;;
                    }
                    break;;
                case "接続助詞":
                case "並立助詞":
                    return true;;
                }
                break;;
            case "記号":
                if (品詞細分類1 == "読点") {
                    return true;
                }

                if ("～→⇔←；：，".Contains(全角表層形)) {
                    return true;
                }

                break;;
            }
            return false;
        }

        /// <summary>
        /// True only for the 接続詞 ないし and 乃至, the 格助詞 から and the symbol ～.
        /// </summary>
        public bool 範囲句判定()
        {
            switch (品詞) {
            case "接続詞":
                switch (表層形) {
                case "ないし":
                case "乃至":
                    return true;;
                }
                break;;
            case "助詞":
                switch (品詞細分類1) {
                case "格助詞":
                    switch (品詞細分類2) {
                    case "一般":
                        if (表層形 != "から") break;
                        return true;;
                    }
                    break;;
                }
                break;;
            case "記号":
                if ("～" != 全角表層形) break;
                return true;;
            }

            return false;
        }
        /// <summary>
        /// A non-empty padding returns true before any POS test. Otherwise particles, auxiliaries,
        /// verbs, adverbs, prefixes, brackets, blanks and the listed noun classes return true. 読点,
        /// the stop "．" and the 一般 symbols in "～→⇔←；，／．" return false, as do unlisted classes such
        /// as adjectives or 名詞 数.
        /// </summary>
        public bool 終端判定()
        {
            if (padding.Length > 0) return true;

            switch (品詞) {
            case "助詞":
                return true;;
            case "助動詞":
                return true;;
            case "動詞":
                return true;;
            case "副詞":
                return true;;
            case "記号":
                switch (品詞細分類1) {
                case "括弧開":
                case "括弧閉":
                    return true;;
                case "句点":
                    if ("．".Contains(全角表層形)) {
                        return false;
                    }
                    return true;
                case "読点":
                    return false;;
                case "一般":
                    if ("～→⇔←；，／．".Contains(全角表層形)) {
                        return false;
                    }
                    return true;;
                case "空白":
                    return true;
                default:
                    break;;
                }
                break;;
            case "名詞":
                switch (品詞細分類1) {
                case "一般":
                case "特殊":
                case "サ変接続":
                case "固有名詞":
                case "形容動詞語幹":
                    return true;;
                case "接尾":
                    switch (品詞細分類2) {
                    case "一般":
                        return true;;
                    case "特殊":
                        return true;;
                    case "副詞可能":
                        return true;;
                    default:
                        break;;
                    }
                    break;;
                case "副詞可能":
                    return true;;
                case "非自立":
                    switch (品詞細分類2) {
                    case "一般":
                    case "副詞可能":
                    case "形容動詞語幹":
                    case "助動詞語幹":
                        return true;;
                    default:
                        break;;
                    }
                    break;;
                }
                break;;
            case "接頭詞":
                return true;;
            }
            return false;
        }

        public void addPrev(SpChunk prevChunk)
        {
            // The merged chunk starts where the earlier chunk started and takes over its padding.
            // This chunk's own padding, the gap between the two, becomes part of the merged text.
            index = prevChunk.index;
            indexInTextElements = prevChunk.indexInTextElements;
            表層形 = prevChunk.表層形 + padding + 表層形;
            全角表層形 = prevChunk.全角表層形 + Strings.StrConv(padding, VbStrConv.Wide, 0x0411) + 全角表層形;
            // The Kansuji is rebuilt from the merged surface after the old one is disposed.
            if (m_kansuji != null) m_kansuji.Dispose();
            m_kansuji = new Kansuji(全角表層形);
            StringInfo sI = new StringInfo(表層形);
            LengthInTextElements = sI.LengthInTextElements;

            List<SpChunk> chunk深層形と成すリスト = new List<SpChunk>();

            // Each deep form of the earlier chunk is joined with each of this chunk's, earlier
            // text first, and the result gets Parent = this. Two forms before and three here give
            // six. The new forms copy this chunk's labels and scores and share its citation list.
            foreach( SpChunk ch1 in prevChunk.chunk深層形リスト ) {
                foreach (SpChunk ch0 in chunk深層形リスト) {
                    SpChunk newChunk = new SpChunk( ch1.全角表層形 + ch0.全角表層形, this );
                    chunk深層形と成すリスト.Add(newChunk);
                }
            }
            chunk深層形リスト.Clear();
            chunk深層形リスト.AddRange(chunk深層形と成すリスト);

            // Adds the earlier chunk's citations that are not already present, after this chunk's
            // own; the new deep forms share this list and see them too.
            foreach(int i in prevChunk.m_CitationList){
                if( !m_CitationList.Contains( i )) m_CitationList.Add(i);
            }

            padding = prevChunk.padding;
            // Base form and readings are joined without the padding, unlike the surfaces.
            原形 = prevChunk.原形 + 原形;
            読み = prevChunk.読み + 読み;
            発音 = prevChunk.発音 + 発音;
            // The number-phrase list is replaced by the earlier chunk's list, not joined with it.
            番号句リスト.Clear();
            番号句リスト.AddRange(prevChunk.番号句リスト);
            // If either part is unknown, the merged chunk is marked unknown.
            if (prevChunk.stat == MeCabNodeStat.Unk) {
                stat = MeCabNodeStat.Unk;
            }
            // Links are filled only where this chunk has none. A neighbour's back link is pointed
            // here only if that neighbour already has one.
            if (CNext == null) {
                CNext = prevChunk.CNext;
                if (CNext != null) {
                    if (CNext.CPrevious != null) {
                        CNext.CPrevious = this;
                    }
                }
            }
            if (CPrevious == null) {
                CPrevious = prevChunk.CPrevious;
                if (CPrevious != null) {
                    if (CPrevious.CNext != null) {
                        CPrevious.CNext = this;
                    }
                }
            }
            助詞 = prevChunk.助詞 + 助詞;
            // feature is emptied, while the POS fields stay those of this later chunk.
            feature = "";
            if (prevChunk.品詞 == "名詞" || prevChunk.品詞 == "動詞") {
                if (品詞細分類3 == "単体非要素") {
                    品詞細分類3 = "";
                }
            }

            // The merged mask is the union of both character-class masks.
            typeOfStr |= prevChunk.typeOfStr;
        }


        public void add(SpChunk nextChunk)
        {
            表層形 = 表層形 + nextChunk.padding + nextChunk.表層形;
            全角表層形 = 全角表層形 + Strings.StrConv(nextChunk.padding,VbStrConv.Wide, 0x0411) + nextChunk.全角表層形;
            if (m_kansuji != null) m_kansuji.Dispose();
            m_kansuji = new Kansuji(全角表層形);
            StringInfo sI = new StringInfo(表層形);
            LengthInTextElements = sI.LengthInTextElements;

            List<SpChunk> chunk深層形と成すリスト = new List<SpChunk>();
            // Each of this chunk's deep forms is joined with each of nextChunk's, this text first,
            // and each result gets Parent = this.
            foreach (SpChunk ch0 in chunk深層形リスト) {
                foreach (SpChunk ch1 in nextChunk.chunk深層形リスト) {
                    SpChunk newChunk = new SpChunk(ch0.全角表層形 + ch1.全角表層形, this);
                    chunk深層形と成すリスト.Add(newChunk);
                }
            }
            chunk深層形リスト.Clear();
            chunk深層形リスト.AddRange(chunk深層形と成すリスト);

            foreach (int i in nextChunk.m_CitationList) {
                if (!m_CitationList.Contains(i)) m_CitationList.Add(i);
            }


            // Joined without the padding, and the number-phrase list is left as it is.
            原形 = 原形 + nextChunk.原形;
            読み = 読み + nextChunk.読み;
            発音 = 発音 + nextChunk.発音;
            if (nextChunk.stat == MeCabNodeStat.Unk) {
                stat = MeCabNodeStat.Unk;
            }
            if (CNext == null) {
                CNext = nextChunk.CNext;
                if (CNext != null) {
                    if (CNext.CPrevious != null) {
                        CNext.CPrevious = this;
                    }
                }
            }
            if (CPrevious == null) {
                CPrevious = nextChunk.CPrevious;
                if (CPrevious != null) {
                    if (CPrevious.CNext != null) {
                        CPrevious.CNext = this;
                    }
                }
            }
            助詞 = 助詞 + nextChunk.助詞;
            feature = "";
            // Both non-element labels are cleared whatever the next chunk is.
            if (品詞細分類3 == "単体非要素" || 品詞細分類3 == "非要素") {
                品詞細分類3 = "";
            }

            typeOfStr |= nextChunk.typeOfStr;
        }
        /// <summary>
        /// Empties the text, POS and label fields and rebuilds the Kansuji from the empty surface.
        /// The label resets go through the setters, so the deep forms' and the parent's labels are
        /// emptied too. Scores, stat, links, citations and the deep-form list stay as they are.
        /// </summary>
        public void Clear()
        {
            index = 0;
            indexInTextElements = 0;
            LengthInTextElements = 0;
            表層形 = "";
            全角表層形 = "";
            if (m_kansuji != null) m_kansuji.Dispose();
            m_kansuji = new Kansuji(全角表層形);
            padding = "";
            原形 = "";
            読み = "";
            発音 = "";
            feature = "";
            品詞 = "";
            品詞細分類1 = "";
            品詞細分類2 = "";
            品詞細分類3 = "";
            品詞Lint = "";
            品詞Lint1 = "";
            品詞Lint2 = "";
            活用形 = "";
            活用型 = "";
            番号句リスト.Clear();
            助詞 = "";
            typeOfStr = 0;
        }

        /// <summary>
        /// Skips fields equal to "*", but an empty label still adds a comma. A noun "猫" with
        /// feature "名詞,一般,*,*,…" and no labels prints "&lt;名詞,一般,,,&gt;猫".
        /// </summary>
        public string debugOut()
        {
            string s = "<" + 品詞;
            if (品詞細分類1 != "*") s += "," + 品詞細分類1;
            if (品詞細分類2 != "*") s += "," + 品詞細分類2;
            if (品詞細分類3 != "*") s += "," + 品詞細分類3;
            if (品詞Lint != "*") s += "," + 品詞Lint;
            if (品詞Lint1 != "*") s += "," + 品詞Lint1;
            if (品詞Lint2 != "*") s += "," + 品詞Lint2;
            s += ">" + 表層形;
            return s;
        }
        private bool disposedValue;

        /// <summary>
        /// Disposes each deep form, which in turn disposes its own deep forms, then the Kansuji,
        /// and empties the lists. disposedValue makes any later call do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue) {
                if (disposing) {
                    foreach (SpChunk pChunk in chunk深層形リスト) {
                        pChunk.Dispose();
                    }
                    m_kansuji.Dispose();
                    chunk深層形リスト.Clear();
                    番号句リスト.Clear();
                    符号チャンクリスト.Clear();
                    要素チャンクリスト.Clear();
                }
                disposedValue = true;
            }
        }
        public void Dispose()
        {
            // このコードを変更しないでください。クリーンアップ コードを 'Dispose(bool disposing)' メソッドに記述します
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }
}
