namespace DraneZo.Facades
{
    using System;
    using System.IO;
    using System.Collections.Generic;
    using System.Text;

    using DraneZo;

    /// <summary>
    /// Helper functions for standard pdf editing operations.
    /// Split by pages (divide PDF on single pages and save them to custom streams).
    /// Split by bulks (define ranges of pages and split source PDF to several PDFs).
    /// Make N-Up (join source PDFs by pages,up to 4 pages per page).
    /// Concatenate (concatenate source PDFs pages sequentially).
    /// Extract pages (extract pages by numbers to new PDF objects and streams).
    /// Delete pages (delete pages by numbers).
    /// </summary>
    public sealed partial class PdfFileEditor : IContextStore
    {
        #region Make N-Up functions

        /// <summary>
        /// Make joined N-Up with two pdfs.
        /// </summary>
        /// <param name="firstInputStream">Stream to first source PDF.</param>
        /// <param name="secondInputStream">Stream to second source PDF.</param>
        /// <param name="outputStream">Target joined stream.</param>
        public bool MakeNUp(Stream firstInputStream, Stream secondInputStream, Stream outputStream)
        {
            // Joins the two documents stacked, one above another, since isSidewise is false.
            return this.MakeNUp(new Stream[] { firstInputStream, secondInputStream }, outputStream, false);
        }

        /// <summary>
        /// Make joined N-Up with source PDFs.
        /// </summary>
        /// <param name="inputFiles">Source PDF files to join.</param>
        /// <param name="outputFile">Target joined file.</param>
        /// <param name="isSidewise">Side-by-side alignment of documents.</param>
        public bool MakeNUp(string[] inputFiles, string outputFile, bool isSidewise)
        {
            List<Document> documents = new List<Document>();
            foreach (string inputFile in inputFiles)
            {
                documents.Add(this.OpenDocument(inputFile));
            }
            {
                Document destDocument = new Document();
                destDocument.OptimizeSize = this.optimizeResources;
                this.LayoutRowsOrColumns(documents, destDocument, isSidewise);
                this.SaveDocument(destDocument, outputFile);
            }

            return true;
        }

        /// <summary>
        /// Make Joined N-Up with source PDFs.
        /// </summary>
        /// <param name="inputStreams">Source PDF streams to join.</param>
        /// <param name="outputStream">Target joined stream.</param>
        /// <param name="isSidewise">Side-by-side alignment of documents.</param>
        public bool MakeNUp(Stream[] inputStreams, Stream outputStream, bool isSidewise)
        {
            // Streams are disposed only when CloseConcatenatedStreams is set, and then also when
            // joining throws.
            try
            {
                List<Document> documents = new List<Document>();
                foreach (Stream inputStream in inputStreams)
                {
                    documents.Add(this.OpenDocument(inputStream));
                }
                {
                    Document destDocument = new Document();
                    this.LayoutRowsOrColumns(documents, destDocument, isSidewise);
                    this.SaveDocument(destDocument, outputStream);
                }
            }
            finally
            {
                this.DisposeInputStreams(inputStreams);
                this.DisposeOutputStream(outputStream);
            }

            return true;
        }

        /// <summary>
        /// Arranging rectangular area of pages, makes them smaller and puts them on one page.
        /// x * y = count of page on computer presentation.
        /// Standard page sizes:
        /// o?	Letter (US): 8.5in x 11in (612 x 792 points)
        /// o?	Legal (US): ]
        ///   8.5in x 14in (612 x 1008 points)
        /// o?	A4: 210mm x 297mm.
        /// </summary>
        public bool MakeNUp(string inputFile, string outputFile, int x, int y, PageSize pageSize)
        {
            Document sourceDocument,
                destDocument = new Document();

            sourceDocument = this.OpenDocument(inputFile);
            // x sets the columns and y the rows of each sheet, so x * y source pages go on one
            // sheet.
            this.LayoutGrid(sourceDocument, destDocument, x, y, pageSize.Width, pageSize.Height);
            this.SaveDocument(destDocument, outputFile);

            return true;
        }

        #endregion

        #region Split to pages

        /// <summary>
        /// Divides source pdf to single page pdf documents.
        /// </summary>
        /// <param name="inputFile">Path to input file.</param>
        /// <returns>Output document's streams.</returns>
        public MemoryStream[] SplitToPages(string inputFile)
        {
            return this.SplitToPageStreams(this.OpenDocument(inputFile));
        }

        /// <summary>
        /// Divides source pdf to single page pdf documents.
        /// </summary>
        /// <param name="inputStream">Input stream.</param>
        /// <returns>Output document's streams.</returns>
        public MemoryStream[] SplitToPages(Stream inputStream)
        {
            return this.SplitToPageStreams(this.OpenDocument(inputStream));
        }

        /// <summary>
        /// Divides source pdf to single page pdf documents.
        /// </summary>
        /// <param name="inputFile">Path to input file.</param>
        /// <param name="fileNameTemplate">Template for file naming. You should pass page number instead of character # in the file name template.</param>
        public void SplitToPages(string inputFile, string fileNameTemplate)
        {
            this.SplitToFiles(this.OpenDocument(inputFile), fileNameTemplate);
        }

        /// <summary>
        /// Divides source pdf to single page pdf documents. 
        /// </summary>
        /// <param name="inputStream">Input stream.</param>
        /// <param name="fileNameTemplate">Template for file naming. You should pass page number instead of character # in the file name template.</param>
        public void SplitToPages(Stream inputStream, string fileNameTemplate)
        {
            this.SplitToFiles(this.OpenDocument(inputStream), fileNameTemplate);
        }
        #endregion

        #region Split to bulks

