/*
 * Describes a custom tool option for the shared parser base: its key name, the Custom value kind,
 * no output created by default, and PDF file as the initial value. A static dictionary maps IO
 * type names to palette values for PDF, XLSX, DOCX, PPTX, EPUB and HTML, each in a file and a
 * stream form. It is filled once by the static constructor, and GetDataSourceTypeDictionary hands
 * that same instance to every caller.
 */
using DraneZo.LowCode;
using DraneZo.Structured;

internal sealed class OperationDescriptor : NamedValueParser
{
	private static Registry2<CssValue3> DataSourceTypeDictionary { get; set; }

	static OperationDescriptor()
	{
		// Twelve entries are added, one file and one stream form per format, each IO type name
		// paired with the palette value of the same name.
		DataSourceTypeDictionary = new Registry2<CssValue3>();
		DataSourceTypeDictionary.Add(StructuredInterop.Names.IOType.FilePdf, ValueCatalog.Palette.FilePdf);
		DataSourceTypeDictionary.Add(StructuredInterop.Names.IOType.StreamPdf, ValueCatalog.Palette.StreamPdf);
		DataSourceTypeDictionary.Add(StructuredInterop.Names.IOType.FileXlsx, ValueCatalog.Palette.FileXlsx);
		DataSourceTypeDictionary.Add(StructuredInterop.Names.IOType.StreamXlsx, ValueCatalog.Palette.StreamXlsx);
		DataSourceTypeDictionary.Add(StructuredInterop.Names.IOType.FileDocx, ValueCatalog.Palette.FileDocx);
		DataSourceTypeDictionary.Add(StructuredInterop.Names.IOType.StreamDocx, ValueCatalog.Palette.StreamDocx);
		DataSourceTypeDictionary.Add(StructuredInterop.Names.IOType.FilePptx, ValueCatalog.Palette.FilePptx);
		DataSourceTypeDictionary.Add(StructuredInterop.Names.IOType.StreamPptx, ValueCatalog.Palette.StreamPptx);
		DataSourceTypeDictionary.Add(StructuredInterop.Names.IOType.FileEpub, ValueCatalog.Palette.FileEpub);
		DataSourceTypeDictionary.Add(StructuredInterop.Names.IOType.StreamEpub, ValueCatalog.Palette.StreamEpub);
		DataSourceTypeDictionary.Add(StructuredInterop.Names.IOType.FileHtml, ValueCatalog.Palette.FileHtml);
		DataSourceTypeDictionary.Add(StructuredInterop.Names.IOType.StreamHtml, ValueCatalog.Palette.StreamHtml);
	}

	public override string GetKeyName()
	{
		return StructuredInterop.Names.Tool.CustomToolName;
	}

	public override ValueKind2 GetValueType()
	{
		return ValueKind2.Custom;
	}

	public override bool GetCreateOutputByDefault()
	{
		return false;
	}

	public override CssValue3 GetInitialValue()
	{
		// Matches the first registered entry, so the default is a PDF file source.
		return ValueCatalog.Palette.FilePdf;
	}

	public override Registry2<CssValue3> GetDataSourceTypeDictionary()
	{
		return DataSourceTypeDictionary;
	}
}
