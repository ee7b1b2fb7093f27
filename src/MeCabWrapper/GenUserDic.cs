/*
 * Builds a MeCab user dictionary from words the program adds. The constructor finds the bundled
 * ipadic folder beside the executing assembly. It copies that folder's dictionary files into a
 * per-user folder under roaming application data and points csvPath and userdicPath there. If
 * setup fails, both paths are left empty, and every later method then does nothing or returns an
 * empty string. Callers append entries to user.csv, then compile it into user.dic with one of
 * three generators: a static native call, a call through a library loaded at run time, or the
 * mecab-dict-index executable.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Reflection;

using System.IO;

namespace MeCabWrapper
{
    class GenUserDic : IDisposable
    {
        /// <summary>
        /// Bundled ipadic folder next to the assembly. It is the source of the copied files, the
        /// home of the native library and executable, and the working directory while compiling.
        /// </summary>
        public string myPath { get; set; }
        public string libPath { get; set; }
        public string exePath { get; set; }
        /// <summary>
        /// Per-user copy of the dictionary folder; it falls back to myPath when setup fails.
        /// </summary>
        public string applintPath { get; set; }
        /// <summary>
        /// An empty string marks the user dictionary as unavailable. The constructor sets this on
        /// every path, so the Length checks in the other methods never see null.
        /// </summary>
        public string csvPath { get; set; }
        /// <summary>
        /// Compiled output path; the generate methods clear it when no file was produced.
        /// </summary>
        public string userdicPath { get; set; }

        bool disposedValue;





        public GenUserDic()
        {
            // Any failure is swallowed and falls back to the bundled folder, as a missing
            // dictionary file does: the empty csvPath and userdicPath make the other methods do
            // nothing.
            try
            {
                //自分のパスに追加
                Assembly myself = Assembly.GetExecutingAssembly();
                myPath = Path.GetDirectoryName(new Uri(myself.CodeBase).LocalPath) + "\\ipadic";

                // The native library must match the process bitness, since a 32-bit process can't
                // load a 64-bit DLL and the reverse.
                if (Environment.Is64BitProcess)
                {
                    libPath = myPath + "\\libmecab64.dll";
                }
                else
                {
                    libPath = myPath + "\\libmecab.dll";
                }
                exePath = myPath + "\\mecab-dict-index.exe";

                //ayakiフォルダ内にコピー
                applintPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\lannovik\\ipadic";

                // CreateDirectory does nothing if the folder already exists and throws if it can't
                // be created, which lands in the catch below.
                Directory.CreateDirectory(applintPath);
                if (Directory.Exists(applintPath))
                {
                    csvPath = Path.Combine(applintPath, "user.csv");
                    userdicPath = Path.Combine(applintPath, "user.dic");

                    //mecabディレクトリにコピー
                    //matrix.bin
                    if (!File.Exists(applintPath + "\\matrix.bin") || File.GetLastWriteTime(applintPath + "\\matrix.bin") < File.GetLastWriteTime(myPath + "\\matrix.bin"))
                    {
                        File.Copy(myPath + "\\matrix.bin", applintPath + "\\matrix.bin", true);
                    }
                    //sys.dic
                    if (!File.Exists(applintPath + "\\sys.dic") || File.GetLastWriteTime(applintPath + "\\sys.dic") < File.GetLastWriteTime(myPath + "\\sys.dic"))
                    {
                        File.Copy(myPath + "\\sys.dic", applintPath + "\\sys.dic", true);
                    }
                    //unk.dic
                    if (!File.Exists(applintPath + "\\unk.dic") || File.GetLastWriteTime(applintPath + "\\unk.dic") < File.GetLastWriteTime(myPath + "\\unk.dic"))
                    {
                        File.Copy(myPath + "\\unk.dic", applintPath + "\\unk.dic", true);
                    }
                    //char.bin
                    if (!File.Exists(applintPath + "\\char.bin") || File.GetLastWriteTime(applintPath + "\\char.bin") < File.GetLastWriteTime(myPath + "\\char.bin"))
                    {
                        File.Copy(myPath + "\\char.bin", applintPath + "\\char.bin", true);
                    }
                    //AUTHORS
                    if (!File.Exists(applintPath + "\\AUTHORS") || File.GetLastWriteTime(applintPath + "\\AUTHORS") < File.GetLastWriteTime(myPath + "\\AUTHORS"))
                    {
                        File.Copy(myPath + "\\AUTHORS", applintPath + "\\AUTHORS", true);
                    }
                    //COPYING
                    if (!File.Exists(applintPath + "\\COPYING") || File.GetLastWriteTime(applintPath + "\\COPYING") < File.GetLastWriteTime(myPath + "\\COPYING"))
                    {
                        File.Copy(myPath + "\\COPYING", applintPath + "\\COPYING", true);
                    }
                    //dicrc
                    if (!File.Exists(applintPath + "\\dicrc") || File.GetLastWriteTime(applintPath + "\\dicrc") < File.GetLastWriteTime(myPath + "\\dicrc"))
                    {
                        File.Copy(myPath + "\\dicrc", applintPath + "\\dicrc", true);
                    }

                    // All seven files must exist before the per-user folder can serve as a
                    // dictionary directory; otherwise the class falls back to the bundled folder
                    // with no user dictionary.
                    if (!File.Exists(applintPath + "\\matrix.bin") ||
                        !File.Exists(applintPath + "\\sys.dic") ||
                        !File.Exists(applintPath + "\\unk.dic") ||
                        !File.Exists(applintPath + "\\char.bin") ||
                        !File.Exists(applintPath + "\\AUTHORS") ||
                        !File.Exists(applintPath + "\\COPYING") ||
                        !File.Exists(applintPath + "\\dicrc")
                        )
                    {
                        /// user辞書は生成できない
                        applintPath = myPath;
                        csvPath = "";
                        userdicPath = "";
                    }
                }
                else
                {
                    applintPath = myPath;
                    csvPath = "";
                    userdicPath = "";
                }
            }
            catch (Exception)
            {
                applintPath = myPath;
                csvPath = "";
                userdicPath = "";
            }
        }

        /// <summary>
        /// Removes the entry list and the compiled dictionary so later adds start from empty. It
        /// does nothing when setup disabled the paths, and errors such as a locked file are
        /// ignored.
        /// </summary>
        public void deleteDictionary()
        {
            try
            {
                if (csvPath.Length != 0 && File.Exists(csvPath))
                {
                    File.Delete(csvPath);
                }
                if (userdicPath.Length != 0 && File.Exists(userdicPath))
                {
                    File.Delete(userdicPath);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Appends one entry line to user.csv in Shift_JIS, creating the file if needed. The line
        /// holds the word, fixed numeric fields, part-of-speech fields with 要素 in the fourth
        /// feature column, then the word again and the reading twice. An empty word or a disabled
        /// path writes nothing. Neither string may contain a comma, since commas separate the
        /// fields.
        /// </summary>
        public void addNounElement(string sNoun, string sYomi)
        {
            try
            {
                if (sNoun.Length != 0 && csvPath.Length != 0)
                {
                    // Append mode, reopened on every call, so each call adds exactly one line and
                    // earlier entries stay.
                    using (StreamWriter fileWriter = new StreamWriter(csvPath, true, System.Text.Encoding.GetEncoding("shift_jis")))
                    {
                        fileWriter.Write(sNoun);
                        fileWriter.Write(",1285,1285,2000,名詞,一般,*,要素,*,*,");
                        fileWriter.Write(sNoun);
                        fileWriter.Write(",");
                        fileWriter.Write(sYomi);
                        fileWriter.Write(",");
                        fileWriter.Write(sYomi);
                        fileWriter.Write("\r\n");
                        fileWriter.Flush();
                        fileWriter.Close();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same as addNounElement but with * in that feature column. For example, addNoun("東京",
        /// "トウキョウ") appends 東京,1285,1285,2000,名詞,一般,*,*,*,*,東京,トウキョウ,トウキョウ followed by CRLF.
        /// </summary>
        public void addNoun(string sNoun, string sYomi)
        {
            try
            {
                if (sNoun.Length != 0 && csvPath.Length != 0)
                {
                    using (StreamWriter fileWriter = new StreamWriter(csvPath, true, System.Text.Encoding.GetEncoding("shift_jis")))
                    {
                        fileWriter.Write(sNoun);
                        fileWriter.Write(",1285,1285,2000,名詞,一般,*,*,*,*,");
                        fileWriter.Write(sNoun);
                        fileWriter.Write(",");
                        fileWriter.Write(sYomi);
                        fileWriter.Write(",");
                        fileWriter.Write(sYomi);
                        fileWriter.Write("\r\n");
                        fileWriter.Flush();
                        fileWriter.Close();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Compiles user.csv into user.dic by calling mecab_dict_index in the native library inside
        /// this process. It returns the bare name "user.dic" when the output file exists
        /// afterwards. Otherwise it clears userdicPath and returns an empty string. Exceptions also
        /// yield an empty string.
        /// </summary>
        public string generateDictionary()
        {
            try
            {
                if (csvPath.Length != 0 && File.Exists(csvPath))
                {
                    string curD = Directory.GetCurrentDirectory();
                    string path = Environment.GetEnvironmentVariable("PATH");
                    // Prepends the bundled folder to this process's PATH so the library named in
                    // the imports is found there. The substring test keeps repeated calls from
                    // prepending it again.
                    if (path.IndexOf(myPath) == -1)
                    {
                        path = myPath + ";" + path;
                        Environment.SetEnvironmentVariable("PATH", path);
                    }
                    // Relative paths inside the native call resolve against the bundled folder;
                    // the previous directory is restored once the call returns.
                    Directory.SetCurrentDirectory(myPath);

                    // The arguments mimic a command line, with slot 0 as the program name and the
                    // input file last. After the three replacements, argv is {libPath, -u,
                    // userdicPath, -f, shift-jis, -t, utf8, csvPath} and argc is 8. Input is read
                    // as Shift_JIS to match the writers above, and output is written as UTF-8.
                    var argv_src = new[] { "", "-u", "user.dic", "-f", "shift-jis", "-t", "utf8", "user.csv" };
                    int argc = (int)argv_src.LongLength;
                    argv_src[0] = libPath;
                    argv_src[2] = userdicPath;
                    argv_src[7] = csvPath;

                    // Picks the import bound to the library of matching bitness.
                    if (Environment.Is64BitProcess)
                    {
                        NativeMethods.mecab_dict_index64(argc, argv_src);
                    }
                    else
                    {
                        NativeMethods.mecab_dict_index(argc, argv_src);
                    }

                    Directory.SetCurrentDirectory(curD);

                    // The native function returns nothing, so the result is judged only by whether
                    // the output file exists.
                    if (File.Exists(userdicPath))
                    {
                        return "user.dic";
                    }
                    userdicPath = "";
                    return "";
                }
                else
                {
                    userdicPath = "";
                    return "";
                }
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Delegate type for the export when it is resolved at run time. Strings are marshalled as
        /// ANSI character pointers, and the array length comes from argc.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        delegate void d_mecab_dict_index(int argc, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPStr, SizeParamIndex = 0)] string[] argv);


        /// <summary>
        /// Follows the same result rules as generateDictionary. The difference is that the library
        /// is loaded by its full path from libPath for the length of the call and the export is
        /// looked up by name, so PATH is left unchanged.
        /// </summary>
        public string generateDictionaryDyn()
        {
            try
            {
                if (csvPath.Length != 0 && File.Exists(csvPath))
                {
                    string curD = Directory.GetCurrentDirectory();
                    Directory.SetCurrentDirectory(myPath);

                    var argv_src = new[] { "", "-u", "user.dic", "-f", "shift-jis", "-t", "utf8", "user.csv" };
                    int argc = (int)argv_src.LongLength;
                    argv_src[0] = libPath;
                    argv_src[2] = userdicPath;
                    argv_src[7] = csvPath;
                    
                    using (UnManagedDll unmanagedDll = new UnManagedDll(libPath))
                    {
                        var d_mecab_dict_indexFunc_ = unmanagedDll.GetProcDelegate<d_mecab_dict_index>("mecab_dict_index");
                        d_mecab_dict_indexFunc_(argc, argv_src);
                        unmanagedDll.Dispose();
                    }

                    Directory.SetCurrentDirectory(curD);

                    if (File.Exists(userdicPath))
                    {
                        return "user.dic";
                    }
                    userdicPath = "";
                    return "";
                }
                else
                {
                    userdicPath = "";
                    return "";
                }
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Static imports resolved by DLL name through the normal search order, which is why
        /// generateDictionary adds myPath to PATH first.
        /// </summary>
        private static class NativeMethods
        {
            [DllImport("libmecab.dll", EntryPoint = "mecab_dict_index", CallingConvention = CallingConvention.Cdecl)]
            internal static extern void mecab_dict_index(int argc, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPStr, SizeParamIndex = 0)] string[] argv);
            [DllImport("libmecab64.dll", EntryPoint = "mecab_dict_index", CallingConvention = CallingConvention.Cdecl)]
            internal static extern void mecab_dict_index64(int argc, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPStr, SizeParamIndex = 0)] string[] argv);
        }

        /// <summary>
        /// Runs mecab-dict-index.exe as a child process with the same arguments and waits for it to
        /// finish. Both paths are quoted so folders with spaces stay single arguments. The output
        /// and exit code are read, but only the existence of user.dic decides the result.
        /// </summary>
        public string generateDictionaryByProcess()
        {
            try
            {
                if (csvPath.Length != 0 && File.Exists(csvPath))
                {
                    string curD = Directory.GetCurrentDirectory();
                    Directory.SetCurrentDirectory(myPath);

                    ProcessStartInfo procInfo = new ProcessStartInfo(exePath, "-u \"" + userdicPath + "\" -f shift-jis -t utf8 \"" + csvPath + "\"");
                    procInfo.CreateNoWindow = true;         // コンソール・ウィンドウを開かない
                    procInfo.UseShellExecute = false;       // シェル（cmd）経由で起動しない

                    procInfo.WorkingDirectory = myPath;     // 作業フォルダのパス

                    procInfo.RedirectStandardOutput = true; // 標準出力をリダイレクト　（重要↓）
                    procInfo.RedirectStandardError = true;  // エラー出力をリダイレクト

                    // 起動
                    Process p = Process.Start(procInfo);

                    //標準出力とエラー出力を取得し、最後まで待つ
                    //（これが無いと、コンパイルが間に合わず　以下のExitCodeが0になってしまう　もしくは出力パイプが詰まる）
                    // エラー出力は並行して読み、どちらのパイプも詰まらないようにする
                    System.Threading.Tasks.Task<string> errTask = p.StandardError.ReadToEndAsync();
                    string outStr = p.StandardOutput.ReadToEnd();
                    string errStr = errTask.Result;
                    p.WaitForExit();

                    // 終了コード
                    int rtn = p.ExitCode;

                    p.Close();

                    Directory.SetCurrentDirectory(curD);

                    if (File.Exists(userdicPath))
                    {
                        return "user.dic";
                    }
                    else
                    {
                        userdicPath = "";
                        return "";
                    }
                }
                else
                {
                    userdicPath = "";
                    return "";
                }
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Only sets the flag. The class holds nothing but strings, so there is nothing to release,
        /// and repeated calls have no further effect.
        /// </summary>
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
    }
}
