/*
 * Immutable pair of a PDF source and the JSON source whose values are imported into it; it stores
 * what it is given and does no null checks of its own.
 */
namespace DraneZo.LowCode
{
    public sealed class FormJsonImportSource
    {
        private readonly IDataSource pdfSource;

        private readonly IDataSource jsonSource;

        public FormJsonImportSource(IDataSource pdfSource, IDataSource jsonSource)
        {
            this.pdfSource = pdfSource;
            this.jsonSource = jsonSource;
        }

        public IDataSource PdfSource => pdfSource;

        public IDataSource JsonSource => jsonSource;
    }
}
