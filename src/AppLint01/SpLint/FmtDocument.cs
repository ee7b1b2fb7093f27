/*
 * Wraps one open Word document and applies separate clean-up steps to it through Word interop.
 * These steps convert manual line breaks to paragraph marks, force single-column horizontal
 * sections, clear shading, delete notes, tables of contents, comments, links, fields and content
 * controls, and reset font and paragraph formatting. Each step is its own public method that the
 * caller invokes in its own order, and most return without changing anything while the document
 * records revisions. Formatting starts at DoPageSetupDirect, which stores the whole-document range
 * in m_rangeAll and either formats it in one pass or hands paragraph-by-paragraph work to a
 * background worker run behind a progress dialog. Most steps swallow any exception, so a failing
 * step can leave the document partly changed and reports nothing.
 */
using System;
using Microsoft.Office.Interop.Word;
using Microsoft.VisualBasic;
using System.Windows.Forms;
using System.Linq;

namespace AppLint01.SpLint
{
    /// <summary>
    /// 書式調整
    /// </summary>
    internal partial class FmtDocument : IDisposable
    {
        /// <summary>
        /// The Word document that every method reads and edits; it is set once in the constructor
        /// and this class never releases it.
        /// </summary>
        Document wDocument = null;
        /// <summary>
        /// Snapshot of the document's revision-tracking state at construction; the methods below
        /// ignore it and test wDocument.TrackRevisions again on each call.
        /// </summary>
        public bool TrackRevisions { get; set; }
        /// <summary>
        /// Range from offset 0 to the end of the last character, filled by eraseMarker or
        /// DoPageSetupDirect; the background worker formats its paragraphs and does nothing while
        /// it is null, so one of those must run before DoPageSetup.
        /// </summary>
        public Range m_rangeAll { get; set; }
        /// <summary>
        /// Chooses the line spacing in 行設定: true gives an exact 14.8 pt line, false gives single
        /// spacing.
        /// </summary>
        public bool f40x50 { get; set; }

