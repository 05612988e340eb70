using ZenbeMex;
using ZenbeMex.Layout;
using System.IO;

namespace GalnoRas.Merger
{
    sealed class WordsLayoutSwapper : DocumentExporter, IStreamProcessor {
    

        #region Public Methods

        /// <summary>
        /// Processes Word document stream and returns result stream.
        /// </summary>
        /// <param name="input">Word document stream.</param>
        /// <param name="options">Processing options.</param>
        /// <returns>Result stream.</returns>
        public Stream Process(Stream input, PageRange options)
        {
            var loadOptions = new WordsLoadOptions(options.GetFormat(), options.GetName(), false);
            var handler = new WordsDocumentLoader(input, loadOptions);
            Document doc = handler.document;

            LayoutCollector lc = new LayoutCollector(doc);
            doc.UpdatePageLayout();

            PageExtractor swaper = new PageExtractor(lc);
            Document res = null;

            for (int i = 1; i <= doc.PageCount; i++)
            {
                Document page;
                if (i == options.GetStartPage())
                    page = swaper.GetPage(options.GetEndPage());
                else if (i == options.GetEndPage())
                    page = swaper.GetPage(options.GetStartPage());
                else
                    page = swaper.GetPage(i);

                res = DocumentExporter.AppendDocument(res, page);
            }

            // prevent 'Die'-ing of layout collector
            lc.Document = null;

            res = DocumentExporter.LimitPages(res);
            MemoryStream output = DocumentExporter.ExportToStream(options.GetFormat(), res);

            return License.CheckLicense()
                ? output
                : DocumentExporter.ConvertStream(output, options.GetFormat(), options.GetName());
        }
        #endregion
    }
}