        /// <summary>
        /// Divides source pdf to several pdf documents with page ranges.
        /// </summary>
        /// <param name="inputFile">Path to input file.</param>
        /// <param name="numberOfPage">Ranges table. Every record format should be {start_page, end_page}.</param>
        public MemoryStream[] SplitToBulks(string inputFile,
            int[][] numberOfPage)
        {
            return this.ExtractPageRanges(this.OpenDocument(inputFile), numberOfPage);
        }

        /// <summary>
        /// Divides source pdf to several pdf documents with page ranges.
        /// </summary>
        /// <param name="inputStream">Input stream.</param>
        /// <param name="numberOfPage">Ranges table. Every record format should be {start_page, end_page}.</param>
        public MemoryStream[] SplitToBulks(Stream inputStream,
            int[][] numberOfPage)
        {
            return this.ExtractPageRanges(this.OpenDocument(inputStream), numberOfPage);
        }
        #endregion

        #region Extract pages

        /// <summary>
        /// Deletes the pages with the given numbers from the document.
        /// </summary>
        private Document KeepPages(Document sourceDocument,
            int[] extractPageNumbersSource)
        {
            // All pages start as kept, and the listed numbers are marked for removal.
            bool[] isExtract = new bool[sourceDocument.Pages.Count];

            for (int sp = 0; sp < sourceDocument.Pages.Count; ++sp)
                isExtract[sp] = true;

            // Every number is checked before any deletion, so an out-of-range number throws while
            // the document is still unchanged. Duplicates are harmless, and an empty list deletes
            // nothing.
            foreach (int spageNumberListElement in extractPageNumbersSource)
            {
                if (spageNumberListElement > 0 &&
                  spageNumberListElement <= sourceDocument.Pages.Count)
                    isExtract[spageNumberListElement - 1] = false;
                else
                    throw new ArgumentException(
                      string.Format(MessageLookup.GetString(1581035343),
                      spageNumberListElement.ToString(),
                      sourceDocument.Pages.Count.ToString()));
            }

            // Deletes from the last page down, so removing a page does not renumber the pages
            // still to be checked.
            for (int sp = sourceDocument.Pages.Count; sp > 0; --sp)
            {
                if (!isExtract[sp - 1])
                    sourceDocument.Pages.Delete(sp);
            }

            // Returns the same instance, modified in place.
            return sourceDocument;
        }

        #endregion

        #region Split to pages private members

        /// <summary>
        /// Converts source pdf document to seperate PDF documents.
        /// </summary>
        /// <param name="sourceDocument">Source pdf document.</param>
        /// <returns>Output streams.</returns>
        private MemoryStream[] SplitToPageStreams(Document sourceDocument)
        {
            // One stream per source page. An empty document gives an empty array.
            MemoryStream[] outputStreams =
                new MemoryStream[sourceDocument.Pages.Count];

            for (int sp = 0; sp < sourceDocument.Pages.Count; sp++)
            {
                outputStreams[sp] = new MemoryStream();
                Document destDocument = new Document();
                // Page collections are 1-based, hence sp + 1.
                destDocument.Pages.Add(sourceDocument.Pages[sp + 1]);

                this.SaveDocument(destDocument, outputStreams[sp]);
            }

            return outputStreams;
        }

        /// <summary>
        /// Converts source pdf document to separate PDF documents.
        /// </summary>
        /// <param name="sourceDocument">Source pdf document.</param>
        /// <param name="fileNameTemplate">Output filename template.</param>
        private void SplitToFiles(Document sourceDocument, string fileNameTemplate)
        {
            string outputFileName;

            // The template is checked before any file is written, so a template without the
            // placeholder creates no files.
            if (fileNameTemplate.IndexOf(MessageLookup.GetString(1581032085)) == -1)
            {
                throw new ArgumentException(MessageLookup.GetString(1581034518));
            }

            for (int sp = 0; sp < sourceDocument.Pages.Count; sp++)
            {
                Document destDocument = new Document();
                destDocument.Pages.Add(sourceDocument.Pages[sp + 1]);
                // Every occurrence of the placeholder is replaced by the 1-based page number.
                outputFileName = fileNameTemplate.Replace(MessageLookup.GetString(1581032085), (sp + 1).ToString());
                this.SaveDocument(destDocument, outputFileName);
            }
        }

        #endregion

        #region Split to bulks private members

        /// <summary>
        /// Converts source pdf document to several pdf documents with page ranges.
        /// </summary>
        /// <param name="sourceDocument">Source pdf document.</param>
        /// <param name="numberOfPageCollection">Page ranges table. Every record format should be {start_page, end_page}.</param>
        private MemoryStream[] ExtractPageRanges(Document sourceDocument,
            int[][] numberOfPageCollection)
        {
            if (numberOfPageCollection == null)
                throw new ArgumentException(MessageLookup.GetString(1581034709));

            MemoryStream[] outputStreams =
                new MemoryStream[numberOfPageCollection.Length];

            // One output stream per record, in record order.
            for (int s = 0; s < numberOfPageCollection.Length; s++)
            {
                Document destDocument = new Document();

                if (numberOfPageCollection[s] == null)
                    throw new ArgumentException(MessageLookup.GetString(1581034709));

                // Only the first two entries of a record are read, and any further entries are
                // ignored.
                if (numberOfPageCollection[s].Length < 2)
                    throw new ArgumentException(MessageLookup.GetString(1581034742));

                int spageStartNumber = numberOfPageCollection[s][0],
                  spageEndNumber = numberOfPageCollection[s][1];

                // Incrrect number in range
                if (spageStartNumber < 1)
                    spageStartNumber = 1;
                // Out-of-bounds ends are clamped rather than rejected. On a 10-page source, {0,
                // 15} yields pages 1 to 10.
                if (spageEndNumber > sourceDocument.Pages.Count)
                    spageEndNumber = sourceDocument.Pages.Count;
                // A range lying wholly past the end, such as {12, 15} on 10 pages, becomes 12 to
                // 10 and throws. A reversed record such as {5, 3} throws too. When any record
                // throws, no streams are returned.
                if (spageStartNumber > spageEndNumber)
                    throw new IndexOutOfRangeException(MessageLookup.GetString(1581034660));

                for (int sp = spageStartNumber; sp <= spageEndNumber; sp++)
                {
                    destDocument.Pages.Add(sourceDocument.Pages[sp]);
                }

                outputStreams[s] = new MemoryStream();
                this.SaveDocument(destDocument, outputStreams[s]);
            }

            return outputStreams;
        }

