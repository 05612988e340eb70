/*
 * Holds one PDF source and the JSON source whose values are imported into it; both are fixed at
 * construction.
 */
namespace DraneZo.LowCode;

public sealed class FormJsonImportSource
{
	private readonly IDataSource pdfSource;

	private readonly IDataSource jsonSource;

	public IDataSource PdfSource => pdfSource;

	public IDataSource JsonSource => jsonSource;

	public FormJsonImportSource(IDataSource pdfSource, IDataSource jsonSource)
	{
		this.pdfSource = pdfSource;
		this.jsonSource = jsonSource;
	}
}
