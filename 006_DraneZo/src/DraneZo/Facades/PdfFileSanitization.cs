/*
 * Cleans a bound PDF byte stream by cutting away the bytes before a header marker and after the
 * last "%%EOF" marker, and can then pass the result through StreamTextTransformer (its log message
 * calls this a rebuild of the xref table and trailer). BindPdf keeps the input in m_Src and a
 * working copy in m_Dst. Recover copies m_Src into m_Dst again, then runs the enabled steps in
 * order: top trim, bottom trim, rebuild. Each step replaces m_Dst with a new stream and adds a
 * message to Log. Save writes whatever m_Dst holds at that moment.
 */
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;

namespace DraneZo.Facades
{
    /// <summary>
    /// BindPdf must be called before Recover, any single step or Save, because they all read m_Src
    /// or m_Dst.
    /// </summary>
    public sealed class PdfFileSanitization : SaveableFacade
    {
        /// <summary>
        /// Kept seekable, buffered if needed, so Recover can always start again from the unmodified
        /// input.
        /// </summary>
        private Stream m_Src;
        /// <summary>
        /// Working result; each step replaces it rather than editing it in place.
        /// </summary>
        private Stream m_Dst;
        private List<string> m_Log = new List<string>();
        private bool m_UseTrimTop;
        private bool m_UseTrimBottom;
        private bool m_UseRebuildXrefAndTrailer;

        /// <summary>
        /// By default both ends are trimmed and the rebuild is skipped.
        /// </summary>
        public PdfFileSanitization()
        {
            UseTrimTop = true;
            UseTrimBottom = true;
            UseRebuildXrefAndTrailer = false;
        }
        #region Log

        public List<string> Log
        {
            get { return m_Log; }
        }

        #endregion

        #region Options

        public bool UseTrimTop
        {
            get { return m_UseTrimTop; }
            set { m_UseTrimTop = value; }
        }

        public bool UseTrimBottom
        {
            get { return m_UseTrimBottom; }
            set { m_UseTrimBottom = value; }
        }

        public bool UseRebuildXrefAndTrailer
        {
            get { return m_UseRebuildXrefAndTrailer; }
            set { m_UseRebuildXrefAndTrailer = value; }
        }

        #endregion

        #region IDocumentFacade implementation

        public override void Save(string outputFile)
        {
            using (var fs = new FileStream(outputFile, FileMode.Create))
                Save(fs);
        }

        public override void Save(Stream outputStream)
        {
            // Without Recover or a step call, this writes the unmodified copy made by BindPdf.
            CommonHelpers.CopyStream(m_Dst, outputStream);
        }

        public override void BindPdf(string inputFile)
        {
            // The whole file is read into memory, so the stream passed on is seekable.
            BindPdf(new MemoryStream(File.ReadAllBytes(inputFile)));
        }

        public override void BindPdf(Stream inputStream)
        {
            m_Src = inputStream;
            if (m_Src.CanSeek)
                m_Src.Position = 0;
            else
            {
                // Buffered once, so Recover can read the input again.
                var buffered = new MemoryStream();
                inputStream.CopyTo(buffered);
                buffered.Position = 0;
                m_Src = buffered;
            }
            // Starting with a copy lets Save work even if no cleaning step runs.
            m_Dst = CommonHelpers.CopyToMemory(m_Src);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Because it copies from m_Src each time, calling Recover twice does not trim an already
        /// trimmed result, and option changes between calls apply to the original input.
        /// </summary>
        public void Recover()
        {
            if (m_Src.CanSeek)
                m_Src.Position = 0;
            m_Dst = CommonHelpers.CopyToMemory(m_Src);

            if (UseTrimTop)
                TrimTop();
            if (UseTrimBottom)
                TrimBottom();
            if (UseRebuildXrefAndTrailer)
                RebuildXrefAndTrailer();
        }

        public void TrimTop()
        {
            SetPos(m_Dst);
            var data = CommonHelpers.ReadStreamToBytes(m_Dst);
            // The forward scan finds the first occurrence, and all bytes before it are dropped;
            // with the marker at offset 3 in 1000 bytes, 997 bytes remain.
            var pos = FindText(data, "\x25\x50\x44\x46\x2D");
            if (pos < 0)
            {
                Log.Add("Trim top skipped: PDF header not found.");
            }
            else
            {
                Log.Add("Trim top done.");
                m_Dst = new MemoryStream(data, pos, data.Length - pos);
            }
        }

        public void TrimBottom()
        {
            SetPos(m_Dst);
            var data = CommonHelpers.ReadStreamToBytes(m_Dst);
            // The backward scan finds the last marker, and adding its 5 characters keeps the
            // marker itself; a marker at offset 100 gives 105 bytes, dropping anything after it.
            var pos = FindTextBackwards(data, "%%EOF");
            if (pos < 0)
            {
                Log.Add("Trim bottom skipped: EOF marker not found.");
            }
            else
            {
                Log.Add("Trim bottom done.");
                m_Dst = new MemoryStream(data, 0, pos + 5);
            }
        }

        public void RebuildXrefAndTrailer()
        {
            Log.Add("Rebuild Xref table and trailer with DraneZo... ");

            SetPos(m_Dst);
            var ms = new MemoryStream();
            // The input is rewound first, and the output goes to a fresh stream that then becomes
            // m_Dst.
            StreamTextTransformer.TransformStream(m_Dst, ms);
            m_Dst = ms;

            Log.Add("Done");
        }

        #endregion

        #region Utilites

        /// <summary>
        /// Non-seekable streams are left at their current position.
        /// </summary>
        void SetPos(Stream s)
        {
            if (s.CanSeek)
                s.Position = 0;
        }

        #endregion

        #region IDisposable implementation

        public override void Close()
        {
            // Only the references are dropped; this method does not dispose the streams itself.
            m_Src = null;
            m_Dst = null;
            base.Close();
        }

        #endregion

        #region Utilites
        /// <summary>
        /// Compares each window of data, decoded as ASCII, with what, reusing whatB for every
        /// window. Returns the first matching index, or -1, including when data is shorter than
        /// what.
        /// </summary>
        static int FindText(byte[] data, String what)
        {
            byte[] whatB = new byte[what.Length];
            for (int i = 0; i <= data.Length - what.Length; i++)
            {
                for (int j = 0; j < what.Length; j++)
                {
                    whatB[j] = data[i + j];
                }

                if (Encoding.ASCII.GetString(whatB) == what)
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// Uses the same window comparison but starts at the last possible offset and moves toward
        /// the start, so the last match is returned.
        /// </summary>
        static int FindTextBackwards(byte[] data, String what)
        {
            byte[] whatB = new byte[what.Length];
            for (int i = data.Length - what.Length; i > 0; i--)
            {
                for (int j = 0; j < what.Length; j++)
                {
                    whatB[j] = data[i + j];
                }

                if (Encoding.ASCII.GetString(whatB) == what)
                    return i;
            }

            return -1;
        }
        #endregion
    }
}