        #endregion

        #region Common private members

        /// <summary>
        /// Cuts the suffix that starts at the last separator off a file name.
        /// </summary>
        /// <param name="fileName">A file name.</param>
        /// <param name="suffix">The cut suffix, or an empty string.</param>
        /// <returns>The file name without the suffix.</returns>
        private string SplitFileSuffix(string fileName, out string suffix)
        {
            // The suffix keeps the separator itself. With no separator the whole name is returned
            // and the suffix is empty.
            int index = fileName.LastIndexOf(MessageLookup.GetString(1580709942));
            suffix = string.Empty;
            if (index != -1)
            {
                suffix = fileName.Substring(index, fileName.Length - index);
                fileName = fileName.Substring(0, index);
            }
            return fileName;
        }

        /// <summary>
        /// Adds pages of the documents one by one, filling missing pages with the blank page.
        /// </summary>
        /// <param name="sourceDocuments">Source pdf documents.</param>
        /// <param name="blankDocument">A document whose first page fills the gaps.</param>
        /// <param name="destDocument">A destination pdf document.</param>
        private bool InterleaveDocumentPages(Document[] sourceDocuments, Document blankDocument, Document destDocument)
        {
            int maxPageCount = 0;
            foreach (Document sourceDocument in sourceDocuments)
            {
                if (maxPageCount < sourceDocument.Pages.Count)
                    maxPageCount = sourceDocument.Pages.Count;
            }

            // Pages go round-robin, one from each source per pass. A source that has run out
            // contributes the first page of blankDocument instead, so blankDocument then needs at
            // least one page. Sources of 3 and 1 pages give A1, B1, A2, blank, A3, blank.
            for (int pageNumber = 1; pageNumber <= maxPageCount; pageNumber++)
            {
                foreach (Document sourceDocument in sourceDocuments)
                {
                    if (pageNumber <= sourceDocument.Pages.Count)
                        destDocument.Pages.Add(sourceDocument.Pages[pageNumber]);
                    else
                        destDocument.Pages.Add(blankDocument.Pages[1]);
                }
            }

            return true;
        }

        /// <summary>
        /// Builds the list of page numbers in a range.
        /// </summary>
        /// <param name="startPage">First page number.</param>
        /// <param name="endPage">Last page number.</param>
        private int[] BuildPageNumberList(int startPage, int endPage)
        {
            // Equal bounds are allowed and give a single number.
            if (startPage > endPage)
                throw new ArgumentException(MessageLookup.GetString(1581034567));

            int[] pageNumbers;
            // Unlicensed use caps the list at four numbers. A range of 5 to 12 gives eight numbers
            // when licensed and 5, 6, 7, 8 otherwise.
            if (this.IsLicensed())
                pageNumbers = new int[endPage - startPage + 1];
            else
                pageNumbers = new int[Math.Min(4, endPage - startPage + 1)];

            for (int i = 0; i < pageNumbers.Length; i++)
            {
                pageNumbers[i] = startPage + i;
                if (!this.IsLicensed() && i == 3)
                    break;
            }

            return pageNumbers;
        }

        /// <summary>
        /// Page connector.
        /// </summary>
        /// <param name="sourceDocument">A source pdf document.</param>
        /// <param name="destDocument">A destination pdf document.</param>
        /// <param name="sourceSidewiseFlag">A source flag.</param>
        /// <param name="outputSidewiseFlag">A output flag.</param>
        /// <param name="outputPageWidth">An output page width.</param>
        /// <param name="outputPageHeight">An output page height</param>
        private void LayoutTwoUp(Document sourceDocument,
            Document destDocument,
            int[] sourceSidewiseFlag,
            int[] outputSidewiseFlag,
            double outputPageWidth,
            double outputPageHeight)
        {
            // Max count of pages in destination
            int sfrmxlngth = Math.Max(sourceSidewiseFlag.Length, outputSidewiseFlag.Length);

            // Creating necessary contents
            GraphCloner cloner = this.CreateConcatenationSession(destDocument.rawDocument.GetRootNode());
            cloner.SetCloneEnabled(this.optimizeResources);

            // Creating output pages adding sources to there
            for (int outputPageNumber = 1; outputPageNumber <= sfrmxlngth; ++outputPageNumber)
            {
                // Pages are added one per loop and then addressed by outputPageNumber.
                // destDocument must therefore start with no pages, or the halves land on the wrong
                // sheet. The output has as many sheets as the longer of the two arrays.
                destDocument.Pages.Add();
                destDocument.Pages[outputPageNumber].MediaBox = new Rectangle(0, 0, outputPageWidth, outputPageHeight, true);

                // The first array fills the left half and the second array the right half. On
                // sheets past the end of the shorter array, and for -1 entries, that half stays
                // blank.
                if (outputPageNumber <= sourceSidewiseFlag.Length)
                    this.ScalePageInto(sourceDocument,
                        destDocument,
                        sourceSidewiseFlag[outputPageNumber - 1],
                        outputPageNumber,
                        new Rectangle(0, 0, outputPageWidth / 2, outputPageHeight, true),
                        cloner);

                if (outputPageNumber <= outputSidewiseFlag.Length)
                    this.ScalePageInto(sourceDocument,
                        destDocument,
                        outputSidewiseFlag[outputPageNumber - 1],
                        outputPageNumber,
                        new Rectangle(outputPageWidth / 2, 0, outputPageWidth, outputPageHeight, true),
                        cloner);
            }
        }

