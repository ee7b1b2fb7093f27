/*
 * Turns a list of paragraph strings into a Word document and runs one job on it. Program.Load
 * builds the document, an optional prepare step changes it, and Program.Start attaches the ribbon.
 * The job runs while a DialogWatcher records dialog texts, and everything comes back in a Result.
 * The four lint methods replay the handlers' sequence: read paragraphs only when revision tracking
 * is off, clear markers and comments, analyse, mark on success, warn, then dispose. The assembly
 * attribute turns off parallel execution for every test in this assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using AppLint01.SpLint;
using AppLintHost;
using Microsoft.Office.Interop.Word;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AppLint01.Tests
{
    /// <summary>
    /// Runs a job on a stand-in document as the add-in's handler does, and keeps what it left: the dialogs'
    /// texts, the comments and the printed document. The lint jobs start behind the licence check, which
    /// refuses here, so they drive the document classes in the handler's order.
    /// </summary>
    static class Jobs
    {
        /// <summary>
        /// The samples folder is found by climbing six directories above the test binaries' base
        /// directory, and the lines are read as UTF-8.
        /// </summary>
        public static string[] Sample(string name) =>
            File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "..", "shared", "samples", name), Encoding.UTF8);

        /// <summary>
        /// This overload adapts a job on the bare Document to the Result form.
        /// </summary>
        public static Result Run(IEnumerable<string> paragraphs, Action<Document> job, Action<DocumentClass> prepare = null) =>
            Run(paragraphs, result => job(result.Document), prepare);

        /// <summary>
        /// The button is looked up on the ribbon by name and clicked, so the add-in's own handler
        /// does the work.
        /// </summary>
        public static Result Click(IEnumerable<string> paragraphs, string button, Action<DocumentClass> prepare = null) =>
            Run(paragraphs, result => result.Ribbon.Button(button).PerformClick(), prepare);

        public static Result Run(IEnumerable<string> paragraphs, Action<Result> job, Action<DocumentClass> prepare = null)
        {
            DocumentClass document = Program.Load(paragraphs);
            // prepare runs before Program.Start, so the ribbon starts on the already altered
            // document.
            prepare?.Invoke(document);
            var result = new Result { Document = document, Ribbon = Program.Start(document) };
            // Only the job runs under the watcher, and Messages is read before the watcher is
            // disposed.
            using (var watcher = new DialogWatcher(null, 0))
            {
                job(result);
                result.Dialogs = watcher.Messages;
            }
            return result;
        }

        public class Result
        {
            public DocumentClass Document;
            public AppLint01.spRibbon Ribbon;
            public List<string> Dialogs;
            /// <summary>
            /// Each entry is the commented text, a space, then the comment. It is computed when
            /// read, so it shows the document's current comments.
            /// </summary>
            public IEnumerable<string> Comments => Document.CommentList.Select(c => c.Scope.Text + " " + c.Text);
        }

        // The lint handlers' order after the licence check (spRibbon.cs)

        public static void 前記検査(Document document)
        {
            AbDocument abDocument = new AbDocument(document);
            // If revisions are tracked, DoReadParagraphs is not called and nothing in the block
            // runs, but Dispose still does.
            if (abDocument.TrackRevisions == false && abDocument.DoReadParagraphs())
            {
                abDocument.請求の範囲表示();
                abDocument.eraseMarker();
                abDocument.deleteComment();
                // Marking needs a successful analysis, but the warning below runs either way.
                if (abDocument.DoMorphologicalAnalysis("前記検査"))
                {
                    abDocument.前記検査マーク();
                }
                abDocument.前記チェック警告();
            }
            abDocument.Dispose();
        }

        public static void サポート要件(Document document)
        {
            SpDocument spDocument = new SpDocument(document);
            if (spDocument.TrackRevisions == false && spDocument.DoReadParagraphs())
            {
                spDocument.請求の範囲表示();
                spDocument.eraseMarker();
                spDocument.deleteComment();
                if (spDocument.DoMorphologicalAnalysis("サポート要件"))
                {
                    spDocument.サポート要件();
                }
                spDocument.サポート要件警告();
            }
            spDocument.Dispose();
        }

        public static void 符号検査(Document document)
        {
            RNDocument rnDocument = new RNDocument(document);
            if (rnDocument.TrackRevisions == false && rnDocument.DoReadParagraphs())
            {
                rnDocument.明細書表示();
                rnDocument.eraseMarker();
                rnDocument.deleteComment();
                if (rnDocument.DoMorphologicalAnalysis("符号検査"))
                {
                    // The sign dictionary is built from the analysed text before the marking pass
                    // uses it.
                    rnDocument.明細書符号検査_辞書作成();
                    rnDocument.明細書符号検査_マーク();
                }
                rnDocument.明細書符号検査警告();
            }
            rnDocument.Dispose();
        }

        public static void 文章長さ(Document document)
        {
            SlDocument slDocument = new SlDocument(document);
            // Unlike the other jobs, this one has no display step and no warning step.
            if (slDocument.TrackRevisions == false && slDocument.DoReadParagraphs())
            {
                slDocument.eraseMarker();
                slDocument.deleteComment();
                if (slDocument.DoMorphologicalAnalysis("文章長さ"))
                {
                    slDocument.明細書文章長さ_マーク();
                }
            }
            slDocument.Dispose();
        }
    }
}
