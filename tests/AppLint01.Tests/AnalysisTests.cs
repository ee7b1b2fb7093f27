/*
 * Checks the MeCab tagging layer and the lint classes built on it, from single tagger calls up to
 * analysed paragraphs. Tagger builds a tagger with an optional user dictionary, Chunks wraps each
 * parsed node as an SpChunk, and Paragraph loads a one-paragraph document through the host and
 * analyses it before the tests read chunk fields. Units splits an analysed paragraph into
 * SlSentence units and runs the three checks in a fixed order. The tests then assert on citations,
 * reference signs, formula scores, merged chunks and the error messages left on units and chunks.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using AppLint01.SpLint;
using MeCabWrapper;
using Microsoft.Office.Interop.Word;
using NMeCab.Specialized;
using Xunit;

namespace AppLint01.Tests
{
    /// <summary>Morphological analysis through Debian's MeCab, the user dictionary, and the rules the jobs rest on.</summary>
    public class AnalysisTests
    {
        /// <summary>A tagger on the dictionary folder GenUserDic prepares, with a user dictionary of these nouns.</summary>
        static MeCabIpaDicTagger Tagger(params string[] nouns)
        {
            // The tagger is created inside the using block, so the dictionary is generated before
            // GenUserDic is disposed.
            using (var genUserDic = new GenUserDic())
            {
                // Entries are cleared first, so the tagger sees only the nouns passed to this call
                // and nothing from an earlier call.
                genUserDic.deleteDictionary();
                foreach (string noun in nouns)
                {
                    // Nouns added here come back with "要素" as their fourth feature field, as the
                    // first test asserts.
                    genUserDic.addNounElement(noun, "*");
                }
                // With no nouns, no dictionary is generated and the tagger gets an empty list, so
                // it tags with the system dictionary alone.
                string userDic = nouns.Length > 0 ? genUserDic.generateDictionary() : "";
                return MeCabIpaDicTagger.Create(genUserDic.applintPath, userDic.Length > 0 ? new[] { userDic } : new string[0]);
            }
        }

        /// <summary>
        /// Each node becomes one chunk, and a LinkedList is used because Citation walks and
        /// advances the list's nodes by ref.
        /// </summary>
        static LinkedList<SpChunk> Chunks(MeCabIpaDicTagger tagger, string text) =>
            new LinkedList<SpChunk>(tagger.Parse(text).Select(node => new SpChunk(node, "")));

        /// <summary>A paragraph of a stand-in document, analysed as the 明細書文章 job does.</summary>
        static SpParagraph Paragraph(string text)
        {
            DocumentClass document = AppLintHost.Program.Load(new[] { text });
            // Single throws if the text loads as more than one paragraph.
            var sp = new SpParagraph(document, document.Paragraphs.Cast<Paragraph>().Single());
            using (MeCabIpaDicTagger tagger = Tagger())
            {
                // The analysis gets an array of twenty new Stopwatch instances and a tagger
                // without a user dictionary, which is disposed once analysis ends.
                sp.シンプル形態素解析(Enumerable.Range(0, 20).Select(i => new Stopwatch()).ToArray(), tagger);
            }
            return sp;
        }

        [Fact]
        public void A_noun_in_the_user_dictionary_comes_back_as_one_element()
        {
            using (MeCabIpaDicTagger plain = Tagger(), tagger = Tagger("接続腕部"))
            {
                // Without the user dictionary, the same text splits into five surfaces.
                Assert.Equal(new[] { "接続", "腕", "部", "を", "有する" }, plain.Parse("接続腕部を有する").Select(n => n.Surface));
                MeCabIpaDicNode node = tagger.Parse("接続腕部を有する").First();
                Assert.Equal("接続腕部", node.Surface);
                Assert.Equal("要素", node.Feature.Split(',')[3]);
            }
        }

        [Fact]
        public void Claims_are_numbered_in_reading_order_and_a_gap_breaks_the_rest()
        {
            // Claims 1, 2, 4 and 5 follow the heading; once 3 is skipped, both 4 and 5 carry
            // 連番エラー, even though 5 follows 4.
            string[] claims = { "【書類名】特許請求の範囲", "【請求項１】", "　Ａ。", "【請求項２】", "　Ｂ。", "【請求項４】", "　Ｃ。", "【請求項５】", "　Ｄ。" };
            Jobs.Run(claims, document =>
            {
                var abDocument = new AbDocument(document);
                Assert.True(abDocument.DoReadParagraphs());
                List<SpClaim> list = abDocument.m_sp請求項リスト.m_請求項;
                Assert.Equal(new[] { 1, 2, 4, 5 }, list.Select(c => c.m_請求項番号));
                Assert.Equal(new[] { false, false, true, true }, list.Select(c => c.m_連番エラー));
                // The paragraph text keeps Word's trailing "\r" paragraph mark.
                Assert.Equal("　Ｂ。\r", list[1].m_paragraphList.Single().pText);
                abDocument.Dispose();
            });
        }

        /// <summary>
        /// A range written with ～ expands to every number between its ends, 又は lists both numbers,
        /// and both count as 多重. The kanji numeral 一 parses as 1, like the full-width digit.
        /// </summary>
        [Theory]
        [InlineData("請求項１に記載の装置", new[] { 1 }, false)]
        [InlineData("請求項１～３のいずれか一項に記載の装置", new[] { 1, 2, 3 }, true)]
        [InlineData("請求項２又は４に記載の装置", new[] { 2, 4 }, true)]
        [InlineData("請求項一に記載の装置", new[] { 1 }, false)]
        public void A_citation_lists_the_cited_claims_and_moves_past_its_phrase(string text, int[] cited, bool multi)
        {
            using (MeCabIpaDicTagger tagger = Tagger("請求項"))
            {
                LinkedList<SpChunk> chunks = Chunks(tagger, text);
                LinkedListNode<SpChunk> node = chunks.First;
                var citation = new Citation(ref node);

                // node請求項 is the chunk where the citation starts, the first one here.
                Assert.Same(chunks.First, citation.node請求項);
                Assert.Equal(cited, citation.m_CitationList);
                Assert.Equal(multi, citation.m_マルチクレーム);
                Assert.Equal("装置", node.Value.表層形);
                Assert.True(chunks.First.Value.品詞Lint判定("引用部", "請求項"));
            }
        }

        [Fact]
        public void A_claim_named_without_a_number_is_no_citation()
        {
            using (MeCabIpaDicTagger tagger = Tagger("請求項"))
            {
                LinkedList<SpChunk> chunks = Chunks(tagger, "請求項に記載");
                LinkedListNode<SpChunk> node = chunks.First;
                var citation = new Citation(ref node);
                // With no number after 請求項 there is no citation, and node moves just one chunk
                // forward.
                Assert.Null(citation.node請求項);
                Assert.Same(chunks.First.Next, node);
            }
        }

        [Fact]
        public void A_sign_seen_in_the_text_and_in_its_list_is_counted_twice()
        {
            // Add要素符号 and Add符号要素 both count a sign, so "２０" ends at 2. dic出現位置 keeps the section
            // of the first sighting, and "５０", seen once, keeps its only one.
            var signs = new ReferenceNumbers();
            signs.Add要素符号("蓋", "２０", "【発明を実施するための形態】");
            signs.Add符号要素("２０", "蓋", "【符号の説明】");
            signs.Add符号要素("５０", "支持部材", "【符号の説明】");
            signs.Add要素("本体");

            Assert.Equal((2, "【発明を実施するための形態】"), (signs.dic出現回数["２０"], signs.dic出現位置["２０"]));
            Assert.Equal((1, "【符号の説明】"), (signs.dic出現回数["５０"], signs.dic出現位置["５０"]));
            // dic正符号表 maps sign to element, while dic正要素表 and dic要素表 map element to sign.
            Assert.Equal(("蓋", "２０", "２０"), (signs.dic正符号表["２０"], signs.dic正要素表["蓋"], signs.dic要素表["蓋"]));
            // An element added without a sign goes into dic単独要素表.
            Assert.True(signs.dic単独要素表.ContainsKey("本体"));
        }

        [Fact]
        public void A_reference_sign_grows_over_the_chunks_written_without_a_gap()
        {
            SpParagraph sp = Paragraph("１０ａ－１基板");
            using (var sign = new SpReferenceNumber(sp.チャンク.First.Value))
            {
                SpChunk[] rest = sp.チャンク.Skip(1).ToArray();
                Assert.True(sign.判定スコア() > 0);
                // The sign grows while addEval accepts the next chunk. Count 3 means the first
                // chunk plus rest[0] and rest[1], with rest[2] refused.
                for (int i = 0; i < rest.Length && sign.addEval(rest[i], null); i++)
                {
                    sign.add(rest[i], null);
                }
                Assert.Equal(("N", 3), (sign.符号パターン(), sign.Count));
                Assert.False(sign.addEval(rest[2], null));
                // rest[2] is refused when no following chunk is given but accepted with rest[3],
                // so the decision depends on the chunk after it.
                Assert.True(sign.addEval(rest[2], rest[3]));
            }
        }

        [Fact]
        public void An_equation_between_letters_scores_as_a_formula_and_a_number_does_not()
        {
            SpParagraph sp = Paragraph("ここでＹ＝ａＸ＋ｂであり、値は１０である。");
            sp.数式判定();
            // Only chunks scoring at least 10000 count as formula, and the equation's chunks join
            // back to its full text while "１０" stays below.
            Assert.Equal("Ｙ＝ａＸ＋ｂ", string.Concat(sp.チャンク.Where(c => c.score数式 >= 10000).Select(c => c.全角表層形)));
        }

        [Fact]
        public void A_range_of_classic_numerals_past_ten_lists_the_numerals_between()
        {
            using (var range = new OrdinalRange("十", "十五"))
            {
                // Both ends are left out: 十 to 十五 gives the four numerals between them.
                Assert.Equal(new[] { "十一", "十二", "十三", "十四" }, range.序数リスト);
            }
        }

        [Fact]
        public void Merged_chunks_keep_the_gap_between_them_and_a_tied_Lint()
        {
            SpParagraph sp = Paragraph("基板 本体を");
            SpChunk body = sp.チャンク.First.Next.Value;
            // addPrev merges the preceding chunk. 表層形 keeps the half-width space, 全角表層形 has a
            // full-width one, and the length counts five text elements.
            body.addPrev(sp.チャンク.First.Value);
            Assert.Equal(("基板 本体", "基板　本体", 5), (body.表層形, body.全角表層形, body.LengthInTextElements));

            // With 符号 and 数式 scores tied at 5, 品詞Lint resolves to "符号" after the merge.
            body.score符号 = 5;
            body.score数式 = 5;
            body.add(sp.チャンク.Last.Value);
            Assert.Equal("符号", body.品詞Lint);
        }

        [Fact]
        public void The_brackets_around_a_reference_sign_are_cleared()
        {
            SpParagraph sp = Paragraph("基板（Ａ）と");
            // A score of 9000 on "Ａ" marks it as a sign, and ClearBracketAtRefNum then empties
            // brackets on every chunk.
            sp.チャンク.Single(c => c.表層形 == "Ａ").score符号 = 9000;
            sp.ClearBracketAtRefNum();
            Assert.All(sp.チャンク, c => Assert.Equal("", c.brackets));
        }

        static List<SlSentence> Units(SpParagraph sp)
        {
            var units = new List<SlSentence> { new SlSentence(null) };
            foreach (SpChunk chunk in sp.チャンク)
            {
                // addChunk returns false when a chunk does not fit the current unit, so a new unit
                // is opened and takes that chunk.
                if (!units.Last().addChunk(chunk))
                {
                    units.Add(new SlSentence(null));
                    units.Last().addChunk(chunk);
                }
            }
            units.ForEach(unit =>
            {
                // The grammar, text and space checks run in this order, each for "明細書".
                unit.文法検査("明細書");
                unit.文章検査("明細書");
                unit.スペース検査("明細書");
            });
            return units;
        }

        [Fact]
        public void A_bracket_and_a_space_make_units_of_their_own()
        {
            List<SlSentence> units = Units(Paragraph("　（図１）本体は箱である。　蓋は板である。"));

            // The leading space, the bracketed figure reference, each sentence and the space
            // between sentences each form a unit.
            Assert.Equal(new[] { SlSentence.tosSpaces, SlSentence.tosBracket, SlSentence.tosSentence, SlSentence.tosSpaces, SlSentence.tosSentence },
                units.Select(u => u.typeOfSnt));
            Assert.Equal("（図１）", string.Concat(units[1].チャンク.Select(c => c.表層形)));
            // Only the space between the sentences is reported, not the one opening the paragraph.
            Assert.Equal(new[] { "", "", "", ":不正なスペースです。", "" }, units.Select(u => u.m_エラーメッセージ));
        }

        [Fact]
        public void A_comma_between_letters_and_a_full_width_comma_beside_kana_are_errors()
        {
            SlSentence sentence = Units(Paragraph("　ＡＢ、ＣＤ，ＥＦは、本体，蓋である。")).Last();
            // The sentence holds two 、 and two ，, yet only one of each is flagged, and the
            // messages come in chunk order.
            Assert.Equal(new[] { "読点の記載エラー", "カンマの記載エラー" },
                sentence.チャンク.Select(c => c.エラーメッセージ).Where(m => m.Length > 0));
        }
    }
}
