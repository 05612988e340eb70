/*
 * Implements page-level editing for PdfFileEditor. It can insert pages from another document,
 * delete pages, extract ranges, split at a page, split into single pages or page ranges, and lay
 * pages out as booklets or N-up sheets. Most public operations follow one path: open the source
 * with OpenDocument, build or change a Document through a private helper, then write the result
 * with SaveDocument. Stream overloads dispose every stream they were given in a finally block,
 * even when an exception escapes, so callers cannot reuse them afterwards. Page numbers passed to
 * the helpers are 1-based, matching Pages[1] as the first page.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
namespace DraneZo.Facades
{
    using DraneZo.Forms;
    using System;
    using System.Collections.Generic;
    using System.IO;
    public sealed partial class PdfFileEditor : IOwnerHolder
    {
        [SuppressMessage("Microsoft.Globalization", "CA1303: Do not pass literals as localized parameters")]
        public bool Insert(Stream inputStream, int insertLocation, Stream portStream, int[] pageNumber, Stream outputStream)
        {
            // The only return statement gives true, so failures reach the caller as exceptions
            // rather than as a false result. The finally block disposes all three streams on both
            // paths.
            try
            {
                Document document1 = OpenDocument(inputStream);
                Document document2 = OpenDocument(portStream);
                // Pages of portStream are merged into the document read from inputStream, and only
                // that target document is saved.
                InsertPages(document1, insertLocation, document2, pageNumber);
                SaveDocument(document1, outputStream);
            }
            finally
            {
                DisposeStream(inputStream);
                DisposeStream(portStream);
                DisposeStream(outputStream);
            }

            return true;
        }

        /// <summary>
        /// Collects the requested source pages, renames clashing form fields in fromDoc when
        /// KeepFieldsUnique is set, and then inserts the pages. The renames also go to XfaMerger as
        /// a map so the XFA data follows the new names. Note that fromDoc's fields are renamed in
        /// place.
        /// </summary>
        private void InsertPages(Document toDoc, int insertLocation, Document fromDoc, int[] indexes)
        {
            string text;

            string text2;
            var list = new List<Page>();
            var menuItem = new XfaMerger(toDoc);
            foreach (var num in indexes)
            {
                ValidatePageNumber(fromDoc, num);
                list.Add(fromDoc.Pages[num]);
            }

            // Maps each original PartialName to its base name plus the chosen suffix. ImportXfa
            // receives this map so imported XFA content can be matched to the renamed fields.
            var dictionary = new ResourceMap<string, string>();
            foreach (Field field in fromDoc.Form)
            {
                if (field != null && toDoc.Form.FindField(field.PartialName) != null && this.KeepFieldsUnique)
                {
                    var num2 = 0;
                    // text3 receives the name up to the last separator found by SplitFieldName.
                    // The tail part goes to text4, which is not used further here.
                    var text3 = this.SplitFieldName(field.PartialName, out var text4);
                    var text5 = text = this.UniqueSuffix;
                    text2 = field.PartialName;
                    do
                    {
                        num2++;
                        text5 = text.Replace(StringTable5.Lookup(-844307918), num2.ToString());
                        text2 = InsertSuffix(field.PartialName, text5);
                    }
                    while (toDoc.Form.FindField(text2) != null);
                    // The map records the suffixed base name, while the field itself receives the
                    // full suffixed name built in the loop.
                    dictionary[field.PartialName] = InsertSuffix(text3, text5);
                    field.PartialName = text2;
                }
            }

            // The pages go to position insertLocation + 1 of the 1-based collection. For example,
            // insertLocation 2 places them starting at position 3, directly after the current page
            // 2, and insertLocation 0 puts them before the first page.
            toDoc.Pages.Insert(insertLocation + 1, list);
            // XFA import and the calculation event run after the pages are inserted, using the
            // rename map built above.
            menuItem.ImportXfa(fromDoc, dictionary);
            menuItem.AddCalculationEvent();
        }

        public bool Delete(string inputFile, int[] pageNumber, string outputFile)
        {
            var toDoc = OpenDocument(inputFile);
            // RemovePages works on the opened document in place and returns that same document,
            // which is then saved to outputFile.
            var fileEditor = RemovePages(toDoc, pageNumber);
            if (fileEditor != null)
            {
                SaveDocument(fileEditor, outputFile);
                return true;
            }

            return false;
        }

        public bool Delete(Stream inputStream, int[] pageNumber, Stream outputStream)
        {
            try
            {
                Document document = OpenDocument(inputStream);
                var document2 = RemovePages(document, pageNumber);
                if (document2 != null)
                {
                    SaveDocument(document2, outputStream);
                }
            }
            finally
            {
                DisposeStream(inputStream);
                DisposeStream(outputStream);
            }

            return true;
        }

        /// <summary>
        /// Expands startPage..endPage into an explicit page list through BuildPageRange. That
        /// method throws when startPage is greater than endPage.
        /// </summary>
        public bool Extract(string inputFile, int startPage, int endPage, string outputFile)
        {
            return Extract(inputFile, this.BuildPageRange(startPage, endPage), outputFile);
        }

        private void AppendPages(Document fromDoc, Document toDoc, int[] indexes)
        {
            var list = new List<Page>();
            foreach (var num in indexes)
            {
                ValidatePageNumber(fromDoc, num);
                list.Add(fromDoc.Pages[num]);
            }

            toDoc.Pages.Add(list);
            MergeSelectedPages(
                fromDoc,
                toDoc,
                indexes,
                CreateConcatenationSettings(toDoc.coreDocument.GetCatalog()));
            if (CopyLogicalStructure)
            {
                LogicalStructureCopier.Copy(fromDoc, toDoc, indexes);
            }
        }

        /// <summary>
        /// Returns the dictionary stored under name in dictObj. When none is found and create is
        /// true, it makes a new one through PdfObjectFactory and stores it with Set. A null dictObj
        /// always yields null, even when create is true.
        /// </summary>
        private INamedNodeCollection GetOrCreateDictionary(INamedNodeCollection dictObj, string name, bool create)
        {
            INamedNodeCollection kD = null;
            if (dictObj == null)
            {
                return null;
            }

            if (dictObj.Contains(name))
            {
                kD = dictObj[name].AsDictionary();
            }

            if (kD == null && create)
            {
                kD = PdfObjectFactory.CreateDictionary(dictObj);
                dictObj.Set(name, kD);
            }

            return kD;
        }

        /// <summary>
        /// Works like GetOrCreateDictionary but for an array entry. It returns null for a null
        /// dict, or when the entry is missing or not an array and create is false.
        /// </summary>
        private IItemList3 GetOrCreateArray(INamedNodeCollection dict, string name, bool create)
        {
            IItemList3 result = null;
            if (dict == null)
            {
                return null;
            }

            if (dict.Contains(name))
            {
                result = dict[name].AsArray();
            }

            if (result == null && create)
            {
                result = PdfObjectFactory.CreateArray(dict);
                dict.Set(name, result);
            }

            return result;
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303: Do not pass literals as localized parameters")]
        public bool Extract(string inputFile, int[] pageNumber, string outputFile)
        {
            // The source is disposed by the using block and the new document by the finally block,
            // so both are released even if AppendPages or SaveDocument throws.
            using (Document document = OpenDocument(inputFile))
            {
                var document2 = new Document();
                try
                {
                    document2.OptimizeSize = this.optimizeSize;
                    AppendPages(document, document2, pageNumber);
                    SaveDocument(document2, outputFile);
                }
                finally
                {
                    document2.Dispose();
                }
            }

            return true;
        }

        public bool Extract(Stream inputStream, int startPage, int endPage, Stream outputStream)
        {
            return Extract(inputStream, this.BuildPageRange(startPage, endPage), outputStream);
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303: Do not pass literals as localized parameters")]
        public bool Extract(Stream inputStream, int[] pageNumber, Stream outputStream)
        {
            try
            {
                Document fromDoc = OpenDocument(inputStream);
                var document2 = new Document();
                document2.OptimizeSize = this.optimizeSize;
                AppendPages(fromDoc, document2, pageNumber);
                SaveDocument(document2, outputStream);
            }
            finally
            {
                DisposeStream(inputStream);
                DisposeStream(outputStream);
            }

            return true;
        }

        /// <summary>
        /// Copies pages 1 through endPage inclusive, so endPage 3 yields pages 1, 2 and 3. The
        /// check inside the loop stops early if endPage is beyond the page count.
        /// </summary>
        private void CopyFirstPages(Document fromDoc, Document toDoc, int endPage)
        {
            var list = new List<Page>();

            ValidatePageNumber(fromDoc, endPage);
            for (var i = 1; i <= endPage; i++)
            {
                if (i > fromDoc.Pages.Count)
                {
                    break;
                }

                list.Add(fromDoc.Pages[i]);
            }

            toDoc.Pages.Add(list);
        }

        /// <summary>
        /// Writes the first pages, up to and including page location, to outputFile. Both documents
        /// are disposed by their using declarations.
        /// </summary>
        public bool SplitFromFirst(string inputFile, int location, string outputFile)
        {
            using var document = OpenDocument(inputFile);

            using var document2 = new Document();
            var memoryStream = new MemoryStream();
            try
            {
                // When the source is PDF/A compliant, the new empty document is converted to the
                // same PdfFormat before any pages are added. The conversion writes into
                // memoryStream, which is disposed right away without being read.
                if (document.IsPdfaCompliant)
                {
                    document2.Convert(memoryStream, document.PdfFormat, ConvertErrorAction.None);
                }
            }
            finally
            {
                memoryStream.Dispose();
            }

            document2.OptimizeSize = this.optimizeSize;
            CopyFirstPages(document, document2, location);
            SaveDocument(document2, outputFile);
            return true;
        }

        public bool SplitFromFirst(Stream inputStream, int location, Stream outputStream)
        {
            try
            {
                Document fromDoc = OpenDocument(inputStream);
                var document2 = new Document();
                document2.OptimizeSize = this.optimizeSize;
                CopyFirstPages(fromDoc, document2, location);
                SaveDocument(document2, outputStream);
            }
            finally
            {
                DisposeStream(inputStream);
                DisposeStream(outputStream);
            }

            return true;
        }

        /// <summary>
        /// Copies from startPage through the last page inclusive. So SplitToEnd at 3 and
        /// SplitFromFirst at 3 both contain page 3.
        /// </summary>
        private void CopyPagesToEnd(Document fromDoc, Document toDoc, int startPage)
        {
            var list = new List<Page>();
            ValidatePageNumber(fromDoc, startPage);
            for (var i = startPage; i <= fromDoc.Pages.Count; i++)
            {
                if (i > fromDoc.Pages.Count)
                {
                    break;
                }

                list.Add(fromDoc.Pages[i]);
            }

            toDoc.Pages.Add(list);
        }

        public bool SplitToEnd(string inputFile, int location, string outputFile)
        {
            using var document = OpenDocument(inputFile);
            using var document2 = new Document();
            document2.OptimizeSize = this.optimizeSize;
            CopyPagesToEnd(document, document2, location);
            SaveDocument(document2, outputFile);
            return true;
        }

        public bool SplitToEnd(Stream inputStream, int location, Stream outputStream)
        {
            try
            {
                Document fromDoc = OpenDocument(inputStream);
                var document2 = new Document();
                document2.OptimizeSize = this.optimizeSize;
                CopyPagesToEnd(fromDoc, document2, location);
                SaveDocument(document2, outputStream);
            }
            finally
            {
                DisposeStream(inputStream);
                DisposeStream(outputStream);
            }

            return true;
        }

        /// <summary>
        /// The output size comes from the first source page's rectangle, passed as height then
        /// width. Which pages sit on the left and on the right comes from BuildRoundRobinPairs: its
        /// element 0 is used as the left list and element 1 as the right list.
        /// </summary>
        public bool MakeBooklet(string inputFile, string outputFile)
        {
            using var document = new Document();
            document.OptimizeSize = this.optimizeSize;
            using var document2 = OpenDocument(inputFile);
            var page = document2.Pages[1];
            var array = BuildRoundRobinPairs(document2.Pages.Count);
            ArrangeTwoUp(document2, document, array[0], array[1], page.Rect.Height, page.Rect.Width);
            SaveDocument(document, outputFile);
            return true;
        }

        public bool MakeBooklet(Stream inputStream, Stream outputStream)
        {
            Page page;
            try
            {
                var document = new Document();
                document.OptimizeSize = this.optimizeSize;
                var document2 = OpenDocument(inputStream);
                page = document2.Pages[1];
                var array = BuildRoundRobinPairs(document2.Pages.Count);
                ArrangeTwoUp(document2, document, array[0], array[1], page.Rect.Height, page.Rect.Width);
                SaveDocument(document, outputStream);
            }
            finally
            {
                DisposeStream(inputStream);
                DisposeStream(outputStream);
            }

            return true;
        }

        /// <summary>
        /// The sheet size is taken from pageSize (Width, Height) instead of from the first page.
        /// The page order still comes from BuildRoundRobinPairs.
        /// </summary>
        public bool MakeBooklet(string inputFile, string outputFile, PageSize pageSize)
        {
            using var document = new Document();
            using var document2 = OpenDocument(inputFile);
            var array = BuildRoundRobinPairs(document2.Pages.Count);
            ArrangeTwoUp(document2, document, array[0], array[1], pageSize.Width, pageSize.Height);
            SaveDocument(document, outputFile);
            return true;
        }

        public bool MakeBooklet(Stream inputStream, Stream outputStream, PageSize pageSize)
        {
            try
            {
                var document = new Document();
                var document2 = OpenDocument(inputStream);
                var array = BuildRoundRobinPairs(document2.Pages.Count);
                ArrangeTwoUp(document2, document, array[0], array[1], pageSize.Width, pageSize.Height);
                SaveDocument(document, outputStream);
            }
            finally
            {
                DisposeStream(inputStream);
                DisposeStream(outputStream);
            }

            return true;
        }

        /// <summary>
        /// The caller supplies the left and right page lists directly. The size still comes from
        /// the first source page.
        /// </summary>
        public bool MakeBooklet(string inputFile, string outputFile, int[] leftPages, int[] rightPages)
        {
            using var document = new Document();
            using var document2 = OpenDocument(inputFile);
            var page = document2.Pages[1];
            ArrangeTwoUp(document2, document, leftPages, rightPages, page.Rect.Height, page.Rect.Width);
            SaveDocument(document, outputFile);
            return true;
        }

        public bool MakeBooklet(Stream inputStream, Stream outputStream, int[] leftPages, int[] rightPages)
        {
            Page page;
            try
            {
                var document = new Document();
                var document2 = OpenDocument(inputStream);
                page = document2.Pages[1];
                ArrangeTwoUp(document2, document, leftPages, rightPages, page.Rect.Height, page.Rect.Width);
                SaveDocument(document, outputStream);
            }
            finally
            {
                DisposeStream(inputStream);
                DisposeStream(outputStream);
            }

            return true;
        }

        public bool MakeBooklet(string inputFile, string outputFile, PageSize pageSize, int[] leftPages, int[] rightPages)
        {
            using var document = new Document();
            using var document2 = OpenDocument(inputFile);
            ArrangeTwoUp(document2, document, leftPages, rightPages, pageSize.Width, pageSize.Height);
            SaveDocument(document, outputFile);
            return true;
        }

        public bool MakeBooklet(Stream inputStream, Stream outputStream, PageSize pageSize, int[] leftPages, int[] rightPages)
        {
            try
            {
                var document = new Document();
                var document2 = OpenDocument(inputStream);
                ArrangeTwoUp(document2, document, leftPages, rightPages, pageSize.Width, pageSize.Height);
                SaveDocument(document, outputStream);
            }
            finally
            {
                DisposeStream(inputStream);
                DisposeStream(outputStream);
            }

            return true;
        }

        /// <summary>
        /// Arranges the source pages in a grid of x by y. The last two arguments are -1.0, which
        /// takes the place of the PageSize width and height passed by the overload that accepts a
        /// page size.
        /// </summary>
        public bool MakeNUp(string inputFile, string outputFile, int x, int y)
        {
            var document = new Document();
            document.OptimizeSize = this.optimizeSize;
            var document2 = OpenDocument(inputFile);
            ArrangeGrid(document2, document, x, y, -1.0, -1.0);
            SaveDocument(document, outputFile);
            return true;
        }

        public bool MakeNUp(Stream inputStream, Stream outputStream, int x, int y)
        {
            try
            {
                var document = new Document();
                document.OptimizeSize = this.optimizeSize;
                var document2 = OpenDocument(inputStream);
                ArrangeGrid(document2, document, x, y, -1.0, -1.0);
                SaveDocument(document, outputStream);
            }
            finally
            {
                DisposeStream(inputStream);
                DisposeStream(outputStream);
            }

            return true;
        }

        public bool MakeNUp(Stream inputStream, Stream outputStream, int x, int y, PageSize pageSize)
        {
            try
            {
                var document = new Document();
                var document2 = OpenDocument(inputStream);
                ArrangeGrid(document2, document, x, y, pageSize.Width, pageSize.Height);
                SaveDocument(document, outputStream);
            }
            finally
            {
                DisposeStream(inputStream);
                DisposeStream(outputStream);
            }

            return true;
        }

        /// <summary>
        /// Forwards both files as an array with isSidewise false, so the sidewise option is never
        /// set through this overload.
        /// </summary>
        public bool MakeNUp(string firstInputFile, string secondInputFile, string outputFile)
        {
            return MakeNUp(new string[] { firstInputFile, secondInputFile }, outputFile, false);
        }

        public bool MakeNUp(Stream firstInputStream, Stream secondInputStream, Stream outputStream)
        {
            return MakeNUp(new Stream[] { firstInputStream, secondInputStream }, outputStream, false);
        }

        /// <summary>
        /// Opens every input file first and then lets ArrangeStacked combine them into one new
        /// document, passing the isSidewise choice along.
        /// </summary>
        public bool MakeNUp(string[] inputFiles, string outputFile, bool isSidewise)
        {
            var list = new List<Document>();
            foreach (var text in inputFiles)
            {
                list.Add(OpenDocument(text));
            }

            var document = new Document();
            document.OptimizeSize = this.optimizeSize;
            ArrangeStacked(list, document, isSidewise);
            SaveDocument(document, outputFile);
            return true;
        }

        public bool MakeNUp(Stream[] inputStreams, Stream outputStream, bool isSidewise)
        {
            try
            {
                var list = new List<Document>();
                foreach (var stream in inputStreams)
                {
                    list.Add(OpenDocument(stream));
                }

                var document = new Document();
                ArrangeStacked(list, document, isSidewise);
                SaveDocument(document, outputStream);
            }
            finally
            {
                // Each input stream and the output stream are disposed here, including when
                // opening or arranging fails.
                DisposeStreams(inputStreams);
                DisposeStream(outputStream);
            }

            return true;
        }

        public bool MakeNUp(string inputFile, string outputFile, int x, int y, PageSize pageSize)
        {
            var document = new Document();
            var document2 = OpenDocument(inputFile);
            ArrangeGrid(document2, document, x, y, pageSize.Width, pageSize.Height);
            SaveDocument(document, outputFile);
            return true;
        }

        /// <summary>
        /// Splits fieldName at the last occurrence of the separator from StringTable5. The out
        /// value receives the tail starting at the separator, with the separator included, and the
        /// part before it is returned. If there is no separator, the whole name is returned and the
        /// out value is empty.
        /// </summary>
        private string SplitFieldName(string fieldName, out string prefix)
        {
            var num = fieldName.LastIndexOf(StringTable5.Lookup(-844752421));
            prefix = string.Empty;
            if (num != -1)
            {
                prefix = fieldName.Substring(num, fieldName.Length - num);
                fieldName = fieldName.Substring(0, num);
            }

            return fieldName;
        }

        /// <summary>
        /// Interleaves pages: for each position i it adds page i of every input in array order. An
        /// input with fewer pages contributes page 1 of voidDoc instead. For inputs with 3 and 1
        /// pages the result is A1, B1, A2, void, A3, void.
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1303: Do not pass literals as localized parameters")]
        private bool MergePagesInterleaved(Document[] inputFiles, Document voidDoc, Document resultFile)
        {
            // num ends as the largest page count among the inputs, which sets how many rounds the
            // loop runs.
            var num = 0;
            foreach (var client in inputFiles)
            {
                if (num < client.Pages.Count)
                {
                    num = client.Pages.Count;
                }
            }

            for (var i = 1; i <= num; i++)
            {
                foreach (var client2 in inputFiles)
                {
                    if (i <= client2.Pages.Count)
                    {
                        resultFile.Pages.Add(client2.Pages[i]);
                    }
                    else
                    {
                        resultFile.Pages.Add(voidDoc.Pages[1]);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Builds the consecutive page numbers startPage..endPage. When IsActionEnabled returns
        /// false, at most four numbers are produced. For example, 3..10 gives 3 through 10 (eight
        /// entries) when it is enabled, and 3, 4, 5, 6 when it is not.
        /// </summary>
        private int[] BuildPageRange(int startPage, int endPage)
        {
            if (startPage > endPage)
            {
                throw new ArgumentException(StringTable5.Lookup(-844307488));
            }

            int[] array = this.IsActionEnabled() ? new int[endPage - startPage + 1] : new int[Math.Min(4, (endPage - startPage) + 1)];
            for (var i = 0; i < array.Length; i++)
            {
                array[i] = startPage + i;
                if (!this.IsActionEnabled() && i == 3)
                {
                    break;
                }
            }

            return array;
        }

        /// <summary>
        /// Produces one MemoryStream per page, each holding a single-page document. Array index i
        /// corresponds to page i + 1.
        /// </summary>
        private MemoryStream[] SplitIntoStreams(Document fileName)
        {
            var array = new MemoryStream[fileName.Pages.Count];
            for (var i = 0; i < fileName.Pages.Count; i++)
            {
                array[i] = new MemoryStream();
                var document = new Document();
                document.Pages.Add(fileName.Pages[i + 1]);
                SaveDocument(document, array[i]);
            }

            return array;
        }

        /// <summary>
        /// The template must contain the token from StringTable5.Lookup(-844307918), otherwise an
        /// ArgumentException is thrown before anything is written. Each page is saved to the
        /// template with that token replaced by its 1-based number, so the second page uses "2".
        /// </summary>
        private void SplitIntoFiles(Document fileName, string fileNameTemplate)
        {
            if (fileNameTemplate.IndexOf(StringTable5.Lookup(-844307918)) == -1)
            {
                throw new ArgumentException(StringTable5.Lookup(-844307521));
            }

            for (var i = 0; i < fileName.Pages.Count; i++)
            {
                var document = new Document();
                document.Pages.Add(fileName.Pages[i + 1]);
                var path = fileNameTemplate.Replace(StringTable5.Lookup(-844307918), (i + 1).ToString());
                SaveDocument(document, path);
            }
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303: Do not pass literals as localized parameters")]
        public MemoryStream[] SplitToPages(string inputFile)
        {
            return SplitIntoStreams(OpenDocument(inputFile));
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303: Do not pass literals as localized parameters")]
        public MemoryStream[] SplitToPages(Stream inputStream)
        {
            return SplitIntoStreams(OpenDocument(inputStream));
        }

        public void SplitToPages(string inputFile, string fileNameTemplate)
        {
            SplitIntoFiles(OpenDocument(inputFile), fileNameTemplate);
        }

        public void SplitToPages(Stream inputStream, string fileNameTemplate)
        {
            SplitIntoFiles(OpenDocument(inputStream), fileNameTemplate);
        }

        /// <summary>
        /// Each inner array gives a start page and an end page, and any further elements are
        /// ignored. The start is raised to 1 and the end lowered to the page count; if the start
        /// then exceeds the end, an IndexOutOfRangeException is thrown. On a 3-page document, {0,
        /// 5} gives pages 1 to 3, while {4, 5} throws.
        /// </summary>
        private MemoryStream[] SplitIntoBulkStreams(Document fileName, int[][] numberOfPage)
        {
            if (numberOfPage == null)
            {
                throw new ArgumentException(StringTable5.Lookup(-844305294));
            }

            // The streams saved before a later entry throws are not returned to the caller.
            var array = new MemoryStream[numberOfPage.Length];
            for (var i = 0; i < array.Length; i++)
            {
                var document = new Document();
                if (numberOfPage[i] == null)
                {
                    throw new ArgumentException(StringTable5.Lookup(-844305294));
                }

                if (numberOfPage[i].Length < 2)
                {
                    throw new ArgumentException(StringTable5.Lookup(-844305377));
                }

                var num = numberOfPage[i][0];
                var num2 = numberOfPage[i][1];
                if (num < 1)
                {
                    num = 1;
                }

                if (num2 > fileName.Pages.Count)
                {
                    num2 = fileName.Pages.Count;
                }

                if (num > num2)
                {
                    throw new IndexOutOfRangeException(StringTable5.Lookup(-844305215));
                }

                for (var j = num; j <= num2; j++)
                {
                    document.Pages.Add(fileName.Pages[j]);
                }

                array[i] = new MemoryStream();
                SaveDocument(document, array[i]);
            }

            return array;
        }

        [SuppressMessage("Microsoft.Globalization", "CA1303: Do not pass literals as localized parameters")]
        public MemoryStream[] SplitToBulks(string inputFile, int[][] numberOfPage)
        {
            return SplitIntoBulkStreams(OpenDocument(inputFile), numberOfPage);
        }

        public MemoryStream[] SplitToBulks(Stream inputStream, int[][] numberOfPage)
        {
            return SplitIntoBulkStreams(OpenDocument(inputStream), numberOfPage);
        }

        /// <summary>
        /// Marks every page to keep, clears the flag for each requested number, and then deletes
        /// the unflagged pages. A duplicate number just clears the same flag again. Any number
        /// below 1 or above the page count throws an ArgumentException before any page is deleted.
        /// </summary>
        private Document RemovePages(Document fileName, int[] deleteNumbers)
        {
            var array = new bool[fileName.Pages.Count];
            for (var i = 0; i < fileName.Pages.Count; i++)
            {
                array[i] = true;
            }

            foreach (var num in deleteNumbers)
            {
                if (num > 0 && num <= fileName.Pages.Count)
                {
                    array[num - 1] = false;
                }
                else
                {
                    throw new ArgumentException(StringTable5.Lookup(-844305192) + num.ToString() + StringTable5.Lookup(-844305156) + fileName.Pages.Count.ToString());
                }
            }

            // Deleting from the highest page number down keeps the lower numbers valid. Deleting
            // page 2 first would shift page 5 to position 4.
            for (var j = fileName.Pages.Count; j > 0; j--)
            {
                if (!array[j - 1])
                {
                    fileName.Pages.Delete(j);
                }
            }

            return fileName;
        }

        /// <summary>
        /// Creates an XForm from the page, using the target document's catalog and the given
        /// copier.
        /// </summary>
        private XForm CreateXForm(Page page, Document document, ObjectCopier format)
        {
            return XForm.CreateFromPage(page, document.coreDocument.GetCatalog(), format);
        }
    }
}