        /// <summary>
        /// Returns matrix of one page compile
        /// </summary>
        /// <param name="pageCount">Page count</param>
        /// <returns>Returns int[2][] page matrix</returns>
        private int[][] BuildNUpOrder(int pageCount)
        {
            // Pads the count up to a multiple of four, so the slots come in groups of four. A
            // pageCount of 6 gives 8 slots and two arrays of 4 entries each.
            int pageCountFormal = pageCount;
            if (pageCountFormal % 4 != 0)
                pageCountFormal += 4 - pageCountFormal % 4;
            int iPage, revPage;
            int sourceNumber = 1;
            revPage = pageCountFormal;
            int[] outputPages = new int[pageCountFormal / 2];
            int[] sourcePages = new int[pageCountFormal / 2];

            // Even entries put the highest remaining number in the first array and the lowest in
            // the second. Odd entries swap them. Numbers above pageCount become -1, so that slot
            // stays empty. For 6 pages the first array is [-1, 2, 6, 4] and the second is [1, -1,
            // 3, 5]. Every page from 1 to 6 appears exactly once.
            for (iPage = 0; iPage < pageCountFormal / 2; iPage++)
            {
                if (iPage % 2 == 0)
                {
                    outputPages[iPage] = revPage > pageCount
                                            ? -1
                                            : revPage;
                    sourcePages[iPage] = sourceNumber;
                }
                else
                {
                    outputPages[iPage] = sourceNumber;
                    sourcePages[iPage] = revPage > pageCount
                                            ? -1
                                            : revPage;
                }
                sourceNumber++;
                revPage--;
            }

            // Index 0 holds the first array and index 1 the second. Both always have the same
            // length.
            return new int[][] { outputPages, sourcePages };
        }

        /// <summary>
        /// Page connector.
        /// </summary>
        /// <param name="sourceDocument">A source pdf document.</param>
        /// <param name="destDocument">A destination pdf document.</param>
        /// <param name="nUp_x">A number of vertical NUps.</param>
        /// <param name="nUp_y">A number of horizontal NUps</param>
        /// <param name="destPage_width">An output page width.</param>
        /// <param name="destPage_height">An output page height</param>
        private void LayoutGrid(Document sourceDocument,
            Document destDocument,
            int nUp_x,
            int nUp_y,
            double destPage_width,
            double destPage_height)
        {
            int x_pos,
                y_pos, currentPageToDelete;

            // Add page and create necessary contents
            GraphCloner cloner = this.CreateConcatenationSession(destDocument.rawDocument.GetRootNode());
            cloner.SetCloneEnabled(OptimizeSize);

            // Starts with one sheet, so a source with no pages still yields one empty page.
            destDocument.Pages.Add();

            currentPageToDelete = 1;
            x_pos = 0;
            y_pos = 0;
            // Define the necessary page size
            Page docPage;
            // A negative width or height means the size of the first source page is used. With no
            // source pages, a negative value is kept as it is.
            if (sourceDocument.Pages.Count > 0)
            {
                docPage = sourceDocument.Pages[1];
                if (destPage_width < 0)
                    destPage_width = docPage.Rect.Width;

                if (destPage_height < 0)
                    destPage_height = docPage.Rect.Height;
            }

            // Calculating width and height of page
            double page_width = destPage_width / nUp_x,
              page_height = destPage_height / nUp_y;

            // Content editing on each sheet is suspended while cells are placed and resumed in the
            // finally block, even if placement throws. Sheets added later are suspended as soon as
            // they are created, so every page gets exactly one matching EndSuspend.
            foreach (Page page in destDocument.Pages)
            {
                page.GetContentEditor().BeginSuspend();
            }

            try
            {
                // Fake iteration for every page
                for (int sp = 1; sp <= sourceDocument.Pages.Count; sp++)
                {
                    // Create page with standard rect (in points) 
                    destDocument.Pages[currentPageToDelete].Rect = new Rectangle(0,
                        0,
                        destPage_width,
                        destPage_height,
                        true);

                    // Cells fill left to right, then top to bottom. Row y_pos spans from (nUp_y -
                    // y_pos) * page_height down by one cell height. With a 2 by 2 grid on a 612 x
                    // 792 sheet each cell is 306 x 396, and the first cell spans x 0 to 306 and y
                    // 792 to 396.
                    this.ScalePageInto(sourceDocument,
                        destDocument,
                        sp,
                        currentPageToDelete,
                        new Rectangle(page_width * x_pos,
                        (nUp_y - (y_pos)) * (page_height),
                        (page_width * (x_pos + 1)),
                        (nUp_y - (y_pos) - 1) * (page_height),
                        true),
                        cloner);
                    x_pos++;

                    // Calculating positions
                    if (x_pos >= nUp_x)
                    {
                        x_pos = 0;
                        y_pos++;

                        if (y_pos >= nUp_y)
                        {
                            y_pos = 0;
                            currentPageToDelete++;

                            // A new sheet is added only while source pages remain. A source whose
                            // page count exactly fills the last grid therefore ends without an
                            // empty trailing sheet.
                            if (sp < sourceDocument.Pages.Count)
                                destDocument.Pages.Add().GetContentEditor().BeginSuspend();
                        }
                    }
                }
            }
            finally
            {
                foreach (Page page in destDocument.Pages)
                {
                    page.GetContentEditor().EndSuspend();
                }
            }
        }

