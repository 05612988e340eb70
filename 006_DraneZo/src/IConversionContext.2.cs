/// <summary>
/// Read-only view of a conversion run: the target PDF format, document, options, log, writer
/// factory, flags and validator, plus whether validation and auto-correction are on.
/// </summary>
internal interface IConversionContext {
	// Метаданные: Методы
	DraneZo.PdfFormat GetFormat();
	DraneZo.Document GetDocument();
	bool IsValidationEnabled();
	bool IsAutoCorrectionEnabled();
	ITableLayout GetLayout();
	DraneZo.PdfFormatConversionOptions GetOptions();
	egy GetLog();
	IWriterFactory GetWriterFactory();
	IFlagSet2 GetFlags();
	egb GetValidator();
}