        public FmtDocument(Document aDocument)
        {
            try
            {
                wDocument = aDocument;
                // When tracking is on, the user is told to switch it off and the constructor
                // returns before f40x50 is set, so that flag stays false for this object.
                this.TrackRevisions = wDocument.TrackRevisions;
                if (wDocument.TrackRevisions)
                {
                    MessageBox.Show("変更履歴の記録をオフしてくたさい");
                    return;
                }
                m_rangeAll = null;
                this.f40x50 = true;
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// 垂直タブを改行
        /// </summary>
        public void 垂直タブを改行に()
        {
            try
            {
                // Like the other editing steps, this reads the document's live tracking state, so
                // switching tracking on after construction also stops it.
                if (wDocument.TrackRevisions) { return; }
                object missing = null;
                // The selection is saved because WholeStory moves it; ^l (manual line break) and
                // ^p (paragraph mark) are each one character, so the saved offsets still point at
                // the same text after every replacement.
                int start = wDocument.Application.Selection.Start;
                int end = wDocument.Application.Selection.End;
                wDocument.Application.Selection.WholeStory();
                Microsoft.Office.Interop.Word.Find find = wDocument.Application.Selection.Find;
                find.ClearFormatting();
                find.Text = @"^l";
                find.Replacement.ClearFormatting();
                find.Replacement.Text = @"^p";
                find.MatchFuzzy = false;
                find.Forward = true;

                object findText = @"^l";
                object replaceText = @"^p";
                object replaceAll = WdReplace.wdReplaceAll;
                // Execute takes the search and replacement text again as arguments and, with
                // wdReplaceAll, replaces every match in the selected story in one call.
                find.Execute(ref findText, ref missing, ref missing,
                    ref missing, ref missing, ref missing,
                    ref missing, ref missing, ref missing,
                    ref replaceText, ref replaceAll, ref missing,
                    ref missing, ref missing, ref missing);
                // End is restored before Start; since the saved start never exceeds the saved end,
                // the selection ends up where it was.
                wDocument.Application.Selection.End = end;
                wDocument.Application.Selection.Start = start;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// 段組みと文字の向き
        /// </summary>
        public void 段組みと文字の向き()
        {
            try
            {
                if (wDocument.TrackRevisions) { return; }

                // Each section becomes one evenly spaced column with no separator line, and its
                // text runs horizontally.
                foreach (Section sec in wDocument.Sections)
                {
                    Microsoft.Office.Interop.Word.PageSetup p = sec.PageSetup;
                    p.TextColumns.SetCount(1);
                    p.TextColumns.EvenlySpaced = (int)Microsoft.Office.Core.MsoTriState.msoTrue;
                    p.TextColumns.LineBetween = (int)Microsoft.Office.Core.MsoTriState.msoFalse;
                    sec.Range.Orientation = WdTextOrientation.wdTextOrientationHorizontal;
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// マーカー消去
        /// </summary>
        public void eraseMarker()
        {
            try
            {
                if (wDocument.TrackRevisions) { return; }

                if (wDocument.Characters.Count >0)
                {
                    // Word collections are 1-based, so Characters[Count] is the last character and
                    // the range covers the whole main text.
                    m_rangeAll = wDocument.Range(0, wDocument.Characters[wDocument.Characters.Count].End);

                    // Character shading and range shading are both reset to automatic, which
                    // removes any background colour from the text.
                    m_rangeAll.Font.Shading.BackgroundPatternColor = WdColor.wdColorAutomatic;
                    m_rangeAll.Shading.ForegroundPatternColor = WdColor.wdColorAutomatic;
                    m_rangeAll.Shading.BackgroundPatternColor = WdColor.wdColorAutomatic;
                }
                else
                {
                    // An empty document leaves m_rangeAll null, so a later DoPageSetup worker
                    // returns at once.
                    m_rangeAll = null;
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// 巻末注削除
        /// </summary>
        public void 巻末注削除()
        {
            try
            {
                if (wDocument.TrackRevisions) { return; }
                // Backwards, so a deletion does not shift the items still to be visited.
                for (int i = this.wDocument.Endnotes.Count; i >= 1; i--)
                {
                    this.wDocument.Endnotes[i].Delete();
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// 脚注削除
        /// </summary>
        public void 脚注削除()
        {
            try
            {
                if (wDocument.TrackRevisions) { return; }
                // Backwards, so a deletion does not shift the items still to be visited.
                for (int i = this.wDocument.Footnotes.Count; i >= 1; i--)
                {
                    this.wDocument.Footnotes[i].Delete();
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// 目次削除
        /// </summary>
        public void 目次削除()
        {
            try
            {
                if (wDocument.TrackRevisions) { return; }
                // Backwards, so a deletion does not shift the items still to be visited.
                for (int i = this.wDocument.TablesOfContents.Count; i >= 1; i--)
                {
                    this.wDocument.TablesOfContents[i].Delete();
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// コメント削除
        /// </summary>
        public void deleteComment()
        {
            try
            {
                // Unlike the other deleting steps, this runs even while revisions are tracked, and
                // it skips the call when there are no comments.
                if (wDocument.Comments.Count >0)
                {
                    wDocument.DeleteAllComments();
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// ハイパーリンク削除
        /// </summary>
        public void ハイパーリンク削除()
        {
            try
            {
                if (wDocument.TrackRevisions) { return; }
                // Links are collected per story range rather than from the main text only, so
                // links outside the body text are reached as well.
                foreach (Range rng in wDocument.StoryRanges)
                {
                    // Backwards, so a deletion does not shift the links still to be visited.
                    for (int i = rng.Hyperlinks.Count; i >= 1; i--)
                    {
                        rng.Hyperlinks[i].Delete();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// フィールド削除
        /// </summary>
        public void フィールド削除()
        {
            try
            {
                if (wDocument.TrackRevisions) { return; }
                // Backwards, so a deletion does not shift the items still to be visited.
                for (int i = wDocument.Fields.Count; i >= 1; i--)
                {
                    wDocument.Fields[i].Delete();
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// コントロール削除
        /// </summary>
        public void コントロール削除()
        {
            try
            {
                if (wDocument.TrackRevisions) { return; }
                // Backwards, so a deletion does not shift the items still to be visited.
                for (int i = wDocument.ContentControls.Count; i >= 1; i--)
                {
                    // Passing false deletes each control but keeps the text it contains.
                    wDocument.ContentControls[i].Delete(false);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// スタイルの設定
        /// </summary>
        public bool DoPageSetupDirect()
        {
            // Returns true when a non-empty document was formatted directly or the dialog ended
            // with anything but Cancel or Abort, and false for an empty document or a cancelled or
            // failed dialog.
            if (wDocument.Characters.Count > 0)
            {
                m_rangeAll = wDocument.Range(0, wDocument.Characters[wDocument.Characters.Count].End);
                // A document holding any equation, table or inline shape goes through the
                // per-paragraph worker, which leaves those paragraphs' fonts and spacing alone;
                // otherwise the whole range gets one font call and one paragraph-format call.
                if (m_rangeAll.OMaths.Count > 0 || m_rangeAll.Tables.Count>0 || m_rangeAll.InlineShapes.Count>0)
                {
                    return this.DoPageSetup();
                }
                else
                {
                    // The first-line indents are turned into spaces before 行設定 clears them.
                    foreach (Paragraph paragraph in m_rangeAll.Paragraphs)
                    {
                        インデント設定(paragraph);
                    }
                    フォント設定(m_rangeAll.Font);
                    行設定(m_rangeAll.ParagraphFormat);
                    return true;
                }
            }
            else
            {
                // With no characters the range cannot be built, so the whole story is selected and
                // formatted through the selection, and false tells the caller the document was
                // empty.
                Selection selection = wDocument.Application.Selection;
                selection.WholeStory();
                フォント設定(selection.Font);
                行設定(selection.ParagraphFormat);
                return false;
            }
        }

        /// <summary>
        /// スタイルの設定
        /// </summary>
        public bool DoPageSetup()
        {
            bool retCode = true;
            // The dialog is given the worker method; only Cancel and Abort change the result, and
            // any other dialog result leaves retCode true.
            ProgressForm progressDialog = new ProgressForm("ページ設定", new System.ComponentModel.DoWorkEventHandler(ProgressDialog_Support_DoPageSetup), 0);
            DialogResult ret = progressDialog.ShowDialog();

            if (ret == DialogResult.Cancel)
            {
                MessageBox.Show("キャンセルされました");
                retCode = false;
            }
            else if (ret == DialogResult.Abort)
            {
                // Abort is the error case; the message comes from the dialog's Error property.
                Exception error = progressDialog.Error;
                MessageBox.Show("エラー: " + error.Message);
                retCode = false;
            }
            else if (ret == DialogResult.OK)
            {
                retCode = true;
            }

            progressDialog.Dispose();
            return retCode;
        }
        private void ProgressDialog_Support_DoPageSetup(object sender, System.ComponentModel.DoWorkEventArgs e)
        {   /// このメソッドが動作する際に別のスレッドで起動される
            // The worker supplies the cancellation flag and the progress reporting used in the
            // loop below.
            System.ComponentModel.BackgroundWorker worker = (System.ComponentModel.BackgroundWorker)sender;
            int iPara = 0;
            long ms0 = DateTime.Now.Ticks;

            // Without a range from eraseMarker or DoPageSetupDirect there is nothing to walk, and
            // the result is still 0.
            if (m_rangeAll == null)
            {
                e.Result = 0;
                return;
            }
            // Screen updating is off for the whole loop and is switched back on both on
            // cancellation and at the normal end; page setup runs once before any paragraph is
            // touched.
            wDocument.Application.ScreenUpdating = false;
            ページ設定();

            foreach (Paragraph paragraph in m_rangeAll.Paragraphs)
            {
                // The first-line indent is turned into spaces before 行設定 clears it.
                インデント設定(paragraph);
                // A paragraph holding an equation, table or inline shape keeps its font and line
                // format. Only its first-line indent is handled above.
                if (paragraph.Range.OMaths.Count == 0)
                {
                    if (paragraph.Range.Tables.Count == 0)
                    {
                        if (paragraph.Range.InlineShapes.Count == 0)
                        {
                            try
                            {
                                // The range spans from the paragraph's first character to its
                                // last, paragraph mark included; an error on one paragraph is
                                // swallowed so the loop goes on with the next.
                                Range range = wDocument.Range(paragraph.Range.Characters[1].Start, paragraph.Range.Characters[paragraph.Range.Characters.Count].End);
                                フォント設定(range.Font);
                                行設定(range.ParagraphFormat);
                            }
                            catch (Exception ex)
                            {
                            }
                        }
                    }
                }
                iPara++;
                // Cancellation is checked after each paragraph, so a cancel takes effect once the
                // current paragraph is finished.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    wDocument.Application.ScreenUpdating = true;
                    return;
                }

                long ms1 = DateTime.Now.Ticks;
                // Ticks are 100 ns units, so progress is reported at most once per 6,000,000 ticks
                // elapsed since the last report.
                if ((ms1 - ms0) > 6000000) //0.6秒
                {
                    System.Threading.Thread.Sleep(16);
                    // Example: 50 paragraphs done with 200 in the document gives 50*100/200 = 25
                    // percent, with "50" as user state; the divisor is the document's paragraph
                    // count, not the range's.
                    int progressPercentage = (int)((double)(iPara * 100) / (double)(wDocument.Paragraphs.Count));
                    worker.ReportProgress(progressPercentage, iPara.ToString());
                    ms0 = ms1;
                }
            }
            wDocument.Application.ScreenUpdating = true;
            // The result is 0 on both finished paths; DoPageSetup judges the outcome from the
            // dialog result and does not read this value.
            e.Result = 0;
        }

        /// <summary>
        /// 行頭空け解除
        /// </summary>
        /// <param name="paragraph"></param>
        public void インデント設定(Paragraph paragraph)
        {
            try
            {
                if (wDocument.TrackRevisions) { return; }

                // Only a positive first-line indent is converted: CharacterUnitFirstLineIndent 2
                // inserts two full-width spaces at the paragraph start, and 1.5 is truncated to
                // one space. Both the character-unit and point indents are then zeroed, so the
                // spaces take the indent's place.
                if (paragraph.FirstLineIndent > 0)
                {
                    string strINDENT = new string('　', (int)paragraph.CharacterUnitFirstLineIndent);
                    paragraph.Range.InsertBefore(strINDENT);

                    paragraph.CharacterUnitFirstLineIndent = 0;
                    paragraph.FirstLineIndent = 0;
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// フォント初期化
        /// </summary>
        /// <param name="font"></param>
        public void フォント設定(Font font)
        {
            try
            {
                if (wDocument.TrackRevisions) { return; }
                // One fixed font name is applied to East Asian, ASCII and other text alike, at 12
                // pt.
                font.NameFarEast = "ＭＳ 明朝";
                font.NameAscii = "ＭＳ 明朝";
                font.NameOther = "ＭＳ 明朝";
                font.Name = "ＭＳ 明朝";
                font.Size = 12;
                // Word's interop flags take 0 for false, so each effect below is switched off;
                // Scaling 100 means normal character width.
                font.Bold = 0;
                font.Italic = 0;
                font.StrikeThrough = 0;
                font.DoubleStrikeThrough = 0;
                font.Outline = 0;
                font.Emboss = 0;
                font.Shadow = 0;
                font.Hidden = 0;
                font.SmallCaps = 0;
                font.AllCaps = 0;
                font.Color = WdColor.wdColorAutomatic;
                font.Engrave = 0;
                font.Spacing = 0;
                font.Scaling = 100;
                font.Position = 0;
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// 行設定
        /// </summary>
        /// <param name="paragraphFormat"></param>
        public void 行設定(ParagraphFormat paragraphFormat)
        {
            try
            {
                if (wDocument.TrackRevisions) { return; }

                // All spacing before and after is removed, both in points and, further down, in
                // line units.
                paragraphFormat.SpaceBefore = 0;
                paragraphFormat.SpaceBeforeAuto = 0;
                paragraphFormat.SpaceAfter = 0;
                paragraphFormat.SpaceAfterAuto = 0;
                if (this.f40x50)
                {
                    paragraphFormat.LineSpacingRule = WdLineSpacing.wdLineSpaceExactly;
                    paragraphFormat.LineSpacing = 14.8f;
                }
                else
                {
                    paragraphFormat.LineSpacingRule = WdLineSpacing.wdLineSpaceSingle;
                }
                // Here 0 switches a Word option off and -1 switches it on: hyphenation and the
                // extra space between East Asian text and Latin letters or digits are on, the
                // other options off.
                paragraphFormat.WordWrap = 0;
                paragraphFormat.Alignment = WdParagraphAlignment.wdAlignParagraphLeft;
                paragraphFormat.WidowControl = 0;
                paragraphFormat.KeepWithNext = 0;
                paragraphFormat.KeepTogether = 0;
                paragraphFormat.PageBreakBefore = 0;
                paragraphFormat.NoLineNumber = 0;
                paragraphFormat.Hyphenation = -1;
                // Indents are cleared both in points and in character units; when インデント設定 ran
                // first, any first-line indent is already kept as leading spaces.
                paragraphFormat.FirstLineIndent = wDocument.Application.MillimetersToPoints(0);
                paragraphFormat.OutlineLevel = WdOutlineLevel.wdOutlineLevelBodyText;
                paragraphFormat.CharacterUnitLeftIndent = 0;
                paragraphFormat.CharacterUnitRightIndent = 0;
                paragraphFormat.CharacterUnitFirstLineIndent = 0;
                paragraphFormat.LineUnitBefore = 0;
                paragraphFormat.LineUnitAfter = 0;
                paragraphFormat.AutoAdjustRightIndent = 0;
                paragraphFormat.DisableLineHeightGrid = 0;
                paragraphFormat.FarEastLineBreakControl = 0;
                paragraphFormat.HangingPunctuation = 0;
                paragraphFormat.HalfWidthPunctuationOnTopOfLine = 0;
                paragraphFormat.AddSpaceBetweenFarEastAndAlpha = -1;
                paragraphFormat.AddSpaceBetweenFarEastAndDigit = -1;
                paragraphFormat.BaseLineAlignment = WdBaselineAlignment.wdBaselineAlignBaseline;
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// 段落初期化
        /// </summary>
        public void 段落設定()
        {
            try
            {
                if (wDocument.TrackRevisions) { return; }

                // Only five paragraph options are switched off here, leaving spacing, alignment
                // and indents as they are; an empty document is handled through the whole-story
                // selection instead of a range.
                if (wDocument.Characters.Count>0)
                {
                    Range range = wDocument.Range(0, wDocument.Characters[wDocument.Characters.Count].End);
                    range.ParagraphFormat.SpaceBeforeAuto = 0;
                    range.ParagraphFormat.SpaceAfterAuto = 0;
                    range.ParagraphFormat.FarEastLineBreakControl = 0;
                    range.ParagraphFormat.WordWrap = 0;
                    range.ParagraphFormat.HangingPunctuation = 0;
                }
                else
                {
                    Selection selection = wDocument.Application.Selection;
                    selection.WholeStory();
                    selection.ParagraphFormat.SpaceBeforeAuto = 0;
                    selection.ParagraphFormat.SpaceAfterAuto = 0;
                    selection.ParagraphFormat.FarEastLineBreakControl = 0;
                    selection.ParagraphFormat.WordWrap = 0;
                    selection.ParagraphFormat.HangingPunctuation = 0;
                }
            }
            catch (Exception ex)
            {
            }
        }

        #region IDisposable Support
        private bool disposedValue;

        /// <summary>
        /// Only marks the object as disposed; nothing of the Word document is released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                this.disposedValue = true;
            }
        }

        public void Dispose()
        {
            //このコードを変更しないでください。クリーンアップ コードを上の Dispose(bool disposing) に記述します。
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
