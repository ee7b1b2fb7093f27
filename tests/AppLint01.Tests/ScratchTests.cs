using System;
using System.IO;
using AppLint01.SpLint;
using Xunit;

namespace AppLint01.Tests
{
    public class ScratchTests
    {
        [Fact]
        public void Scratch()
        {
            var r = Jobs.Run(Jobs.Lines("claims_and_spec.txt"), doc =>
            {
                var d = new SpDocument(doc);
                if (d.TrackRevisions == false && d.DoReadParagraphs())
                {
                    d.請求の範囲表示(); d.eraseMarker(); d.deleteComment();
                    if (d.DoMorphologicalAnalysis("サポート要件")) d.サポート要件();
                    d.サポート要件警告();
                }
                d.Dispose();
            });
            File.AppendAllText("/tmp/scratch.txt", "=====SP\n" + string.Join("\n", r.dialogs) + "\n" + r.printed);
            r = Jobs.Run(Jobs.Lines("spec.txt"), doc =>
            {
                var d = new RNDocument(doc);
                if (d.TrackRevisions == false && d.DoReadParagraphs())
                {
                    d.明細書表示(); d.eraseMarker(); d.deleteComment();
                    if (d.DoMorphologicalAnalysis("符号検査")) { d.明細書符号検査_辞書作成(); d.明細書符号検査_マーク(); }
                    d.明細書符号検査警告();
                }
                foreach (var sp in d.m_明細書) File.AppendAllText("/tmp/scratch.txt", sp.dbgChunk02 + "\n");
                d.Dispose();
            });
            File.AppendAllText("/tmp/scratch.txt", "=====RN\n" + string.Join("\n", r.dialogs) + "\n" + r.printed);
            r = Jobs.Run(Jobs.Lines("spec.txt"), doc =>
            {
                var d = new SlDocument(doc);
                if (d.TrackRevisions == false && d.DoReadParagraphs())
                {
                    d.eraseMarker(); d.deleteComment();
                    if (d.DoMorphologicalAnalysis("文章長さ")) d.明細書文章長さ_マーク();
                }
                d.Dispose();
            });
            File.AppendAllText("/tmp/scratch.txt", "=====SL\n" + string.Join("\n", r.dialogs) + "\n" + r.printed);
        }
    }
}
