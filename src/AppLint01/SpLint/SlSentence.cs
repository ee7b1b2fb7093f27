/*
 * Groups consecutive SpChunk tokens into one unit whose kind is set by its first chunk: a
 * sentence, a whitespace run or a bracketed run. addChunk accepts chunks until one does not fit.
 * It then fixes m_range from the first and last chunk held and returns false, leaving that chunk
 * to the caller. The check methods append colon-prefixed messages either to the unit or to single
 * chunks, and マーク turns each non-empty message into a shaded Word comment. The unit-level message
 * needs m_range to have been set earlier through SetRange; otherwise it is dropped.
 */
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.Linq;


namespace AppLint01.SpLint
{
    /// <summary>
    /// 文章クラス
    /// Holds one unit of text, which is a sentence, a run of whitespace or a bracketed run, and
    /// writes the problems found as Word comments. The chunk list should be filled only through
    /// addChunk so that Length and typeOfSnt stay in step with it.
    /// </summary>
    class SlSentence : IDisposable
    {


        /// <summary>
        /// Lets Dispose run its clearing step once, however often it is called.
        /// </summary>
        private bool disposedValue = false;
        /// <summary>
        /// チャンクのリストです。
        /// </summary>
        public System.Collections.Generic.LinkedList<SpChunk> チャンク = new LinkedList<SpChunk>();

        /// <summary>
        /// 対象となる文書情報
        /// </summary>
        private Document wDocument = null;

        /// <summary>
        /// 文
        /// </summary>
        public Range m_range = null;

        /// <summary>
        /// 全体を含めたコメントワード文字数
        /// </summary>
        public int Length { get; set; } = 0;

        /// <summary>
        /// 文字要素単位での文字数
        /// </summary>
        public int LengthInTextElements { get; set; }

        /// <summary>
        /// 文章の種類（文章、スペース、括弧）
        /// </summary>
        public int typeOfSnt { get; set; } = tosSentence;

        /// <summary>
        /// 主語数
        /// </summary>
        public int m_主語数 { get; set; } = 0;

        /// <summary>
        /// 行内でのエラーです
        /// Errors in a sentence
        /// </summary>
        public string m_エラーメッセージ { get; set; } = string.Empty;

        /// <summary>
        /// 行頭スペースでのエラーです。
        /// Errors in leading spaces
        /// </summary>
        public string m_行頭エラーメッセージ { get; set; } = string.Empty;

        /// <summary>
        /// 文章の種類：文章
        /// </summary>
        public const int tosSentence = 1;

        /// <summary>
        /// Kind for a unit that starts with a 記号/空白 chunk and takes only further whitespace chunks;
        /// this class compares the kind values 1, 2 and 4 by equality.
        /// </summary>
        public const int tosSpaces = 2;

        /// <summary>
        /// Kind for a unit that starts with a 記号/括弧開 chunk; later chunks join while their brackets
        /// string is non-empty.
        /// </summary>
        public const int tosBracket = 4;

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <param name="aDocument">対象となるドキュメントです。</param>
        public SlSentence(Document aDocument)
        {
            wDocument = aDocument;
            Length = 0;
            m_主語数 = 0;
            チャンク.Clear();
            m_エラーメッセージ = "";
            m_行頭エラーメッセージ = "";
            typeOfSnt = tosSentence;
        }

        /// <summary>
        /// 文章にチャンクを加えます。基本的に、空白は空白だけ、括弧は括弧だけ文章にできます。
        /// </summary>
        /// <param name="aChunk">チャンク</param>
        public bool addChunk(SpChunk aChunk)
        {
            // The first chunk is always taken and decides the kind. Its padding length and its
            // text-element count both go into Length, so a chunk with one padding character and
            // three text elements adds 4.
            if (チャンク.Count == 0)
            {
                チャンク.AddLast(aChunk);

                Length += aChunk.padding.Length;
                Length += aChunk.LengthInTextElements;

                // A chunk that is neither whitespace nor an opening bracket leaves the kind at
                // tosSentence.
                if (aChunk.isPartOfSpeech("記号", "空白"))
                {
                    typeOfSnt = tosSpaces;
                }
                else if (aChunk.isPartOfSpeech("記号", "括弧開"))
                {
                    typeOfSnt = tosBracket;
                }
                return true;
            }
            else
            {

                switch (typeOfSnt)
                {
                    case tosSpaces:
                        if (aChunk.isPartOfSpeech("記号", "空白") == true)
                        {
                            チャンク.AddLast(aChunk);
                            Length += aChunk.padding.Length;
                            Length += aChunk.LengthInTextElements;
                            return true;
                        }
                        break;

                    case tosBracket:
                        if (aChunk.brackets.Length > 0)
                        {
                            チャンク.AddLast(aChunk);
                            Length += aChunk.padding.Length;
                            Length += aChunk.LengthInTextElements;
                            return true;
                        }
                        break;
                    case tosSentence:
                    default:
                        // A sentence keeps growing until its last chunk is a 。 outside brackets; a
                        // 。 whose brackets string is non-empty does not end it. For the chunks
                        // "これ", "は", "本", "。", "次", the chunk "次" is refused because the last
                        // stored chunk is a bare 。.
                        if (チャンク.Last.Value.全角表層形 != "。" || チャンク.Last.Value.brackets.Length != 0)
                        {
                            チャンク.AddLast(aChunk);
                            Length += aChunk.padding.Length;
                            Length += aChunk.LengthInTextElements;
                            return true;
                        }
                        break;

                }
            }
            // Reached only when the chunk is refused: the range is fixed from the chunks already
            // held, and the refused chunk is not stored.
            SetRange();
            return false;
        }