        /// <summary>
        /// Creates a form object from a page.
        /// </summary>
        /// <param name="sourcePage">A source page.</param>
        /// <param name="destDocument">A destination pdf document.</param>
        /// <param name="cloner">An object cloner.</param>
        private XForm CreateFormXObject(Page sourcePage, Document destDocument, GraphCloner cloner)
        {
            return XForm.CreateFromPage(sourcePage, (DocumentContext)destDocument.rawDocument.GetRootNode(), cloner);
        }

        /// <summary>
        /// Copies annotations of the source page to the destination page and transforms their coordinates.
        /// </summary>
        /// <param name="sourcePage">A source page.</param>
        /// <param name="destPage">A destination page.</param>
        /// <param name="cloner">An object cloner.</param>
        /// <param name="matrix">A transformation matrix.</param>
        private void TransformAnnotations(Page sourcePage, Page destPage, GraphCloner cloner, Matrix matrix)
        {
            INamedValueMap sourceDict = sourcePage.rawPage.GetOsu();
            INamedValueMap destDict = destPage.rawPage.GetOsu();

            if (sourceDict.ContainsKey(MessageLookup.GetString(1580232083)))
            {
                // An empty array is created on the destination page when it has none, so the
                // copies can be appended.
                if (!destDict.ContainsKey(MessageLookup.GetString(1580232083)))
                    destDict.AddChild(MessageLookup.GetString(1580232083), (IStreamObject)new JsonArrayNode((DocumentContext)destDict));

                foreach (IStreamObject sourceAnnotation in sourceDict[MessageLookup.GetString(1580232083)].GetSdl())
                {
                    IStreamObject annotation = cloner.Copy(sourceAnnotation);
                    destDict[MessageLookup.GetString(1580232083)].GetSdl().Add(annotation);

                    // The rectangle is read from the source annotation and written to the copy, so
                    // the source page keeps its own coordinates.
                    IMutableNodeList rectArray = sourceAnnotation.GetOsu()[MessageLookup.GetString(1580457747)].GetSdl();
                    Rectangle rect = new Rectangle(rectArray[0].GetSm().DoubleValue(),
                        rectArray[1].GetSm().DoubleValue(),
                        rectArray[2].GetSm().DoubleValue(),
                        rectArray[3].GetSm().DoubleValue(),
                        true);
                    rect = matrix.Transform(rect);
                    annotation.GetOsu().AddChild(MessageLookup.GetString(1580457747), (IStreamObject)rect.ToPdfArray(annotation as DocumentContext));

                    if (annotation.GetOsu().ContainsKey(MessageLookup.GetString(1581208011)))
                    {
                        IMutableNodeList points = annotation.GetOsu()[MessageLookup.GetString(1581208011)].GetSdl();
                        // Entries are taken as x,y pairs. A trailing unpaired entry is left as it
                        // is.
                        for (int i = 0; i < points.GetCount() - 1; i += 2)
                        {
                            Point point = new Point(points[i].GetSm().DoubleValue(), points[i + 1].GetSm().DoubleValue());
                            point = matrix.Transform(point);
                            points[i] = new NumericValue4(point.X);
                            points[i + 1] = new NumericValue4(point.Y);
                        }
                    }

                    if (annotation.GetOsu().ContainsKey(MessageLookup.GetString(1580665644)))
                    {
                        // This nested entry receives the whole matrix rather than transformed
                        // values.
                        annotation.GetOsu()[MessageLookup.GetString(1580665644)].GetOsu()[MessageLookup.GetString(1580565994)].GetOsu()
                            .AddChild(MessageLookup.GetString(1580336656), (IStreamObject)matrix.ToPdfArray(annotation as DocumentContext));
                    }
                }
            }
        }

        /// <summary>
        /// Places the source page as a form on the destination page.
        /// </summary>
        /// <param name="sourcePage">A source page.</param>
        /// <param name="destDocument">A destination pdf document.</param>
        /// <param name="destPage">A destination page.</param>
        /// <param name="offsetX">Horizontal offset.</param>
        /// <param name="offsetY">Vertical offset.</param>
        /// <param name="scale">Scale factor.</param>
        /// <param name="cloner">An object cloner.</param>
        private XForm PlaceFormOnPage(Page sourcePage, Document destDocument, Page destPage, double offsetX, double offsetY, double scale, GraphCloner cloner)
        {
            XForm form = this.CreateFormXObject(sourcePage, destDocument, cloner);
            // The form must be in the page resources before the Do operator below refers to it by
            // name.
            destPage.Resources.Forms.Add(form);

            Rectangle mediaBox = sourcePage.MediaBox;
            Rectangle cropBox = sourcePage.CropBox;
            // The matrix scales both axes by the same factor and translates to the offset. The
            // translation is adjusted by the difference between the media box and crop box
            // corners, so a page whose crop box is inset is shifted by that difference.
            Matrix matrix = new Matrix(new double[] { scale, 0d, 0d, scale, offsetX + mediaBox.LLX - cropBox.LLX, offsetY + mediaBox.LLY - cropBox.LLY });
            // Annotations get the same matrix as the form, so they stay over the drawn content.
            this.TransformAnnotations(sourcePage, destPage, cloner, matrix);

            List<Operator> operators = new List<Operator>();
            // GSave and GRestore keep the matrix local to this form. The next form drawn on the
            // same page then starts from the untransformed state.
            operators.Add(new DraneZo.Operators.GSave());
            operators.Add(new DraneZo.Operators.ConcatenateMatrix(matrix));
            operators.Add(new DraneZo.Operators.Do(form.Name));
            operators.Add(new DraneZo.Operators.GRestore());

            PageContentEditor editor = destPage.GetContentEditor();
            editor.AppendOperators(operators);
            editor.FlushToPage();

            return form;
        }

