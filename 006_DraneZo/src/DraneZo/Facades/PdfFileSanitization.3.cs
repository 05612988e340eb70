using System.Collections.Generic;
using System.IO;

namespace DraneZo.Facades
{
    /// <summary>
    ///     A class to perform some operations to sanitized PDF file
    /// </summary>
    public sealed class PdfFileSanitization : SaveableFacade,
        ILogHistory
    {
        /// <summary>
        ///     Input PDF stream
        /// </summary>
        private Stream inputStream;

        /// <summary>
        ///     Tempprorary stream
        /// </summary>
        private Stream outputStream;

        /// <summary>
        /// Entries pile up across calls; nothing in this class clears the list.
        /// </summary>
        private List<string> sanitizationLog = new List<string>();
        private bool useRebuildXrefAndTrailer;

        private bool useTrimBottom;

        private bool useTrimTop;

        /// <summary>
        ///     Class constructor
        /// </summary>
        public PdfFileSanitization()
        {
            // Defaults: both trims on, xref rebuild off.
            UseTrimTop = true;
            UseTrimBottom = true;
            UseRebuildXrefAndTrailer = false;
        }

        /// <summary>
        ///     Get sanitization log
        /// </summary>
        public List<string> Log => sanitizationLog;

        /// <summary>
        ///     Flag to use TrimTop processing on Saving
        ///     default is True
        /// </summary>
        public bool UseTrimTop
        {
            get => useTrimTop;
            set => useTrimTop = value;
        }

        /// <summary>
        ///     Flag to use TrimBottom processing on Saving
        ///     default is True
        /// </summary>
        public bool UseTrimBottom
        {
            get => useTrimBottom;
            set => useTrimBottom = value;
        }

        /// <summary>
        ///     Flag to use RestoreXrefAndTrailers processing on Saving
        ///     default is False
        /// </summary>
        public bool UseRebuildXrefAndTrailer
        {
            get => useRebuildXrefAndTrailer;
            set => useRebuildXrefAndTrailer = value;
        }

        /// <summary>
        ///     Save document as a file with destination file name
        /// </summary>
        /// <param name="outputFile">Destination file</param>
        public override void Save(string outputFile)
        {
            // FileMode.Create overwrites an existing file.
            using (FileStream intFile = new FileStream(outputFile, FileMode.Create))
                Save(intFile);
        }

        /// <summary>
        ///     Save document as stream
        /// </summary>
        /// <param name="outputStream">Destination stream</param>
        public override void Save(Stream outputStream)
        {
            // Writes the current working copy. Before any repair step this is the unchanged input,
            // because BindPdf already copied it.
            StreamUtility.Copy(this.outputStream, outputStream);
        }

        /// <summary>
        ///     Bind PDF document
        /// </summary>
        /// <param name="inputFile">Input file</param>
        public override void BindPdf(string inputFile)
        {
            BindPdf(new MemoryStream(File.ReadAllBytes(inputFile)));
        }

        /// <summary>
        ///     Bind PDF document
        /// </summary>
        /// <param name="inputStream">Input stream</param>
        public override void BindPdf(Stream inputStream)
        {
            // The stream is rewound when it can seek, so a partly read stream is still copied from
            // its start. A stream that cannot seek is copied from its current position.
            this.inputStream = inputStream;
            if (this.inputStream.CanSeek)
                this.inputStream.Position = 0;
            else
            {
                var buffered = new MemoryStream();
                inputStream.CopyTo(buffered);
                buffered.Position = 0;
                this.inputStream = buffered;
            }
            outputStream = StreamUtility.GetStreamCopy(this.inputStream);
        }

        /// <summary>
        ///     Recover sanitized PDF document
        /// </summary>
        public void Recover()
        {
            // Each Recover starts from a fresh copy of the input, so repeated calls do not
            // compound. Results of earlier direct TrimTop, TrimBottom or rebuild calls are
            // discarded.
            if (inputStream.CanSeek)
                inputStream.Position = 0;
            outputStream = StreamUtility.GetStreamCopy(inputStream);
            if (UseTrimTop)
                TrimTop();
            if (UseTrimBottom)
                TrimBottom();
            // Rebuilding runs last: xref entries are byte offsets from the file start, and a later
            // trim at the top would shift them.
            if (UseRebuildXrefAndTrailer)
                RebuildXrefAndTrailer();
        }

        /// <summary>
        ///     Trim corrupted fragment on file beginning
        /// </summary>
        public void TrimTop()
        {
            setStreamToSeek(outputStream);
            byte[] inputBytes = StreamUtility.GetDocBytesFromStream(outputStream);
            int startFrom = findStart(inputBytes, "%PDF-");
            if (startFrom >= 0)
            {
                Log.Add("Found correct PDF start, performed trim top");
                // The first "%PDF-" becomes byte 0, e.g. a header at 3 in a 1000-byte file leaves
                // 997 bytes. A header already at 0 is logged as trimmed with nothing removed.
                outputStream = new MemoryStream(inputBytes, startFrom, inputBytes.Length - startFrom);
            }
            else
            {
                Log.Add("Not found correct PDF start, not trimmed");
            }
        }

        /// <summary>
        ///     Trim corrupted fragment from file end
        /// </summary>
        public void TrimBottom()
        {
            setStreamToSeek(outputStream);
            var inputBytes = StreamUtility.GetDocBytesFromStream(outputStream);
            var ending = findEnding(inputBytes, "%%EOF");
            if (ending >= 0)
            {
                Log.Add("Found correct PDF ending, performed trim bottom");
                // The last "%%EOF" is kept, 5 being its length, e.g. a marker at 990 leaves 995
                // bytes. Anything after it, including a final line break, is dropped.
                outputStream = new MemoryStream(inputBytes, 0, ending + 5);
            }
            else
            {
                Log.Add("Not found correct PDF ending, not trimmed");
            }
        }

        /// <summary>
        ///     Rebuilt XRef and Trailers
        /// </summary>
        public void RebuildXrefAndTrailer()
        {
            Log.Add("Perform XRef and Trailer rebuilding");

            setStreamToSeek(outputStream);
            var tempStream = new MemoryStream();
            // The rebuilt file goes to a new stream, which replaces the working copy.
            XrefRebuilder.Rebuild(outputStream, tempStream);
            outputStream = tempStream;
            Log.Add("Rebuild XRef and Trailer finished");
        }

        private void setStreamToSeek(Stream foo)
        {
            if (foo.CanSeek) foo.Position = 0;
        }

        /// <summary>
        ///     Close stream
        /// </summary>
        public override void Close()
        {
            inputStream = null;
            outputStream = null;
            base.Close();
        }

        #region Find Helpers

        private static int findStart(byte[] bytes, string start)
        {
            var startBytesBuffer = new byte[start.Length];
            // Returns the first match. Input that is empty or shorter than the marker gives -1.
            for (var i = 0; i <= bytes.Length - start.Length; i++)
            {
                for (var j = 0; j < start.Length; j++)
                {
                    startBytesBuffer[j] = bytes[i + j];
                }

                if (System.Text.Encoding.ASCII.GetString(startBytesBuffer) == start)
                    return i;
            }

            return -1;
        }

        private static int findEnding(byte[] bytes, string end)
        {
            var endBytesBuffer = new byte[end.Length];
            // Scans backwards so that the last marker wins. Index 0 is never tested, and input
            // shorter than the marker gives -1.
            for (var i = bytes.Length - end.Length; i > 0; i--)
            {
                for (var j = 0; j < end.Length; j++)
                {
                    endBytesBuffer[j] = bytes[i + j];
                }

                if (System.Text.Encoding.ASCII.GetString(endBytesBuffer) == end)
                    return i;
            }

            return -1;
        }

        #endregion
    }
}