        /// <summary>
        /// 文章の開始位置、終了位置に基づいて、Rangeオブジェクトのstart, endを求めます。
        /// </summary>
        public  void SetRange()
        {
            try
            {
                if (チャンク.Count > 0)
                {
                    LinkedListNode<SpChunk> firstNode = チャンク.First;
                    LinkedListNode<SpChunk> lastNode = チャンク.Last;

                    // indexInTextElements is a zero-based offset into the chunk's rng, while
                    // Word's Characters collection is one-based. The start therefore uses index +
                    // 1, and the end uses the character at index + length. For example, index 4
                    // and length 3 span Characters[5].Start to Characters[7].End.
                    object first = firstNode.Value.rng.Characters[firstNode.Value.indexInTextElements + 1].Start;
                    object last = lastNode.Value.rng.Characters[lastNode.Value.indexInTextElements + lastNode.Value.LengthInTextElements].End;

                    m_range = wDocument.Range(ref first, ref last);
                }
            }
            catch (Exception)
            {
                // Any failure, such as an index beyond the range, leaves m_range null, and
                // AddComment then skips it.
                m_range = null;
            }
        }

        /// <summary>
        /// Only the length and the chunk list are reset; kind, messages, subject count and m_range
        /// keep their values.
        /// </summary>
        public void Clear()
        {
            Length = 0;
            チャンク.Clear();
        }
        /// <summary>
        /// 文法検査を行います。
        /// </summary>
        public void 文法検査(string 書類名)
        {
            // Whitespace and bracket units get no grammar check.
            if (typeOfSnt != tosSentence)
            {
                return;
            }

            // A unit over 100 counted characters gets its length appended, e.g. ":120文字" for 120.
            if (Length > 100)
            {
                m_エラーメッセージ += ":" + Length.ToString() + "文字";
            }

            foreach (SpChunk srcChunk in チャンク)
            {
                // Each particle chunk whose surface is exactly は, が or も counts as one subject
                // marker; a sentence with none gets the missing-subject message below.
                if (srcChunk.isPartOfSpeech("助詞", null, null, null, "^[はがも]$"))
                {
                    m_主語数++;
                }
            }
            
            if (m_主語数 == 0)
            {
                m_エラーメッセージ +=":主語が記載されていません。";
            }
        }

        /// <summary>
        /// 文章検査を行います。
        /// </summary>
        public void 文章検査(string 書類名)
        {
            if (typeOfSnt != tosSentence)
            {
                return;
            }

            // Walks nodes rather than values so neighbours can be read through Previous and Next.
            for (LinkedListNode<SpChunk> node = チャンク.First; node != null; node = node.Next)
            {
                SpChunk srcChunk = node.Value;
                // Two punctuation marks in a row, such as 、 followed by 。, flag the first one. The
                // last chunk has no Next and is never flagged by this test.
                if (srcChunk.isPartOfSpeech("記号", null, null, null, "^[、。．，]$"))
                {
                    if (node.Next != null)
                    {
                        if (node.Next.Value.isPartOfSpeech("記号", null, null, null, "^[、。．，]$"))
                        {
                            srcChunk.エラーメッセージ += ":句読点の重複";
                        }
                    }
                }


                // The first and last chunks lack a neighbour on one side, so both the 、 test and
                // the ， test skip them.
                if (node.Previous != null && node.Next != null)
                { 
                    if (srcChunk.isPartOfSpeech("記号", null, null, null, "、"))
                    {
                        // A 、 is flagged only when neither neighbour's typeOfStr shares a bit with
                        // mask 291.
                        if ((node.Previous.Value.typeOfStr & 291) == 0)
                        {
                            if ((node.Next.Value.typeOfStr & 291) == 0)
                            {
                                srcChunk.エラーメッセージ += "読点の記載エラー";
                            }
                        }
                    }

                    else if (srcChunk.isPartOfSpeech("記号", null, null, null, "，"))
                    {
                        // A ， is flagged when either neighbour's typeOfStr shares a bit with mask
                        // 259; the else-if keeps the message from being added twice.
                        if ((node.Previous.Value.typeOfStr & 259) != 0)
                        {
                            srcChunk.エラーメッセージ += "カンマの記載エラー";
                        }
                        else if ((node.Next.Value.typeOfStr & 259) != 0)
                        {
                            srcChunk.エラーメッセージ += "カンマの記載エラー";
                        }
                    }
                }
            }

            // Documents named 請求の範囲 are exempt from the rule that a sentence must end with 。.
            if ( 書類名 != "請求の範囲" )
            { 
                if (チャンク.Last.Value.isPartOfSpeech("記号", null, null, null, "。") == false)
                {
                    m_エラーメッセージ += ":文末に句点が記載されていません。";
                }
            }
        }


