/*
 * Produces PDF files from diff operations by first rendering them to HTML with an
 * HtmlDiffOutputGenerator and then loading that HTML into a Document with single-page rendering.
 * The constructors set the HTML generator's styles and decide whether a PageInfo overrides the
 * load options' page settings. For several diffs, each one is rendered to its own temporary PDF,
 * and its page is copied into one combined document that is saved at the end.
 */
using System.IO;

namespace DraneZo.Comparison
{
    /// <summary>
    /// Generates output in format pdf
    /// </summary>
    public class PdfOutputGenerator : IFileOutputGenerator
    {
        readonly PageInfo _pageInfo;
        readonly HtmlDiffOutputGenerator _htmlOutputGenerator;
        internal Document _previousDocument;

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfOutputGenerator"/> class.
        /// </summary>
        public PdfOutputGenerator()
        {
            _htmlOutputGenerator = new HtmlDiffOutputGenerator();
        }

        /// <summary>
        /// Generates output in format pdf
        /// </summary>
        public PdfOutputGenerator(PageInfo pageInfo)
        {
            _htmlOutputGenerator = new HtmlDiffOutputGenerator();
            _pageInfo = pageInfo;
        }

        /// <summary>
        /// Generates output in format pdf
        /// </summary>
        /// <param name="pageInfo">The page general settings.</param>
        /// <param name="textStyle">The text style.</param>
        public PdfOutputGenerator(OutputTextStyle textStyle, PageInfo pageInfo)
        {
            _pageInfo = pageInfo;
            // Strikethrough is always copied from textStyle, while each style string replaces the
            // HTML generator's own setting only when the matching TextStyle is non-null; a null
            // textStyle throws NullReferenceException here.
            _htmlOutputGenerator =
                new HtmlDiffOutputGenerator
                {
                    StrikethroughDeleted = textStyle.StrikethroughDeleted
                };
            if (textStyle.DeletedStyle != null)
            {
                _htmlOutputGenerator.DeleteStyle = textStyle.DeletedStyle.ToStyleString();
            }
            if (textStyle.InsertedStyle != null)
            {
                _htmlOutputGenerator.InsertStyle = textStyle.InsertedStyle.ToStyleString();
            }
            if (textStyle.EqualStyle != null)
            {
                _htmlOutputGenerator.EqualStyle = textStyle.EqualStyle.ToStyleString();
            }
        }

        /// <summary>
        /// Generates output in pdf format
        /// </summary>
        /// <param name="diffrences">List of <see cref="DiffOperation"/></param>
        /// <param name="targetFilePath">Target file Name.</param>
        public void GenerateOutput(System.Collections.Generic.List<DiffOperation> diffrences, string targetFilePath)
        {
            string output = _htmlOutputGenerator.GenerateOutput(diffrences);
            var htmlLoadOptions = new HtmlLoadOptions
            {
                IsRenderToSinglePage = true,
            };

            // Without a PageInfo from the constructor, the load options keep their default page
            // settings.
            if (_pageInfo != null)
            {
                htmlLoadOptions.PageInfo = _pageInfo;
            } 
            
            // The HTML is written into a memory stream; Flush pushes the writer's buffered text
            // into it, and Position = 0 rewinds it so the Document reads from the start instead of
            // from the end.
            using (var stream = new MemoryStream())
            using (var inputStream = new StreamWriter(stream))
            {
                inputStream.Write(output);
                inputStream.Flush();
                stream.Position = 0;

                using (var document = new Document(stream, htmlLoadOptions))
                {
                    document.Save(targetFilePath);
                }
            }
        }

        /// <summary>
        /// Generates the output in pdf format
        /// </summary>
        /// <param name="diffrences">The result of diffing.</param>
        /// <param name="targetFilePath">Target file Name.</param>
        public void GenerateOutput(System.Collections.Generic.List<System.Collections.Generic.List<DiffOperation>> diffrences, string targetFilePath)
        {
            var htmlLoadOptions = new HtmlLoadOptions
            {
                IsRenderToSinglePage = true,
            };

            if (_pageInfo != null)
            {
                htmlLoadOptions.PageInfo = _pageInfo;
            }

            using (Document destDoc = new Document())
            {
                foreach (var diff in diffrences)
                {
                    var output = _htmlOutputGenerator.GenerateOutput(diff);

                    using (var stream = new MemoryStream())
                    using (var inputStream = new StreamWriter(stream))
                    {
                        inputStream.Write(output);
                        inputStream.Flush();
                        stream.Position = 0;
                        // Each diff goes through a temporary file: it is rendered, saved and
                        // reopened, and page 1 of the reopened file is added to destDoc; with
                        // IsRenderToSinglePage set, the rendered HTML is placed on a single page.
                        var tempPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

                        using (Document document = new Document(stream, htmlLoadOptions))
                        {
                            document.Save(tempPath);
                        }

                        using (var doc = new Document(tempPath))
                        {
                            destDoc.Pages.Add(doc.Pages[1]);
                        }

                        // The file is deleted only after the reopened document is disposed; an
                        // exception in the steps above leaves the file in the temp folder.
                        File.Delete(tempPath);
                    }
                }

                // With an empty list, destDoc is saved without any added pages.
                destDoc.Save(targetFilePath);
            }
        }
    }
}
