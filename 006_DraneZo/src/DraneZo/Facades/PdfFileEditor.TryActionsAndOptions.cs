/*
 * Wraps the PDF page operations in Boolean Try variants, exposes the settings that steer
 * concatenation, and merges, appends or inserts pages from several PDFs into one output.
 * Concatenation takes one of two paths. When incremental updates are on, or user rights must be
 * kept and the first input carries a catalog marker, the first input becomes the output base, the
 * rest are appended to it and it is saved in place. Otherwise a new empty document receives every
 * input and is saved normally. Most properties just read and write private fields shared across
 * the partial class.
 */
using DraneZo.Annotations;
using DraneZo.Facades;
using DraneZo.Forms;
using DraneZo.Optimization;
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;

namespace DraneZo.Facades
{
    public sealed partial class PdfFileEditor : EditorBase
    {
        #region TryDelete methods

        /// <summary>
        /// Each Try method passes its arguments unchanged to the matching action inside a lambda,
        /// so TryAction runs it and turns the outcome into the Boolean result; how exceptions map
        /// to that result is decided by TryAction, not here.
        /// </summary>
        public bool TryDelete(string inputFile, int[] pageNumber, HttpResponse response)
        {
            return TryAction(() => this.Delete(inputFile, pageNumber, response));
        }

        public bool TryDelete(Stream inputStream, int[] pageNumber, HttpResponse response)
        {
            return TryAction(() => this.Delete(inputStream, pageNumber, response));
        }

        #endregion

        #region TryExtract methods

        /// <summary>
        /// Same wrapping for extraction: the page-number array and response go to Extract as given,
        /// with no checks at this level.
        /// </summary>
        public bool TryExtract(Stream inputStream, int[] pageNumber, HttpResponse response)
        {
            return TryAction(() => this.Extract(inputStream, pageNumber, response));
        }

        public bool TryExtract(string inputFile, int[] pageNumber, HttpResponse response)
        {
            return TryAction(() => this.Extract(inputFile, pageNumber, response));
        }

        #endregion

        #region Duplex split methods

        /// <summary>
        /// The split location is forwarded untouched, so range checking rests with SplitFromFirst
        /// and SplitToEnd.
        /// </summary>
        public bool TrySplitFromFirst(string inputFile, int location, HttpResponse response)
        {
            return TryAction(() => this.SplitFromFirst(inputFile, location, response));
        }

        public bool TrySplitFromFirst(Stream inputStream, int location, HttpResponse response)
        {
            return TryAction(() => this.SplitFromFirst(inputStream, location, response));
        }

        public bool TrySplitToEnd(Stream inputStream, int location, HttpResponse response)
        {
            return TryAction(() => this.SplitToEnd(inputStream, location, response));
        }

        public bool TrySplitToEnd(string inputFile, int location, HttpResponse response)
        {
            return TryAction(() => this.SplitToEnd(inputFile, location, response));
        }

        #endregion

        #region NUp and Booklet 

        /// <summary>
        /// This overload forwards explicit left and right page lists; the overloads that take only
        /// a page size leave page placement to MakeBooklet.
        /// </summary>
        public bool TryMakeBooklet(string inputFile, PageSize pageSize, int[] leftPages, int[] rightPages,
            HttpResponse response)
        {
            return TryAction(() => this.MakeBooklet(inputFile, pageSize, leftPages, rightPages, response));
        }

        public bool TryMakeBooklet(Stream inputStream, PageSize pageSize, int[] leftPages, int[] rightPages,
            HttpResponse response)
        {
            return TryAction(() => this.MakeBooklet(inputStream, pageSize, leftPages, rightPages, response));
        }

        public bool TryMakeBooklet(string inputFile, PageSize pageSize, HttpResponse response)
        {
            return TryAction(() => this.MakeBooklet(inputFile, pageSize, response));
        }

        public bool TryMakeBooklet(Stream inputStream, PageSize pageSize, HttpResponse response)
        {
            return TryAction(() => this.MakeBooklet(inputStream, pageSize, response));
        }

