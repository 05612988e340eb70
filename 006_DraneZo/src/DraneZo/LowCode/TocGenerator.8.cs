using System;
using System.Collections.Generic;
using System.Drawing;
using DraneZo.Annotations;
using DraneZo.Text;
using Rectangle = DraneZo.Rectangle;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Implements the plugin that generates table of content on the first page of a document.
    /// </summary>
    public sealed class TocGenerator : IPlugin
    {
        /// <summary>
        /// Process options
        /// </summary>
        /// 
        /// <param name="options">
        /// Options and input and output resources
        /// </param>
        /// 
        /// <exception cref="System.ArgumentException">
        /// <paramref name="options"/> can't be <b>null</b>.
        /// </exception>
        /// <exception cref="System.InvalidOperationException">
        /// <paramref name="options"/> must be <see cref="TocOptions"/>.
        /// </exception>
        public ResultContainer Process(IPluginOptions options)
        {
            if (
                options == null)
            {
                throw new ArgumentException(PluginResources.OptionsNull,
                    nameof(options));
            }
            if (options is TocOptions)
            {
                return InternalProcess(options as TocOptions);
            }

            throw new InvalidOperationException(PluginResources.WrongOptionsType);
        }

        /// <summary>
        /// Takes one input file or none, and always produces exactly one output file.
        /// </summary>
        private ResultContainer InternalProcess(TocOptions options)
        {
            Document pdfDocument;
            if (options.HasSingleInputFile())
            {
                pdfDocument = new Document(options.GetInputFilePath());
            }
            else if (options.Inputs.Count == 0)
            {
                // With no input, the document starts empty and no input path exists, so saving
                // below needs exactly one file output.
                pdfDocument = new Document();
            }
            else
            {
                throw new ArgumentException(PluginResources.TooManySourceTargetInResources);
            }

            pdfDocument.BindLicense(ConversionMode2.TocGenerator);
            #region Get toc information and create TOC docment
            // Get TOC items and create structure for creating pdf document with links.
            var fragmentAbsorber = new TextFragmentAbsorber();
            for (int j = 1; j <= pdfDocument.Pages.Count; j++)
            {
                var page = pdfDocument.Pages[j];
                fragmentAbsorber.Visit(page);
            }

            var tocStrings = new Dictionary<int, List<TextFragment>>();
            foreach (var fragment in fragmentAbsorber.TextFragments)
            {
                // Only fragments that start with a digit become TOC entries, grouped by the number
                // of the page they were found on.
                if (!char.IsDigit(fragment.Text[0]))
                {
                    continue;
                }
                if (!tocStrings.ContainsKey(fragment.Page.Number))
                {
                    // Create new item
                    tocStrings[fragment.Page.Number] = new List<TextFragment>();
                }
                // Add item to the specified page number
                tocStrings[fragment.Page.Number].Add(fragment);
            }
            
            // Create TOC document
            var tocDocument = new Document();

            #region TOC placeholder page
            // The first page of tocDocument holds the TOC. Headings point to it, so
            // ProcessParagraphs fills it and adds pages if it overflows.
            Page tocPage = tocDocument.Pages.Add();
            tocPage.TocInfo = new TocInfo();

            #endregion
            // Add pages to TOC document
            foreach (var originalPage in pdfDocument.Pages)
            {
                // Original pages are copied in order after the TOC pages, and each copy gets the
                // headings found on its source page.
                var tocDocPage = tocDocument.Pages.Add(originalPage);
                if (tocStrings.ContainsKey(originalPage.Number))
                {
                    foreach (var tocString in tocStrings[originalPage.Number])
                    {
                        Heading heading1 = new Heading() { Text = tocString.Text };
                        heading1.ApplyTextState(tocString.TextState);
                        heading1.TocPage = tocPage;
                        tocDocPage.Paragraphs.Add(heading1);
                    }
                }
            }

            // ProcessParagraphs to create headings
            tocDocument.ProcessParagraphs();
            #endregion
            #region Inserting TOC document into original document
            // Insert TOC pages into the original document
            var cnt = tocDocument.Pages.Count - pdfDocument.Pages.Count;
            // cnt is the number of TOC pages. For example, 10 original pages and 12 in tocDocument
            // give 2 TOC pages, inserted at positions 1 and 2 ahead of the originals.
            for (int i = 1; i <= cnt; i++)
            {
                pdfDocument.Pages.Insert(i, tocDocument.Pages[i]);
            }
            #endregion
            #region Add hyperlinks
            // TOC item page start at 1
            for (int j = 1; j <= cnt; j++)
            {
                // After the insertion, pages 1..cnt are the TOC pages in both documents, and later
                // page numbers also match. So tocDocument page numbers can index pdfDocument.
                var origPage = pdfDocument.Pages[j];
                var tocPg = tocDocument.Pages[j];
                // Delete links from page
                origPage.Annotations.Clear();
                // From items in TOC page
                foreach (var annotation in tocPg.Annotations)
                {
                    // Check toc item link is GoToAction
                    var action = annotation.Actions[1] as GoToAction;
                    if (action == null)
                        continue;
                    // Check that destination is ExplicitDestination
                    var explicitDestination = action.Destination as XYZExplicitDestination;
                    if (explicitDestination == null)
                        continue;
                    // Create link annotation
                    LinkAnnotation linkAnnotation = new LinkAnnotation(origPage, annotation.Rect);
                    linkAnnotation.Border = new Border(linkAnnotation);
                    // A zero width leaves the clickable area without a visible border.
                    linkAnnotation.Border.Width = 0;
                    var destinationPage = pdfDocument.Pages[explicitDestination.PageNumber];
                    // The page height is used as the top, so the link opens at the top of the
                    // target page; the heading's own vertical position is not kept.
                    var ph = destinationPage.GetPageRect(true).Height;
                    GoToAction link = new GoToAction(XYZExplicitDestination.CreateDestination(destinationPage, explicitDestination.Left, ph, 0, true));
                    linkAnnotation.Action = link;

                    // Place link annotation on TOC item
                    origPage.Annotations.Add(linkAnnotation);
                }
            }
            #endregion

            #region Saving output files

            string resultPath;
            // A single output must be a file. With no outputs, the input file is overwritten in
            // place.
            if (options.Outputs.Count == 1)
            {
                var fileDataSource = options.Outputs[0] as FileDataSource;
                if (fileDataSource == null)
                {
                    throw new ArgumentException(PluginResources.IncorrectOutputDataSourceMultipleInputFilesAllowOnlyFile);
                }

                resultPath = fileDataSource.Path;
                // Save TOC document in the original file path
                pdfDocument.Save(resultPath);
            }
            else if (options.Outputs.Count == 0 && options.HasSingleInputFile())
            {
                resultPath = options.GetInputFilePath();
                // Save TOC document in the original file path
                pdfDocument.Save(resultPath);
            }
            else
            {
                throw new ArgumentException(PluginResources.IncorrectOutputDataSourceMultipleInputFilesAllowOnlyFile);
            }

            #endregion
            tocDocument.Dispose();
            pdfDocument.Dispose();
            var resultContainer = new ResultContainer();
            resultContainer.ResultCollection.Add(new FileResult(resultPath));

            return resultContainer;
        }
        
        public void Dispose()
        {
        }
    }
}
