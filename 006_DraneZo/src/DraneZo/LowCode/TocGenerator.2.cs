/*
 * Builds a table of contents for a PDF and saves the document with the contents pages placed in
 * front. Every text fragment that starts with a digit becomes a heading on its page. The pages are
 * copied into a scratch document whose first page carries the TOC, and laying out that document
 * produces the contents pages and their links. Those pages are inserted at the start of the source
 * document, and their links are rebuilt to point at the source's own pages before the result is
 * saved to one file.
 */
using DraneZo.Annotations;
using DraneZo.Text;
using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// PDF TOC Generator Plugin
    /// </summary>
    public sealed class TocGenerator : IPlugin
    {
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
                throw new ArgumentException(Template.PluginOptionCantBeNull," options");

            if (options is TocOptions)
                return ProcessTocWithPdf(options as TocOptions);

            throw new InvalidOperationException(Template.PluginSetWrongOption);
        }

 
        private ResultContainer ProcessTocWithPdf(TocOptions options)
        {
            Document sourceDoc;
            // The document is read from the single output path and later saved back over it. With
            // no inputs an empty document is used instead, and any other setup is rejected.
            if (options.IsSingleOut())
            {
                sourceDoc = new Document(options.GetOut());
            }
            else if (options.Inputs.Count == 0)
            {
                sourceDoc = new Document();
            }
            else
                throw new ArgumentException("Only one output should be selected for generating TOC");

            sourceDoc.LicenseCheck(DocumentFlags.TocGenerator);
            TextFragment lastFragment;
            Dictionary<int, List<TextFragment>> dictionary;
            TextFragmentAbsorber absorber = new TextFragmentAbsorber();

            for (int i = 1; i <= sourceDoc.Pages.Count; i++)
            {
                Page page = sourceDoc.Pages[i];
                absorber.Visit(page);
            }

            dictionary = new Dictionary<int, List<TextFragment>>();
            // Fragments whose text starts with a digit, such as "2.1 Results", are grouped by page
            // number in the order the absorber found them.
            foreach (TextFragment fragment in absorber.TextFragments)
            {
                lastFragment = fragment;

                if (!char.IsDigit(lastFragment.Text[0]))
                    continue;

                if (!dictionary.ContainsKey(lastFragment.Page.Number))
                {
                    dictionary[lastFragment.Page.Number] = new List<TextFragment>();
                }
                dictionary[lastFragment.Page.Number].Add(lastFragment);
            }

            Document tocDoc = new Document();
            Page tocPage = tocDoc.Pages.Add();
            tocPage.TocInfo = new TocInfo();

            // Each source page is copied after the TOC page and receives its numbered fragments as
            // headings tied to that TOC page, so layout can list them with page references.
            foreach (Page page in sourceDoc.Pages)
            {
                Page trgPage = tocDoc.Pages.Add(page);
                if (dictionary.ContainsKey(page.Number))
                {
                    foreach (TextFragment fragment in dictionary[page.Number])
                    {
                        DraneZo.Heading heading = new DraneZo.Heading { Text = fragment.Text };
                        heading.SetFragmentState(fragment.TextState);
                        heading.TocPage = tocPage;
                        trgPage.Paragraphs.Add(heading);
                    }
                }
            }

            tocDoc.ProcessParagraphs();

            // Layout may grow the TOC over several pages. For example, a 10-page source whose
            // scratch document ends with 12 pages yields 2 TOC pages.
            int tocPageCount = tocDoc.Pages.Count - sourceDoc.Pages.Count;

            for (int pageIndex = 1; pageIndex <= tocPageCount; pageIndex++)
            {
                // Now we insert this page into pdf
                sourceDoc.Pages.Insert(pageIndex, tocDoc.Pages[pageIndex]);
            }
            // The scratch document holds TOC pages 1..k followed by the copies, and after
            // insertion the source has the same order, so a destination page number from the
            // scratch document indexes the matching source page. The inserted pages' annotations
            // are cleared and rebuilt, keeping only go-to links with an XYZ destination,
            // retargeted to the top of that page with a zero-width border.
            for (int pc = 1; pc <= tocPageCount; pc++)
            {
                Page toPage = sourceDoc.Pages[pc]; // as we have inserted first
                Page fromPage = tocDoc.Pages[pc];
                toPage.Annotations.Clear();
                foreach (Annotation a in fromPage.Annotations)
                {
                    var gotoAction = a.Actions[1] as GoToAction;
                    if (gotoAction == null)
                        continue;

                    var dest = gotoAction.Destination as XYZExplicitDestination;
                    if (dest == null)
                        continue;

                    LinkAnnotation newa = new LinkAnnotation(toPage, a.Rect);
                    newa.Border = new Border(newa) { Width = 0 };
                    var destPage = sourceDoc.Pages[dest.PageNumber];
                    var mbx = destPage.GetPageRect(true);
                    var newDest = new GoToAction(XYZExplicitDestination.CreateDestination(
                        destPage,
                        dest.Left,
                        mbx.Height,
                        0,
                        true));

                    newa.Action = newDest;
                    toPage.Annotations.Add(newa);
                }

            }
            string doutput;
            // A single file output is used when one is given; with no outputs, the document is
            // written back to the path it was read from.
            if (options.Outputs.Count == 1)
            {
                FileDataSource fs = options.Outputs[0] as FileDataSource;
                if (fs == null)
                    throw new ArgumentException("Single output should contain valid file path");

                doutput = fs.Path;
                sourceDoc.Save(doutput);
            }
            else if (options.Outputs.Count == 0 && options.IsSingleOut())
            {
                doutput = options.GetOut();
                sourceDoc.Save(doutput);
            }
            else
                throw new ArgumentException("Single output should contain valid file path");
            tocDoc.Dispose();
            sourceDoc.Dispose();
            return new ResultContainer()
            {
                ResultCollection = { new FileResult(doutput) }
            };
        }

        public void Dispose()
        {
        }
    }
}
