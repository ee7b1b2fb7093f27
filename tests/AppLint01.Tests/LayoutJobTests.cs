/*
 * Runs the two layout buttons, the direct page setup and the erase button on a three-paragraph
 * document that Marked has indented, shaded and commented. The tests then read the text, the page
 * setup, each paragraph's format, shading per character and the comments. AssertLaidOut holds what
 * both layouts share, and the last test checks that all three buttons leave the document untouched
 * while revisions are tracked.
 */
using System.Linq;
using Microsoft.Office.Interop.Word;
using Xunit;

namespace AppLint01.Tests
{
    /// <summary>40x50, 36x29 and 消去, through the ribbon's buttons: no licence check.</summary>
    public class LayoutJobTests
    {
        /// <summary>
        /// "\v" is Word's manual line break. The layouts turn it into a paragraph break, while the
        /// direct setup and Erase keep it.
        /// </summary>
        static readonly string[] Document = { "【０００１】", "本発明は、\v容器に関する。", "字下げした段落。" };

        /// <summary>A first-line indent of two characters on the second and third paragraphs, shading and a comment on the second.</summary>
        static void Marked(DocumentClass document)
        {
            foreach (Paragraph indented in document.Paragraphs.Cast<Paragraph>().Skip(1))
            {
                // The indent is set both in points and in character units.
                indented.FirstLineIndent = 24;
                indented.CharacterUnitFirstLineIndent = 2;
            }
            // The same three-character range gets both the shading and the comment, and position 7
            // is read back later to check the shading.
            Range marked = document.Range(7, 10);
            marked.Shading.BackgroundPatternColor = WdColor.wdColorLightYellow;
            document.Comments.Add(marked, "コメント");
        }

        static void AssertLaidOut(DocumentClass document, int charsLine, int linesPage, WdLineSpacing rule)
        {
            // Each first-line indent becomes two full-width spaces. This includes the paragraph
            // split off at the former line break, which shows that the break is converted before
            // the indents.
            Assert.Equal("【０００１】\r　　本発明は、\r　　容器に関する。\r　　字下げした段落。\r", document.Text);
            // Grid layout with the given characters per line and lines per page, in a single
            // column.
            Assert.Equal((WdLayoutMode.wdLayoutModeGrid, charsLine, linesPage, 1), (document.PageSetup.LayoutMode, (int)document.PageSetup.CharsLine, (int)document.PageSetup.LinesPage, document.PageSetup.TextColumns.Count));
            foreach (Paragraph paragraph in document.Paragraphs)
            {
                Assert.Equal(("ＭＳ 明朝", 12f), (paragraph.Range.Font.Name, paragraph.Range.Font.Size));
                Assert.Equal(rule, paragraph.Range.ParagraphFormat.LineSpacingRule);
                // The indent property is reset once it has been turned into spaces in the text.
                Assert.Equal(0f, paragraph.FirstLineIndent);
                Assert.Equal(WdTextOrientation.wdTextOrientationHorizontal, paragraph.Range.Orientation);
            }
            // No character keeps the light yellow shading, but the comment survives the layout.
            Assert.DoesNotContain(Enumerable.Range(0, document.Text.Length), i => Equals(document.Get(i, "Shading.Background"), WdColor.wdColorLightYellow));
            Assert.Equal("コメント", document.CommentList.Single().Text);
        }

        [Fact]
        public void Fmt40x50_lays_out_40_characters_by_50_lines_with_exact_spacing()
        {
            var run = Jobs.Click(Document, "buttonFmt40x50", Marked);
            AssertLaidOut(run.Document, 40, 50, WdLineSpacing.wdLineSpaceExactly);
            Assert.All(run.Document.Paragraphs.Cast<Paragraph>(), p => Assert.Equal(14.8f, p.Range.ParagraphFormat.LineSpacing));
        }

        [Fact]
        public void Fmt36x29_lays_out_36_characters_by_29_lines_with_single_spacing()
        {
            AssertLaidOut(Jobs.Click(Document, "buttonFmt36x29", Marked).Document, 36, 29, WdLineSpacing.wdLineSpaceSingle);
        }

        [Fact]
        public void The_direct_page_setup_turns_first_line_indents_into_spaces_too()
        {
            var run = Jobs.Run(Document, document => new AppLint01.SpLint.FmtDocument(document).DoPageSetupDirect(), Marked);
            // The direct setup converts indents but leaves the manual line break in place.
            Assert.Equal("【０００１】\r　　本発明は、\v容器に関する。\r　　字下げした段落。\r", run.Document.Text);
            Assert.All(run.Document.Paragraphs.Cast<Paragraph>(), p => Assert.Equal(0f, p.FirstLineIndent));
        }

        [Fact]
        public void Erase_removes_shading_and_comments_and_keeps_the_text()
        {
            var run = Jobs.Click(Document, "buttonErase", Marked);
            // No spaces appear because the indents were paragraph properties only and Erase does
            // not convert them.
            Assert.Equal("【０００１】\r本発明は、\v容器に関する。\r字下げした段落。\r", run.Document.Text);
            Assert.Empty(run.Document.CommentList);
            Assert.All(Enumerable.Range(0, run.Document.Text.Length), i => Assert.Equal(WdColor.wdColorAutomatic, run.Document.Get(i, "Shading.Background")));
        }

        [Fact]
        public void With_track_changes_on_nothing_changes()
        {
            foreach (string button in new[] { "buttonFmt40x50", "buttonFmt36x29", "buttonErase" })
            {
                // Marked runs before tracking is switched on, so the marks are part of the
                // document and not tracked changes.
                var run = Jobs.Click(Document, button, document => { Marked(document); document.TrackRevisions = true; });
                Assert.Equal("【０００１】\r本発明は、\v容器に関する。\r字下げした段落。\r", run.Document.Text);
                Assert.Single(run.Document.CommentList);
                Assert.Equal(WdColor.wdColorLightYellow, run.Document.Get(7, "Shading.Background"));
                // CharsLine still 0 shows that the page setup was never applied.
                Assert.Equal(0f, run.Document.PageSetup.CharsLine);
                // Each button raises exactly one dialog, the tracking message.
                Assert.Equal(new[] { "[] 変更履歴の記録をオフしてくたさい" }, run.Dialogs);
            }
        }
    }
}
