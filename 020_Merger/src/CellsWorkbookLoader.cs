using System.IO.Compression;
using Aspose.Cells;

/// <summary>
/// A spreadsheet conversion request that carries its Cells load options.
/// </summary>
internal sealed class CellsWorkbookLoader: ConversionRequestBase
{
	/// <summary>
	/// Contains the load options created for the request's format and input name.
	/// </summary>
	public LoadOptions LoadOptions;

	/// <summary>
	/// Initializes a new instance of the <see cref="CellsWorkbookLoader"/> class.
	/// </summary>
	/// <param name="fileFormat">The format of the input.</param>
	/// <param name="fileName">The name of the input.</param>
	public CellsWorkbookLoader (FileFormat2 fileFormat, string fileName): base(fileFormat, fileName)
	{
		// Every constructor builds the load options from the format and name held by the base
		// request, after the base constructor has stored them.
		LoadOptions = LoadOptionsFactory.CreateCellsLoadOptions (format, inputName);
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="CellsWorkbookLoader"/> class.
	/// </summary>
	/// <param name="fileFormat">The format of the input.</param>
	/// <param name="fileName">The name of the input.</param>
	/// <param name="flag">A flag passed on to the base request.</param>
	public CellsWorkbookLoader (FileFormat2 fileFormat, string fileName, bool flag): base(fileFormat, fileName, flag)
	{
		LoadOptions = LoadOptionsFactory.CreateCellsLoadOptions (format, inputName);
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="CellsWorkbookLoader"/> class.
	/// </summary>
	/// <param name="fileFormat">The format of the input.</param>
	/// <param name="fileName">The name of the input.</param>
	/// <param name="text">A text passed on to the base request.</param>
	/// <param name="flag">A flag passed on to the base request.</param>
	public CellsWorkbookLoader (FileFormat2 fileFormat, string fileName, string text, bool flag): base(fileFormat, fileName, text, flag)
	{
		LoadOptions = LoadOptionsFactory.CreateCellsLoadOptions (format, inputName);
	}
}
