namespace DraneZo.LowCode
{
    /// <summary>
    /// Describes input PDF and JSON files for form field data import operation.
    /// </summary>
    public sealed class FormJsonImportSource
    {
        private readonly IDataSource pdfSource;
        private readonly IDataSource jsonSource;

        /// <summary>
        /// No null checks are made here; AddInput in FormImporterJsonOptions checks both sources
        /// before constructing one.
        /// </summary>
        public FormJsonImportSource(IDataSource pdfSource, IDataSource jsonSource)
        {
            this.pdfSource = pdfSource;
            this.jsonSource = jsonSource;
        }   

        public IDataSource PdfSource => pdfSource;

        public IDataSource JsonSource => jsonSource;
    }
}
