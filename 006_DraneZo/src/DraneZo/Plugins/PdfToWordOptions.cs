/*
 * Keeps the Word save format and recognition mode as public values and mirrors them into one
 * DocSaveOptions instance, which PdfWord passes to Document.Save. The property setters and the
 * two-argument constructor go through ApplySaveFormat and ApplyConversionMode, which record the
 * value and set the matching DocSaveOptions member.
 */
namespace DraneZo.Plugins;

public sealed class PdfToWordOptions : PdfConverterOptions
{
	private DocSaveOptions docSaveOptions;

	private SaveFormat saveFormat;

	private ConversionMode conversionMode;

	public override string OperationName => "ycw7v4_9pugph8nbeahbd4";

	public SaveFormat SaveFormat
	{
		get
		{
			return saveFormat;
		}
		set
		{
			ApplySaveFormat(value);
		}
	}

	public ConversionMode ConversionMode
	{
		get
		{
			return conversionMode;
		}
		set
		{
			ApplyConversionMode(value);
		}
	}

	/// <summary>
	/// The fields are assigned directly instead of through the Apply methods, so docSaveOptions
	/// keeps its own defaults for Format and Mode.
	/// </summary>
	public PdfToWordOptions()
	{
		docSaveOptions = new DocSaveOptions();
		saveFormat = SaveFormat.Doc;
		conversionMode = ConversionMode.TextBox;
	}

	public PdfToWordOptions(SaveFormat format, ConversionMode mode)
	{
		docSaveOptions = new DocSaveOptions();
		ApplySaveFormat(format);
		ApplyConversionMode(mode);
	}

	/// <summary>
	/// Returns the same instance every time, so later SaveFormat or ConversionMode changes also
	/// reach an instance fetched earlier.
	/// </summary>
	internal DocSaveOptions GetDocSaveOptions()
	{
		return docSaveOptions;
	}

	private void ApplySaveFormat(SaveFormat format)
	{
		saveFormat = format;
		// A value outside these cases is still recorded in saveFormat but leaves
		// docSaveOptions.Format unchanged.
		switch (format)
		{
		case SaveFormat.Doc:
			docSaveOptions.Format = DocSaveOptions.DocFormat.Doc;
			break;
		case SaveFormat.DocX:
			docSaveOptions.Format = DocSaveOptions.DocFormat.DocX;
			break;
		}
	}

	private void ApplyConversionMode(ConversionMode mode)
	{
		conversionMode = mode;
		switch (mode)
		{
		case ConversionMode.TextBox:
			docSaveOptions.Mode = DocSaveOptions.RecognitionMode.Textbox;
			break;
		case ConversionMode.Flow:
			docSaveOptions.Mode = DocSaveOptions.RecognitionMode.Flow;
			break;
		case ConversionMode.EnhancedFlow:
			docSaveOptions.Mode = DocSaveOptions.RecognitionMode.EnhancedFlow;
			break;
		}
	}
}
