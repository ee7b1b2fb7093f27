using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using AppLintHost;
using Microsoft.Office.Interop.Word;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AppLint01.Tests
{
    /// <summary>Runs a job on a stand-in document and keeps what it left: the dialogs' texts and the printed document.</summary>
    static class Jobs
    {
        public static string Sample(string name) =>
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "..", "..", "shared", "samples", name);

        public static (DocumentClass document, List<string> dialogs, string printed) Run(IEnumerable<string> paragraphs, Action<DocumentClass> job, Action<DocumentClass> prepare = null)
        {
            DocumentClass document = Program.Load(paragraphs);
            prepare?.Invoke(document);
            Program.Start(document);
            List<string> dialogs;
            using (var watcher = new DialogWatcher(null, 0))
            {
                job(document);
                dialogs = watcher.Messages;
            }
            var printed = new StringWriter();
            Program.Print(document, printed);
            return (document, dialogs, printed.ToString());
        }

        public static string[] Lines(string sample) => File.ReadAllLines(Sample(sample), Encoding.UTF8);
    }
}
