using System;
using System.Collections.Generic;
using System.IO;
using DraneZo.Text;

namespace DraneZo.Comparison
{
    /// <summary>
    /// Generates a styled PDF document that visually represents differences between text or PDF sources.
    /// </summary>
    public class PdfOutputGenerator : IFileOutputGenerator, IReferenceHolder
    {
        /// <summary>
        /// The page settings used when generating the PDF output.
        /// </summary>
        private readonly PageInfo PageInfo;

        /// <summary>
        /// Generates the HTML representation of the diff operations.
        /// </summary>
        private readonly HtmlDiffOutputGenerator _htmlDiffOutputGenerator;

        private ItemPair _reference;

        internal Document document;

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfOutputGenerator"/> class.
        /// </summary>
        public PdfOutputGenerator()
        {
            // PageInfo stays null here, so the load options keep their own page settings.
            _htmlDiffOutputGenerator = new HtmlDiffOutputGenerator();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfOutputGenerator"/> class
        /// with the specified page information.
        /// </summary>
        /// <param name="pageInfo">
        /// Defines the page size and other layout settings used when loading HTML content.
        /// </param>
        public PdfOutputGenerator(PageInfo pageInfo)
        {
            _htmlDiffOutputGenerator = new HtmlDiffOutputGenerator();
            PageInfo = pageInfo;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfOutputGenerator"/> class
        /// with explicit text styling options for inserted, deleted, and unchanged content.
        /// </summary>
        /// <param name="textStyle">
        /// Defines the rendering style for inserted, deleted, unchanged text,
        /// and whether deleted text should be strike-through.
        /// </param>
        /// <param name="pageInfo">
        /// Defines the page size and other layout settings used when loading HTML content.
        /// </param>
        public PdfOutputGenerator(OutputTextStyle textStyle, PageInfo pageInfo)
        {
            // textStyle must not be null. A null member style keeps the HTML generator's default
            // for that kind of text.
            PageInfo = pageInfo;
            _htmlDiffOutputGenerator = new HtmlDiffOutputGenerator
            {
                StrikethroughDeleted = textStyle.StrikethroughDeleted
            };
            if (textStyle.DeletedStyle != null)
                _htmlDiffOutputGenerator.DeleteStyle = textStyle.DeletedStyle.ToHtmlStyle();
            if (textStyle.InsertedStyle != null)
                _htmlDiffOutputGenerator.InsertStyle = textStyle.InsertedStyle.ToHtmlStyle();
            if (textStyle.EqualStyle != null)
                _htmlDiffOutputGenerator.EqualStyle = textStyle.EqualStyle.ToHtmlStyle();
        }

        /// <summary>
        /// Generates a PDF document showing the differences between two text inputs.
        /// </summary>
        /// <param name="diffrences">
        /// Sequence of diff operations (insert, delete, equal) between the source texts.
        /// </param>
        /// <param name="targetFilePath">Absolute path to the resulting PDF file.</param>
        public void GenerateOutput(List<DiffOperation> diffrences, string targetFilePath)
        {
            string htmlMarkup = _htmlDiffOutputGenerator.GenerateOutput(diffrences);

            // Renders the whole HTML onto one page, so one diff list produces one page.
            HtmlLoadOptions htmlLoadOptions = new HtmlLoadOptions()
            {
                IsRenderToSinglePage = true,
            };
            if (PageInfo != null)
                htmlLoadOptions.PageInfo = PageInfo;
            
            using var htmlStream = new MemoryStream();
            using var htmlWriter = new StreamWriter(htmlStream);
            htmlWriter.Write(htmlMarkup);
            // Flush before rewinding. Text still buffered in the writer would otherwise be missing
            // from the stream the Document reads.
            htmlWriter.Flush();
            htmlStream.Position = 0;

            using (var htmlDocument = new Document(htmlStream, htmlLoadOptions))
            {
                htmlDocument.Save(targetFilePath);
            }
        }

        /// <summary>
        /// Генерация PDF с разбивкой групп на страницы.
        /// </summary>
        /// <param name="diffrences">Набор групп операций.</param>
        /// <param name="targetFilePath">Путь результирующего PDF.</param>
        public void GenerateOutput(List<List<DiffOperation>> diffrences, string targetFilePath)
        {
            HtmlLoadOptions htmlLoadOptions = new HtmlLoadOptions()
            {
                IsRenderToSinglePage = true,
            };
            if (PageInfo != null)
                htmlLoadOptions.PageInfo = PageInfo;

            using var combined = new Document();
            foreach (var group in diffrences)
            {
                string htmlMarkup = _htmlDiffOutputGenerator.GenerateOutput(group);
                using var htmlStream = new MemoryStream();
                using var htmlWriter = new StreamWriter(htmlStream);
                htmlWriter.Write(htmlMarkup);
                htmlWriter.Flush();
                htmlStream.Position = 0;
                // Each group is saved to a temporary file and reopened so its page can be added to
                // the combined document. The file is deleted only after the reopened document's
                // using block has closed.
                var tempPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                using (var res = new Document(htmlStream, htmlLoadOptions))
                    res.Save(tempPath);
                using (var src = new Document(tempPath))
                    combined.Pages.Add(src.Pages[1]);
                File.Delete(tempPath);
            }
            combined.Save(targetFilePath);
        }
        
        internal bool IsRenderingAllowed()
        {
            // With a reference set, an unlicensed state allows rendering only in RenderMode.Full,
            // and any licensed state allows it. Without a reference, one of the two license checks
            // must report Licensed.
            if (_reference != null)
            {
                var renderMode = (RenderMode)_reference.First;
                if (LicenseManager.LoadDefaultDocument() != LicenseStatus.Licensed)
                {
                    if (EvaluationManager.GetState() != EvaluationState.Licensed)
                    {
                        return renderMode == RenderMode.Full;
                    }
                }

                return true;
            }

            return LicenseManager.LoadDefaultDocument() == LicenseStatus.Licensed
                || EvaluationManager.GetState() == EvaluationState.Licensed;
        }
        
        void IReferenceHolder.SetReference(ItemPair reference)
        {
            // Passes this instance and the pair to an invoker built from embedded resources, which
            // picks its target by the string key. No code here assigns _reference directly.
            object[] arguments = new object[2];
            arguments[0] = this;
            arguments[1] = reference;
            ObjectInvoker invoker = EmbeddedResources.CreateInvoker();
            invoker.Invoke(EmbeddedResources.GetResourceStream(), "hG6pB8OuL:", arguments);
        }

        ItemPair IReferenceHolder.GetReference()
        {
            object[] arguments = new object[1];
            arguments[0] = this;
            return (ItemPair)EmbeddedResources.CreateInvoker().InvokeFunction(
                EmbeddedResources.GetResourceStream(), "@8BZo8OuL?", arguments);
        }
    }
}
