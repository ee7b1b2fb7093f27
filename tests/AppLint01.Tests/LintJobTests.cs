/*
 * Runs each of the four lint jobs through Jobs.Run on a sample document and checks the comments,
 * shading and dialogs that result. The Shaded helper checks that every character of a passage has
 * a given background colour. Tests also pass cut-down inputs, either without claims or ending
 * before the description heading, to check the single dialog each job shows when its section is
 * missing.
 */
using System.Linq;
using Microsoft.Office.Interop.Word;
using Xunit;

namespace AppLint01.Tests
{
    /// <summary>The four lint jobs, each on a sample document, behind the licence check.</summary>
    public class LintJobTests
    {
        static bool Shaded(DocumentClass document, string text, WdColor color)
        {
            // Only the first occurrence is checked, absent text gives false, and one unshaded
            // character makes the whole passage fail.
            int start = document.Text.IndexOf(text);
            return start >= 0 && Enumerable.Range(start, text.Length).All(i => Equals(document.Get(i, "Shading.Background"), color));
        }

        [Fact]
        public void 前記検査_marks_the_claim_out_of_order_and_sums_up()
        {
            var run = Jobs.Run(Jobs.Sample("claims_and_spec.txt"), Jobs.前記検査);

            Assert.Contains("【請求項９】 請求項が昇順に連続していません。【請求項９】", run.Comments);
            Assert.True(Shaded(run.Document, "前記基板は、シリコン基板である、請求項１に記載の半導体装置。", WdColor.wdColorLightYellow));
            // The count in the summary dialog must equal the comments left in the document, so
            // each finding becomes exactly one comment.
            Assert.Contains("[前記検査] 前記検査の指摘: " + run.Document.CommentList.Count + "件", run.Dialogs);

            var noClaims = Jobs.Run(Jobs.Sample("spec.txt"), Jobs.前記検査);
            // spec.txt has no claims, so the no-claims message must be the only dialog shown.
            Assert.Equal(new[] { "[前記検査] 請求項がありません" }, noClaims.Dialogs);
        }

        [Fact]
        public void サポート要件_comments_claim_terms_the_description_lacks()
        {
            var run = Jobs.Run(Jobs.Sample("claims_and_spec.txt"), Jobs.サポート要件);

            Assert.Contains(run.Comments, c => c.Contains(":未サポート"));
            // Every comment must start before the description heading, that is, in the claims
            // part.
            Assert.All(run.Document.CommentList, c => Assert.True(c.Scope.Start < run.Document.Text.IndexOf("【書類名】明細書")));
            Assert.Contains("[サポート要件] サポート要件の指摘: " + run.Document.CommentList.Count + "件", run.Dialogs);

            // The line list stops just before the description heading line, which leaves a
            // claims-only document.
            string[] claimsOnly = Jobs.Sample("claims_and_spec.txt").TakeWhile(line => line != "【書類名】明細書").ToArray();
            Assert.Contains("[サポート要件] 明細書がありません", Jobs.Run(claimsOnly, Jobs.サポート要件).Dialogs);
        }

        [Fact]
        public void 符号検査_sums_up_or_says_there_is_no_description()
        {
            var run = Jobs.Run(Jobs.Sample("spec.txt"), Jobs.符号検査);
            Assert.Contains("[符号検査] 符号検査の指摘: " + run.Document.CommentList.Count + "件", run.Dialogs);

            string[] claimsOnly = Jobs.Sample("claims_and_spec.txt").TakeWhile(line => line != "【書類名】明細書").ToArray();
            Assert.Equal(new[] { "[符号検査] 明細書がありません" }, Jobs.Run(claimsOnly, Jobs.符号検査).Dialogs);
        }

        [Fact]
        public void 文章長さ_comments_long_sentences_missing_subjects_stops_and_leading_spaces()
        {
            var run = Jobs.Run(Jobs.Sample("spec.txt"), Jobs.文章長さ);
            var comments = run.Comments.ToList();

            // Each comment is the flagged text followed by " :" and the finding; for a long
            // sentence the finding is its length, 175 characters here.
            Assert.Contains(comments, c => c.StartsWith("本実施形態の容器においては、") && c.EndsWith("できる。 :175文字"));
            Assert.Contains("図１の容器の断面図である。 :主語が記載されていません。", comments);
            // When one line has several findings, they are joined in a single comment, each
            // starting with ":".
            Assert.Contains("１０　本体 :主語が記載されていません。:文末に句点が記載されていません。", comments);
            Assert.Contains("１ :行頭にスペースが記載されていません。", comments);
            Assert.DoesNotContain(comments, c => c.Contains("本発明は、食品を収容する容器に関する。"));
            // No comment may start with any of these four short fragments followed by a space.
            Assert.DoesNotContain(comments, c => new[] { "明細書 ", "明 ", "容器 ", "容 " }.Any(c.StartsWith));
            // Unlike the other three jobs, this one must show no dialog at all.
            Assert.Empty(run.Dialogs);
        }
    }
}
