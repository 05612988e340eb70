/*
 * Builds a clickable table of contents from text fragments that start with a digit and puts it at
 * the front of the PDF. The source document is scanned and the matching fragments are grouped by
 * page. A second document then gets a TOC page, followed by copies of the source pages that carry
 * one Heading per fragment. After layout, the TOC pages of that second document are inserted at
 * the start of the source, and their links are rebuilt against the source's own pages. The result
 * is saved to a single file output, or back over the input file, and both documents are disposed
 * in every case once the try is entered.
 */
using DraneZo.Text;
using System;
using System.Collections.Generic;
using DraneZo.Annotations;
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents a TOC generator
    /// </summary>
    public sealed class TocGenerator : IPlugin
    {
        #region Implement IPlugin

        /// <summary>
        /// Processes the specified options.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentException">Options are null.</exception>
        /// <exception cref="System.InvalidOperationException">Only a TOC generator is supported</exception>
        public ResultContainer Process(IPluginOptions options)
        {
            // A null argument raises ArgumentException with the parameter name "options", not
            // ArgumentNullException.
            if (options == null)
            {
                throw new ArgumentException(null, "options");
            }

            if (!(options is TocOptions))
            {
                throw new InvalidOperationException("Only a TOC generator is supported");
            }

            return POCProcess(options as TocOptions);
        }

        ResultContainer POCProcess(TocOptions options)
        {
            //Create Dictionary for adding page number
            //Create new PDF file For TOC
            //Add heading for all element
            //Update Hyperlink/ XYZ coordinate between TOC and content
            //Append PDF to beginning page
            Document doc;
            // InputFipOpen decides the source: when true, the document opens from
            // GetInputFlipFilePath; otherwise an empty document is used only when Inputs is empty,
            // and any listed inputs throw before the try begins.
            if (options.InputFipOpen())
                doc = new Document(options.GetInputFlipFilePath());
            else if (options.Inputs.Count == 0)
                doc = new Document();
            else
                throw new ArgumentException("Invalid input parameters");
            // Starts as null so the finally can tell whether the TOC document was ever created.
            Document tocDoc = null;
            try
            {
            doc.RemoveIncremental(ProcessingFlags.UsedData);
            Dictionary<int, List<TextFragment>> dicieFrag;
            TextFragment fragment = null;
            // One absorber visits every page (the index is 1-based) and accumulates fragments
            // across all of them.
            TextFragmentAbsorber absorber = new TextFragmentAbsorber();
            for (int i = 1; i <= doc.Pages.Count; ++i)
            {
                Page page = doc.Pages[i];
                //Let absorber visit each page
                absorber.Visit(page);
            }

            dicieFrag = new Dictionary<int, List<TextFragment>>();
            // Example: "1 Intro" and "2 Scope" on page 2 plus "Notes" on page 3 give {2: ["1
            // Intro", "2 Scope"]}, and page 3 gets no entry.
            foreach (TextFragment frag in absorber.TextFragments)
            {
                fragment = frag;
                if (!char.IsDigit(fragment.Text[0]))
                    continue;
                if (!dicieFrag.ContainsKey(fragment.Page.Number))
                {
                    dicieFrag[fragment.Page.Number] = new List<TextFragment>();
                }
                dicieFrag[fragment.Page.Number].Add(fragment);
            }
            // The TOC page is added before any content page, so it is page 1 of tocDoc and every
            // heading points to it.
            tocDoc = new Document();
            Page tocPage = tocDoc.Pages.Add();
            tocPage.TocInfo = new TocInfo();
            foreach (Page page in doc.Pages)
            {
                Page newPage = tocDoc.Pages.Add(page);
                if (dicieFrag.ContainsKey(page.Number))
                {
                    foreach (var eachFrag in dicieFrag[page.Number])
                    {
                        Heading heading = new Heading()
                        {
                            Text = eachFrag.Text
                        };
                        // Each heading copies the text state of its fragment.
                        heading.SetTextState(eachFrag.TextState);
                        heading.TocPage = tocPage;
                        newPage.Paragraphs.Add(heading);
                    }
                }
            }
            // Layout happens here, and the TOC may spill onto several pages, so the page count is
            // taken only afterwards.
            tocDoc.ProcessParagraphs();
            // Example: 10 source pages and 12 tocDoc pages after layout give pageCount 2, so
            // tocDoc pages 1–2 go to doc positions 1–2.
            int pageCount = tocDoc.Pages.Count - doc.Pages.Count;
            for (int i = 1; i <= pageCount; i++)
            {
                doc.Pages.Insert(i, tocDoc.Pages[i]);
            }
            for (int i = 1; i <= pageCount; i++)
            {
                Page page = doc.Pages[i];
                Page tocPageInDict = tocDoc.Pages[i];
                // Both documents now have the same number of TOC pages in front, so a destination
                // page number read from tocDoc names the matching page of doc.
                page.Annotations.Clear();
                foreach (DraneZo.Annotations.Annotation annot in tocPageInDict.Annotations)
                {
                    // Only annotations whose action at index 1 is a GoToAction with an XYZ
                    // destination are rebuilt; all others are dropped from the inserted page.
                    var tmp = annot.Actions[1] as DraneZo.Annotations.GoToAction;
                    if (tmp != null)
                    {
                        XYZExplicitDestination tmp1 = tmp.Destination as XYZExplicitDestination;
                        if (tmp1 != null)
                        {
                            LinkAnnotation pdfAnnotation = new LinkAnnotation(page, annot.Rect);
                            Page location = doc.Pages[tmp1.PageNumber];
                            // The link targets the original left offset at the top of the page
                            // (the page rect height) with zoom 0, and a zero-width border keeps
                            // the link invisible.
                            Rectangle rect = location.GetPageRect(true);
                            pdfAnnotation.Border = new Border(pdfAnnotation) { Width = 0 };
                            pdfAnnotation.Action = new GoToAction(XYZExplicitDestination.CreateDestination(location, tmp1.Left, rect.Height, 0, true));
                            page.Annotations.Add(pdfAnnotation);
                        }
                    }
                }
            }
            //Create output PDF file
            string outputPath;
            // Exactly one output, which must be a FileDataSource, is accepted; with no outputs and
            // InputFipOpen true, the input file is overwritten; anything else throws.
            if (options.Outputs.Count == 1)
            {
                if (!(options.Outputs[0] is FileDataSource))
                    throw new ArgumentException("Invalid Output parameters");
                outputPath = (options.Outputs[0] as FileDataSource).Path;
                doc.Save(outputPath);
            }
            else if (options.Outputs.Count == 0 && options.InputFipOpen())
            {
                outputPath = options.GetInputFlipFilePath();
                doc.Save(outputPath);
            }
            else
                throw new ArgumentException("Invalid Output parameters");
            return new ResultContainer()
            {
                ResultCollection = { new FileResult(outputPath) }
            };
            }
            finally
            {
                if (tocDoc != null)
                    tocDoc.Dispose();
                // Runs on every path once the try is entered, including failures while saving.
                doc.Dispose();
            }
        }

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public void Dispose()
        {
           
        }
        #endregion
    }
}
