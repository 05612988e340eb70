namespace DraneZo.LowCode
{
    /// <summary>
    /// Представляет параметры для операции преобразования PdfToXls
    /// </summary>
    public sealed class PdfToXlsOptions : PdfConverterOptions
    {
        /// <summary>
        /// Выходные данные таблицы Excel
        /// </summary>
        public enum ExcelFormat
        {
            XMLSpreadSheet2003,
            XLSX,
            CSV,
            XLSM,
            ODS
        }

        private bool m_isMinimazeTheNumber;
        private bool m_isInsertBlank;
        private ExcelFormat m_excelFormat;

        /// <summary>
        /// Defaults give XLSX output with both flags off; set Format to choose CSV, ODS or another
        /// listed format.
        /// </summary>
        public PdfToXlsOptions()
        {
            //Параметр регулирует управление числом рабочих листов
            MinimizeTheNumberOfWorksheets = false;

           //Параметр для регулирования вставки пустого столбца
            InsertBlankColumnAtFirst = false;

            //Параметр может способствовать выбору между CSV и XLSX в этом случае.
            Format = ExcelFormat.XLSX;
        }

        public override string OperationName => "PdfToXLS";

        /// <summary>
        /// These flags only store values here; they take effect in the conversion that reads them.
        /// </summary>
        public bool MinimizeTheNumberOfWorksheets { get => m_isMinimazeTheNumber; set => m_isMinimazeTheNumber = value; }

        public bool InsertBlankColumnAtFirst { get => m_isInsertBlank; set => m_isInsertBlank = value; }

        public ExcelFormat Format { get => m_excelFormat; set => m_excelFormat = value; }
    }
}