        /// <summary>
        /// Scales a source page to fit the given rectangle of a destination page.
        /// </summary>
        /// <param name="sourceDocument">A source pdf document.</param>
        /// <param name="destDocument">A destination pdf document.</param>
        /// <param name="sourcePageNumber">A source page number, -1 for none.</param>
        /// <param name="destPageNumber">A destination page number.</param>
        /// <param name="rect">Target rectangle.</param>
        /// <param name="cloner">An object cloner.</param>
        private void ScalePageInto(Document sourceDocument, Document destDocument, int sourcePageNumber, int destPageNumber, Rectangle rect, GraphCloner cloner)
        {
            // Numbers outside 1 to the page count, including the -1 padding marker, are ignored.
            // The slot stays blank instead of throwing.
            if (sourcePageNumber != -1 && sourcePageNumber >= 1 && sourcePageNumber <= sourceDocument.Pages.Count)
            {
                Page sourcePage = sourceDocument.Pages[sourcePageNumber];
                Page destPage = destDocument.Pages[destPageNumber];

                double scaleX = rect.Width / sourcePage.Rect.Width;
                double scaleY = rect.Height / sourcePage.Rect.Height;
                // One factor for both axes keeps the aspect ratio, and the page is then centred in
                // the rect. A 792 x 612 page in a 306 x 792 slot gives scaleX ≈ 0.386, scaleY ≈
                // 1.294 and scale ≈ 0.386. The drawn size is about 306 x 236, with marginY ≈ 278.
                double scale = Math.Min(scaleX, scaleY);

                double width = sourcePage.Rect.Width * scale;
                double height = sourcePage.Rect.Height * scale;
                double marginX = (rect.Width - width) / 2d;
                double marginY = (rect.Height - height) / 2d;

                this.PlaceFormOnPage(sourcePage, destDocument, destPage, marginX + rect.LLX, marginY + rect.LLY, scale, cloner);
            }
        }

        /// <summary>
        /// Joins documents page by page, side by side or one above another.
        /// </summary>
        /// <param name="sourceDocuments">Source pdf documents.</param>
        /// <param name="destDocument">A destination pdf document.</param>
        /// <param name="isSidewise">Side-by-side alignment of documents.</param>
        private void LayoutRowsOrColumns(List<Document> sourceDocuments, Document destDocument, bool isSidewise)
        {
            List<GraphCloner> cloners = new List<GraphCloner>();
            int maxPageCount = 0;
            double maxHeight = 0d, totalHeight = 0d, maxWidth = 0d, totalWidth = 0d;

            for (int i = 0; i < sourceDocuments.Count; i++)
            {
                Document sourceDocument = sourceDocuments[i];
                // Each source document gets its own cloning session into the destination.
                cloners.Add(this.CreateConcatenationSession(destDocument.rawDocument.GetRootNode()));

                if (maxPageCount < sourceDocument.Pages.Count)
                    maxPageCount = sourceDocument.Pages.Count;

                // Slot sizes come only from each document's first page, and later pages are scaled
                // into that same slot. Documents without pages take no space.
                if (sourceDocument.Pages.Count > 0)
                {
                    Page firstPage = sourceDocument.Pages[1];
                    totalWidth += firstPage.Rect.Width;
                    totalHeight += firstPage.Rect.Height;
                    if (maxWidth < firstPage.Rect.Width)
                        maxWidth = firstPage.Rect.Width;
                    if (maxHeight < firstPage.Rect.Height)
                        maxHeight = firstPage.Rect.Height;
                }
            }

            Rectangle pageRect;
            // Side by side, the widths add up and the tallest page sets the height. Stacked, the
            // heights add up and the widest page sets the width. Pages of 612 x 792 and 842 x 595
            // give 1454 x 792 side by side and 842 x 1387 stacked.
            if (isSidewise)
                pageRect = new Rectangle(0d, 0d, totalWidth, maxHeight, true);
            else
                pageRect = new Rectangle(0d, 0d, maxWidth, totalHeight, true);

            for (int pageNumber = 1; pageNumber <= maxPageCount; pageNumber++)
            {
                destDocument.Pages.Add().Rect = pageRect;
                double x = 0d;
                double y = 0d;
                // Stacking starts at the top and moves down, so the first document is uppermost.
                // Side by side starts at the left, with every slot on the bottom edge.
                if (!isSidewise)
                    y = pageRect.Height;

                for (int i = 0; i < sourceDocuments.Count; i++)
                {
                    Document sourceDocument = sourceDocuments[i];
                    Page firstPage = null;
                    if (sourceDocument.Pages.Count > 0)
                        firstPage = sourceDocument.Pages[1];
                    if (firstPage == null)
                        continue;

                    if (!isSidewise)
                        y -= firstPage.Rect.Height;

                    // A document with fewer pages than maxPageCount leaves its slot blank on later
                    // sheets, since ScalePageInto ignores numbers past its count.
                    this.ScalePageInto(sourceDocument, destDocument, pageNumber, pageNumber,
                        new Rectangle(x, y, x + firstPage.Rect.Width, y + firstPage.Rect.Height, true), cloners[i]);

                    if (isSidewise)
                        x += firstPage.Rect.Width;
                }
            }
        }

        /// <summary>
        /// Opens a pdf document from a file.
        /// </summary>
        private Document OpenDocument(string inputFile)
        {
            return new Document(inputFile);
        }

        /// <summary>
        /// Opens a pdf document from a stream, using the owner password when set.
        /// </summary>
        private Document OpenDocument(Stream inputStream)
        {
            if (OwnerPassword != null)
                return new Document(inputStream, OwnerPassword);
            return new Document(inputStream);
        }

