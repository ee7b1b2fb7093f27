/*
 * Grows a reference numeral over the following chunks. addEval scores a trial string without
 * changing state, and add commits one or two chunks, rebuilding the ReferenceNumber from the
 * concatenated full-width text.
 */
using System;
using System.Collections.Generic;

namespace AppLint01.SpLint
{
    /// <summary>
    /// チャンク単位で伸ばす符号。採点は ReferenceNumber による。
    /// </summary>
    internal class SpReferenceNumber : IDisposable
    {
        private readonly List<SpChunk> m_ChunkList = new List<SpChunk>();
        private ReferenceNumber m_ReferenceNumber;

        /// <summary>
        /// 符号を成すチャンクの数
        /// </summary>
        public int Count => m_ChunkList.Count;

        public SpReferenceNumber(SpChunk achunk)
        {
            m_ChunkList.Add(achunk);
            m_ReferenceNumber = new ReferenceNumber(achunk.全角表層形);
        }

        /// <summary>
        /// Scores come from the ReferenceNumber built from all the chunks added so far.
        /// </summary>
        public int 判定スコア() => m_ReferenceNumber.判定スコア();

        public string 符号パターン() => m_ReferenceNumber.符号パターン();

        /// <summary>
        /// 後続のチャンク (と、その次のチャンク) を空白なしで続けても符号のままか
        /// </summary>
        public bool addEval(SpChunk achunk, SpChunk achunk2)
        {
            // Padding before either chunk ends the numeral, so text separated by a space is never
            // joined.
            if (achunk.padding.Length > 0 || (achunk2 != null && achunk2.padding.Length > 0))
            {
                return false;
            }
            using (ReferenceNumber rn = new ReferenceNumber(m_ReferenceNumber.m_全角RN + achunk.全角表層形 + (achunk2?.全角表層形 ?? "")))
            {
                // The trial object is disposed, and any positive score accepts the extension.
                return rn.判定スコア() > 0;
            }
        }

        public void add(SpChunk achunk, SpChunk achunk2)
        {
            string str符号 = m_ReferenceNumber.m_全角RN + achunk.全角表層形;
            m_ChunkList.Add(achunk);
            if (achunk2 != null)
            {
                str符号 += achunk2.全角表層形;
                m_ChunkList.Add(achunk2);
            }
            // The old ReferenceNumber is disposed before it is replaced, so only the latest one is
            // held.
            m_ReferenceNumber.Dispose();
            m_ReferenceNumber = new ReferenceNumber(str符号);
        }

        public void Dispose()
        {
            m_ReferenceNumber.Dispose();
            m_ChunkList.Clear();
        }
    }
}
