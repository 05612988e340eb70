using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using DraneZo;
using DraneZo.Facades;

namespace DraneZo.Facades
{
    /// <summary>
    /// Delete data out of the pdf pages.
    /// </summary>
    public sealed class PdfFileSanitization : SaveableFacade, ISanitizer
    {
        /// <summary>
        /// The facade works on an in-memory copy held in outputStream. Each step replaces that
        /// copy, and Save writes out whatever it holds.
        /// </summary>
        private Stream inputStream;
        private Stream outputStream;
        private bool fUseTrimTop;
        private bool fUseTrimBottom;

        private bool fUseRebuildXrefAndTrailer;
        
        private List<string> falog = new List<string>();

        /// <summary>
        /// Gets the sequence of actions.
        /// </summary>
        /// <value>The log.</value>
        public List<string> Log
        {
            get { return falog; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use trim top].
        /// </summary>
        /// <value><c>true</c> if [use trim top]; otherwise, <c>false</c>.</value>
        public bool UseTrimTop
        {
            get { return fUseTrimTop; }
            set { fUseTrimTop = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use trim bottom].
        /// </summary>
        /// <value><c>true</c> if [use trim bottom]; otherwise, <c>false</c>.</value>
        public bool UseTrimBottom
        {
            get { return fUseTrimBottom; }
            set { fUseTrimBottom = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use rebuild xref and trailer]. Default - false.
        /// </summary>
        /// <value><c>true</c> if [use rebuild xref and trailer]; otherwise, <c>false</c>.</value>
        public bool UseRebuildXrefAndTrailer
        {
            get { return fUseRebuildXrefAndTrailer; }
            set { fUseRebuildXrefAndTrailer = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfFileSanitization"/> class.
        /// </summary>
        public PdfFileSanitization()
        {
            UseTrimTop = true;
            UseTrimBottom = true;
            UseRebuildXrefAndTrailer = false;
        }

        /// <summary>
        /// Saves processed document to the specified destination file.
        /// </summary>
        /// <param name="outputFile">The dest file.</param>
        public override void Save(string outputFile)
        {
            // FileMode.Create overwrites an existing file.
            using (FileStream file = new FileStream(outputFile, FileMode.Create)) { Save(file); }
        }

        /// <summary>
        /// Saves processed document into the specified destination stream.
        /// </summary>
        /// <param name="outputStream">The dest stream.</param>
        public override void Save(Stream outputStream)
        {
            PdfUtilities.CopyStream(this.outputStream, outputStream);
        }

        /// <summary>
        /// Binds the PDF.
        /// </summary>
        /// <param name="inputFile">The source file.</param>
        public override void BindPdf(string inputFile)
        {
            BindPdf(new MemoryStream(File.ReadAllBytes(inputFile)));
        }

        /// <summary>
        /// Binds the PDF.
        /// </summary>
        /// <param name="inputStream">The source stream.</param>
        public override void BindPdf(Stream inputStream)
        {
            this.inputStream = inputStream;
            if (this.inputStream.CanSeek)
                this.inputStream.Position = 0;
            else
            {
                // Buffered once, so Recover can read the input again.
                var buffered = new MemoryStream();
                inputStream.CopyTo(buffered);
                buffered.Position = 0;
                this.inputStream = buffered;
            }
            // Binding copies the input into memory, so the steps below never write to the caller's
            // stream.
            this.outputStream = PdfUtilities.CopyStreamToMemory(this.inputStream);
        }

        /// <summary>
        /// Recovers document.
        /// </summary>
        public void Recover()
        {
            // Each call starts again from the bound input, discarding earlier trims. BindPdf must
            // have been called first.
            if (inputStream.CanSeek)
                inputStream.Position = 0;
            outputStream = PdfUtilities.CopyStreamToMemory(inputStream);
            
            // TrimBottom searches the buffer left by TrimTop, and the rebuild runs on the trimmed
            // bytes.
            if (UseTrimTop)
                TrimTop();

            if (UseTrimBottom)
                TrimBottom();

            if (UseRebuildXrefAndTrailer)
                RebuildXrefAndTrailer();
        }

        /// <summary>
        /// Finds and deletes data between first pdf operators and the file beginning.
        /// </summary>
        public void TrimTop()
        {
            CheckStreamPosition(outputStream);

            byte[] buffer = PdfUtilities.ReadStreamToBytes(outputStream);
            // detect pdf operators
            int startPosition = KMPSearch(buffer, StringTable5.Lookup(-845033880));
            if (startPosition >= 0)
            {
                // create new document
                Log.Add(StringTable5.Lookup(-844304570));
                // This keeps the bytes from the first match to the end. A match at 37 in 1000
                // bytes leaves 963.
                outputStream = new MemoryStream(buffer, startPosition, buffer.Length - startPosition);
            }
            else
            {
                // When there is no match, the working copy is left as is and only the log records
                // it.
                Log.Add(StringTable5.Lookup(-844304542));
            }
        }

        /// <summary>
        /// Finds and deletes data after last pdf operator and the file end.
        /// </summary>
        public void TrimBottom()
        {
            CheckStreamPosition(outputStream);

            byte[] buffer = PdfUtilities.ReadStreamToBytes(outputStream);
            // detect pdf operators
            int startPosition = KMPSearchEnd(buffer, StringTable5.Lookup(-845084802));
            // create new document
            if (startPosition >= 0)
            {
                Log.Add(StringTable5.Lookup(-844304636));
                // This keeps everything up to 5 bytes past the start of the last match. A match at
                // 1000 gives 1005 bytes.
                outputStream = new MemoryStream(buffer, 0, startPosition + 5);
            }
            else
            {
                Log.Add(StringTable5.Lookup(-844304595));
            }
        }

        /// <summary>
        /// Rebuilds the xref and trailer.
        /// </summary>
        public void RebuildXrefAndTrailer()
        {
            Log.Add(StringTable5.Lookup(-844304447));
            CheckStreamPosition(outputStream);
            MemoryStream tempStream = new MemoryStream();
            SubtitleConverter.Convert(outputStream, tempStream);
            outputStream = tempStream;
            Log.Add(StringTable5.Lookup(-844304413));
        }

        private void CheckStreamPosition(Stream stream)
        {
            // Rewinding makes each step read the whole working copy, not only what an earlier read
            // left.
            if (stream.CanSeek)
                stream.Position = 0;
        }

        /// <summary>
        /// Closes this document.
        /// </summary>
        public override void Close()
        {
            inputStream = null;
            outputStream = null;
            base.Close();
        }

        /// <summary>
        /// This returns the first index whose window, decoded as ASCII, equals searchString, or -1
        /// if none does. Bytes above 0x7F decode as '?'.
        /// </summary>
        static int KMPSearch(byte[] text, string searchString)
        {
            byte[] pattern = new byte[searchString.Length];
            for (int k = 0; k <= text.Length - searchString.Length; k++)
            {
                for (int i = 0; i < searchString.Length; i++)
                {
                    pattern[i] = text[k + i];
                }
                if (Encoding.ASCII.GetString(pattern) == searchString)
                    return k;
            }

            return -1;
        }

        /// <summary>
        /// This uses the same comparison scanning backward, so it returns the last match.
        /// </summary>
        static int KMPSearchEnd(byte[] text, string searchString)
        {
            byte[] pattern = new byte[searchString.Length];
            for (int k = text.Length - searchString.Length; k > 0; k--)
            {
                for (int i = 0; i < searchString.Length; i++)
                {
                    pattern[i] = text[k + i];
                }
                if (Encoding.ASCII.GetString(pattern) == searchString)
                    return k;
            }

            return -1;
        }
    }
}
