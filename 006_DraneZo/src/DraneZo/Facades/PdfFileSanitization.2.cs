using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using DraneZo;


namespace DraneZo.Facades
{
	/// <summary>
	/// The class allows performing pdf document recovery in a safe way.
	/// </summary>
	/// <example>
	/// The example below recovers a pdf document trimming the top
	/// of the file till the first occurrence of PDF header. Bottom
	/// of the file is trimmed as well upto the last occurrence of PDF footer.
    /// Recovery potentially may lose some content if file is destroyed by a good reason.
    /// <code>
	/// using (PdfFileSanitization recovery = new PdfFileSanitization())
	/// {
	///		recovery.BindPdf(...);
	///		recovery.UseTrimTop = true;
	///		recovery.UseTrimBottom = true;
	///		recovery.Recover();
	/// 	recovery.Save(...);
	/// }
    /// </code>
	/// </example>
	public sealed class PdfFileSanitization : SaveableFacade, ILogBuffer
	{
		/// <summary>
		/// input stream.
		/// </summary>
		private Stream inputStream = null;

		/// <summary>
		/// Working pdf stream.
		/// </summary>
		private Stream workStream = null;

		/// <summary>
		/// File stream opened by the facade when binding by path.
		/// </summary>
		private FileStream ownedInputStream = null;
		
		/// <summary>
		/// Perform cleanup of content before header.
		/// </summary>
		private bool trimTop = false;

		/// <summary>
		/// Perform cleanup of content after footer.
		/// </summary>
		private bool trimBottom = false;

	    /// <summary>
	    /// Flag indicating whether XREF and Trailer
	    /// tables are to be re-built when
	    /// those have been damaged.
	    /// </summary>
	    private bool rebuildXrefAndTrailer = false;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public PdfFileSanitization()
        {
            // Both trims are on by default, and rebuilding the cross-reference table and trailer
            // is off.
            UseTrimTop = true;
            UseTrimBottom = true;
            UseRebuildXrefAndTrailer = false;
        }

	    /// <summary>
	    /// A list of messages which indicate recovery progress. 
	    /// </summary>
	    private List<string> progressMessages = new List<string>();

	    /// <summary>
	    /// Property to get primary list of messages.
	    /// </summary>
	    public List<string> Log
	    {
	        get
	        {
	            return progressMessages;
	        }
	    }

        /// <summary>
        /// Property specifies whether all bytes within document prior to recovered header
        /// must be removed. By default, the property is set to 'true' in the facade default constructor.
        /// </summary>
        public bool UseTrimTop
        {
            get
            {
                return trimTop;
            }
            set
            {
                trimTop = value;
            }
        }

        /// <summary>
        /// Property specifies whether all bytes within document after EOF marker
        /// must be removed. By default, the property is set to 'true' in the facade default constructor.
        /// </summary>
        public bool UseTrimBottom
        {
            get
            {
                return trimBottom;
            }
            set
            {
                trimBottom = value;
            }
        }

	    /// <summary>
	    /// Flag indicating whether there is a need in performing computation of a new XREF table and
	    /// document trailer from scratch.
	    /// Default value is <b>False</b>. Should be set to <b>True</b> in case of xref-destruction.
	    /// </summary>
	    public bool UseRebuildXrefAndTrailer
	    {
	        get
	        {
	            return rebuildXrefAndTrailer;
	        }
	        set
	        {
	            rebuildXrefAndTrailer = value;
	        }
	    }

        /// <summary>
        /// Saves source pdf stream to pdf file by the path specified.
        /// </summary>
        /// <param name="outputFile">Path to resulting pdf file.</param>
        public override void Save(string outputFile)
        {
            // FileMode.Create overwrites an existing file.
            using (FileStream output = new FileStream(outputFile, FileMode.Create))
            {
                Save(output);
            }
        }

        /// <summary>
        /// Saves source stream to pdf destination stream.
        /// </summary>
        /// <param name="outputStream">Destination pdf stream.</param>
        public override void Save(Stream outputStream)
        {
            // Writes the working copy as it stands: the copy taken at bind time, or the result of
            // the last recovery step.
            DictionaryHelper.CopyStream(workStream, outputStream);
        }

        /// <summary>
        /// Reads pdf input file.
        /// </summary>
        /// <param name="inputFile">Path to input file.</param>
        public override void BindPdf(string inputFile)
        {
            // The file stream stays referenced because Recover rereads it.
            FileStream file = new FileStream(inputFile, FileMode.Open, FileAccess.Read);
            BindPdf(file);
            ownedInputStream = file;
        }

        /// <summary>
        /// Reads pdf input stream.
        /// </summary>
        /// <param name="inputStream">Input stream</param>
        public override void BindPdf(Stream inputStream)
        {
            if (ownedInputStream != null)
            {
                ownedInputStream.Dispose();
                ownedInputStream = null;
            }
            this.inputStream = inputStream;
            // seek beginning of the stream
            if (this.inputStream.CanSeek)
                this.inputStream.Position = 0;
            else
            {
                // A stream that cannot seek is buffered once, so Recover can reread it.
                var buffered = new MemoryStream();
                inputStream.CopyTo(buffered);
                buffered.Position = 0;
                this.inputStream = buffered;
            }
            // A working copy is made at bind time so Save works even without Recover.
            workStream = DictionaryHelper.CopyInputStream(this.inputStream);
        }