        /// <summary>
        /// Converts the document to the requested format when conversion is enabled.
        /// </summary>
        private void ApplyConversion(Document document)
        {
            if (this.conversionEnabled)
            {
                MemoryStream log = new MemoryStream();
                // Conversion errors are written to the log stream. On failure the log is kept as
                // ASCII text in lastConversionError before throwing, so callers can read the
                // cause.
                if (!document.Convert(log, this.conversionFormat, ConvertErrorAction.Delete))
                {
                    this.lastConversionError = new string(Encoding.ASCII.GetChars(log.ToArray()));
                    throw new ArgumentException(MessageLookup.GetString(1581079016));
                }
            }
        }

        /// <summary>
        /// Saves the document to a stream.
        /// </summary>
        private void SaveDocument(Document document, Stream outputStream)
        {
            // Conversion runs before resource optimization, and both run before writing.
            this.ApplyConversion(document);
            if (this.optimizeResources)
                document.OptimizeResources();
            document.Save(outputStream);
        }

        /// <summary>
        /// Converts and optimizes the document before saving.
        /// </summary>
        private void PrepareDocument(Document document)
        {
            this.ApplyConversion(document);
            if (this.optimizeResources)
                document.OptimizeResources();
        }

        /// <summary>
        /// Saves the document to a file.
        /// </summary>
        private void SaveDocument(Document document, string outputFile)
        {
            this.PrepareDocument(document);
            document.Save(outputFile);
        }

        /// <summary>
        /// Saves the document to its own source.
        /// </summary>
        private void SaveInPlace(Document document)
        {
            // Writes back to the source the document was opened from.
            this.PrepareDocument(document);
            document.Save();
        }

        /// <summary>
        /// Closes source streams when requested.
        /// </summary>
        private void DisposeInputStreams(Stream[] inputStreams)
        {
            if (CloseConcatenatedStreams)
            {
                foreach (Stream inputStream in inputStreams)
                {
                    inputStream.Dispose();
                }
            }
        }

        /// <summary>
        /// Closes the output stream when requested.
        /// </summary>
        private void DisposeOutputStream(Stream outputStream)
        {
            if (CloseConcatenatedStreams)
                outputStream.Dispose();
        }

        /// <summary>
        /// Copies resources to dictonary.
        /// </summary>
        /// <param name="sourceResources">Source resource dictionary.</param>
        /// <param name="newResources">Destination resource dictionary.</param>
        /// <param name="cloner">An object cloner.</param>
        private void CopyResourceDictionary(INamedValueMap sourceResources, INamedValueMap newResources, GraphCloner cloner)
        {
            // This entry is copied as a single object. The next one is merged key by key into the
            // destination's own dictionary, which is created when absent.
            if (sourceResources.ContainsKey(MessageLookup.GetString(1580230594)))
                newResources.AddChild(MessageLookup.GetString(1580230594), cloner.Copy(sourceResources[MessageLookup.GetString(1580230594)]));
            if (sourceResources.ContainsKey(MessageLookup.GetString(1580446593)))
            {
                INamedValueMap sourceDict = sourceResources[MessageLookup.GetString(1580446593)].GetOsu();
                INamedValueMap destDict = null;
                if (newResources.ContainsKey(MessageLookup.GetString(1580446593)))
                    destDict = newResources[MessageLookup.GetString(1580446593)].GetOsu();
                if (destDict == null)
                {
                    destDict = new DictionaryNode((DocumentContext)newResources);
                    newResources.AddChild(MessageLookup.GetString(1580446593), (IStreamObject)destDict);
                }

                foreach (string sourceKey in sourceDict.Keys())
                {
                    destDict.AddChild(sourceKey, cloner.Copy(sourceDict[sourceKey]));
                }
            }
        }

        /// <summary>
        /// Combine two dictionaries.
        /// </summary>
        /// <param name="source">A source dictionary to combine.</param>
        /// <param name="destination">A destination dictionary.</param>
        /// <param name="cloner">An object cloner.</param>
        private void CopyDictionaryEntries(INamedValueMap source,
            INamedValueMap destination,
            GraphCloner cloner)
        {
            foreach (string sourceKey in source.Keys())
            {

                IStreamObject sourceObj = source[sourceKey];
                // Keys already in destination are kept. When both values are dictionaries the
                // merge recurses into them; otherwise the destination value is left as it is.
                if (destination.ContainsKey(sourceKey))
                {
                    IStreamObject destOb = destination[sourceKey];

                    if (sourceObj.HasOsu()
                        && destOb.HasOsu())
                    {
                        this.CopyDictionaryEntries((object)sourceObj as INamedValueMap, (object)destOb as INamedValueMap, cloner);
                    }
                    continue;
                }

                // Only keys missing from destination reach this point, and they are copied through
                // the cloner.
                destination.SetChild(sourceKey, cloner.Copy(sourceObj));
            }
        }

        private string GetPageLabelText(INamedValueMap dict)
        {
            if (dict.ContainsKey(MessageLookup.GetString(1580565898)))
            {
                ITextCursor type = dict[MessageLookup.GetString(1580565898)].GetEpg();
                INamedValue sType = dict[MessageLookup.GetString(1580565898)].GetYuv();

                // The entry may be stored as text or as a name. Anything else, or a missing entry,
                // gives null.
                if (type != null)
                {
                    return type.ReadToken();
                }
                else if (sType != null)
                {
                    return sType.GetValue();
                }
                else
                    return null;
            }
            return null;
        }

        private void MoveEntry(INamedValueMap source, INamedValueMap destination, string key)
        {
            if (source.ContainsKey(key))
            {
                // The entry is added to destination before it is removed from source. An absent
                // key changes nothing.
                destination.AddChild(key, source[key]);
                source.RemoveChild(key);
            }
        }

