using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Web;

using DraneZo;
using DraneZo.Annotations;
using DraneZo.Optimization;
using DraneZo.Forms;
using System.Linq;
namespace DraneZo.Facades
{
    /// <summary>
    /// Pdf file editor class. Offers several common methods to manipulate pdf documents like concatenating, extracting pages and copying pages.
    /// </summary>
    public sealed partial class PdfFileEditor : IOwnerHolder
    {
        /// <summary>
        /// Gets the conversion log.
        /// </summary>
        /// <value>The conversion log.</value>
        public string ConversionLog
        {
            // Never returns null: an unset heof reads as an empty string.
            get { return this.heof == null ? String.Empty : this.heof; }
        }

        #region OPERATIONS

        /// <summary>
        /// Deletes selected pages in stream and saves updated version of the document into the response as an attachment.
        /// </summary>
        /// <param name="inputStream">Input stream.</param>
        /// <param name="pageNumber">Page number to delete.</param>
        /// <param name="response">HttpResponse to process output content.</param>
        /// <returns>True if succeeded, false otherwise.</returns>
        public bool TryDelete(Stream inputStream, int[] pageNumber, HttpResponse response)
        {
            DeletePagesStreamJob job = new DeletePagesStreamJob();
            job.Editor = this;
            job.Input = inputStream;
            job.Pages = pageNumber;
            job.Response = response;
            // Every Try method follows this pattern. The job holds all inputs, and the result of
            // SafeExecute is returned as the success flag.
            return SafeExecute(job.Execute);
        }



        /// <summary>
        /// Extracts pages from stream and saves extracted pages into the response as an attachment.
        /// </summary>
        /// <param name="inputStream">Input stream.</param>
        /// <param name="pageNumber">Page number to extract.</param>
        /// <param name="response">HttpResponse to process output content.</param>
        /// <returns>True if succeeded, false otherwise.</returns>
        public bool TryExtract(Stream inputStream, int[] pageNumber, HttpResponse response)
        {
            ExtractStreamJob job = new ExtractStreamJob();
            job.Editor = this;
            job.Input = inputStream;
            job.Pages = pageNumber;
            job.Response = response;
            return SafeExecute(job.Execute);
        }

        /// <summary>
        /// Extracts pages from file and saves extracted pages into the response as an attachment.
        /// </summary>
        /// <param name="inputFile">Input file.</param>
        /// <param name="pageNumber">Page number to extract.</param>
        /// <param name="response">HttpResponse to process output content.</param>
        /// <returns>True if succeeded, false otherwise.</returns>
        public bool TryExtract(string inputFile, int[] pageNumber, HttpResponse response)
        {
            ExtractFileState job = new ExtractFileState();
            job.Editor = this;
            job.InputPath = inputFile;
            job.Pages = pageNumber;
            job.Response = response;
            return SafeExecute(job.Execute);
        }

        /// <summary>
        /// Splits the document to two ones, the second one starts from selected page and saves updated version of the document into the response as an attachment.
        /// </summary>
        /// <param name="inputFile">Input file.</param>
        /// <param name="location">Input location where in the sourrce document content is starting.</param>
        /// <param name="response">HttpResponse to process output content.</param>
        /// <returns>True if succeeded, false otherwise.</returns>
        public bool TrySplitFromFirst(string inputFile, int location, HttpResponse response)
        {
            SplitFromFirstFileState job = new SplitFromFirstFileState();
            job.Editor = this;
            job.InputPath = inputFile;
            // The file variant passes location as PageCount; the stream variant passes it as
            // Location.
            job.PageCount = location;
            job.Response = response;
            return SafeExecute(job.Execute);
        }

        /// <summary>
        /// Splits the document to two ones, the second one starts from selected page and saves updated version of the document into the response as an attachment.
        /// </summary>
        /// <param name="inputStream">Input stream.</param>
        /// <param name="location">Input location where in the sourrce document content is starting.</param>
        /// <param name="response">HttpResponse to process output content.</param>
        /// <returns>True if succeeded, false otherwise.</returns>
        public bool TrySplitFromFirst(Stream inputStream, int location, HttpResponse response)
        {
            SplitFromFirstStreamState job = new SplitFromFirstStreamState();
            job.Editor = this;
            job.Input = inputStream;
            job.Location = location;
            job.Response = response;
            return SafeExecute(job.Execute);
        }

        /// <summary>
        /// Splits the document to two ones, the first one will contains pages from location to last page and saves updated version of the document into the response as an attachment.
        /// </summary>
        /// <param name="inputStream">Input stream.</param>
        /// <param name="location">Location which will be part of backward extraction with as integer.</param>
        /// <param name="response">HttpResponse to process output content.</param>
        /// <returns>True if succeeded, false otherwise.</returns>
        public bool TrySplitToEnd(Stream inputStream, int location, HttpResponse response)
        {
            SplitToEndJob job = new SplitToEndJob();
            job.Editor = this;
            job.Input = inputStream;
            // The location becomes the job's FirstPage.
            job.FirstPage = location;
            job.Response = response;
            return SafeExecute(job.Execute);
        }

        /// <summary>
        /// Splits the document to two ones, the first one will contains pages from location to last page and saves updated version of the document into the response as an attachment.
        /// </summary>
        /// <param name="inputFile">Input file.</param>
        /// <param name="location">Location which will be part of backward extraction with as integer.</param>
        /// <param name="response">HttpResponse to process output content.</param>
        /// <returns>True if succeeded, false otherwise.</returns>
        public bool TrySplitToEnd(string inputFile, int location, HttpResponse response)
        {
            SplitToEndFileState job = new SplitToEndFileState();
            job.Editor = this;
            job.InputPath = inputFile;
            job.Location = location;
            job.Response = response;
            return SafeExecute(job.Execute);
        }