        /// <summary>
        /// perform recovery of source file.
        /// </summary>
        public void Recover()
        {
            // Each Recover restarts from the bound input, so repeated calls do not compound. Steps
            // called directly before it are discarded.
            if (inputStream.CanSeek)
                inputStream.Position = 0;
            workStream = DictionaryHelper.CopyInputStream(inputStream);

            // The order matters: the bottom trim sees the already trimmed bytes, and the rebuild
            // sees both trims.
            if (UseTrimTop)
                TrimTop();

            if (UseTrimBottom)
                TrimBottom();

            if (UseRebuildXrefAndTrailer)
                RebuildXrefAndTrailer();
        }

        /// <summary>
        /// Trim beginning of the file till the first occurrence of PDF
        /// heading '%PDF'.
        /// </summary>
        public void TrimTop()
        {
            prepareStreamForRecover(workStream);
            var bytes = DictionaryHelper.StreamToBytes(workStream);
            // Only the first header counts. Without one, the data is left unchanged and only a log
            // entry is added.
            var headerIndex = PdfTextSearch(bytes, "%PDF-");
            if (headerIndex >= 0)
            {
                Log.Add("TrimTop completed successfully");
                // Wraps the same array from the header on without copying. A header at 12 in 1000
                // bytes leaves 988.
                workStream = new MemoryStream(bytes, headerIndex, bytes.Length - headerIndex);
            }
            else
                Log.Add("TrimTop did not have affect for this document");
        }

        /// <summary>
        /// Trim ending of the file till the last occurrence of PDF
        /// footer '%%EOF'.
        /// </summary>
        public void TrimBottom()
        {
            prepareStreamForRecover(workStream);
            var bytes = DictionaryHelper.StreamToBytes(workStream);
            // Searched from the end, so bytes after the last marker are dropped.
            var footerIndex = PdfTextSearchBottom(bytes, "%%EOF");
            if (footerIndex >= 0)
            {
                Log.Add("TrimBottom completed successfully");
                // The 5 is the length of "%%EOF", which keeps the marker itself. A marker at 990
                // keeps bytes 0 to 994.
                workStream = new MemoryStream(bytes, 0, footerIndex + 5);
            }
            else
                Log.Add("TrimBottom did not have affect for this document");
        }

        /// <summary>
        /// Rebuild the XREF (cross references) table and trailer in situations where
        /// they are damaged.
        /// </summary>
        public void RebuildXrefAndTrailer()
        {
            Log.Add("RebuildXrefAndTrailer started");

            prepareStreamForRecover(workStream);
            MemoryStream resultedStream = new MemoryStream();
            XrefRebuilder.RebuildXrefAndTrailer(workStream, resultedStream);
            // Later steps and Save read from this new stream.
            workStream = resultedStream;

            Log.Add("RebuildXrefAndTrailer completed");
        }

        /// <summary>
        /// Resets stream position to 0 for getting possibility to read from its begin.
        /// </summary>
        /// <param name="stream">Stream that need preparation.</param>
        private void prepareStreamForRecover(Stream stream)
        {
            // A non-seekable stream is read from its current position.
            if (stream.CanSeek)
                stream.Position = 0;
        }

        /// <summary>
        /// Closes pdf file.
        /// </summary>
        public override void Close()
        {
            // Caller-supplied streams are dropped without disposing them here.
            if (ownedInputStream != null)
            {
                ownedInputStream.Dispose();
                ownedInputStream = null;
            }
            inputStream = null;
            workStream = null;
            base.Close();
        }

		/// <summary>
		/// First occurence of specified string in the array.
		/// </summary>
		/// <param name="text">Array of data.</param>
		/// <param name="textfragment">Seek string.</param>
		/// <returns>Index of begin of the string.</returns>
		private static int PdfTextSearch(byte[] text, string textfragment)
		{
			// Compares byte windows decoded as ASCII. An input shorter than the fragment returns
			// -1 at once.
			byte[] str = new byte[textfragment.Length];
			
			for (int i = 0; i <= text.Length - textfragment.Length; i++)
			{
				for (int j = 0; j < textfragment.Length; j++)
					str[j] = text[i + j];
				if (Encoding.ASCII.GetString(str) == textfragment)
					return i;
			}
			return -1;
		}

		/// <summary>
		/// Last occurence of specified string in the array.
		/// </summary>
		/// <param name="text">Array of data.</param>
		/// <param name="textfragment">Seek string.</param>
		/// <returns>Index of begin of the string.</returns>
		private static int PdfTextSearchBottom(byte[] text, string textfragment)
		{
			byte[] str = new byte[textfragment.Length];

			// Scans backwards, so the first match found is the last occurrence.
			for (int i = text.Length - textfragment.Length; i > 0; i--)
			{
				for (int j = 0; j < textfragment.Length; j++)
					str[j] = text[i + j];
				if (Encoding.ASCII.GetString(str) == textfragment)
					return i;
			}
			return -1;
		}
	}
}