        /// <summary>
        /// スペース検査を行います。
        /// </summary>
        public void スペース検査(string 書類名)
        {
            switch (typeOfSnt)
            {
                case tosSentence:       // 文章の行頭
                    // An offset of 0 means the sentence starts at the very beginning of its
                    // chunk's rng, so no leading space comes before it.
                    if (チャンク.First.Value.indexInTextElements == 0)
                    {
                        m_行頭エラーメッセージ += ":行頭にスペースが記載されていません。";
                    }
                    break;

                case tosSpaces:
                    // A whitespace unit that does not start at offset 0 is reported as stray
                    // spacing; bracket units are not checked.
                    if (チャンク.First.Value.indexInTextElements != 0)
                    {
                        m_エラーメッセージ += ":不正なスペースです。";
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// コメント欄に書き込みます。
        /// </summary>
        /// <param name="書類名"></param>
        public void マーク(string 書類名)
        {
            if (チャンク.Count == 0)
            {
                return;
            }

            if (m_エラーメッセージ.Length > 0)
            {
                // Uses m_range from SetRange; if that is null, AddComment drops the message.
                AddComment(m_range, m_エラーメッセージ, WdColor.wdColorAutomatic);
            }

            if (m_行頭エラーメッセージ.Length > 0)
            {
                // The leading-space message is anchored on the first character of the first
                // chunk's rng, not at the chunk's own offset.
                object first = チャンク.First.Value.rng.Characters[1].Start;
                object last = チャンク.First.Value.rng.Characters[1].End;
                Range rng = wDocument.Range(ref first, ref last);

                AddComment(rng, m_行頭エラーメッセージ, WdColor.wdColorAutomatic);
            }

            foreach (SpChunk srcChunk in チャンク)
            {
                if (srcChunk.エラーメッセージ.Length > 0)
                {
                    // Each chunk's message gets a range covering just that chunk; a null range
                    // from SetText2Rng means no comment is added.
                    Range tRng = SetText2Rng(srcChunk);
                    AddComment(tRng, srcChunk.エラーメッセージ, WdColor.wdColorAutomatic);
                }
            }
        }   // end of public void マーク(rng)

        /// <summary>
        /// SpChunkの文字列をWordの文書オブジェクトに反映します。
        /// </summary>
        /// <param name="spChunk"></param>
        /// <returns></returns>
        private Range SetText2Rng(SpChunk spChunk)
        {
            try
            {
                // A chunk with no text elements has nothing to anchor a comment to.
                if (spChunk.LengthInTextElements == 0)
                {
                    return null;
                }
                // Checks the start index before Characters is read; index 5, for example, needs at
                // least six characters.
                if (spChunk.rng.Characters.Count < spChunk.indexInTextElements + 1)
                {
                    return null;
                }

                // Uses the same one-based mapping as SetRange.
                object first = spChunk.rng.Characters[spChunk.indexInTextElements + 1].Start;
                object last = spChunk.rng.Characters[spChunk.indexInTextElements + spChunk.LengthInTextElements].End;
                return wDocument.Range(ref first, ref last);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// コメント欄に書き込む処理。
        /// </summary>
        /// <param name="range"></param>
        /// <param name="msg"></param>
        /// <param name="wdColor"></param>
        public void AddComment(Range range, string msg, WdColor wdColor)
        {
             if (range != null)
            {
                // The range is shaded with a plain background in the given colour before the
                // comment is attached; every caller in this class passes wdColorAutomatic.
                range.Shading.Texture = WdTextureIndex.wdTextureNone;
                range.Shading.ForegroundPatternColor = WdColor.wdColorAutomatic;
                range.Shading.BackgroundPatternColor = wdColor;

                object text = msg;
                // Comments.Add takes its text as a ref object, which is why the message is boxed
                // into text; the returned comment gets a fixed author name.
                wDocument.Comments.Add(range, ref text).Author = "AppLint";
            }
        }

        /// <summary>
        /// IDisposable
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if ( !disposedValue )
            {
                if ( disposing )
                {
                    チャンク.Clear();
                }
                disposedValue = true;
            }
        }

        /// <summary>
        /// IDisposable
        /// </summary>
        public void Dispose()
        {
            Dispose( true );
            GC.SuppressFinalize(this);
        }
    } // end of class SlSentence

}