        /// <summary>
        /// Makes booklet from one PDF page set and saves updated version of the document into the response as an attachment.
        /// </summary>
        /// <param name="inputFile">Input file.</param>
        /// <param name="pageSize">Input continuance of DraneZo.Facades.PageSize.</param>
        /// <param name="leftPages">Pages where printing number is left one.</param>
        /// <param name="rightPages">Pages where printing number is right one.</param>
        /// <param name="response">HttpResponse to process output content.</param>
        /// <returns>True if succeeded, false otherwise.</returns>
        public bool TryMakeBooklet(string inputFile, PageSize pageSize, int[] leftPages, int[] rightPages, HttpResponse response)
        {
            BookletFileState job = new BookletFileState();
            job.Editor = this;
            job.InputPath = inputFile;
            job.PageSize = pageSize;
            job.LeftPages = leftPages;
            job.RightPages = rightPages;
            job.Response = response;
            return SafeExecute(job.Execute);
        }

        /// <summary>
        /// Makes booklet from one PDF page set and saves updated version of the document into the response as an attachment.
        /// </summary>
        /// <param name="inputStream">Input stream.</param>
        /// <param name="pageSize">Input continuance of DraneZo.Facades.PageSize.</param>
        /// <param name="leftPages">Pages where printing number is left one.</param>
        /// <param name="rightPages">Pages where printing number is right one.</param>
        /// <param name="response">HttpResponse to process output content.</param>
        /// <returns>True if succeeded, false otherwise.</returns>
        public bool TryMakeBooklet(Stream inputStream, PageSize pageSize, int[] leftPages, int[] rightPages, HttpResponse response)
        {
            BookletStreamState job = new BookletStreamState();
            job.Editor = this;
            job.Input = inputStream;
            job.PageSize = pageSize;
            // Here leftPages is passed as Pages, while the file variant uses LeftPages.
            job.Pages = leftPages;
            job.RightPages = rightPages;
            job.Response = response;
            return SafeExecute(job.Execute);
        }

        /// <summary>
        /// Makes booklet from one PDF page set and saves updated version of the document into the response as an attachment.
        /// </summary>
        /// <param name="inputFile">Input file.</param>
        /// <param name="pageSize">Input continuance of DraneZo.Facades.PageSize.</param>
        /// <param name="response">HttpResponse to process output content.</param>
        /// <returns>True if succeeded, false otherwise.</returns>
        public bool TryMakeBooklet(string inputFile, PageSize pageSize, HttpResponse response)
        {
            BookletFileSizeState job = new BookletFileSizeState();
            job.Editor = this;
            job.InputPath = inputFile;
            job.PageSize = pageSize;
            job.Response = response;
            return SafeExecute(job.Execute);
        }

        /// <summary>
        /// Makes booklet from one PDF page set and saves updated version of the document into the response as an attachment.
        /// </summary>
        /// <param name="inputStream">Input stream.</param>
        /// <param name="pageSize">Input continuance of DraneZo.Facades.PageSize.</param>
        /// <param name="response">HttpResponse to process output content.</param>
        /// <returns>True if succeeded, false otherwise.</returns>
        public bool TryMakeBooklet(Stream inputStream, PageSize pageSize, HttpResponse response)
        {
            BookletResponseJob job = new BookletResponseJob();
            job.Editor = this;
            job.Input = inputStream;
            job.Layout = pageSize;
            job.Response = response;
            return SafeExecute(job.Execute);
        }

        /// <summary>
        /// Makes NUp arranging from one PDF page set and saves updated version of the document into the response as an attachment.
        /// </summary>
        /// <param name="inputFile">Input file.</param>
        /// <param name="x">Row fields per page count.</param>
        /// <param name="y">Column fields per page count.</param>
        /// <param name="pageSize">Input continuance of DraneZo.Facades.PageSize.</param>
        /// <param name="response">HttpResponse to process output content.</param>
        /// <returns>True if succeeded, false otherwise.</returns>
        public bool TryMakeNUp(string inputFile, int x, int y, PageSize pageSize, HttpResponse response)
        {
            NUpFileFullJob job = new NUpFileFullJob();
            job.Editor = this;
            job.InputPath = inputFile;
            // x becomes Columns and y becomes Rows, in every NUp overload.
            job.Columns = x;
            job.Rows = y;
            job.Size = pageSize;
            job.Response = response;
            return SafeExecute(job.Execute);
        }

        /// <summary>
        /// Makes NUp arranging from one PDF page set and saves updated version of the document into the response as an attachment.
        /// </summary>
        /// <param name="inputStream">Input stream.</param>
        /// <param name="x">Row fields per page count.</param>
        /// <param name="y">Column fields per page count.</param>
        /// <param name="pageSize">Input continuance of DraneZo.Facades.PageSize.</param>
        /// <param name="response">HttpResponse to process output content.</param>
        /// <returns>True if succeeded, false otherwise.</returns>
        public bool TryMakeNUp(Stream inputStream, int x, int y, PageSize pageSize, HttpResponse response)
        {
            NUpStreamFullJob job = new NUpStreamFullJob();
            job.Editor = this;
            job.Input = inputStream;
            job.Columns = x;
            job.Rows = y;
            job.Size = pageSize;
            job.Response = response;
            return SafeExecute(job.Execute);
        }

