namespace DraneZo.LowCode
{
    using System;
    using System.Collections.Generic;
    using DraneZo;
    using DraneZo.Annotations;
    using DraneZo.Text;
    using PdfAnnotation = DraneZo.Annotations.Annotation;
    using PdfPage = DraneZo.Page;

    /// <summary>
    /// TOCGenerator plugin.
    /// </summary>
    public sealed class TocGenerator : IPlugin
    {
        /// <inheritdoc />
        public ResultContainer Process(IPluginOptions options)
        {
            if (options == null)
            {
                throw new ArgumentException(ExceptionMessages.OptionMustBeProvided, nameof(options));
            }

            return options is TocOptions tocOptions
                ? this.GenerateTocInternal(tocOptions)
                : throw new InvalidOperationException(ExceptionMessages.UnsupportedOptionMessage);
        }

        private ResultContainer GenerateTocInternal(TocOptions tocOptions)
        {
            Document doc;
            // The document is either loaded from the single path input or, when there are no
            // inputs, created empty. Any other input setup is rejected.
            if (tocOptions.IsPfxOptionInput())
            {
                doc = new Document(tocOptions.GetInputPath());
            }
            else if (tocOptions.Inputs.Count == 0)
            { 
                doc = new Document();
            }
            else
            {
                throw new ArgumentException(ExceptionMessages.TocOptionsShouldHaveOrNoInputsOrOnePfxInput);
            }

            Document headingDocument = null;
            try
            {
            // Access the page paragraphs in this document
            doc.ConvertToPdf17IfRequired(ProcessingLevel.TocGeneration);
            TextFragmentAbsorber absorber = new TextFragmentAbsorber();
            // Pages are 1-based, so the loop runs through Count inclusive.
            for (int j = 1; j <= doc.Pages.Count; j++)
            {
                PdfPage page = doc.Pages[j];
                absorber.Visit(page);
            }

            Dictionary<int, List<TextFragment>> chapter = new Dictionary<int, List<TextFragment>>();
            foreach (TextFragment textFragment in absorber.TextFragments)
            {
                TextFragment t = textFragment;
                // Only fragments starting with a digit, such as "1.2 Scope", become headings. They
                // are grouped by the page they appear on.
                if (!char.IsDigit(t.Text[0]))
                {
                    continue;
                }

                if (!chapter.ContainsKey(t.Page.Number))
                {
                    chapter[t.Page.Number] = new List<TextFragment>();
                }

                chapter[t.Page.Number].Add(t);
            }

            headingDocument = new Document();
            // The first page of this scratch document holds the TOC. Copies of the source pages
            // follow in the same order, carrying the headings that point to it.
            PdfPage page1 = headingDocument.Pages.Add();

            // Initialize the TOC information object
            page1.TocInfo = new TocInfo();

            // Add the data extrated from the original document into the new document
            foreach (var page in doc.Pages)
            {
                PdfPage page2 = headingDocument.Pages.Add(page);

                // Provide the title to make entry
                if (!chapter.ContainsKey(page.Number))
                {
                    continue;
                }

                foreach (var t1 in chapter[page.Number])
                {
                    Heading heading1 = new Heading() { Text = t1.Text };
                    heading1.CopyTextState(t1.TextState);

                    // Specify the TOC header that we want to print for heading information
                    heading1.TocPage = page1;
                    page2.Paragraphs.Add(heading1);
                }
            }

            // Lays out the TOC, which can spread over several pages, so the TOC page count is
            // known only after this call.
            headingDocument.ProcessParagraphs();

            // Insert the TOC pages from the new document to existing documnet into the initial place
            int l = headingDocument.Pages.Count - doc.Pages.Count;
            int i;
            int y;
            for (i = 1; i <= l; i++)
            {
                doc.Pages.Insert(i, headingDocument.Pages[i]);
            }

            // Go to TOC pages and perform annotation to jump to other pages
            for (y = 1; y <= l; y++)
            {
                // Access the pages of both the documents
                PdfPage documentPage = doc.Pages[y];
                PdfPage headingPage = headingDocument.Pages[y];

                // Remove the existing annotations and add new annotations back
                documentPage.Annotations.Clear();

                // Now, iterate through the annotations in heading document TOC page
                foreach (PdfAnnotation annotation in headingPage.Annotations)
                {
                    // Check if the selected form has a GoTo action
                    if (annotation.Actions[1] is GoToAction goToAction)
                    {
                        // Call the XYZExplicitDestination The method is used in the GoTo object to define an area in other pages that we want to make annotation
                        if (goToAction.Destination is XYZExplicitDestination xyzdoc)
                        {
                            // Create new link annotation so that whenwe click it on TOCpagesit will go to area in other pages
                            LinkAnnotation linkAnnotation = new LinkAnnotation(documentPage, annotation.Rect);
                            linkAnnotation.Border = new Border(linkAnnotation);
                            // Zero border width keeps the link area invisible over the TOC text.
                            linkAnnotation.Border.Width = 0;

                            // After insertion doc has the same page order as the scratch document,
                            // TOC first, so the destination's page number also indexes doc.
                            PdfPage page4 = doc.Pages[xyzdoc.PageNumber];
                            Rectangle pageRect = page4.GetPageRect(true);
                            // The target keeps the heading's left offset but uses the page height
                            // as top, so the jump lands at the top of the target page. Zoom 0
                            // leaves the zoom level as it is.
                            GoToAction action = new GoToAction(XYZExplicitDestination.CreateDestination(page4, xyzdoc.Left, pageRect.Height, 0, true));
                            linkAnnotation.Action = action;

                            // Add link annotation in collection
                            documentPage.Annotations.Add(linkAnnotation);
                        }
                    }
                }
            }

            string outputPath;
            // Exactly one output, which must be a file, or no output when the input is a path. In
            // that case the input file is overwritten.
            if (tocOptions.Outputs.Count == 1)
            {
                outputPath = this.GetOutputPath(tocOptions);
                doc.Save(outputPath);
            }
            else if (tocOptions.Outputs.Count == 0 && tocOptions.IsPfxOptionInput())
            {
                outputPath = tocOptions.GetInputPath();
                doc.Save(outputPath);
            }
            else
            {
                throw new ArgumentException(ExceptionMessages.TocOptionsShouldHaveOrNoOutputsOrOnePfxOutput);
            }

            return new ResultContainer() { ResultCollection = { new FileResult(outputPath) } };
            }
            finally
            {
                headingDocument?.Dispose();
                doc.Dispose();
            }
        }

        private string GetOutputPath(TocOptions tocOptions)
        {
            var output = tocOptions.Outputs[0]
                as FileDataSource;
            if (output == null)
            {
                throw new ArgumentException(ExceptionMessages.TocOptionsShouldHaveOrNoOutputsOrOnePfxOutput);
            }

            var outputPath = output.Path;

            return outputPath;
        }

        /// <inheritdoc/>
        public void Dispose()
        {
        }
    }
}
