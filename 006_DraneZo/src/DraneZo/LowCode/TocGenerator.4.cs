/*
 * Builds a table of contents for a PDF and puts it at the front of the document, then saves the
 * result to a file. Each text fragment that begins with a digit becomes a heading that the table
 * links to. ProcessToc reads the document and groups those fragments by page. It then lays out a
 * scratch document made of a table page followed by copies of all pages carrying the headings.
 * Finally it inserts the finished table pages into the original and rebuilds their links so they
 * point to the original's own pages.
 */
using System;
using System.Collections.Generic;
using DraneZo.Text;
using DraneZo.Plugins;
using DraneZo;
using DraneZo.Annotations;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Plugin for generating a table of contents.
    /// </summary>
    /// <example>
    /// <code>
    /// TocGenerator plugin = new TocGenerator();
    /// TocOptions options = new TocOptions();
    ///
    /// // Or in case of working with a single PDF file
    /// options.AddInput(new FileDataSource("sample_toc.pdf"));
    /// options.AddOutput(new FileDataSource("sample_toc_added.pdf"));
    ///
    /// ResultContainer result = plugin.Process(options);
    ///
    /// // Records that the .PDF file was sucessfully processed
    /// if (result.ResultCode != ResultCode.Success) {
    ///    Console.WriteLine(result.ResultCode);
    /// }
    /// else {
    ///    // Work with the resulting files
    /// }
    /// </code>
    /// </example>
    public sealed class TocGenerator : IPlugin, IDisposable
    {
        /// <summary>
        /// Adds toc into PDF file.
        /// </summary>
        /// <param name="options">An instance of <see cref="TocOptions"/> with information for table of contents generation.</param>
        /// <returns>A <see cref="ResultContainer" /> instance that contains the results of the operation that was performed.</returns>
        public ResultContainer Process(IPluginOptions options)
        {
            // A null argument raises ArgumentException, not ArgumentNullException, with "options"
            // as both message and parameter name; any other options type raises
            // InvalidOperationException.
            if (options == null)
                throw new ArgumentException(nameof(options), nameof(options));
            if (options is TocOptions)
                return ProcessToc(options as TocOptions);
            throw new InvalidOperationException("Expected format - TocOptions");
        }

        private ResultContainer ProcessToc(TocOptions tocOptions)
        {
            Document doc;
            // The document is opened from the output path, so with no separate output it is
            // changed in place; without an output path an empty document is used only when no
            // inputs were added, and added inputs cause ArgumentException.
            if (tocOptions.HasOutputPath())
                doc = new Document(tocOptions.GetOutputPath());
            else if (tocOptions.Inputs.Count == 0)
                doc = new Document();
            else
                throw new ArgumentException("Expected one data source.");

            doc.PreprocessLicense(ProcessingFlags.TocGenerator);
            TextFragmentAbsorber textFragmentAbsorber = new TextFragmentAbsorber();

            for (Int32 i = 1; i <= doc.Pages.Count; i++)
            {
                Page page = doc.Pages[i];
                textFragmentAbsorber.Visit(page);
            }

            Dictionary<int, List<TextFragment>> dictionary = new Dictionary<int, List<TextFragment>>();
            TextFragment textFragment;

            foreach (TextFragment fragment in textFragmentAbsorber.TextFragments)
            {
                textFragment = fragment;
                // Only fragments whose text starts with a digit, such as "1. Introduction", become
                // headings; they are grouped by page number and keep the absorber's order within a
                // page.
                if (!Char.IsDigit(textFragment.Text[0]))
                    continue;

                if (!dictionary.ContainsKey(textFragment.Page.Number))
                    dictionary[textFragment.Page.Number] = new List<TextFragment>();
                dictionary[textFragment.Page.Number].Add(textFragment);
            }

            Document documentNew = new Document();
            Page pageNew = documentNew.Pages.Add();
            // Every Heading below names this page as its TocPage, so ProcessParagraphs fills it
            // with the table entries.
            pageNew.TocInfo = new TocInfo();

            foreach (Page page in doc.Pages)
            {
                // Every source page is copied, with or without headings, so after the table pages
                // the scratch document has the same page order as doc.
                Page newPage = documentNew.Pages.Add(page);
                if (!dictionary.ContainsKey(page.Number))
                    continue;

                foreach (TextFragment fragment in dictionary[page.Number])
                {
                    Heading textFragment2 = new Heading { Text = fragment.Text };
                    textFragment2.SetTextState(fragment.TextState);
                    textFragment2.TocPage = pageNew;
                    newPage.Paragraphs.Add(textFragment2);
                }
            }

            documentNew.ProcessParagraphs();

            // The table may grow past one page during layout, so its size is measured afterwards:
            // a 5-page doc and a 7-page scratch document give 2, and scratch pages 1 and 2 go to
            // positions 1 and 2 of doc.
            int newPagesCount = documentNew.Pages.Count - doc.Pages.Count;
            for (Int32 i = 1; i <= newPagesCount; i++)
            {
                doc.Pages.Insert(i, documentNew.Pages[i]);
            }
            for (Int32 i = 1; i <= newPagesCount; i++)
            {
                Page pageOld = doc.Pages[i];
                Page pageCopy = documentNew.Pages[i];
                // Existing annotations on the inserted pages are dropped and rebuilt from the
                // scratch page's links, so every new link targets a page of doc itself.
                pageOld.Annotations.Clear();

                foreach (Annotation annotation in pageCopy.Annotations)
                {
                    // Only the first action of each annotation is read; links that are not a GoTo
                    // with an XYZ destination are not copied.
                    GoToAction goToAction = annotation.Actions[1] as GoToAction;
                    if (goToAction == null)
                        continue;

                    XYZExplicitDestination destination = goToAction.Destination as XYZExplicitDestination;
                    if (destination == null)
                        continue;

                    LinkAnnotation linkAnnotation = new LinkAnnotation(pageOld, annotation.Rect);
                    linkAnnotation.Border = new Border(linkAnnotation);
                    linkAnnotation.Border.Width = 0;
                    // The destination keeps its left coordinate, uses the page height as top and
                    // zoom 0.
                    Page destinationPage = doc.Pages[destination.PageNumber];
                    DraneZo.Rectangle destinationRectangle = destinationPage.GetPageRect(true);
                    GoToAction newAction = new GoToAction(DraneZo.Annotations.XYZExplicitDestination.CreateDestination(destinationPage, destination.Left, destinationRectangle.Height, 0, true));
                    linkAnnotation.Action = newAction;
                    pageOld.Annotations.Add(linkAnnotation);
                }
            }
            
            String outputFile;
            // Exactly one output must be a FileDataSource; with no outputs the document is saved
            // back to the path it was read from, and anything else raises ArgumentException.
            if (tocOptions.Outputs.Count == 1)
            {
                // Check if the output format is FileDataSource only
                FileDataSource fileDataSource = tocOptions.Outputs[0] as FileDataSource;
                if (fileDataSource == null)
                    throw new ArgumentException("Output data format is incompatible, need File");

                outputFile = fileDataSource.Path;
                doc.Save(outputFile);
            }
            else if (tocOptions.Outputs.Count == 0 && tocOptions.HasOutputPath())
            {
                outputFile = tocOptions.GetOutputPath();
                doc.Save(outputFile);
            }
            else
            {
                throw new ArgumentException("Output data format is incompatible, need File");
            }

            doc.Dispose();
            documentNew.Dispose();

            ResultContainer result = new ResultContainer();
            result.ResultCollection.Add(new FileResult(outputFile));

            return result;
        }

        /// <summary>Releases all resources used by the specific <see cref="T:DraneZo.LowCode.TocGenerator"></see> class instance.</summary>
        public void Dispose()
        {
        }
    }
}
