/*
 * Produces PDF files from diff operations by first rendering them to HTML with
 * HtmlDiffOutputGenerator and then loading that HTML into a Document for saving. Optional page
 * settings and text styles set at construction are applied to every render. When given several
 * diff lists, it renders each list to a single-page PDF, copies that page into one combined
 * document and saves the result. It also decides whether output may be rendered, based on license
 * state, session state and document options, and passes its options through a resource invoker.
 */
using System.Collections.Generic;
using System.IO;

namespace DraneZo.Comparison
{
    public class PdfOutputGenerator : IFileOutputGenerator, IRecordSource
    {
        private readonly PageInfo pageInfo;
        private readonly HtmlDiffOutputGenerator htmlDiffOutputGenerator;
        private DocumentOptions documentOptions;
        internal Document outputDocument;

        public PdfOutputGenerator()
        {
            htmlDiffOutputGenerator = new HtmlDiffOutputGenerator();
        }

        public PdfOutputGenerator(PageInfo pageInfo)
        {
            htmlDiffOutputGenerator = new HtmlDiffOutputGenerator();
            this.pageInfo = pageInfo;
        }

        /// <summary>
        /// textStyle must not be null, because its properties are read directly. Each style that is
        /// null leaves the HTML generator's matching default in place.
        /// </summary>
        public PdfOutputGenerator(OutputTextStyle textStyle, PageInfo pageInfo)
        {
            this.pageInfo = pageInfo;

            htmlDiffOutputGenerator = new HtmlDiffOutputGenerator
            {
                StrikethroughDeleted = textStyle.StrikethroughDeleted
            };

            if (textStyle.DeletedStyle != null)
            {
                htmlDiffOutputGenerator.DeleteStyle = textStyle.DeletedStyle.ToHtmlTextStyle();
            }

            if (textStyle.InsertedStyle != null)
            {
                htmlDiffOutputGenerator.InsertStyle = textStyle.InsertedStyle.ToHtmlTextStyle();
            }

            if (textStyle.EqualStyle != null)
            {
                htmlDiffOutputGenerator.EqualStyle = textStyle.EqualStyle.ToHtmlTextStyle();
            }
        }

        /// <summary>
        /// Generates a PDF from a single 
        /// list of <see cref="DiffOperation"/>
        /// </summary>
        /// <param name="diffrences"></param>
        /// <param name="targetFilePath"></param>
        public void GenerateOutput(List<DiffOperation> diffrences, string targetFilePath)
        {
            var resultString = htmlDiffOutputGenerator.GenerateOutput(diffrences);

            // The HTML is rendered as one single page. The page settings are applied only when a
            // PageInfo was supplied; otherwise the loader's defaults are used.
            var loadOptions = new HtmlLoadOptions()
            {
                IsRenderToSinglePage = true
            };
            if (pageInfo != null)
            {
                loadOptions.PageInfo = pageInfo;
            }

            using (var memoryStream = new MemoryStream())
            using (var streamWriter = new StreamWriter(memoryStream))
            {
                streamWriter.Write(resultString);
                // The writer must be flushed and the stream rewound to 0 before loading, or the
                // Document would read a partial or empty stream.
                streamWriter.Flush();
                memoryStream.Position = 0;
                using (var document = new Document(memoryStream, loadOptions))
                {
                    document.Save(targetFilePath);
                }
            }
        }

        /// <summary>
        /// Generates a PDF from a list of <see cref="DiffOperation"/>
        /// </summary>
        /// <param name="diffrences"></param>
        /// <param name="targetFilePath"></param>
        public void GenerateOutput(List<List<DiffOperation>> diffrences, string targetFilePath)
        {
            var loadOptions = new HtmlLoadOptions()
            {
                IsRenderToSinglePage = true
            };
            if (pageInfo != null)
            {
                loadOptions.PageInfo = pageInfo;
            }

            using (var pdf = new Document())
            {
                // Each diff list becomes exactly one page of the combined PDF, in the order of the
                // input list.
                foreach (var docDiff in diffrences)
                {
                    var resultString = htmlDiffOutputGenerator.GenerateOutput(docDiff);
                    using (var memoryStream = new MemoryStream())
                    using (var streamWriter = new StreamWriter(memoryStream))
                    {
                        streamWriter.Write(resultString);
                        streamWriter.Flush();
                        memoryStream.Position = 0;
                        
                        var tempPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

                        // Use temporary document to extract page
                        using (var document = new Document(memoryStream, loadOptions))
                        {
                            document.Save(tempPath);
                        }

                        using (var document = new Document(tempPath))
                        {
                            // Pages are numbered from 1, so this copies the first and only page
                            // produced by the single-page render.
                            pdf.Pages.Add(document.Pages[1]);
                        }

                        // Delete temporary file
                        File.Delete(tempPath);
                    }
                }
                // The combined document is saved once, after every page has been added.
                pdf.Save(targetFilePath);
            }
        }

        /// <summary>
        /// When document options are present, output is allowed if either the license settings or
        /// the session is licensed, and otherwise only if the options grant permission. Without
        /// options, output is allowed only when the license settings or the session report a
        /// licensed state.
        /// </summary>
        internal bool CanRenderOutput()
        {
            if (documentOptions != null)
            {
                var permission = (OutputPermission)documentOptions.Permission;
                if (LicenseHelper.LoadSettings() != LicenseSettings.Licensed)
                {
                    if (SessionBridge.GetSession() != SessionState.Licensed)
                    {
                        return permission == OutputPermission.Granted;
                    }
                }
                return true;
            }

            return LicenseHelper.LoadSettings() == LicenseSettings.Licensed || SessionBridge.GetSession() == SessionState.Licensed;
        }

        void IRecordSource.SetOptions(DocumentOptions options)
        {
            // This instance and the options are passed to the invoker as the argument array,
            // together with the resource stream and a string key.
            var arguments = new object[] { this, options };
            ResourceInvoker invoker = ResourceLoader3.GetInstance();
            Stream resourceStream = ResourceLoader3.GetResourceStream();
            invoker.Invoke(resourceStream, ".#j1FMMm:\"", arguments);
        }

        DocumentOptions IRecordSource.GetOptions()
        {
            var arguments = new object[] { this };
            // The invoker's result is cast directly to DocumentOptions.
            return (DocumentOptions)ResourceLoader3.GetInstance().InvokeWithResult(ResourceLoader3.GetResourceStream(), "Z&O^%MMm:%", arguments);
        }
    }
}
