// The host example: does Word's part for the add-in. It loads a UTF-8 text file (one paragraph a line) into
// the Word stand-in as the active document, starts the add-in, shows its ribbon, clicks the buttons named on
// the command line in order, then prints the document. Dialogs show as in Word; each is printed and closed
// after APPLINT_DIALOG_SECONDS (default 1) so that a run needs nobody at the keyboard.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using AppLint01;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools.Word;

namespace AppLintHost
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            // With no document path the run stops at once with exit code 2, the same code used
            // below for an unknown button name, while a full run returns 0.
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: AppLintHost.exe DOCUMENT.txt [BUTTON ...]   buttons: " +
                    "claimLintButton applicationButton supportButton1 buttonSentenceLength buttonFmt40x50 buttonFmt36x29 buttonErase buttonVersion buttonCloud");
                return 2;
            }
            // The false argument keeps the console from writing a byte order mark before the
            // output, which carries Japanese text.
            Console.OutputEncoding = new UTF8Encoding(false);
            // The server object is disposed when Main leaves this block, including the early
            // return for an unknown button, so it spans loading, clicking and printing.
            using (new Stubs.LicenceServer(ConfigurationManager.AppSettings["authServerUrl"]))
            {
                // Each line of the file becomes one paragraph of the document.
                DocumentClass document = Load(File.ReadAllLines(args[0], Encoding.UTF8));
                spRibbon ribbon = Start(document);
                // The watcher exists only while buttons are clicked, and it is disposed before the
                // final print.
                using (new DialogWatcher(Console.Out))
                {
                    foreach (string name in args.Skip(1))
                    {
                        // Button gives null for a name it does not know. The run then stops
                        // without printing the document, though earlier clicks have already
                        // changed it.
                        var button = ribbon.Button(name);
                        if (button == null)
                        {
                            Console.Error.WriteLine("no button " + name);
                            return 2;
                        }
                        Console.WriteLine("== " + button.Label + " (" + name + ")");
                        // PerformClick runs the handler on this thread. A modal dialog it opens
                        // runs its own message loop, so the watcher's timer still ticks and can
                        // close it.
                        button.PerformClick();
                        PrintPane(Console.Out);
                    }
                }
                Print(document, Console.Out);
            }
            return 0;
        }

        /// <summary>A document in the Word stand-in, made the active document of a new application.</summary>
        public static DocumentClass Load(IEnumerable<string> paragraphs)
        {
            var application = new ApplicationClass();
            var document = new DocumentClass(application, paragraphs);
            application.ActiveDocument = document;
            return document;
        }

        /// <summary>What Word does at start: loads the add-in, raises its startup and shows its ribbon.</summary>
        public static spRibbon Start(DocumentClass document)
        {
            // The add-in is created, started and then given its ribbon, in that order, before any
            // button is clicked.
            var addIn = new ThisAddIn(new ApplicationFactoryClass(), document.Application);
            addIn.OnStartup();
            var ribbon = new spRibbon();
            ribbon.OnLoad();
            return ribbon;
        }

        static void PrintPane(TextWriter output)
        {
            var pane = Globals.ThisAddIn.taskPaneAuth;
            // When there is no pane, or it is hidden, this prints nothing.
            if (pane == null || !pane.Visible) return;
            var auth = (UserControlAuth)pane.Control;
            output.WriteLine("task pane 認証 shown: SID=\"" + auth.m_sid + "\" 有効期限=\"" + auth.m_expiredDate + "\" 利用回数=\"" + auth.m_accessCount + "\"");
        }

        /// <summary>Prints the text, the shaded runs, the comments and the page and paragraph settings.</summary>
        public static void Print(DocumentClass document, TextWriter output)
        {
            string text = document.Text;
            output.WriteLine("-- text");
            // The final paragraph mark is trimmed first, so "ab\rc\r" prints "ab" and "c" with no
            // empty last line.
            foreach (string line in text.TrimEnd('\r').Split('\r'))
            {
                output.WriteLine(line.Replace("\v", "\\v"));
            }
            output.WriteLine("-- shading");
            // Adjacent characters with equal background are grouped into runs: colours A, A, B
            // give runs [0,2) and [2,3). Runs with no colour or the automatic colour are not
            // printed.
            for (int i = 0; i < text.Length;)
            {
                object color = document.Get(i, "Shading.Background");
                int j = i + 1;
                while (j < text.Length && Equals(document.Get(j, "Shading.Background"), color)) j++;
                if (color != null && (WdColor)color != WdColor.wdColorAutomatic)
                {
                    output.WriteLine(Name((WdColor)color) + " 「" + text.Substring(i, j - i).Replace("\r", "¶") + "」");
                }
                i = j;
            }
            output.WriteLine("-- comments (" + document.CommentList.Count + ")");
            foreach (var comment in document.CommentList)
            {
                output.WriteLine("「" + comment.Scope.Text.Replace("\r", "¶") + "」 " + comment.Text + " (" + comment.Author + ")");
            }
            output.WriteLine("-- settings");
            PageSetup page = document.PageSetup;
            output.WriteLine("page: columns " + page.TextColumns.Count + ", layout " + page.LayoutMode + ", " + page.CharsLine + " characters x " + page.LinesPage + " lines");
            var groups = new List<(int first, int last, string settings)>();
            int n = 0;
            // start is the first character of each paragraph, and the next start comes one past
            // its paragraph mark.
            for (int start = 0; start < text.Length; start = text.IndexOf('\r', start) + 1)
            {
                int mark = text.IndexOf('\r', start);
                // Font keys come from the paragraph's first character and the other keys from its
                // mark, with shading left out. Ordinal sorting and invariant formatting make equal
                // settings give the same string, so 14.8 always prints with a dot.
                string settings = string.Join(", ", document.Settings(start).Where(kv => kv.Key.StartsWith("Font.", StringComparison.Ordinal))
                    .Concat(document.Settings(mark).Where(kv => !kv.Key.StartsWith("Font.", StringComparison.Ordinal) && !kv.Key.StartsWith("Shading.", StringComparison.Ordinal)))
                    .OrderBy(kv => kv.Key, StringComparer.Ordinal).Select(kv => kv.Key + "=" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
                // n is the paragraph's 1-based number.
                n++;
                // A paragraph whose settings equal the previous group's extends it: if 1 and 2
                // match and 3 differs, the groups are 1-2 and 3-3.
                if (groups.Count > 0 && groups[groups.Count - 1].settings == settings) groups[groups.Count - 1] = (groups[groups.Count - 1].first, n, settings);
                else groups.Add((n, n, settings));
            }
            // Groups with no settings are left out of the output.
            foreach (var g in groups.Where(g => g.settings.Length > 0))
            {
                output.WriteLine("paragraphs " + g.first + "-" + g.last + ": " + g.settings);
            }
        }

        /// <summary>
        /// Colours without an enum name print as six hex digits, so 255 gives "0x0000FF".
        /// </summary>
        static string Name(WdColor color) => Enum.IsDefined(typeof(WdColor), color) ? color.ToString() : "0x" + ((int)color).ToString("X6");
    }

    /// <summary>
    /// Prints each dialog the add-in opens (message boxes and the version dialog) and closes it after
    /// APPLINT_DIALOG_SECONDS, as a user reading it would. Progress dialogs close by themselves.
    /// </summary>
    public sealed class DialogWatcher : IDisposable
    {
        /// <summary>
        /// The timer polls every 100 ms on the UI thread.
        /// </summary>
        readonly Timer timer = new Timer { Interval = 100 };
        /// <summary>
        /// Maps each dialog to the time it was first seen. Its age is measured from that time.
        /// </summary>
        readonly Dictionary<Form, DateTime> seen = new Dictionary<Form, DateTime>();
        readonly TextWriter output;
        readonly double seconds;
        public readonly List<string> Messages = new List<string>();

        public DialogWatcher(TextWriter output, double? closeAfterSeconds = null)
        {
            this.output = output;
            // An explicit argument wins. Otherwise the variable is parsed with invariant culture,
            // so "0.5" works, and a missing or unparsable value gives 1.
            seconds = closeAfterSeconds ?? (double.TryParse(Environment.GetEnvironmentVariable("APPLINT_DIALOG_SECONDS"), NumberStyles.Float, CultureInfo.InvariantCulture, out double s) ? s : 1);
            timer.Tick += (sender, e) => Watch();
            timer.Start();
        }

        void Watch()
        {
            // OpenForms is copied first because closing a form changes the collection during the
            // loop.
            foreach (Form form in System.Windows.Forms.Application.OpenForms.Cast<Form>().ToList())
            {
                // Only visible modal forms are handled. Progress forms and modeless windows are
                // skipped.
                if (!form.Visible || form is AppLint01.SpLint.ProgressForm || !form.Modal) continue;
                if (!seen.ContainsKey(form))
                {
                    // A dialog is printed on the tick that first finds it and closed on a later
                    // tick, so even with 0 seconds it stays up for at least one tick.
                    seen[form] = DateTime.Now;
                    string message = "[" + form.Text + "] " + string.Join(" ", Texts(form));
                    Messages.Add(message);
                    output?.WriteLine("dialog " + message);
                }
                else if ((DateTime.Now - seen[form]).TotalSeconds >= seconds)
                {
                    // Setting OK makes the dialog's ShowDialog call return OK to the add-in.
                    form.DialogResult = DialogResult.OK;
                    form.Close();
                }
            }
        }

        /// <summary>The texts a dialog shows: its labels, or a message box's message.</summary>
        static IEnumerable<string> Texts(Form form)
        {
            // A form with a private string field named msgbox_text gives that text alone. Other
            // forms give their labels' texts in control order.
            var message = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) as string;
            if (message != null) return new[] { message };
            return form.Controls.OfType<Label>().Select(l => l.Text);
        }

        public void Dispose()
        {
            // After this no further dialog is printed or closed.
            timer.Stop();
            timer.Dispose();
        }
    }
}
