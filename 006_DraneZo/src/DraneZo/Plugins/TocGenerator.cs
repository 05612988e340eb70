/*
 * Turns digit-leading text fragments of a PDF into headings, builds a table of contents from them
 * on scratch pages, and puts those pages at the front of the source document with working links.
 * Process checks the options and passes them to GenerateResultContainer, which does the whole job.
 * A scratch document lays out the contents pages first and copies of every source page after them.
 * This order keeps page numbers in the scratch document matching page numbers in the source after
 * the insert. The result is saved to the single output file, or over the input path when no output
 * is given.
 */
using System;
using System.Collections.Generic;
using DraneZo.Annotations;
using DraneZo.Text;

namespace DraneZo.Plugins
{
    public sealed class TocGenerator : IPlugin, IDisposable
    {
        /// <summary>
        /// Наследует <see cref="T:DraneZo.Plugins.IPlugin"/>
        /// </summary>
        /// <param name="options"><see cref="T:DraneZo.Plugins.IPluginOptions"/></param>
        /// <returns><see cref="T:DraneZo.Plugins.ResultContainer"/></returns>
        public ResultContainer Process(IPluginOptions options)
        {
            // A null argument is reported as ArgumentException, not ArgumentNullException.
            if (options == null)
                throw new ArgumentException(bfc.anux(515862918), bfc.anux(515626040));
            IPluginOptions pluginOptions = options;
            // Only TocOptions are accepted; any other options type gets InvalidOperationException.
            if ((pluginOptions is TocOptions))
                return this.GenerateResultContainer(options as TocOptions);
            throw new InvalidOperationException(bfc.anux(515626175));
        }

        private ResultContainer GenerateResultContainer(TocOptions to)
        {
            Document document1;
            // With no input at all, an empty document is used. If inputs are listed but none can
            // be used, the call fails.
            if (to.hasInput())
            {
                document1 = new Document(to.getInput());
            }
            else
            {
                if (to.Inputs.Count != 0)
                    throw new ArgumentException(bfc.anux(515621878));
                document1 = new Document();
            }

            using Document ownedDocument1 = document1;
            document1.SetPluginOperation(PluginOperation.TocGenerator);
            TextFragment textFragment = null;
            TextFragmentAbsorber fragmentAbsorber = new TextFragmentAbsorber();
            // Pages are 1-based, and every page is visited so the absorber collects fragments from
            // the whole document.
            for (int index = 1; index <= document1.Pages.Count; ++index)
            {
                Page page = document1.Pages[index];
                fragmentAbsorber.Visit(page);
            }

            var dictionary = new Dictionary<int, List<TextFragment>>();
            foreach (TextFragment textFragment1 in fragmentAbsorber.TextFragments)
            {
                textFragment = textFragment1;
                // Only fragments whose text starts with a digit become heading candidates. They
                // are grouped by page number so each one is attached to the copy of its own page.
                if (!char.IsDigit(textFragment.Text[0]))
                    continue;
                if (!dictionary.ContainsKey(textFragment.Page.Number))
                    dictionary[textFragment.Page.Number] = new List<TextFragment>();
                dictionary[textFragment.Page.Number].Add(textFragment);
            }

            // Scratch document layout: page 1 holds the contents, and the copies of the source
            // pages follow in their original order.
            using var document3 = new Document();
            Page page1 = document3.Pages.Add();
            page1.TocInfo = new TocInfo();
            foreach (Page page2 in document1.Pages)
            {
                Page page3 = document3.Pages.Add(page2);
                if (dictionary.ContainsKey(page2.Number))
                {
                    foreach (TextFragment textFragment1 in dictionary[page2.Number])
                    {
                        var heading = new Heading
                        {
                            Text = textFragment1.Text
                        };
                        // The heading keeps the fragment's text state. Setting TocPage to page1
                        // makes layout list it in the contents on that page.
                        heading.ApplyTextState(textFragment1.TextState);
                        heading.TocPage = page1;
                        page3.Paragraphs.Add(heading);
                    }
                }
            }

            // Layout builds the contents, which may grow past one page. The page-count difference
            // is the number of contents pages. For example, a 3-page source whose contents fill 2
            // pages gives 5 scratch pages, so num is 2.
            document3.ProcessParagraphs();
            int num = document3.Pages.Count - document1.Pages.Count;
            // Inserting at positions 1 to num keeps the contents pages in order at the front of
            // the source.
            for (int index = 1; index <= num; ++index)
                document1.Pages.Insert(index, document3.Pages[index]);
            for (int index1 = 1; index1 <= num; ++index1)
            {
                Page page2 = document1.Pages[index1];
                Page page3 = document3.Pages[index1];
                // Copied annotations still point into the scratch document, so they are cleared
                // and rebuilt as links into the source.
                page2.Annotations.Clear();
                foreach (Annotation current in page3.Annotations)
                {
                    if (current.Actions[1] is GoToAction goToAction && goToAction.Destination is XYZExplicitDestination destination)
                    {
                        var linkAnnotation = new LinkAnnotation(page2, current.Rect);
                        linkAnnotation.Border = new Border(linkAnnotation);
                        linkAnnotation.Border.Width = 0.0;
                        // Scratch page numbers match source page numbers after the insert. In the
                        // example above, page 4 is original page 2 in both documents. The link is
                        // borderless, keeps the destination's left position, uses the page height
                        // as its top, and has zoom 0.
                        Page page4 = document1.Pages[destination.PageNumber];
                        var page4Rect = page4.GetPageRect(true);
                        var goToAction1 = new GoToAction(XYZExplicitDestination.CreateDestination(page4,
                            destination.Left, page4Rect.Height, 0.0, true));
                        linkAnnotation.Action = goToAction1;
                        page2.Annotations.Add(linkAnnotation);
                    }
                }
            }

            string str;
            // One output must be a file. With no outputs, the input path is overwritten. Any other
            // combination is rejected.
            if (to.Outputs.Count == 1)
            {
                if (!(to.Outputs[0] is FileDataSource fileDataSource))
                    throw new ArgumentException(bfc.anux(515621742));
                str = fileDataSource.Path;
            }
            else
            {
                if (to.Outputs.Count != 0 || !to.hasInput())
                    throw new ArgumentException(bfc.anux(515621742));
                str = to.getInput();
            }

            document1.Save(str);
            return new ResultContainer()
            {
                ResultCollection = {
                    new FileResult(str)
                }
            };
        }

        public void Dispose()
        {
        }
    }
}