        /// <summary>
        /// x and y are forwarded as given; the overloads without a PageSize leave the output size
        /// to MakeNUp.
        /// </summary>
        public bool TryMakeNUp(string inputFile, int x, int y, PageSize pageSize, HttpResponse response)
        {
            return TryAction(() => this.MakeNUp(inputFile, x, y, pageSize, response));
        }

        public bool TryMakeNUp(Stream inputStream, int x, int y, PageSize pageSize, HttpResponse response)
        {
            return TryAction(() => this.MakeNUp(inputStream, x, y, pageSize, response));
        }

        public bool TryMakeNUp(string inputFile, int x, int y, HttpResponse response)
        {
            return TryAction(() => this.MakeNUp(inputFile, x, y, response));
        }

        public bool TryMakeNUp(Stream inputStream, int x, int y, HttpResponse response)
        {
            return TryAction(() => this.MakeNUp(inputStream, x, y, response));
        }

        #endregion

        #region TryResizeContents methods

        /// <summary>
        /// The pages array and resize parameters go straight to ResizeContents for either a file
        /// path or a stream source.
        /// </summary>
        public bool TryResizeContents(string source, int[] pages, ContentsResizeParameters parameters,
            HttpResponse response)
        {
            return TryAction(() => this.ResizeContents(source, pages, parameters, response));
        }

        public bool TryResizeContents(Stream source, int[] pages, ContentsResizeParameters parameters,
            HttpResponse response)
        {
            return TryAction(() => this.ResizeContents(source, pages, parameters, response));
        }

        #endregion

        #region Concatenate utils

