namespace DraneZo.LowCode;

/// <summary>
/// Provides convert settings for Pdf To Doc converter.
/// </summary>
public sealed class PdfToDocOptions : PdfConverterOptions
{
    private DocSaveOptions _saveOptions;
    private SaveFormat _format;
    private ConversionMode _mode;
    
    /// <summary>
    /// Initializes the default options for converting PDF documents to Microsoft Word format.
    /// Use this parameterless constructor when no specific formatting or mode options are required.
    /// </summary>
    public PdfToDocOptions()
    {
        _saveOptions = new DocSaveOptions();
        _format = SaveFormat.Doc;
        _mode = ConversionMode.TextBox;
    }

    /// <summary>
    /// Initializes a new instance of the PdfToDocOptions class with the specified output format and conversion mode.
    /// Use this constructor to customize how PDF content is converted to DOC or DOCX format, including layout and
    /// formatting preservation options.
    /// </summary>
    /// <param name="format">The target document format to use when saving the converted file. Specify SaveFormat.Doc for legacy Word
    /// documents or SaveFormat.DocX for modern Word documents.</param>
    /// <param name="mode">The conversion mode that determines how text and layout are handled during conversion. Choose ConversionMode.TextBox
    /// to use text boxes for layout or ConversionMode.Flow to preserve the flow structure of the original PDF.</param>
    public PdfToDocOptions(SaveFormat format, ConversionMode mode)
    {
        // Assigns through the properties so that _saveOptions gets the matching format and
        // recognition mode.
        _saveOptions = new DocSaveOptions();
        this.SaveFormat = format;
        this.ConversionMode = mode;
    }

    /// <summary>
    /// Returns the live instance, so later SaveFormat or ConversionMode changes are visible to
    /// anyone holding it.
    /// </summary>
    internal DocSaveOptions GetDocSaveOptions()
    {
        return _saveOptions;
    }

    /// <summary>
    /// Gets or sets the document format to use when saving content.
    /// </summary>
    public SaveFormat SaveFormat
    {
        get => _format;
        set => SetupSaveFormat(value);
    }
    
    /// <summary>
    /// Gets or sets the conversion mode used when converting to Word format.
    /// </summary>
    public ConversionMode ConversionMode
    {
        get => _mode;
        set => SetConversionMode(value);
    }

    public override string OperationName => "PdfToDoc";

    private void SetupSaveFormat(SaveFormat value)
    {
        // The value is recorded even when it has no case below. In that case _saveOptions.Format
        // keeps its previous value, and the property can then report a format the save options do
        // not use.
        _format = value;

        switch (value)
        {
            case SaveFormat.Doc:
                _saveOptions.Format = DocSaveOptions.DocFormat.Doc;
                break;
            case SaveFormat.DocX:
                _saveOptions.Format = DocSaveOptions.DocFormat.DocX;
                break;
            default:
                return;
        }
    }

    private void SetConversionMode(ConversionMode value)
    {
        // The value is recorded even when it has no case below. In that case _saveOptions.Mode
        // keeps its previous value.
        _mode = value;

        switch (value)
        {
            case ConversionMode.TextBox:
                _saveOptions.Mode = DocSaveOptions.RecognitionMode.Textbox;
                break;
            case ConversionMode.Flow:
                _saveOptions.Mode = DocSaveOptions.RecognitionMode.Flow;
                break;
            case ConversionMode.EnhancedFlow:
                _saveOptions.Mode = DocSaveOptions.RecognitionMode.EnhancedFlow;
                break;
            default:
                return;
        }
    }
}
