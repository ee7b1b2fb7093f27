/*
 * Sets every section of the document to grid layout with 40 characters by 50 lines when f40x50 is
 * set, otherwise 36 by 29.
 */
using System;
using Microsoft.Office.Interop.Word;

namespace AppLint01.SpLint
{
    internal partial class FmtDocument
    {
        /// <summary>
        /// ページ設定 (f40x50 なら 40文字×50行、そうでなければ 36文字×29行)
        /// </summary>
        public void ページ設定()
        {
            try
            {
                // While revisions are tracked, no section is changed.
                if (wDocument.TrackRevisions) { return; }

                foreach (Section sec in wDocument.Sections)
                {
                    PageSetup p = sec.PageSetup;
                    p.LayoutMode = WdLayoutMode.wdLayoutModeGrid;
                    p.CharsLine = this.f40x50 ? 40 : 36;
                    p.LinesPage = this.f40x50 ? 50 : 29;
                }
            }
            catch (Exception ex)
            {
            }
        }
    }
}