        private IChannelState EnsureFormWrapper(IChannelState annotation)
        {
            // An annotation that already has this entry is returned as is. Otherwise a new parent
            // dictionary is made whose entry lists the annotation. Four entries move up to the
            // parent, the annotation is linked to it, and the parent is returned in its place.
            if (!annotation.GetOsu().ContainsKey(MessageLookup.GetString(1580231742)))
            {
                INamedValueMap annotDict = annotation.GetOsu();

                DictionaryNode apDict = new DictionaryNode((DocumentContext)annotDict);

                // A freshly allocated object number makes the parent an indirect object, which the
                // child's link can then refer to.
                IChannelState apDa = PdfObjectFactory.CreateDictionaryWithParent((DocumentContext)annotDict, annotDict.GetRegistrar().AllocateObjectNumber(), 0, (IStreamObject)apDict);

                JsonArrayNode normalAP = new JsonArrayNode((DocumentContext)annotation);
                normalAP.Add((IStreamObject)annotation);

                apDict.AddChild(MessageLookup.GetString(1580231742), (IStreamObject)normalAP);
                this.MoveEntry(annotation.GetOsu(), apDict, MessageLookup.GetString(1581219054));
                this.MoveEntry(annotation.GetOsu(), apDict, MessageLookup.GetString(1581196324));
                this.MoveEntry(annotation.GetOsu(), apDict, MessageLookup.GetString(1580565898));
                this.MoveEntry(annotation.GetOsu(), apDict, MessageLookup.GetString(1581094779));
                this.SetFormChild(annotation, apDa);
                annotation = apDa;
            }
            return annotation;
        }

        private void SetFormChild(IChannelState annotation, IChannelState appearanceDictionaryContainer)
        {
            IChannelState inputDictContainer = annotation;

            INamedValueMap inputDict = inputDictContainer.GetOsu();
            inputDict.RemoveChild(MessageLookup.GetString(1581196324));
            inputDict.RemoveChild(MessageLookup.GetString(1580565898));
            inputDict.RemoveChild(MessageLookup.GetString(1581094779));
            inputDict.RemoveChild(MessageLookup.GetString(1580727666));

            // The child is linked to its new parent only after the moved entries are removed from
            // it.
            inputDict.AddChild(MessageLookup.GetString(1580231945), (IStreamObject)appearanceDictionaryContainer);
        }

        /// <summary>
        /// Adds a field to the list, or merges it into an existing field with the same name.
        /// </summary>
        /// <param name="field">A field to add.</param>
        /// <param name="fields">The field list.</param>
        /// <param name="fieldIndexes">Indexes of fields in the list by name.</param>
        private void MergeIntoSharedForm(IChannelState field, IMutableNodeList fields, Dictionary<string, int> fieldIndexes)
        {
            int index;
            string fieldName = this.GetPageLabelText(field.GetOsu());
            // Fields without a name share the empty-string key, so all unnamed fields merge into
            // one.
            if (fieldName == null)
                fieldName = string.Empty;

            if (fieldIndexes.TryGetValue(fieldName, out index))
            {
                IChannelState existing = fields[index].GetWav();
                if (!existing.GetOsu().ContainsKey(MessageLookup.GetString(1580231742)))
                {
                    existing = this.EnsureFormWrapper(existing);
                    // The wrapper replaces the original at the same index, so the indexes stored
                    // in fieldIndexes stay valid.
                    fields.RemoveAt(index);
                    fields.Insert(existing, index);
                }

                if (existing.GetOsu().ContainsKey(MessageLookup.GetString(1580231742)))
                {
                    // When the incoming field has its own list under this entry, its kids move
                    // into the existing field and the incoming node itself is not added. Otherwise
                    // the incoming field becomes a kid of the existing one.
                    if (field.GetOsu().ContainsKey(MessageLookup.GetString(1580231742))
                        && field.GetOsu()[MessageLookup.GetString(1580231742)].GetSdl() != null)
                    {
                        foreach (IChannelState kid in field.GetOsu()[MessageLookup.GetString(1580231742)].GetSdl())
                        {
                            existing.GetOsu()[MessageLookup.GetString(1580231742)].GetSdl().Add((IStreamObject)kid);
                        }
                    }
                    else
                    {
                        this.SetFormChild(field, existing);
                        existing.GetOsu()[MessageLookup.GetString(1580231742)].GetSdl().Add((IStreamObject)field);
                        return;
                    }
                }
            }
            else
            {
                fields.Add((IStreamObject)field);
                // fieldIndexes must mirror positions in fields. Here the list is only appended to,
                // and it is only replaced in place above.
                fieldIndexes[fieldName] = fields.GetCount() - 1;
            }
        }

        /// <summary>
        /// Appends the text, keeping a trailing bracketed part at the end.
        /// </summary>
        private string InsertBeforeBracket(string text, string insertion)
        {
            int index = text.LastIndexOf('[');
            if (index != -1)
            {
                // Text "a[0]" with insertion "x" gives "ax[0]". Without a '[' the insertion is
                // simply appended.
                insertion += text.Substring(index, text.Length - index);
                text = text.Substring(0, index);
            }
            return text + insertion;
        }

        /// <summary>
        /// Cuts the text at the last separator.
        /// </summary>
        private string StripBracketSuffix(string text)
        {
            string result = text;
            // Cuts at the same separator as SplitFileSuffix, not at '['. With no separator the
            // text is returned unchanged.
            int index = text.LastIndexOf(MessageLookup.GetString(1580709942));
            if (index != -1)
                result = text.Substring(0, index);
            return result;
        }
        #endregion
    }
}