        /// <summary>
        /// Makes NUp arranging from one PDF page set and saves updated version of the document into the response as an attachment.
        /// </summary>
        /// <param name="inputFile">Input file.</param>
        /// <param name="x">Row fields per page count.</param>
        /// <param name="y">Column fields per page count.</param>
        /// <param name="response">HttpResponse to process output content.</param>
        /// <returns>True if succeeded, false otherwise.</returns>
        public bool TryMakeNUp(string inputFile, int x, int y, HttpResponse response)
        {
            NUpFileResponseJob job = new NUpFileResponseJob();
            job.Editor = this;
            job.InputPath = inputFile;
            job.Columns = x;
            job.Rows = y;
            job.Response = response;
            return SafeExecute(job.Execute);
        }

        /// <summary>
        /// Makes NUp arranging from one PDF page set and saves updated version of the document into the response as an attachment.
        /// </summary>
        /// <param name="inputStream">Input stream.</param>
        /// <param name="x">Row fields per page count.</param>
        /// <param name="y">Column fields per page count.</param>
        /// <param name="response">HttpResponse to process output content.</param>
        /// <returns>True if succeeded, false otherwise.</returns>
        public bool TryMakeNUp(Stream inputStream, int x, int y, HttpResponse response)
        {
            NUpStreamResponseJob job = new NUpStreamResponseJob();
            job.Editor = this;
            job.Input = inputStream;
            job.Columns = x;
            job.Rows = y;
            job.Response = response;
            return SafeExecute(job.Execute);
        }

        /// <summary>
        /// Resizes content of document pages
        /// </summary>
        /// <param name="source">Input file.</param>
        /// <param name="pages">Pages to resize.</param>
        /// <param name="parameters">Resize parameters.</param>
        /// <param name="response">HttpResponse to process output content.</param>
        /// <returns>True if succeeded, false otherwise.</returns>
        public bool TryResizeContents(string source, int[] pages, ContentsResizeParameters parameters, HttpResponse response)
        {
            ResizeFileJob job = new ResizeFileJob();
            job.Editor = this;
            job.InputPath = source;
            job.Pages = pages;
            job.Parameters = parameters;
            job.Response = response;
            return SafeExecute(job.Execute);
        }

        /// <summary>
        /// Resizes content of document pages
        /// </summary>
        /// <param name="source">Input stream.</param>
        /// <param name="pages">Pages to resize.</param>
        /// <param name="parameters">Resize parameters.</param>
        /// <param name="response">HttpResponse to process output content.</param>
        /// <returns>True if succeeded, false otherwise.</returns>
        public bool TryResizeContents(Stream source, int[] pages, ContentsResizeParameters parameters, HttpResponse response)
        {
            ResizeStreamResponseJob job = new ResizeStreamResponseJob();
            job.Editor = this;
            job.Input = source;
            job.Pages = pages;
            job.Parameters = parameters;
            job.Response = response;
            return SafeExecute(job.Execute);
        }

        #endregion

        /// <summary>
        /// With heou set, this is true whenever either license check reports Licensed; otherwise it
        /// is true only when heou.Current is Allowed. Without heou, it is true only when either
        /// check reports Licensed.
        /// </summary>
        internal bool IsActionEnabled()
        {
            if (heou != null)
            {
                ActionKind action = heou.Current;
                // The second check is consulted only when the first does not report Licensed.
                if (LicenseManager2.LoadLicenseData() != EnvironmentKind.Licensed)
                {
                    if (RuntimeBridge.LoadResult() != LicenseKind.Licensed)
                        return action == ActionKind.Allowed;
                }
                return true;
            }

            return LicenseManager2.LoadLicenseData() == EnvironmentKind.Licensed || RuntimeBridge.LoadResult() == LicenseKind.Licensed;
        }

        /// <summary>
        /// Reachable only through IOwnerHolder. It passes this editor first and the state second to
        /// the script engine.
        /// </summary>
        void IOwnerHolder.__n7432e18d5ed92a7ce0af39c9(ParseState state)
        {
            object[] args = new object[2];
            args[0] = this;
            args[1] = state;
            ScriptEngine engine = ScriptHost3.GetEngine();
            engine.acfq(ScriptHost3.GetResourceStream(), "El>l4`Pff`", args);
        }

        /// <summary>
        /// The engine result is cast to ParseState, so a result of any other type throws
        /// InvalidCastException.
        /// </summary>
        ParseState IOwnerHolder.__n2e06de87a5801776d4f83f59()
        {
            object[] args = new object[1];
            args[0] = this;
            return (ParseState)ScriptHost3.GetEngine().acmn(ScriptHost3.GetResourceStream(), "iP`XN`Pff]", args);
        }

        #region CONSTRUCTORS