        /// <summary>
        /// With heva set, the result is true when the license is active or the config reports
        /// Enabled, and otherwise only when heva's kind is Forced. Without heva, only the license
        /// or config test counts. For example, with no active license and a disabled config, a heva
        /// of kind Forced gives true, any other kind gives false, and a null heva gives false.
        /// </summary>
        internal bool RequiresSpecialHandling()
        {
            if (heva != null)
            {
                // Kind is cast to ActionKind so it can be compared with Forced below.
                ActionKind kind = (ActionKind)heva.Kind;
                if (ResourceLoader.CreateLicense() != LicenseHolder.Active)
                {
                    if (RemoteProxy.FetchConfig() != SignatureMode.Enabled)
                    {
                        return kind == ActionKind.Forced;
                    }
                }
                return true;
            }
            return ResourceLoader.CreateLicense() == LicenseHolder.Active || RemoteProxy.FetchConfig() == SignatureMode.Enabled;
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Never returns null: an unset heul comes back as an empty string.
        /// </summary>
        public string ConversionLog
        {
            get
            {
                if (heul == null)
                    return string.Empty;
                return heul;
            }
        }

        public bool MergeDuplicateLayers
        {
            get { return heum; }
            set { heum = value; }
        }

        public bool CopyOutlines
        {
            get { return copyOutlines; }
            set { copyOutlines = value; }
        }

        public bool CopyLogicalStructure
        {
            get { return heur; }
            set { heur = value; }
        }

        public bool MergeDuplicateOutlines
        {
            get { return heun; }
            set { heun = value; }
        }

        public bool PreserveUserRights
        {
            get { return preserveUserRights; }
            set { preserveUserRights = value; }
        }

        public bool IncrementalUpdates
        {
            get { return heup; }
            set { heup = value; }
        }

        public bool OptimizeSize
        {
            get { return heuk; }
            set { heuk = value; }
        }

        /// <summary>
        /// Returns a fresh array copied from heuy, so callers cannot change the stored list. An
        /// unset list gives an empty array. The string-array Concatenate clears heuy at its start,
        /// so after that call only items recorded during the run remain.
        /// </summary>
        public CorruptedItem[] CorruptedItems
        {
            get
            {
                if (heuy == null)
                    return new CorruptedItem[0];
                CorruptedItem[] array = new CorruptedItem[heuy.Count];
                for (int i = 0; i < heuy.Count; i++)
                {
                    array[i] = heuy[i];
                }
                return array;
            }
        }

        public ConcatenateCorruptedFileAction CorruptedFileAction
        {
            get { return corruptedFileAction; }
            set { corruptedFileAction = value; }
        }

        public string OwnerPassword
        {
            get { return heua; }
            set { heua = value; }
        }

        /// <summary>
        /// Reading always gives true and setting always throws NotSupportedException, whatever the
        /// value.
        /// </summary>
        [Obsolete("This property is deprecated and can not be used to allow throwing exceptions.")]
        public bool AllowConcatenateExceptions
        {
            get { return true; }
            set { throw new NotSupportedException(StringTable.GetString(937334315)); }
        }

        /// <summary>
        /// Write-only: assigning a format also sets heug to true, and nothing in this property ever
        /// sets heug back to false.
        /// </summary>
        public PdfFormat ConvertTo
        {
            set
            {
                heug = true;
                heuf = value;
            }
        }

        public bool CloseConcatenatedStreams
        {
            get { return heub; }
            set { heub = value; }
        }

        /// <summary>
        /// The value must contain the placeholder looked up from the string table, because
        /// AppendPageRange replaces that placeholder with a counter. A null value, or one without
        /// the placeholder, throws ArgumentException and leaves heud unchanged.
        /// </summary>
        public string UniqueSuffix
        {
            get { return heud; }
            set
            {
                if (value == null || value.IndexOf(StringTable.GetString(937334420)) == -1)
                    throw new ArgumentException(StringTable.GetString(937334729));
                heud = value;
            }
        }

        public bool KeepActions
        {
            get { return heut; }
            set { heut = value; }
        }

        public bool KeepFieldsUnique
        {
            get { return heuc; }
            set { heuc = value; }
        }

        public bool RemoveSignatures
        {
            get { return heus; }
            set { heus = value; }
        }

        /// <summary>
        /// Read-only here; heue is assigned elsewhere in the class.
        /// </summary>
        public Exception LastException
        {
            get { return heue; }
        }

        /// <summary>
        /// The getter is true only when both useDiskBuffer and heup are true. The setter writes
        /// both fields, so setting UseDiskBuffer to true and then IncrementalUpdates to false makes
        /// this read false. While it reads true, the Stream and Document Concatenate overloads
        /// throw ArgumentException.
        /// </summary>
        public bool UseDiskBuffer
        {
            get
            {
                if (useDiskBuffer)
                {
                    return heup;
                }
                return false;
            }
            set
            {
                useDiskBuffer = value;
                heup = value;
            }
        }

        public int ConcatenationPacketSize
        {
            get { return concatenationPacketSize; }
            set { concatenationPacketSize = value; }
        }

        #endregion

        #region two files' concatenation

        /// <summary>
        /// Packs the two paths into an array and uses the array overload, so both merge paths
        /// apply.
        /// </summary>
        public bool Concatenate(string firstInputFile, string secInputFile, string outputFile)
        {
            return this.Concatenate(new string[] { firstInputFile, secInputFile }, outputFile);
        }

        public bool Concatenate(Stream firstInputStream, Stream secInputStream, Stream outputStream)
        {
            return this.Concatenate(new Stream[] { firstInputStream, secInputStream }, outputStream);
        }

        /// <summary>
        /// Refused while UseDiskBuffer is true. Otherwise returns true whenever
        /// ConcatenateDocuments finishes without throwing.
        /// </summary>
        public bool Concatenate(Document[] src, Document dest)
        {
            if (UseDiskBuffer)
            {
                throw new ArgumentException(StringTable.GetString(937334432));
            }
            ConcatenateDocuments(src, ref dest);
            return true;
        }

        /// <summary>
        /// True only when the catalog holds the first lookup key and that entry is a dictionary
        /// containing the second key. A missing key or a non-dictionary entry gives false.
        /// </summary>
        bool IsDocumentMarked(Document document)
        {
            bool flag = false;
            MetadataDictionary catalog = document.EngineDocument.GetCatalog().ToDictionary();
            if (catalog.ContainsKey(StringTable.GetString(937252067)))
            {
                MetadataDictionary entry = catalog[StringTable.GetString(937252067)].ToDictionary();
                if (entry != null && entry.ContainsKey(StringTable.GetString(937321487)))
                {
                    flag = true;
                }
            }
            return flag;
        }

        /// <summary>
        /// Opens the file in a short-lived Document that is disposed before the result is returned.
        /// </summary>
        bool IsDocumentMarked(string inputFile)
        {
            bool result;
            using (Document document = new Document(inputFile))
            {
                result = IsDocumentMarked(document);
            }
            return result;
        }

        /// <summary>
        /// Returns the path recorded by the in-place branch of the string-array Concatenate.
        /// </summary>
        string LastOutputFile()
        {
            return lastOutputFile;
        }

        /// <summary>
        /// The string-array merge. flag records whether the in-place path was taken, which later
        /// chooses between SaveInPlace and a fresh save.
        /// </summary>
        public bool Concatenate(string[] inputFiles, string outputFile)
        {
            bool flag = false;
            FileStream fileStream = null;
            // heuy is cleared first so CorruptedItems reflects only this run.
            heuy = null;
            string[] array3;
            Document outDoc;
            // In-place path: for inputs {a, b, c}, file a becomes the output and array3 holds {b,
            // c} to be appended to it.
            if (IncrementalUpdates || (PreserveUserRights && this.IsDocumentMarked(inputFiles[0])))
            {
                // ExceedsSizeLimit over the existing input files decides whether the first file is
                // version-upgraded and compressed before it becomes the output, or copied byte for
                // byte, overwriting any existing output.
                bool flag2 = this.ExceedsSizeLimit(this.GetExistingFiles(inputFiles));
                array3 = new string[inputFiles.Length - 1];
                Array.Copy(inputFiles, 1, array3, 0, inputFiles.Length - 1);
                if (flag2)
                {
                    this.OptimizeAndSave(inputFiles[0], outputFile);
                }
                else
                {
                    File.Copy(inputFiles[0], outputFile, true);
                }
                lastOutputFile = outputFile;
                // The output is reopened read-write so the appended documents and SaveInPlace act
                // on that same file. The stream is also kept in openedFileStream.
                fileStream = new FileStream(outputFile, FileMode.Open, FileAccess.ReadWrite);
                openedFileStream = fileStream;
                outDoc = new Document(fileStream);
                flag = true;
            }
            else
            {
                // Fresh path: an empty document receives all inputs, including the first.
                outDoc = new Document();
                array3 = inputFiles;
            }
            // The OptimizeSize setting is applied before merging.
            outDoc.OptimizeSize = heuk;
            bool result;
            try
            {
                this.ConcatenateDocuments(array3, ref outDoc);
                // FinishUpdate and NormalizeDuplicateNames run after all inputs are merged and
                // before anything is saved.
                outDoc.FinishUpdate();
                NormalizeDuplicateNames(outDoc);
                if (flag)
                {
                    this.SaveInPlace(outDoc);
                    outDoc.Dispose();
                    fileStream.Dispose();
                    openedFileStream.Dispose();
                }
                else
                {
                    // FileMode.Create truncates or creates the output file.
                    using (FileStream outputStream = new FileStream(outputFile, FileMode.Create))
                    {
                        this.SaveDocument(outDoc, outputStream);
                        outDoc.Dispose();
                    }
                }
                result = true;
            }
            finally
            {
                // There is no catch, so any exception propagates to the caller. This cleanup still
                // disposes the document and output file stream when the merge or the save throws.
                if (outDoc != null)
                {
                    outDoc.Dispose();
                }
                if (fileStream != null)
                {
                    fileStream.Dispose();
                }
            }
            return result;
        }

        /// <summary>
        /// Renames annotation-backed name entries so that different objects never share a name.
        /// Objects with equal GetLength are treated as the same entry.
        /// </summary>
        static void NormalizeDuplicateNames(Document document)
        {
            DefaultDictionary<string, IContentStream2> dictionary = new DefaultDictionary<string, IContentStream2>();
            foreach (Page page in document.Pages)
            {
                foreach (Annotation annotation in page.Annotations)
                {
                    IContentStream2 current = annotation.GetEngineObject();
                    // Climbs the parent chain while the parent exists, has the name key and
                    // differs in length, so the name is taken from the topmost named ancestor.
                    while (current.ToDictionary().ContainsKey(StringTable.GetString(936620655)))
                    {
                        IContentStream2 parent = current.ToDictionary()[StringTable.GetString(936620655)].GetDocument();
                        if (parent == null || parent.ToDictionary() == null || !parent.ToDictionary().ContainsKey(StringTable.GetString(936799434)) || parent.GetLength() == current.GetLength())
                        {
                            break;
                        }
                        current = parent;
                    }
                    if (current.ToDictionary().ContainsKey(StringTable.GetString(936799434)))
                    {
                        string text = current.ToDictionary()[StringTable.GetString(936799434)].GetAction().ToText();
                        string text2 = text;
                        int num = 0;
                        // A candidate is retried while it ends with the marker string or is
                        // already held by an object of different length. For example, if "X" is
                        // taken, the next tries are "X" plus separator plus 1, then 2, and so on.
                        while (text2.EndsWith(StringTable.GetString(936725000)) || (dictionary.ContainsKey(text2) && dictionary[text2].GetLength() != current.GetLength()))
                        {
                            num++;
                            text2 = string.Concat(text, StringTable.GetString(936667668), num.ToString());
                        }
                        // The stored name is rewritten only when a counter was needed; either way
                        // the final name is recorded so later annotations sharing this object keep
                        // it.
                        if (num > 0)
                        {
                            current.ToDictionary().SetValue(StringTable.GetString(936799434), new PdfString(current, text2));
                        }
                        dictionary[text2] = current;
                    }
                }
            }
        }

        /// <summary>
        /// Produces a compressed copy of the first input as the in-place output base.
        /// </summary>
        void OptimizeAndSave(string inputFile, string outputFile)
        {
            using (Document document = new Document(inputFile))
            {
                // Files below version 1.5 are converted first, since compressed object streams
                // were introduced in PDF 1.5.
                if (document.EngineDocument.GetVersion() < 1.5)
                {
                    document.Convert(new PdfFormatConversionOptions(PdfFormat.v_1_5));
                }
                document.OptimizeResources(new OptimizationOptions
                {
                    CompressObjects = true
                });
                document.Save(outputFile);
            }
        }

        /// <summary>
        /// The stream merge, refused while UseDiskBuffer is true. Every input is opened first, and
        /// the in-place test uses the already opened first document.
        /// </summary>
        public bool Concatenate(Stream[] inputStream, Stream outputStream)
        {
            if (UseDiskBuffer)
            {
                throw new ArgumentException(StringTable.GetString(937334432));
            }
            Stream stream = null;
            bool flag = false;
            bool flag2 = false;
            bool result;
            try
            {
                Document document = null;
                Document[] array = this.OpenDocuments(inputStream);
                // In-place path: the first stream's bytes become the output base, and the
                // remaining opened documents are shifted down into array2 to be appended.
                if (IncrementalUpdates || (PreserveUserRights && this.IsDocumentMarked(array[0])))
                {
                    Document[] array2 = new Document[array.Length - 1];
                    for (int i = 0; i < array.Length - 1; i++)
                    {
                        array2[i] = array[i + 1];
                    }
                    // The output stream is used directly only when it can read, write and seek.
                    // Otherwise a MemoryStream holds the document, and flag2 causes it to be
                    // copied to the output after SaveInPlace.
                    if (outputStream.CanWrite && outputStream.CanRead && outputStream.CanSeek)
                    {
                        DictionaryHelper.CopyStream(inputStream[0], outputStream);
                        document = new Document(outputStream);
                    }
                    else
                    {
                        stream = new MemoryStream();
                        flag2 = true;
                        DictionaryHelper.CopyStream(inputStream[0], stream);
                        document = new Document(stream);
                    }
                    // The first slot is cleared and dropped because its content is already the
                    // base document.
                    array[0] = null;
                    array = array2;
                    flag = true;
                }
                else
                {
                    document = new Document();
                }
                document.OptimizeSize = heuk;
                this.ConcatenateDocuments(array, ref document);
                if (flag)
                {
                    this.SaveInPlace(document);
                    if (flag2)
                    {
                        DictionaryHelper.CopyStream(stream, outputStream);
                    }
                }
                else
                {
                    this.SaveDocument(document, outputStream);
                }
                result = true;
            }
            finally
            {
                // Runs on success or failure, handing every input and the output to CloseStream.
                this.CloseStreams(inputStream);
                this.CloseStream(outputStream);
            }
            return result;
        }

        #region with blank page

        /// <summary>
        /// Merges two files through InterleaveDocuments, which also receives the blank-page
        /// document, into a new document saved to outputFile.
        /// </summary>
        public bool Concatenate(string firstInputFile, string secInputFile, string blankPageFile, string outputFile)
        {
            Document outDoc = new Document();
            Document blankPageDocument = null;
            Document[] srcDocs = new Document[2];
            try
            {
                outDoc.OptimizeSize = heuk;
                blankPageDocument = new Document(blankPageFile);
                srcDocs[0] = this.OpenDocument(firstInputFile);
                srcDocs[1] = this.OpenDocument(secInputFile);
                this.InterleaveDocuments(srcDocs, blankPageDocument, outDoc);
                this.SaveDocument(outDoc, outputFile);
            }
            finally
            {
                // Every document that was opened is disposed. The null checks cover an open that
                // throws partway through.
                outDoc.Dispose();
                if (blankPageDocument != null)
                {
                    blankPageDocument.Dispose();
                }
                foreach (Document srcDoc in srcDocs)
                {
                    if (srcDoc != null)
                    {
                        srcDoc.Dispose();
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Stream form of the blank-page merge. All four streams go to CloseStream in finally,
        /// whether or not the merge succeeded.
        /// </summary>
        public bool Concatenate(Stream firstInputStream, Stream secInputStream, Stream blankPageStream,
            Stream outputStream)
        {
            try
            {
                Document outDoc = new Document();
                outDoc.OptimizeSize = heuk;
                Document blankPageDocument = new Document(blankPageStream);
                Document[] array = new Document[]
                {
                    this.OpenDocument(firstInputStream), this.OpenDocument(secInputStream)
                };
                this.InterleaveDocuments(array, blankPageDocument, outDoc);
                this.SaveDocument(outDoc, outputStream);
            }
            finally
            {
                this.CloseStream(firstInputStream);
                this.CloseStream(secInputStream);
                this.CloseStream(blankPageStream);
                this.CloseStream(outputStream);
            }
            return true;
        }

        #endregion



        #endregion

        #region Append methods

        /// <summary>
        /// Appends pages startPage to endPage of each port document to srcDoc, handling one port
        /// document at a time.
        /// </summary>
        void AppendPageRange(Document srcDoc, Document[] portDocs, int startPage, int endPage)
        {
            DocumentWrapper wrapper = new DocumentWrapper(srcDoc);
            foreach (Document document in portDocs)
            {
                DefaultDictionary<string, string> dictionary = new DefaultDictionary<string, string>();
                foreach (Field field in document.Form)
                {
                    // FindField runs before KeepFieldsUnique is checked, but renaming happens only
                    // when that setting is on and the partial name already exists in srcDoc.
                    if (field != null && srcDoc.Form.FindField(field.PartialName) != null && this.KeepFieldsUnique)
                    {
                        string text = this.SplitNameSuffix(field.PartialName, out _);
                        int num = 0;
                        string text2 = this.UniqueSuffix;
                        string text3 = field.PartialName;
                        // The counter starts at 1 and replaces the UniqueSuffix placeholder until
                        // the suffixed name is free. For example, if the first suffixed name is
                        // also taken, the counter moves to 2.
                        do
                        {
                            num++;
                            text2 = this.UniqueSuffix.Replace(StringTable.GetString(937334420),
                                num.ToString());
                            text3 = this.AppendSuffix(field.PartialName, text2);
                        } while (srcDoc.Form.FindField(text3) != null);
                        // The map sends the original partial name to the base name from
                        // SplitNameSuffix plus the chosen suffix, while the field itself is
                        // renamed to the full name plus suffix. The map is passed to
                        // wrapper.AddDocument.
                        dictionary[field.PartialName] = this.AppendSuffix(text, text2);
                        field.PartialName = text3;
                    }
                }
                List <Page> list = new List<Page>();
                // Only startPage is validated, and a start above the end throws ArgumentException.
                // An end past the page count is clipped, so a range of 8 to 15 on a 10-page
                // document adds pages 8, 9 and 10 (pages are 1-based).
                this.ValidatePageNumber(document, startPage);
                if (startPage > endPage)
                {
                    throw new ArgumentException(StringTable.GetString(937334687));
                }
                for (int i = startPage; i <= endPage; i++)
                {
                    if (i >= 1 && i <= document.Pages.Count)
                    {
                        list.Add(document.Pages[i]);
                    }
                }
                srcDoc.Pages.Add(list);
                wrapper.AddDocument(document, dictionary);
            }
            // Finish is called once, after every port document has been added.
            wrapper.Finish();
        }

        /// <summary>
        /// Stream form of the append. The input, port and output streams go to CloseStream in
        /// finally.
        /// </summary>
        public bool Append(Stream inputStream, Stream[] portStreams, int startPage, int endPage, Stream outputStream)
        {
            bool result;
            try
            {
                Document srcDoc = this.OpenDocument(inputStream);
                Document[] portDocs = this.OpenDocuments(portStreams);
                this.AppendPageRange(srcDoc, portDocs, startPage, endPage);
                this.SaveDocument(srcDoc, outputStream);
                result = true;
            }
            finally
            {
                this.CloseStream(inputStream);
                this.CloseStreams(portStreams);
                this.CloseStream(outputStream);
            }
            return result;
        }

        /// <summary>
        /// File form of the append: it opens, appends and saves with the same AppendPageRange
        /// logic.
        /// </summary>
        public bool Append(string inputFile, string[] portFiles, int startPage, int endPage, string outputFile)
        {
            Document srcDoc = this.OpenDocument(inputFile);
            Document[] portDocs = this.OpenDocuments(portFiles);
            this.AppendPageRange(srcDoc, portDocs, startPage, endPage);
            this.SaveDocument(srcDoc, outputFile);
            return true;
        }

        /// <summary>
        /// A single port file or stream is wrapped in a one-element array for the array overloads.
        /// </summary>
        public bool Append(string inputFile, string portFile, int startPage, int endPage, string outputFile)
        {
            return this.Append(inputFile, new string[] { portFile }, startPage, endPage, outputFile);
        }

        public bool Append(Stream inputStream, Stream portStream, int startPage, int endPage, Stream outputStream)
        {
            return this.Append(inputStream, new Stream[] { portStream }, startPage, endPage, outputStream);
        }

        #region Insert methods

        /// <summary>
        /// BuildPageRange turns the start and end page into a page array, and the overload that
        /// takes an array does the insertion.
        /// </summary>
        public bool Insert(string inputFile, int insertLocation, string portFile, int startPage, int endPage,
            string outputFile)
        {
            return this.Insert(inputFile, insertLocation, portFile, this.BuildPageRange(startPage, endPage), outputFile);
        }


        public bool Insert(Stream inputStream, int insertLocation, Stream portStream, int startPage, int endPage,
            Stream outputStream)
        {
            return this.Insert(inputStream, insertLocation, portStream, this.BuildPageRange(startPage, endPage),
                outputStream);
        }

        #endregion

        #endregion
    }
}
