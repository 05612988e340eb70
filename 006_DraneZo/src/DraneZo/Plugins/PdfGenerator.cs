/*
 * Builds PDF content through two operations chosen by options type: adding tables built from row
 * and cell builders, and adding a clickable table of contents made from text that starts with a
 * digit. Both open the starting document by path, or a blank document when none is given and there
 * are no data items, and switch it to generation load mode. Both save either to the one file
 * target or back over the starting document. Each returns a single FileResult with that path, and
 * the documents are disposed in finally blocks whether or not a step throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DraneZo;
using DraneZo.Plugins;
using DraneZo.Text;
using DraneZo.Annotations;

namespace DraneZo.Plugins
{
    /// <summary>
    /// Class implements various pdf generator's operations
    /// </summary>
    public sealed class PdfGenerator : DraneZo.Plugins.IPlugin
    {
        #region IPlugin Members

        /// <summary>
        /// Implements interface method
        /// </summary>
        /// <param name="options">type Type</param>
        /// <returns></returns>
        public DraneZo.Plugins.ResultContainer Process(IPluginOptions options)
        {
            // Null options give ArgumentException; any type other than the two below gives
            // InvalidOperationException.
            if (options == null)
                throw new System.ArgumentException("Plugin options is null", "options");

            if (options is PdfGeneratorTableOptions)
                return ProcessPdfTable((PdfGeneratorTableOptions)options);

            if (options is PdfGeneratorTOCOptions)
                return ProcessPdfTOC((PdfGeneratorTOCOptions)options);

            throw new System.InvalidOperationException("Not supported options instance");
        }

        private ResultContainer ProcessPdfTable(PdfGeneratorTableOptions options)
        {
            #region check params
            Document doc;
            // The starting document is opened from a path; with none given, DataCollection must be
            // empty and a blank document is used, and any data items then make the call throw.
            if (options.GetStartingDocumentIsSpecified() == true)
            {
                doc = new Document(options.GetStartingDocument());
            }
            else if (options.DataCollection.Count == 0)
            {
                doc = new Document();
            }
            else
            {
                throw new ArgumentException(
                    "StartingDocument or DataCollecton need to have one item");
            }
            #endregion
            // The try begins after the document exists, so the finally can always dispose it,
            // including when a later argument check throws.
            try
            {
            doc.SetLoadMode(DocumentLoadMode.Generation);
            foreach (PdfGeneratorTableBuilder tableBuilder in options.GetBuilders())
            {
                // A null page number appends a new page; otherwise a new page is inserted at that
                // number, which is 1-based as in the page loop in ProcessPdfTOC.
                int? pageNumber = tableBuilder.GetPageNumber();
                Page page;
                if (pageNumber == null)
                {
                    page = doc.Pages.Add();
                }
                else
                {
                    page = doc.Pages.Insert(tableBuilder.GetPageNumber().Value);
                }

                // Rows, cells and paragraphs are added in the order the builders return them, and
                // each paragraph object is added to its cell unchanged.
                Table table = new Table();

                foreach (var rowBuilder in tableBuilder.GetRows())
                {
                    var row = table.Rows.Add();
                    foreach (var cellBuilder in rowBuilder.GetCells())
                    {
                        var cell = row.Cells.Add();
                        foreach (var para in cellBuilder.GetParagraphs())
                        {
                            cell.Paragraphs.Add(para);
                        }
                    }
                }
                page.Paragraphs.Add(table);
            }
            string resultPath;

            // Exactly one target that is a FileDataSource is required; zero targets overwrite the
            // starting file; two targets, or one non-file target, throw.
            if (options.SaveTargetsCollection.Count == 1)
            {
                var outputFile = options.SaveTargetsCollection[0] as FileDataSource;
                if (outputFile == null)
                {
                    throw new ArgumentException(
                        "Saved Target Collection dont have File target");
                }
                resultPath = outputFile.Path;
                doc.Save(resultPath);
            }
            else if (options.SaveTargetsCollection.Count == 0 && options.GetStartingDocumentIsSpecified())
            {
                resultPath = options.GetStartingDocument();
                doc.Save(resultPath);
            }
            else
            {
                throw new ArgumentException(
                    "Saved Target Collection dont have File target");
            }
            // The initializer adds to the container's existing ResultCollection rather than
            // replacing it.
            ResultContainer container = new ResultContainer
            {
                ResultCollection = { new FileResult(resultPath) }
            };
            return container;
            }
            finally
            {
                doc.Dispose();
            }
        }

        private ResultContainer ProcessPdfTOC(PdfGeneratorTOCOptions options)
        {
            #region check params
            Document sourceDoc;
            if (options.GetStartingDocumentIsSpecified() == true)
            {
                sourceDoc = new Document(options.GetStartingDocument());
            }
            else if (options.DataCollection.Count == 0)
            {
                sourceDoc = new Document();
            }
            else
            {
                throw new ArgumentException(
                    "StartingDocument or DataCollecton need to have one item");
            }
            #endregion
            Document titlesDoc = null;
            try
            {
            sourceDoc.SetLoadMode(DocumentLoadMode.Generation);
            Page page2;
            TextFragmentAbsorber absorber = new TextFragmentAbsorber();
            // Page numbers run from 1 to Count; the absorber collects fragments from every page.
            for (int pageCntr = 1; pageCntr <= sourceDoc.Pages.Count; pageCntr++)
            {
                page2 = sourceDoc.Pages[pageCntr];
                absorber.Visit(page2);
            }

            Dictionary<int, List<TextFragment>> documentTitlesDictionary = new Dictionary<int, List<TextFragment>>();
            foreach (TextFragment fragment in absorber.TextFragments)
            {
                // A fragment whose text begins with a digit counts as a title and is grouped by
                // page; for example, "2 Scope" on page 5 lands in the list under key 5.
                if (char.IsDigit(fragment.Text[0]))
                {
                    if (!documentTitlesDictionary.ContainsKey(fragment.Page.Number))
                    {
                        documentTitlesDictionary[fragment.Page.Number] = new List<TextFragment>();
                    }

                    documentTitlesDictionary[fragment.Page.Number].Add(fragment);
                }
            }
            Heading heading;

            // The titles document gets a TOC page first, then a copy of each source page carrying
            // its headings, so its page order matches the source shifted by the TOC pages.
            titlesDoc = new Document();
            Page titlePage = titlesDoc.Pages.Add();
            titlePage.TocInfo = new TocInfo();

            foreach (Page pdfPage in sourceDoc.Pages)
            {
                Page tocPage = titlesDoc.Pages.Add(pdfPage);
                if (documentTitlesDictionary.ContainsKey(pdfPage.Number))
                {
                    foreach (TextFragment tf in documentTitlesDictionary[pdfPage.Number])
                    {
                        heading = new Heading
                        {
                            Text = tf.Text
                        };
                        heading.ApplyTextState(tf.TextState);
                        // Pointing the heading at titlePage is what adds its entry to that page's
                        // table of contents.
                        heading.TocPage = titlePage;
                        tocPage.Paragraphs.Add(heading);
                    }
                }
            }

            // Layout can spread the TOC over several pages, so the page count is read only after
            // this call.
            titlesDoc.ProcessParagraphs();
            // The surplus equals the number of TOC pages: a 13-page titles document over a 10-page
            // source gives 3, and those pages are inserted at positions 1 to 3.
            int nOffsetPages = titlesDoc.Pages.Count - sourceDoc.Pages.Count;
            for (int i = 1; i <= nOffsetPages; i++)
            {
                sourceDoc.Pages.Insert(i, titlesDoc.Pages[i]);
            }
            for (int i = 1; i <= nOffsetPages; i++)
            {
                Page targetPage = sourceDoc.Pages[i];
                Page titlePage1 = titlesDoc.Pages[i];
                // The copied links point inside the titles document, so each inserted page's
                // annotations are cleared and rebuilt to target the source document.
                targetPage.Annotations.Clear();
                foreach (Annotation titleAnnotation in titlePage1.Annotations)
                {
                    LinkAnnotation linkAnnotation;

                    // Only the annotation's action at index 1 is examined; annotations without a
                    // GoTo action to an XYZ destination are not recreated.
                    GoToAction titleDestinationGoToAction = titleAnnotation.Actions[1] as GoToAction;
                    if (titleDestinationGoToAction != null)
                    {
                        XYZExplicitDestination xyzVariable =
                            titleDestinationGoToAction.Destination as XYZExplicitDestination;
                        if (xyzVariable != null)
                        {
                            linkAnnotation = new LinkAnnotation(targetPage, titleAnnotation.Rect);
                            linkAnnotation.Border = new Border(linkAnnotation);
                            // Zero border width leaves the link area with no visible frame.
                            linkAnnotation.Border.Width = 0;

                            // The same page number is valid in the source, since both documents
                            // now start with the same TOC pages followed by the pages in their
                            // original order.
                            Page destinationPage = sourceDoc.Pages[xyzVariable.PageNumber];
                            // The new destination keeps the original left coordinate, uses the
                            // page rect's height for the top, and passes zoom 0.
                            GoToAction goToAction =
                                new GoToAction(
                                    XYZExplicitDestination.CreateDestination(
                                        destinationPage,
                                        xyzVariable.Left,
                                        destinationPage.GetPageRect(true).Height, 0, true));
                            linkAnnotation.Action = goToAction;

                            targetPage.Annotations.Add(linkAnnotation);
                        }
                    }
                }

            }
            string resultPath;

            // Same rules as for tables: one file target, or none when a starting document was
            // given to overwrite.
            if (options.SaveTargetsCollection.Count == 1)
            {
                var outputFile = options.SaveTargetsCollection[0] as FileDataSource;
                if (outputFile == null)
                {
                    throw new ArgumentException(
                        "Saved Target Collection dont have File target");
                }
                resultPath = outputFile.Path;
                sourceDoc.Save(resultPath);
            }
            else if (options.SaveTargetsCollection.Count == 0 && options.GetStartingDocumentIsSpecified())
            {
                resultPath = options.GetStartingDocument();
                sourceDoc.Save(resultPath);
            }
            else
            {
                throw new ArgumentException(
                    "Saved Target Collection dont have File target");
            }
            ResultContainer container = new ResultContainer
            {
                ResultCollection = { new FileResult(resultPath) }
            };
            return container;
            }
            finally
            {
                // The titles document is null when an exception came before it was created.
                if (titlesDoc != null)
                    titlesDoc.Dispose();
                sourceDoc.Dispose();
            }


		}
        #endregion

        #region IDisposable Member

        /// <summary>
        /// IDisposable interface implementation, currently does nothing
        /// </summary>
        public void Dispose()
        {
        }

		#endregion
    }
}
