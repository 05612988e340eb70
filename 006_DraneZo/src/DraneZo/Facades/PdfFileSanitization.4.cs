using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DraneZo.Facades
{
    /// <summary>
    /// Provides capabilities to reduce PDF file size by cleaning FlateDecoded objects
    /// </summary>
    public sealed class PdfFileSanitization : SaveableFacade, IRecoverableLog
    {
        #region private fields
        

        private Stream _inputStrm;
        private Stream _outputStrm;

        private bool _useTrimTop;
        private bool _useTrimBottom;
        private bool _useRebuildXrefAndTrailer;
        
        private List<string> _log = new List<string>();


        #endregion

        #region constructors
        /// <summary>
        /// Creates PdfFileSanitization facade object
        /// </summary>
        public PdfFileSanitization()
        {
            UseTrimTop = true;
            UseTrimBottom = true;
            UseRebuildXrefAndTrailer = false;
        }
        #endregion

        #region properties
        /// <summary>
        /// Gets a log list of completed operations
        /// </summary>
        public List<string> Log
        { get { return _log; } }
        /// <summary>
        /// Whether to delete content before %PDF of the output file
        /// </summary>
        public bool UseTrimTop
        {
            get { return _useTrimTop; }
            set { _useTrimTop = value; }
        }
        /// <summary>
        /// Whether to delete content after %EOF of the output file
        /// </summary>
        public bool UseTrimBottom
        {
            get { return _useTrimBottom; }
            set { _useTrimBottom = value; }
        }
        /// <summary>
        /// Whether to rebuild xref and trailer of the output file
        /// </summary>
        public bool UseRebuildXrefAndTrailer
        {
            get { return _useRebuildXrefAndTrailer; }
            set { _useRebuildXrefAndTrailer = value; }
        }
        #endregion

        #region methods
        /// <summary>
        /// Saves the output to the file
        /// </summary>
        /// <param name="outputFile">Output file path</param>
        public override void Save(string outputFile)
        {
            using (var fs = new FileStream(outputFile, FileMode.Create))
            {
                Save(fs);
            }
        }

        /// <summary>
        /// Saves the output to the stream
        /// </summary>
        /// <param name="outputStream">Output stream</param>
        public override void Save(Stream outputStream)
        {
            // Writes the current working copy; if nothing was recovered or trimmed, this is just
            // the bound input.
            AnnotationFactory.CopyStream(_outputStrm, outputStream);
        }
        
        /// <summary>
        /// Binds input PDF file path
        /// </summary>
        /// <param name="inputFile">input PDF file path</param>
        public override void BindPdf(string inputFile)
        {
            // The file is read into memory, so no file handle stays open.
            BindPdf(new MemoryStream(File.ReadAllBytes(inputFile)));
        }

        /// <summary>
        /// Binds input PDF stream
        /// </summary>
        /// <param name="inputStream">input PDF stream</param>
        public override void BindPdf(Stream inputStream)
        {
            _inputStrm = inputStream;
            if (_inputStrm.CanSeek)
                _inputStrm.Position = 0;
            // Each bind makes a fresh in-memory copy, so Save works even when the input is not
            // seekable.
            _outputStrm = AnnotationFactory.ToMemoryStream(_inputStrm);
            if (!_inputStrm.CanSeek)
                _inputStrm = _outputStrm;
        }

        /// <summary>
        /// Binding a document is not supported by this facade.
        /// </summary>
        /// <param name="srcDoc"></param>
        public override void BindPdf(Document srcDoc)
        {
            // Needs the raw file bytes, which a parsed Document does not give.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Recovers damaged and encrypted PDF output file
        /// </summary>
        public void Recover()
        {
            // Each call starts from the original input, not from an earlier result, so repeated
            // calls do not trim twice.
            if (_inputStrm.CanSeek)
                _inputStrm.Position = 0;
            _outputStrm = AnnotationFactory.ToMemoryStream(_inputStrm);
            // Trimming runs before the rebuild so the rebuild sees only the bytes from the header
            // to the end marker.
            if (UseTrimTop) TrimTop();
            if (UseTrimBottom) TrimBottom();
            if (UseRebuildXrefAndTrailer) RebuildXrefAndTrailer();
        }

        /// <summary>
        /// Trims output before first %PDF
        /// </summary>
        public void TrimTop()
        {
            ResetOutputStreamPosition(_outputStrm);
            byte[] outputBytes = AnnotationFactory.ReadAllBytes(_outputStrm);

            // Uses the first match, so junk placed before the real header is removed.
            int t = BufferedSearch(outputBytes, "%PDF");
            if (t >= 0)
            {
                Log.Add("Trimmed top of file.");
                // With "%PDF" at index 3 in 1000 bytes, the new stream holds bytes 3 to 999, so it
                // is 997 bytes long.
                _outputStrm = new MemoryStream(outputBytes, t, outputBytes.Length - t);
            }
            else
            {
                Log.Add("%PDF not found, nothing to trim.");
            }
        }

        /// <summary>
        /// Trims output after last %EOF
        /// </summary>
        public void TrimBottom()
        {
            ResetOutputStreamPosition(_outputStrm);
            byte[] outputBytes = AnnotationFactory.ReadAllBytes(_outputStrm);

            // Uses the last match so that earlier incremental-update sections are kept.
            int t = BufferedSearchReverse(outputBytes, "%%EOF");
            if (t >= 0)
            {
                Log.Add("Trimmed bottom of file.");
                // Adding 5 keeps the whole "%%EOF" marker. With the marker at 1000, the stream
                // holds 1005 bytes and everything after it, including a trailing newline, is
                // removed.
                _outputStrm = new MemoryStream(outputBytes, 0, t + 5);
            }
            else
            {
                Log.Add("%EOF not found, nothing to trim.");
            }
        }

        /// <summary>
        /// Rebuilds xref table and trailer for output file
        /// </summary>
        public void RebuildXrefAndTrailer()
        {
            Log.Add("Rebuilding cross-reference table and trailer\u2026");
            ResetOutputStreamPosition(_outputStrm);

            MemoryStream resultPdfStream = new MemoryStream();
            SectionTransformer.TransformStream(_outputStrm, resultPdfStream);
            // Later trims or saves work on the rebuilt bytes.
            _outputStrm = resultPdfStream;

            Log.Add("Completed rebuilding cross-reference table and trailer.");
        }

        #region private methods

        private void ResetOutputStreamPosition(Stream stream)
        {
            if (stream.CanSeek)
                stream.Position = 0;
        }

        private static int BufferedSearch(byte[] b, string s)
        {
            var s1 = new byte[s.Length];
            for (int i = 0; i <= b.Length-s.Length ; i++)
            {
                for (int ii = 0; ii < s.Length; ii++)
                {
                    s1[ii] = b[i + ii];
                }
                // Each window is decoded as ASCII and compared with the search text; the result is
                // the index of the window's first byte.
                if (System.Text.Encoding.ASCII.GetString(s1) == s) return i;
            }
            return -1;
        }

        private static int BufferedSearchReverse(byte[] b, string s)
        {
            var s1 = new byte[s.Length];
            // The scan runs backward, so the match found nearest the end wins.
            for (int i = b.Length - s.Length; i > 0; i--)
            {
                for (int ii = 0; ii < s.Length; ii++)
                {
                    s1[ii] = b[i + ii];
                }
                if (System.Text.Encoding.ASCII.GetString(s1) == s) return i;
            }
            return -1;
        }

        #endregion

        /// <summary>
        /// Clears any resources used by the object.
        /// </summary>
        public override void Close()
        {
            _inputStrm = null;
            _outputStrm = null;
            base.Close();
        }

        #endregion methods
    }
}