        /// <summary>
        /// Gets or sets a value indicating whether duplicate layers are merged.
        /// </summary>
        public bool MergeDuplicateLayers
        {
            get { return this.heog; }
            set { this.heog = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether outlines are copied.
        /// </summary>
        public bool CopyOutlines
        {
            get { return this.heok; }
            set { this.heok = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the logical structure is copied.
        /// </summary>
        public bool CopyLogicalStructure
        {
            get { return this.heol; }
            set { this.heol = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether duplicate outlines are merged.
        /// </summary>
        public bool MergeDuplicateOutlines
        {
            get { return this.mergeDuplicateOutlines; }
            set { this.mergeDuplicateOutlines = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether user rights of the first document are preserved.
        /// </summary>
        public bool PreserveUserRights
        {
            get { return this.preserveUserRights; }
            set { this.preserveUserRights = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the first input document is updated in place during concatenation.
        /// </summary>
        public bool IncrementalUpdates
        {
            get { return this.incrementalUpdates; }
            set { this.incrementalUpdates = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the size of the result is optimized.
        /// </summary>
        public bool OptimizeSize
        {
            get { return this.optimizeSize; }
            set { this.optimizeSize = value; }
        }

        /// <summary>
        /// Gets the items which were found corrupted during concatenation.
        /// </summary>
        public CorruptedItem[] CorruptedItems
        {
            get
            {
                // Never returns null. An unset heos gives an empty array; otherwise a new array is
                // built, so callers cannot alter heos through it.
                if (heos == null)
                    return new CorruptedItem[0];

                CorruptedItem[] items = new CorruptedItem[heos.Count];
                for (int i = 0; i < heos.Count; i++)
                    items[i] = heos[i];
                return items;
            }
        }

        /// <summary>
        /// Gets or sets the action performed when a corrupted file is concatenated.
        /// </summary>
        public ConcatenateCorruptedFileAction CorruptedFileAction
        {
            get { return this.heot; }
            set { this.heot = value; }
        }

        /// <summary>
        /// Gets or sets the owner password.
        /// </summary>
        /// <value>The owner password.</value>
        public string OwnerPassword
        {
            get { return this.henu; }
            set { this.henu = value; }
        }

        /// <summary>
        /// Deprecated. Always returns true; setting it is not supported.
        /// </summary>
        [Obsolete("This property is deprecated and can not be used to allow throwing exceptions.")]
        public bool AllowConcatenateExceptions
        {
            get
            {
                return true;
            }
            set
            {
                // Setting this always throws NotSupportedException, whatever the value.
                throw new NotSupportedException(StringTable5.Lookup(-844307791));
            }
        }

        /// <summary>
        /// This property can be used to convert file into different format before save if it will be concatenated.
        /// </summary>
        public PdfFormat ConvertTo
        {
            // This property is write-only. Once it is set, convertOnSave stays true for this
            // editor, since this property never clears it.
            set
            {
                this.convertOnSave = true;
                this.henz = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether concatenated input streams are closed.
        /// </summary>
        public bool CloseConcatenatedStreams
        {
            get { return henv; }
            set { henv = value; }
        }

        /// <summary>
        /// Gets or sets the suffix format added to field names to keep them unique. The value must contain the suffix placeholder.
        /// </summary>
        public string UniqueSuffix
        {
            get { return this.henx; }
            set
            {
                // Rejects null and any value without the placeholder. AppendPageRange replaces the
                // placeholder with a counter. Without it every attempt would produce the same
                // name, and the renaming loop would keep retrying it.
                if (value == null || value.IndexOf(StringTable5.Lookup(-844307918)) == -1)
                {
                    throw new ArgumentException(StringTable5.Lookup(-844307617));
                }
                henx = value;
            }
        }

        /// <summary>
        /// Gets or sets value indicating whether to keep form fields and their values unique during the concatenation of documents. The suffix is given by UniqueSuffix.
        /// </summary>
        /// <value><c>true</c> if to keep form fields and their values unique during the concatenation of documents; otherwise, <c>false</c>.</value>
        public bool KeepFieldsUnique
        {
            get { return this.henw; }
            set { this.henw = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to keep the actions of PDF objects during the concatenation of documents.
        /// </summary>
        /// <value><c>true</c> to copy actions during concatenation; otherwise, <c>false</c>.</value>
        public bool KeepActions
        {
            get { return this.heon; }
            set { this.heon = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to remove signatures during PDF concatenation.
        /// </summary>
        /// <value><c>true</c> to remove signatures; otherwise, <c>false</c>.</value>
        public bool RemoveSignatures
        {
            get { return this.heom; }
            set { this.heom = value; }
        }


        /// <summary>
        /// Gets the last exception which was thrown during concatenation.
        /// </summary>
        /// <value>The last exception.</value>
        public Exception LastException
        {
            get { return this.heny; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to use disk buffer for save operations.
        /// Setting this value also sets IncrementalUpdates.
        /// </summary>
        /// <value><c>true</c> if use disk buffer; otherwise, <c>false</c>.</value>
        public bool UseDiskBuffer
        {
            // Reads true only when both heoo and IncrementalUpdates are set. Clearing
            // IncrementalUpdates afterwards makes this read false while heoo stays set.
            get { return this.heoo ? this.incrementalUpdates : false; }
            set
            {
                // Setting this sets both values, so enabling the disk buffer also switches
                // concatenation to in-place mode.
                this.heoo = value;
                this.incrementalUpdates = value;
            }
        }

        /// <summary>
        /// This property defines concatenation packet size - number of pages drawn to be concatenated in one iteration (one change to temporary file).
        /// </summary>
        public int ConcatenationPacketSize
        {
            get { return this.heop; }
            set { this.heop = value; }
        }

        #endregion

        #region CONCATENATE

        #region String[] streams

        /// <overloads>
        /// <summary>
        /// Concatenate 2 pdf files and save result into third file.
        /// </summary>
        /// </overloads>
        /// <summary>
        /// Concatenates the specified 2 pdf files and saves the result into the third one.
        /// </summary>
        /// <param name="firstInputFile">The path of first input file.</param>
        /// <param name="secInputFile">The path of second input file.</param>
        /// <param name="outputFile">The path of output file.</param>
        /// <returns>True if concatenate successful, other false.</returns>
        public bool Concatenate(string firstInputFile, string secInputFile, string outputFile)
        {
            // Forwards to the array overload, so the two-file case follows the same in-place and
            // signed-catalog rules.
            return Concatenate(new string[] { firstInputFile, secInputFile }, outputFile);
        }



        /// <summary>
        /// Concatenates the specified 2 pdf streams and saves the result into the third one.
        /// </summary>
        /// <param name="firstInputStream">The first input stream.</param>
        /// <param name="secInputStream">The sec input stream.</param>
        /// <param name="outputStream">The output stream.</param>
        /// <returns>True if concatenate successful, other false.</returns>
        public bool Concatenate(Stream firstInputStream, Stream secInputStream, Stream outputStream)
        {
            return Concatenate(new Stream[2] { firstInputStream, secInputStream }, outputStream);
        }

        /// <summary>
        /// This method concatenates documents in memory without any file based operations
        /// </summary>
        public bool Concatenate(Document[] src, Document dest)
        {
            // Disk buffering is refused for in-memory documents. Apart from that, this returns
            // true or throws.
            if (this.UseDiskBuffer)
                throw new ArgumentException(StringTable5.Lookup(-844307770));

            ConcatenateDocuments(src, ref dest);

            return true;

        }



        /// <summary>
        /// True only when the catalog has the first looked-up entry and that entry yields a
        /// dictionary holding the second looked-up key. A missing entry or a null dictionary gives
        /// false.
        /// </summary>
        private bool HasSignedCatalog(Document src)
        {
            bool returnvalue = false;
            INamedNodeCollection catalog = src.coreDocument.__ncbd6926d3dff3920e619abe1().__n60ce7a6f460d0f6727ed136b();
            if (catalog.Contains(StringTable5.Lookup(-844160903)))
            {
                INamedNodeCollection acroForm = catalog[StringTable5.Lookup(-844160903)].__n60ce7a6f460d0f6727ed136b();

                if (acroForm != null)
                {
                    if (acroForm.Contains(StringTable5.Lookup(-844361571)))
                        returnvalue = true;
                }
            }
            return returnvalue;
        }

        private bool HasSignedCatalog(string inputfile)
        {
            // The whole file is opened and disposed just for this check, so in-place mode parses
            // the first input twice.
            using (Document inputPdf = new Document(inputfile))
                return HasSignedCatalog(inputPdf);
        }

        private string GetOutputFilePath()
        {
            return this.heor;
        }

        /// <summary>
        /// Concatenates the specific pdf files.
        /// </summary>
        /// <param name="inputFiles">Files.</param>
        /// <param name="outputFile">The output file.</param>
        /// <returns>True if concatenate successful, other false.</returns>
        public bool Concatenate(string[] inputFiles, string outputFile)
        {
            // In-place mode applies when IncrementalUpdates is set, or when PreserveUserRights is
            // set and the first file passes HasSignedCatalog. In that mode the first file becomes
            // the output and the other files are appended into it. Otherwise all files go into a
            // new document. In-place mode reads inputFiles[0], so it needs at least one file. The
            // method returns true or throws; it never returns false.
            Document transit;
            bool tempFileUsed = false;
            FileStream concatOutput = null;
            // Clears heos, which CorruptedItems reads, so items from an earlier call are not
            // reported again.
            this.heos = null;
            string[] inFiles;
            if (this.IncrementalUpdates || (this.PreserveUserRights && HasSignedCatalog(inputFiles[0])))
            {
                // The size check covers only files that exist. It chooses between rewriting the
                // first file compressed and making a plain byte copy.
                bool convertRequired = IsTotalSizeLarge(GetExistingFiles(inputFiles));
                inFiles = new string[inputFiles.Length - 1];
                // The first file becomes the base, so only the remaining files are merged in.
                Array.Copy(inputFiles, 1, inFiles, 0, inputFiles.Length - 1);
                if (convertRequired)
                {
                    OptimizeAndSave(inputFiles[0], outputFile);
                }
                else
                    File.Copy(inputFiles[0], outputFile, true);
                // GetOutputFilePath returns this path afterwards.
                this.heor = outputFile;
                // Opened read/write because the document is loaded from this file and SaveInPlace
                // writes back into it.
                concatOutput = new FileStream(outputFile, FileMode.Open, FileAccess.ReadWrite);
                this.outputFileStream = concatOutput;
                transit = new Document(concatOutput);
                tempFileUsed = true;
            }
            else
            {
                transit = new Document();
                inFiles = inputFiles;
            }
            transit.OptimizeSize = this.OptimizeSize;
            try
            {
                ConcatenateDocuments(inFiles, ref transit);
                // Runs after all inputs are merged, so names from every input are checked against
                // each other.
                transit.AssignAnnotationNames();
                MakeNamedDestinationsUnique(transit);

                if (tempFileUsed)
                {
                    SaveInPlace(transit);
                    transit.Dispose();
                    concatOutput.Dispose();
                    this.outputFileStream.Dispose();
                }
                else
                {
                    // FileMode.Create truncates an existing output file.
                    using (FileStream outputstream = new FileStream(outputFile, FileMode.Create))
                    {
                        SaveDocument(transit, outputstream);
                        transit.Dispose();
                    }
                }
                return true;
            }

            finally
            {

                if (transit != null)
                    transit.Dispose();
                if (concatOutput != null)
                    concatOutput.Dispose();
            }
        }


        /// <summary>
        /// Gives each annotation target a name that no node at another depth already uses. Nodes at
        /// the same depth may share a name, and the dictionary keeps the last node seen for each
        /// name.
        /// </summary>
        private static void MakeNamedDestinationsUnique(Document input)
        {
            ResourceMap<string, IFlowNode> dictionary = new ResourceMap<string, IFlowNode>();
            foreach (Page page in input.Pages)
            {
                foreach (Annotation annotation in page.Annotations)
                {
                    IFlowNode annot = annotation.hceh();
                    // Climbs from the annotation along the entry under the first looked-up key.
                    // The climb stops at a missing target, at one whose dictionary lacks the name
                    // key, or at one with the same depth. The name that gets checked therefore
                    // belongs to the highest node that qualifies.
                    while (annot.__n60ce7a6f460d0f6727ed136b().Contains(StringTable5.Lookup(-845035902)))
                    {
                        IFlowNode previousAnnot = annot.__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-845035902)].__nbad25f458777881a9093bb20();
                        if (previousAnnot == null || previousAnnot.__n60ce7a6f460d0f6727ed136b() == null
                            || !previousAnnot.__n60ce7a6f460d0f6727ed136b().Contains(StringTable5.Lookup(-844883867))
                            || previousAnnot.GetDepth() == annot.GetDepth())
                            break;
                        annot = previousAnnot;
                    }
                    if (annot.__n60ce7a6f460d0f6727ed136b().Contains(StringTable5.Lookup(-844883867)))
                    {
                        string originalName = annot.__n60ce7a6f460d0f6727ed136b()[StringTable5.Lookup(-844883867)].__n2bc0fb4f47299868cbbc5282().__n527a30b42763dae06ae79591();
                        string name = originalName;
                        int index = 0;
                        // Appends the separator and a counter until the name no longer ends with
                        // the looked-up suffix and no node at another depth holds it. Example: a
                        // clash on name N tries N plus separator plus 1, then plus 2, and so on.
                        // The counter restarts at 0 for each annotation.
                        while (name.EndsWith(StringTable5.Lookup(-844677469)) || (dictionary.ContainsKey(name) && dictionary[name].GetDepth() != annot.GetDepth()))
                        {
                            index++;
                            name = string.Concat(originalName, StringTable5.Lookup(-844751033), index.ToString());
                        }
                        // The name is written back only when it was changed, so unrenamed nodes
                        // are left untouched.
                        if (index > 0)
                            annot.__n60ce7a6f460d0f6727ed136b().Set(StringTable5.Lookup(-844883867), new PdfString(annot, name));
                        // The final name is recorded even when unchanged, so later annotations at
                        // other depths are steered away from it.
                        dictionary[name] = annot;
                    }
                }
            }
        }

        private void OptimizeAndSave(string inputfile, string outputfile)
        {
            using (Document td = new Document(inputfile))
            {
                // Documents below version 1.5 are converted first, because object compression is
                // defined in PDF only from version 1.5 on.
                if (td.coreDocument.__nfa90e0df9e4a51bf3e815732() < 1.5)
                    td.Convert(new PdfFormatConversionOptions(PdfFormat.v_1_5));
                td.OptimizeResources(new Optimization.OptimizationOptions() { CompressObjects = true });
                td.Save(outputfile);
            }
        }

        #endregion

        #region Stream[] streams

        /// <summary>
        /// Concatenates the given streams.
        /// </summary>
        /// <param name="inputStream">Input streams.</param>
        /// <param name="outputStream">Output stream.</param>
        /// <returns></returns>
        public bool Concatenate(Stream[] inputStream, Stream outputStream)
        {
            // The stream overloads refuse disk buffering. UseDiskBuffer reads true only while
            // IncrementalUpdates is also set.
            if (this.UseDiskBuffer)
                throw new ArgumentException(StringTable5.Lookup(-844307770));

            Document transit = null;
            bool tempFileUsed=false;
            Stream tempFileLink=null;
            bool inmemory=false;
            try
            {
                // All inputs are loaded before the mode check, so the signed-catalog test runs on
                // the first document already loaded.
                Document[] inputDocs = LoadDocuments(inputStream);
                if (this.IncrementalUpdates || (this.PreserveUserRights && HasSignedCatalog(inputDocs[0])))
                {
                    Document[] inputs = new Document[inputDocs.Length - 1];
                    for (int i = 0; i < inputDocs.Length - 1; i++)
                        inputs[i] = inputDocs[i + 1];

                    // The output can serve directly as the base only when it is readable, writable
                    // and seekable, because the document is loaded from it and saved back into it.
                    // Otherwise a MemoryStream takes its place and is copied to the output after
                    // saving.
                    if (outputStream.CanWrite && outputStream.CanRead && outputStream.CanSeek)
                    {
                        PdfUtilities.CopyStream(inputStream[0], outputStream);
                        transit = new Document(outputStream);
                    }
                    else
                    {
                        tempFileLink = new MemoryStream();
                        inmemory = true;
                        PdfUtilities.CopyStream(inputStream[0], tempFileLink);
                        transit = new Document(tempFileLink);
                    }
                    // The first document is dropped from the merge list, because its stream was
                    // already copied as the base.
                    inputDocs[0] = null;
                    inputDocs = inputs;
                    tempFileUsed = true;
                }
                else
                    transit = new Document();

                transit.OptimizeSize = this.OptimizeSize;
                ConcatenateDocuments(inputDocs, ref transit);

                if (tempFileUsed)
                {
                    SaveInPlace(transit);
                    if (inmemory)
                    {
                        PdfUtilities.CopyStream(tempFileLink, outputStream);
                    }
                }
                else
                {
                    SaveDocument(transit, outputStream);
                }
            }
            finally
            {
                // Inputs and output are passed to the dispose helpers whether the merge succeeds
                // or throws.
                DisposeStreams(inputStream);
                DisposeStream(outputStream);
            }

            return true;
        }

        #endregion

        #region Other methods

        /// <summary>
        /// This method merges documents and blank pages in specific order
        /// </summary>
        /// <param name="firstInputFile"></param>
        /// <param name="secInputFile"></param>
        /// <param name="blankPageFile"></param>
        /// <param name="outputFile"></param>
        /// <returns></returns>
        public bool Concatenate(string firstInputFile, string secInputFile, string blankPageFile, string outputFile)
        {
            Document result = new Document();

            result.OptimizeSize = this.OptimizeSize;

            Document blankDocument = null;
            Document[] inputDocs = null;
            try
            {
                //blank page to be source for inserting blank pages
                blankDocument = new Document(blankPageFile);

                inputDocs = new Document[] { OpenDocument(firstInputFile), OpenDocument(secInputFile) };
                // Pages come from the two inputs, with blank pages taken from blankDocument, in the
                // order MergePagesInterleaved sets.
                MergePagesInterleaved(inputDocs, blankDocument, result);

                SaveDocument(result, outputFile);

                return true;
            }
            finally
            {
                if (blankDocument != null)
                    blankDocument.Dispose();
                if (inputDocs != null)
                    foreach (Document doc in inputDocs)
                        if (doc != null)
                            doc.Dispose();
                result.Dispose();
            }
        }

        /// <summary>
        /// This method merges documents and blank pages in specific order
        /// </summary>
        /// <param name="firstInputStream"></param>
        /// <param name="secInputStream"></param>
        /// <param name="blankPageStream"></param>
        /// <param name="outputStream"></param>
        /// <returns></returns>
        public bool Concatenate(Stream firstInputStream, Stream secInputStream, Stream blankPageStream, Stream outputStream)
        {
            try
            {
                Document result = new Document();

                result.OptimizeSize = this.OptimizeSize;

                //blank page to be source for inserting blank pages
                Document blankDocument = new Document(blankPageStream);
                Document[] inputDocs = new Document[] { OpenDocument(firstInputStream), OpenDocument(secInputStream) };
                MergePagesInterleaved(inputDocs, blankDocument, result);

                SaveDocument(result, outputStream);
                return true;
            }
            finally
            {
                DisposeStream(firstInputStream);
                DisposeStream(secInputStream);
                DisposeStream(blankPageStream);
                DisposeStream(outputStream);
            }
        }

        #endregion

        #endregion

        #region APPEND

        #region Method based on MERGE

        /// <summary>
        /// This method appends a page range of the port documents to the input document
        /// </summary>
        /// <param name="inputDocument">PDF to which another to be appended</param>
        /// <param name="portDocuments">PDF appended to the input file</param>
        /// <param name="startPage">The start page of appended documents.</param>
        /// <param name="endPage">The end page of appended documents.</param>
        private void AppendPageRange(Document inputDocument, Document[] portDocuments, int startPage, int endPage)
        {
            XfaMerger merger = new XfaMerger(inputDocument);
            foreach (Document portDocument in portDocuments)
            {
                ResourceMap<string, string> renamedFields = new ResourceMap<string, string>();
                foreach (Field field in portDocument.Form)
                {
                    // Only fields whose partial name already exists in the input are renamed, and
                    // only when KeepFieldsUnique is set. Renaming happens in the port document
                    // before its pages are copied, so the copied pages carry the new names.
                    if (field != null && inputDocument.Form.hfzl(field.PartialName) != null && KeepFieldsUnique)
                    {
                        string tail;
                        string head = SplitFieldName(field.PartialName, out tail);
                        int counter = 0;
                        string suffix;
                        string uniqueName;
                        // The counter starts at 1 and rises until the name built by InsertSuffix
                        // is free in the input. Example: if counter 1 gives a name that is taken
                        // and counter 2 gives one that is free, suffix 2 is kept.
                        do
                        {
                            counter++;
                            suffix = UniqueSuffix.Replace(StringTable5.Lookup(-844307918), counter.ToString());
                            uniqueName = InsertSuffix(field.PartialName, suffix);
                        } while (inputDocument.Form.hfzl(uniqueName) != null);
                        // renamedFields maps the old partial name to the head plus the same
                        // suffix, for ImportXfa.
                        renamedFields[field.PartialName] = InsertSuffix(head, suffix);
                        field.PartialName = uniqueName;
                    }
                }

                // The range is checked for each port document after its fields are renamed. A
                // failure stops the loop, and earlier port documents stay appended.
                List<Page> pages = new List<Page>();
                // Only startPage is validated here. End pages past the document are dropped in the
                // loop below.
                ValidatePageNumber(portDocument, startPage);
                if (startPage > endPage)
                    throw new ArgumentException(StringTable5.Lookup(-844307667));

                // Numbers outside 1..Count are skipped silently. Example: startPage 2 and endPage
                // 10 on a 5-page port document take pages 2 to 5.
                for (int pageIndex = startPage; pageIndex <= endPage; pageIndex++)
                {
                    if (pageIndex >= 1 && pageIndex <= portDocument.Pages.Count)
                        pages.Add(portDocument.Pages[pageIndex]);
                }
                inputDocument.Pages.Add(pages);
                merger.ImportXfa(portDocument, renamedFields);
            }
            // Added once, after every port document has been imported.
            merger.AddCalculationEvent();
        }


        /// <summary>
        /// Appends specific pages from one document To another one.
        /// </summary>
        /// <param name="inputStream">The input stream.</param>
        /// <param name="portStreams">The port streams.</param>
        /// <param name="startPage">The start page of appended document.</param>
        /// <param name="endPage">The end page of appended document.</param>
        /// <param name="outputStream">The output stream.</param>
        /// <returns>True if operation successful, other else false.</returns>
        public bool Append(Stream inputStream, Stream[] portStreams, int startPage, int endPage, Stream outputStream)
        {
            try
            {

                Document inputDocs = OpenDocument(inputStream);
                Document[] portDocuments = LoadDocuments(portStreams);

                AppendPageRange(inputDocs, portDocuments, startPage, endPage);

                SaveDocument(inputDocs, outputStream);

                return true;

            }

            finally
            {
                // Runs whether or not appending throws, passing the input, port and output streams
                // to the dispose helpers.
                DisposeStream(inputStream);
                DisposeStreams(portStreams);
                DisposeStream(outputStream);
            }
        }
        /// <summary>
        /// Appends all content of the input PDF document With the outputFile PDF
        /// </summary>
        /// <remarks>
        /// Appends specified PDF file To another one.
        /// </remarks>
        /// <param name="inputFile">The input file.</param>
        /// <param name="portFiles">The port files.</param>
        /// <param name="startPage">The start page.</param>
        /// <param name="endPage">The end page.</param>
        /// <param name="outputFile">The output file.</param>
        /// <returns>True if operation successful, other else false.</returns>
        public bool Append(string inputFile, string[] portFiles, int startPage, int endPage, string outputFile)
        {
            Document inputDocument = OpenDocument(inputFile);
            Document[] portDocuments = LoadDocuments(portFiles);
            AppendPageRange(inputDocument, portDocuments, startPage, endPage);

            SaveDocument(inputDocument, outputFile);

            return true;
        }
        /// <summary>
        /// Appends specific pages from one document to another.
        /// </summary>
        /// <param name="inputFile">The input file.</param>
        /// <param name="portFile">The port file.</param>
        /// <param name="startPage">The start page.</param>
        /// <param name="endPage">The end page.</param>
        /// <param name="outputFile">The output file.</param>
        /// <returns>True if operation successful, other else false.</returns>
        public bool Append(string inputFile, string portFile, int startPage, int endPage, string outputFile)
        {
            return Append(inputFile, new string[] { portFile }, startPage, endPage, outputFile);
        }

        /// <summary>
        /// Appends specific pages from one document to another.
        /// </summary>
        /// <param name="inputStream">The input stream.</param>
        /// <param name="portStream">The port streams.</param>
        /// <param name="startPage">The start page.</param>
        /// <param name="endPage">The end page.</param>
        /// <param name="outputStream">The output stream.</param>
        /// <returns>True if operation successful, other else false.</returns>
        public bool Append(Stream inputStream, Stream portStream, int startPage, int endPage, Stream outputStream)
        {
            return Append(inputStream, new Stream[] { portStream }, startPage, endPage, outputStream);
        }
        #endregion

        #endregion

        #region INSERT

        /// <summary>
        /// Inserts a specific pages from one document to another.
        /// </summary>
        /// <param name="inputFile">The input file.</param>
        /// <param name="insertLocation">The insert location.</param>
        /// <param name="portFile">The port file.</param>
        /// <param name="startPage">The start page.</param>
        /// <param name="endPage">The end page.</param>
        /// <param name="outputFile">The output file.</param>
        /// <returns>True if operation successful, other else false.</returns>
        public bool Insert(string inputFile, int insertLocation, string portFile, int startPage, int endPage, string outputFile)
        {
            // BuildPageRange expands the range into a page list, which the array overload then
            // handles.
            return Insert(inputFile, insertLocation, portFile, BuildPageRange(startPage, endPage), outputFile);
        }

        /// <summary>
        /// Inserts a specific pages from one document to another.
        /// </summary>
        /// <param name="inputStream">The input stream.</param>
        /// <param name="insertLocation">The insert location.</param>
        /// <param name="portStream">The port stream.</param>
        /// <param name="startPage">The start page.</param>
        /// <param name="endPage">The end page.</param>
        /// <param name="outputStream">The output stream.</param>
        /// <returns>True if operation successful, other else false.</returns>
        public bool Insert(Stream inputStream, int insertLocation, Stream portStream, int startPage, int endPage, Stream outputStream)
        {
            return Insert(inputStream, insertLocation, portStream, BuildPageRange(startPage, endPage), outputStream);
        }

        /// <summary>
        /// Inserts a specific pages from one document to another.
        /// </summary>
        /// <param name="inputFile">The input file.</param>
        /// <param name="insertLocation">The insert location.</param>
        /// <param name="portFile">The port file.</param>
        /// <param name="pageNumber">The pages.</param>
        /// <param name="outputFile">The output file.</param>
        /// <returns>True if operation successful, other else false.</returns>
        public bool Insert(string inputFile, int insertLocation, string portFile, int[] pageNumber, string outputFile)
        {
            Document inputDocument = OpenDocument(inputFile);
            Document portDocument = OpenDocument(portFile);

            InsertPages(inputDocument, insertLocation, portDocument, pageNumber);

            SaveDocument(inputDocument, outputFile);

            return true;
        }
        #endregion
    }
}
