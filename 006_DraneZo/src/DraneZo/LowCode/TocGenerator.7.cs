/*
 * Builds a table of contents for an existing PDF and writes the document back with the contents
 * pages in front. ProcessTocGeneratorPlugin loads the source and collects text fragments that
 * begin with a digit as headings for each page. It lays them out in a scratch document whose first
 * page carries the contents. It then copies the generated contents pages into the source and
 * rebuilds their links so they point at the source's own pages. The scratch document serves only
 * for layout and link positions and is disposed after saving.
 */
using System;
using System.Collections.Generic;
using DraneZo;
using DraneZo.LowCode;
using System.IO;
using DraneZo.Annotations;
using DraneZo.Text;


namespace DraneZo.LowCode
{
    public sealed class TocGenerator : IPlugin
    {
        public ResultContainer Process(IPluginOptions options)
        {
            // A null options value raises ArgumentException, not ArgumentNullException.
            if (options == null) throw new ArgumentException(Plugin.InvalidOperationExceptionText, nameof(options));
            switch (options)
            {
                case TocOptions tocOptions:
                    return ProcessTocGeneratorPlugin(tocOptions);
                default:
                    throw new InvalidOperationException(ExceptionMessages.UnknownOptionType);
            }
        }

        private ResultContainer ProcessTocGeneratorPlugin(TocOptions tocOptions)
        {
            Document pdfDocument;
            // The source PDF comes only from the existing-TOC path; Inputs entries without that
            // path cause an error, and with neither an empty document is used.
            if (tocOptions.ExistedTocPresents())
            {
                pdfDocument = new Document(tocOptions.GetExistedTOCStreamPath());
            }
            else
            {
                if (tocOptions.Inputs.Count == 0)
                    pdfDocument = new Document();
                else
                    throw new ArgumentException(ExceptionMessages.TocGeneratorNeedSourceFile);
            }

            pdfDocument.AddLowCodeUsageInfo(CachedResource.TocGenerator);

            TextFragmentAbsorber absorber = new TextFragmentAbsorber();
            for (int i = 1; i <= pdfDocument.Pages.Count; i++)
            {
                Page page = pdfDocument.Pages[i];
                absorber.Visit(page);
            }

            Dictionary<int, List<TextFragment>> fragments = new Dictionary<int, List<TextFragment>>();

            TextFragment current = null;
            foreach (TextFragment chars in absorber.TextFragments)
            {
                current = chars;

                // Only fragments whose first character is a digit become headings, e.g. "2.1
                // Setup" on page 4 is stored under key 4 while "Setup" is skipped; each page keeps
                // its fragments in absorber order.
                if (char.IsDigit(current.Text[0]))
                {
                    if (!fragments.ContainsKey(current.Page.Number))
                    {
                        fragments[current.Page.Number] = new List<TextFragment>();
                    }

                    fragments[current.Page.Number].Add(current);
                }
            }
            
            Document result = new Document();
            Page tocPage = result.Pages.Add();
            // Setting TocInfo makes this the contents page that every Heading below points to
            // through TocPage.
            tocPage.TocInfo = new TocInfo();
            foreach (Page p in pdfDocument.Pages)
            {
                var page = result.Pages.Add(p);
                if (fragments.ContainsKey(p.Number))
                {
                    foreach (var tf in fragments[p.Number])
                    {
                        var heading = new Heading()
                        {
                            Text = tf.Text
                        };
                        heading.SetTextState(tf.TextState);
                        heading.TocPage = tocPage;

                        // The heading goes onto the copied page in the scratch document, not onto
                        // the source page.
                        page.Paragraphs.Add(heading);
                    }
                }
            }

            // Layout fills in the contents entries and can spill them onto extra pages after the
            // first, which is why the page counts are compared next.
            result.ProcessParagraphs();

            // The scratch document holds the contents pages followed by one copy of each source
            // page, so the difference is the number of contents pages; e.g. 10 source pages and 12
            // scratch pages give 2.
            var pagesToInsert = result.Pages.Count - pdfDocument.Pages.Count;
            for (int i = 1; i <= pagesToInsert; i++)
            {
                // Inserting at increasing indexes keeps the contents pages in order at the front,
                // so the source now numbers its pages the same way as the scratch document.
                pdfDocument.Pages.Insert(i, result.Pages[i]);
            }

            for (int i = 1; i <= pagesToInsert; i++)
            {
                var page = pdfDocument.Pages[i];
                var pageForFindDest = result.Pages[i];
                // Annotations carried over with the inserted pages are removed and replaced by new
                // links built against the source's own pages.
                page.Annotations.Clear();
                foreach (var ann in pageForFindDest.Annotations)
                {
                    // Only annotations whose action at index 1 is a GoToAction to an XYZ
                    // destination are rebuilt; all others are dropped.
                    if (ann.Actions[1] is GoToAction goToAction)
                    {
                        if (goToAction.Destination is XYZExplicitDestination destination)
                        {
                            var linkAnnotation = new LinkAnnotation(page, ann.Rect);
                            linkAnnotation.Border = new Border(linkAnnotation);
                            // A zero border width keeps the link from drawing a frame over the
                            // contents text.
                            linkAnnotation.Border.Width = 0;
                            // The destination page number was assigned in the scratch document,
                            // and after the insertion it names the same page in the source.
                            var pageWithDest = pdfDocument.Pages[destination.PageNumber];
                            var rect = pageWithDest.GetPageRect(true);
                            // The new destination keeps the original left offset but uses the page
                            // height as the top, so the link opens at the top of the target page.
                            var action = new GoToAction(XYZExplicitDestination.CreateDestination(pageWithDest, destination.Left, rect.Height, 0, true));
                            linkAnnotation.Action = action;
                            page.Annotations.Add(linkAnnotation);
                        }
                    }
                }
            }

            string resultPath;
            // Exactly one output must be a file; with no output and an existing-TOC path, that
            // source file is overwritten; any other combination throws.
            if (tocOptions.Outputs.Count == 1)
            {
                if (tocOptions.Outputs[0] is not FileDataSource resultSource)
                {
                    throw new ArgumentException(ExceptionMessages.OutputMustBeFile);
                }
                resultPath = resultSource.Path;
                pdfDocument.Save(resultPath);
            }
            else if (tocOptions.Outputs.Count == 0 && tocOptions.ExistedTocPresents())
            {
                resultPath = tocOptions.GetExistedTOCStreamPath()!;
                pdfDocument.Save(resultPath);
            }
            else
            {
                throw new ArgumentException(ExceptionMessages.OutputMustBeFile);
            }

            result.Dispose();
            pdfDocument.Dispose();
            return new ResultContainer { ResultCollection = { new FileResult(resultPath) } };
        }

        public void Dispose()
        {
        }
    }
}
