/*
 * Builds a table of contents for a preloaded PDF and inserts it at the front of that document.
 * Text fragments that begin with a digit are taken as headings and grouped by page. A second
 * document copies every page, hangs those headings off a TOC page and is laid out. The resulting
 * TOC pages are copied into the original, their links are rebuilt against the original's pages,
 * and the document is saved.
 */
using DraneZo.Annotations;
using DraneZo.Text;
using System;
using System.Collections.Generic;

namespace DraneZo.LowCode
{
    public sealed class TocGenerator : IPlugin, IDisposable
    {
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
            {
                throw new ArgumentException("options is null.", nameof(options));
            }

            if (options is TocOptions)
            {
                return ProcessDocument(options as TocOptions);
            }

            throw new InvalidOperationException("Options must be of TocOptions type.");
        }

        private ResultContainer ProcessDocument(TocOptions options)
        {
            //Create document instance for the document we are going to process
            Document doc;
            // A preloaded document takes priority, and Inputs are then not read. Without one,
            // Inputs must be empty and an empty document is processed; otherwise an
            // ArgumentException is thrown.
            if (options.HasPreloadedDocument())
            {
                doc = new Document(options.GetPreloadedDocumentPath());
            }
            else
            {
                if (options.Inputs.Count == 0)
                {
                    doc = new Document();
                }
                else
                {
                    throw new ArgumentException("You can pass only preloaded document or settings list.");
                }
            }

            doc.FixImages(DocumentOption.TocGenerator);

            TextFragmentAbsorber absorber = new TextFragmentAbsorber();

            // Visit all pages
            for (int i = 1; i <= doc.Pages.Count; i++)
            {
                DraneZo.Page visitedPage = doc.Pages[i];
                absorber.Visit(visitedPage);
            }

            //find the headers and text fragments
            Dictionary<int, List<TextFragment>> headingsCollection = new Dictionary<int, List<TextFragment>>();
            TextFragment headerTextFragment = null;

            foreach (TextFragment textFragment in absorber.TextFragments)
            {
                headerTextFragment = textFragment;

                // A fragment counts as a heading only if its first character is a digit, so "2.1
                // Results" is kept and "Results" is skipped.
                if (!char.IsDigit(headerTextFragment.Text[0]))
                {
                    continue;
                }

                // Headings are keyed by page number so that each copied page below can look up its
                // own list; within a page they keep the order in which the absorber found them.
                if (!headingsCollection.ContainsKey(headerTextFragment.Page.Number))
                {
                    headingsCollection[headerTextFragment.Page.Number] =
                        new List<TextFragment>();
                }

                headingsCollection[headerTextFragment.Page.Number].Add(headerTextFragment);
            }

            var toc = new Document();
            var tocPage = toc.Pages.Add();

            //Add a page to TOC document and print Table of Contents
            Page page = null;


            //Set TocPage
            tocPage.TocInfo = new TocInfo();

            //create table of contents
            foreach (var documentPage in doc.Pages)
            {
                // The toc document ends up holding tocPage first, followed by a copy of every
                // original page in order. The link rebuilding below relies on this layout.
                page = toc.Pages.Add(documentPage);

                //check if this page has headings or not
                if (headingsCollection.ContainsKey(documentPage.Number))
                {
                    foreach (var headingTextFragment in headingsCollection[documentPage.Number])
                    {
                        //Add TOC elemnt for this page
                        var heading = new Heading
                        { Text = headingTextFragment.Text };

                        heading.ApplyTextState(headingTextFragment.TextState);

                        // Specify destination page for generating link
                        heading.TocPage = tocPage;

                        // The heading goes onto the copy of its source page, and its TocPage
                        // refers to the TOC page created above.
                        page.Paragraphs.Add(heading);
                    }
                }
            }

            //process the headings (paragraphs)
            toc.ProcessParagraphs();

            // After layout the TOC may span several pages, and their number is whatever toc gained
            // beyond the copied pages. Example: a 10-page document whose toc now has 12 pages
            // gives 2 TOC pages.
            var totalPages = toc.Pages.Count - doc.Pages.Count;

            //copy the TOC pages to the original document
            for (int i = 1; i <= totalPages; i++)
            {
                // Inserting at 1, 2 and so on in turn keeps the TOC pages in order ahead of the
                // original content. Page n of doc and page n of toc then hold the same content for
                // every n.
                doc.Pages.Insert(i, toc.Pages[i]);
            }

            //at last add hyperlinks to the ToC section
            for (int i = 1; i <= totalPages; i++)
            {
                DraneZo.Page org_page = doc.Pages[i];
                DraneZo.Page toc_page = toc.Pages[i];
                // Annotations that came with the copied page are dropped and replaced by links
                // built against doc's own pages.
                org_page.Annotations.Clear();
                foreach (DraneZo.Annotations.Annotation elem in toc_page.Annotations)
                {
                    DraneZo.Annotations.LinkAnnotation link = null;
                    DraneZo.Annotations.GoToAction go_to_action = elem.Actions[1] as DraneZo.Annotations.GoToAction;
                    if (go_to_action != null)
                    {
                        DraneZo.Annotations.XYZExplicitDestination xYZExplicitDestination = go_to_action.Destination as DraneZo.Annotations.XYZExplicitDestination;
                        if (null != xYZExplicitDestination)
                        {
                            link = new DraneZo.Annotations.LinkAnnotation(org_page, elem.Rect);

                            // create border
                            link.Border = new DraneZo.Annotations.Border(link);
                            link.Border.Width = 0;

                            // The page number read from the toc link is reused in doc, which works
                            // because both documents now share the same page order. The new
                            // destination keeps the stored left offset and uses the page height as
                            // its top.
                            DraneZo.Page page_dest = doc.Pages[xYZExplicitDestination.PageNumber];
                            var page_rect = page_dest.GetPageRect(true);
                            var dest = DraneZo.Annotations.XYZExplicitDestination.CreateDestination(page_dest, xYZExplicitDestination.Left, page_rect.Height, 0, true);
                            link.Action = new DraneZo.Annotations.GoToAction((DraneZo.Annotations.ExplicitDestination)dest);

                            // add link
                            org_page.Annotations.Add(link);
                        }
                    }
                }
            }

            string filePath;
            // Save PDF file
            if (options.Outputs.Count == 1)
            {
                if (options.Outputs[0] is FileDataSource)
                {
                    var saver = options.Outputs[0] as FileDataSource;
                    filePath = saver.Path;
                    doc.Save(filePath);
                }
                else
                {
                    throw new ArgumentException("Output is of incorrect type");
                }
            }
            else if (options.Outputs.Count == 0 && options.HasPreloadedDocument())
            {
                filePath = options.GetPreloadedDocumentPath();
                doc.Save(filePath);
            }
            else
            {
                throw new ArgumentException("Output is of incorrect type");
            }

            toc.Dispose();
            doc.Dispose();
            return new ResultContainer
            {
                ResultCollection = { new FileResult(filePath) }
            };
        }

        public void Dispose()
        {
        }
    }
}
