/*
 * Builds a table of contents for one PDF and puts it at the front of that document. Process checks
 * the options type and passes a TocOptions to ProcessTocOperation. That method finds text
 * fragments that start with a digit and treats them as chapter headings. It lays the headings out
 * in a second document whose first page holds the TOC, then copies the resulting TOC pages into
 * the source. It rebuilds each TOC link so that it points at the source's own pages, saves to a
 * file and returns a single FileResult.
 */
using System.IO;
using System;

using DraneZo.Annotations;
using DraneZo.Text;
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    /// <summary>
    /// This class is designed to generate ToC
    /// </summary>
    public sealed class TocGenerator : IPlugin
    {
        /// <summary>
        /// Executes the logic of Toc generation.
        /// </summary>
        /// <param name="options"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentException"></exception>
        /// <exception cref="InvalidOperationException"></exception>
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
            {
                throw new ArgumentException(PluginMessages.ErrorParameterCantBeNull, nameof(options));
            }

            // Any other IPluginOptions type falls through to the InvalidOperationException below.
            if (options is TocOptions converterOptions)
            {
                return ProcessTocOperation(converterOptions);
            }

            throw new InvalidOperationException(PluginMessages.UnsupportedOptionsType);
        }

        private ResultContainer ProcessTocOperation(TocOptions options)
        {
            Document document;
            // The source comes from the input stream when there is one. With no stream and zero
            // inputs, an empty Document is used. Any other combination of inputs is rejected.
            if (options.HasInputStream())
            {
                document = new Document(options.GetInputStream());
            }
            else if (options.Inputs.Count == 0)
            {
                document = new Document();
            }
            else
            {
                throw new ArgumentException(PluginMessages.DidntFindInputExcpetion);
            }
            document.ExtendSDKUsage(CacheEntry.TocGenerator);

            Dictionary<int, List<TextFragment>> possibleChaptersList = new Dictionary<int, List<TextFragment>>();
            TextFragmentAbsorber absorber = new TextFragmentAbsorber();
            // Pages are 1-based here. One absorber visits every page, so its TextFragments
            // collection holds the fragments of the whole document.
            for (int i = 1; i <= document.Pages.Count; i++)
            {
                Page page = document.Pages[i];
                absorber.Visit(page);
            }

            TextFragment fragment;
            foreach (TextFragment textFragment in absorber.TextFragments)
            {
                fragment = textFragment;
                // A fragment is a heading candidate only when its first character is a digit, so
                // "2 Methods" qualifies and "Methods 2" does not.
                if (!Char.IsDigit(fragment.Text[0]))
                {
                    continue;
                }

                // Candidates are grouped by the number of the page they came from, so each heading
                // can later be placed on that page's copy.
                if (!possibleChaptersList.ContainsKey(fragment.Page.Number))
                {
                    possibleChaptersList[fragment.Page.Number] = new List<TextFragment>();
                }
                possibleChaptersList[fragment.Page.Number].Add(fragment);

            }

            Document tocDoc = new Document();

            Page tocPage = tocDoc.Pages.Add();
            // This first page gets TocInfo, so it is the page every Heading registers with through
            // TocPage.
            tocPage.TocInfo = new TocInfo();

            foreach (Page page in document.Pages)
            {

                // Each source page is copied after the TOC page in order. The copy of source page
                // N is therefore page N plus the number of TOC pages.
                Page monoPage = tocDoc.Pages.Add(page);
                if (possibleChaptersList.ContainsKey(page.Number))
                {
                    foreach (TextFragment fragmnt in possibleChaptersList[page.Number])
                    {
                        Heading heading = new Heading();
                        heading.Text = fragmnt.Text;
                        // The heading keeps the fragment's text state, so its font and size match
                        // the original text.
                        heading.SetTextState(fragmnt.TextState);
                        heading.TocPage = tocPage;
                        monoPage.Paragraphs.Add(heading);
                    }
                }
            }

            // Laying out the paragraphs builds the TOC entries and link annotations. A long TOC
            // can grow to more than one page.
            tocDoc.ProcessParagraphs();

            // The pages that tocDoc has beyond the source's count are the TOC pages. For example,
            // a 10-page source and a 12-page tocDoc give 2 TOC pages.
            int pagesSize = tocDoc.Pages.Count - document.Pages.Count;
            int i1;
            for (i1 = 1; i1 <= pagesSize; i1++)
            {
                // Inserting at 1, 2, … keeps the TOC pages in order ahead of the source pages.
                // After this step, page numbers in document match those in tocDoc.
                document.Pages.Insert(i1, tocDoc.Pages[i1]);
            }

            for (i1 = 1; i1 <= pagesSize; i1++)
            {
                Page sourcePage = document.Pages[i1];
                Page retrievedToc = tocDoc.Pages[i1];
                // Links copied with the pages still point into tocDoc. They are dropped here and
                // rebuilt against document's own pages.
                sourcePage.Annotations.Clear();
                foreach (Annotation annotation in retrievedToc.Annotations)
                {
                    // Only entries whose first action is a GoTo to an XYZ explicit destination are
                    // turned into links. All other annotations are skipped.
                    GoToAction action = annotation.Actions[1] as GoToAction;
                    if (action == null)
                    {
                        continue;
                    }
                    XYZExplicitDestination destination = action.Destination as XYZExplicitDestination;
                    if (destination == null)
                    {
                        continue;
                    }

                    LinkAnnotation linkAnnotation = new LinkAnnotation(sourcePage, annotation.Rect);
                    linkAnnotation.Border = new Border(linkAnnotation);
                    linkAnnotation.Border.Width = 0;
                    // Because the two documents now share the same numbering, the destination's
                    // page number can be used directly on document.
                    Page page = document.Pages[destination.PageNumber];
                    Rectangle rect = page.GetPageRect(true);
                    // The new target keeps the destination's left position and uses the page
                    // height as its top, so the link opens at the top of the page.
                    GoToAction newAction = new GoToAction(XYZExplicitDestination.CreateDestination(page, destination.Left,
                        rect.Height, 0, true));
                    linkAnnotation.Action = newAction;

                    sourcePage.Annotations.Add(linkAnnotation);
                }
            }

            string outputFileName;
            // A single output must be a FileDataSource, and its path receives the saved document.
            if (options.Outputs.Count == 1)
            {
                if (options.Outputs[0] is not FileDataSource fileDataSource)
                {
                    throw new ArgumentException(PluginMessages.CantRetrieveOutputFile);
                }

                outputFileName = fileDataSource.Path;
                document.Save(outputFileName);
            }
            else if (options.Outputs.Count == 0 && options.HasInputStream())
            {
                outputFileName = options.GetInputStream();
                document.Save(outputFileName);
            }
            else
            {
                throw new ArgumentException(PluginMessages.CantRetrieveOutputFile);
            }
            // Both documents are disposed before the result is built. The result carries only the
            // saved path.
            tocDoc.Dispose();
            document.Dispose();
            ResultContainer result = new ResultContainer();
            result.ResultCollection.Add(new FileResult(outputFileName));

            return result;
        }

        /// <summary>
        /// Releases all resources used by the current instance of the TocGenerator class.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
