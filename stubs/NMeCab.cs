// Stand-in for NMeCab (namespaces NMeCab, NMeCab.Specialized), which no registry here serves: it hands the
// analysis on to Debian's MeCab (libmecab.so.2) with the dictionary folder it is given. Only the members
// the add-in calls.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace NMeCab
{
    public enum MeCabNodeStat { Nor = 0, Unk = 1, Bos = 2, Eos = 3, Eon = 4 }
}

namespace NMeCab.Specialized
{
    /// <summary>
    /// This node holds only Surface, Feature and Stat; NMeCab's MeCabIpaDicNode also exposes the
    /// feature's fields, such as part of speech and reading, as properties.
    /// </summary>
    public class MeCabIpaDicNode
    {
        public string Surface { get; internal set; }
        public string Feature { get; internal set; }
        public MeCabNodeStat Stat { get; internal set; }
    }

    public class MeCabIpaDicTagger : IDisposable
    {
        IntPtr mecab;

        MeCabIpaDicTagger(IntPtr mecab) { this.mecab = mecab; }

        /// <summary>MeCab over dicDir, with each of userDics (file names in dicDir) as a user dictionary.</summary>
        public static MeCabIpaDicTagger Create(string dicDir = null, string[] userDics = null)
        {
            var args = new List<string> { "mecab" };
            if (dicDir != null)
            {
                dicDir = dicDir.Replace('\\', '/');
                args.Add("-d");
                args.Add(dicDir);
                foreach (string userDic in userDics ?? new string[0])
                {
                    args.Add("-u");
                    args.Add(System.IO.Path.Combine(dicDir, userDic.Replace('\\', '/')));
                }
            }
            // NMeCab parses in managed code, while this stub fails with DllNotFoundException when
            // the native library cannot be loaded.
            IntPtr mecab = mecab_new(args.Count, args.ToArray());
            if (mecab == IntPtr.Zero)
            {
                throw new ArgumentException("MeCab: " + Marshal.PtrToStringAnsi(mecab_strerror(IntPtr.Zero)));
            }
            return new MeCabIpaDicTagger(mecab);
        }

        /// <summary>The best path's morphemes, without the begin and end of the sentence.</summary>
        public MeCabIpaDicNode[] Parse(string sentence)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(sentence);
            var nodes = new List<MeCabIpaDicNode>();
            GCHandle pin = GCHandle.Alloc(bytes, GCHandleType.Pinned);
            try
            {
                IntPtr basePtr = pin.AddrOfPinnedObject();
                for (IntPtr p = mecab_sparse_tonode2(mecab, basePtr, (UIntPtr)bytes.Length); p != IntPtr.Zero;)
                {
                    Node node = Marshal.PtrToStructure<Node>(p);
                    var stat = (MeCabNodeStat)node.stat;
                    if (stat != MeCabNodeStat.Bos && stat != MeCabNodeStat.Eos)
                    {
                        int offset = (int)(node.surface.ToInt64() - basePtr.ToInt64());
                        nodes.Add(new MeCabIpaDicNode
                        {
                            Surface = Encoding.UTF8.GetString(bytes, offset, node.length),
                            Feature = PtrToUtf8(node.feature),
                            Stat = stat,
                        });
                    }
                    p = node.next;
                }
            }
            finally
            {
                pin.Free();
            }
            return nodes.ToArray();
        }

        static string PtrToUtf8(IntPtr p)
        {
            int n = 0;
            while (Marshal.ReadByte(p, n) != 0) n++;
            byte[] b = new byte[n];
            Marshal.Copy(p, b, 0, n);
            return Encoding.UTF8.GetString(b);
        }

        public void Dispose()
        {
            if (mecab != IntPtr.Zero) mecab_destroy(mecab);
            mecab = IntPtr.Zero;
        }

        [StructLayout(LayoutKind.Sequential)]
        struct Node
        {
            public IntPtr prev, next, enext, bnext, rpath, lpath, surface, feature;
            public uint id;
            public ushort length, rlength, rcAttr, lcAttr, posid;
            public byte char_type, stat, isbest;
        }

        const string Lib = "libmecab.so.2";
        [DllImport(Lib)] static extern IntPtr mecab_new(int argc, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPStr)] string[] argv);
        [DllImport(Lib)] static extern IntPtr mecab_strerror(IntPtr mecab);
        [DllImport(Lib)] static extern IntPtr mecab_sparse_tonode2(IntPtr mecab, IntPtr str, UIntPtr len);
        [DllImport(Lib)] static extern void mecab_destroy(IntPtr mecab);
    }
}
