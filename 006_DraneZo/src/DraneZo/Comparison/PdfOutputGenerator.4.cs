/*
 * Turns diff operations into PDF files by first rendering them as HTML with an
 * HtmlDiffOutputGenerator and then loading that HTML as a Document rendered onto a single page. An
 * optional PageInfo is applied to the load options. An OutputTextStyle is translated into the HTML
 * generator's styles and its strikethrough setting. The nested-list overload makes one such page
 * per inner list: it saves each page to a temporary file, reads back the first page into a
 * combined document, and deletes the file.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace DraneZo.Comparison
{
    public class PdfOutputGenerator :  IFileOutputGenerator
    {

        private PageInfo _pageSettings;



        private readonly HtmlDiffOutputGenerator _htmlGenerator;

        private ComparisonContext _comparisonContext;

        internal Document outputDocument;
        


        public PdfOutputGenerator()
        {
            _htmlGenerator = new HtmlDiffOutputGenerator();
            
        }

        public PdfOutputGenerator(PageInfo pageInfo)
        {
            _htmlGenerator = new HtmlDiffOutputGenerator();
            _pageSettings = pageInfo;
        }

        /// <summary>
        /// textStyle is dereferenced and must not be null. A null style inside it leaves the HTML
        /// generator's own style for that kind of text in place.
        /// </summary>
        public PdfOutputGenerator(OutputTextStyle textStyle, PageInfo pageInfo)
        {
            _pageSettings = pageInfo;

            _htmlGenerator = new HtmlDiffOutputGenerator
            {
                StrikethroughDeleted = textStyle.StrikethroughDeleted
            };

            if (textStyle.DeletedStyle != null)
                _htmlGenerator.DeleteStyle = textStyle.DeletedStyle.IntoHTMLStyle();
            

            if (textStyle.InsertedStyle != null)
                _htmlGenerator.InsertStyle = textStyle.InsertedStyle.IntoHTMLStyle();

            if (textStyle.EqualStyle != null)
                _htmlGenerator.EqualStyle = textStyle.EqualStyle.IntoHTMLStyle();
        }


        /// <summary>
        /// Generates pdf overview of differences.
        /// </summary>
        /// <param name="diffrences">Results from <see cref="ITextComparer"/> implemented "compare" method.</param>
        public void GenerateOutput(List<DiffOperation> diffrences, string targetFilePath)
        {
            var htmlResult = _htmlGenerator.GenerateOutput(diffrences);
            var htmlStream = new MemoryStream();
            // Disposing the writer at the end of the method also disposes the underlying
            // MemoryStream.
            using var htmlStreamWriter = new StreamWriter(htmlStream);

            var options = new HtmlLoadOptions
            {
                IsRenderToSinglePage = true,
            };

            if (_pageSettings != null)
                options.PageInfo = _pageSettings;

            htmlStreamWriter.Write(htmlResult);
            // Flush pushes the buffered text into the stream, and resetting Position lets the
            // Document read it from the start. Without either step the loader would see an empty
            // or exhausted stream.
            htmlStreamWriter.Flush();
            htmlStream.Position = 0;

            using var document = new Document(htmlStream, options);
            document.Save(targetFilePath);
                
        }
        
        public void GenerateOutput(List<List<DiffOperation>> diffrences, string targetFilePath)
        {
            using var pdfResult = new Document();
            var htmlOptions = new HtmlLoadOptions
            {
                IsRenderToSinglePage = true
            };

            if (_pageSettings != null)
                htmlOptions.PageInfo = _pageSettings;

            foreach (var pageDiff in diffrences)
            {
                var htmlResult = _htmlGenerator.GenerateOutput(pageDiff);
                var htmlStream = new MemoryStream();
                using var htmlStreamWriter = new StreamWriter(htmlStream);
                
                htmlStreamWriter.Write(htmlResult);
                htmlStreamWriter.Flush();
                htmlStream.Position = 0;
                
                var tempPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

                using (var tempDocument = new Document(htmlStream, htmlOptions))
                {
                    tempDocument.Save(tempPath);
                }
                
                // Pages is 1-based, so Pages[1] is the single page reopened from the saved
                // temporary file.
                using (var tempDocument = new Document(tempPath))
                {
                    pdfResult.Pages.Add(tempDocument.Pages[1]);
                }
                
                // The temporary file is removed once its page has been added. An empty outer list
                // saves a document with no pages.
                File.Delete(tempPath);
            }
            
            pdfResult.Save(targetFilePath);
        }

        /// <summary>
        /// When a comparison context is present, returns true if either the license settings or the
        /// execution mode is enabled, and otherwise only when the context's state is Active.
        /// Without a context, returns true exactly when one of the two is enabled.
        /// </summary>
        internal bool RequiresSeparatePages()
        {
            if (_comparisonContext != null)
            {
                var state = (ComparisonState)_comparisonContext.amaz;

                if (LicenseManager.LoadSettings() != LicenseSettings.Enabled &&
                    ProxyDispatcher.LoadValue() != ExecutionMode.Enabled)
                {
                    return state == ComparisonState.Active;
                }

                return true;
            }

            return LicenseManager.LoadSettings() == LicenseSettings.Enabled ||
                   ProxyDispatcher.LoadValue() == ExecutionMode.Enabled;
        }
    }
}
