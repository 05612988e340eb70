/*
 * Turns the public SaveFormat and ConversionMode choices into settings on a DocSaveOptions object,
 * which it keeps and hands out through GetDocSaveOptions. The property setters and the
 * two-argument constructor go through Format and Mode, so the stored value and the DocSaveOptions
 * are updated together.
 */
namespace DraneZo.LowCode;

public sealed class PdfToDocOptions : PdfConverterOptions
{
    private DocSaveOptions options;
    
    /// <summary>
    /// Assigns the fields directly instead of calling Format and Mode, so the DocSaveOptions keeps
    /// its own initial Format and Mode values.
    /// </summary>
    public PdfToDocOptions()
    {
        options = new DocSaveOptions();
        format = SaveFormat.Doc;
        mode = ConversionMode.TextBox;  
    }

    public PdfToDocOptions(SaveFormat format, ConversionMode mode)
    {
        options = new DocSaveOptions();
        Format(format);
        Mode(mode);
    }
    
    internal DocSaveOptions GetDocSaveOptions()
    {
        return options;
    }

    private SaveFormat format;

    public SaveFormat SaveFormat
    {
        get => format;
        set => Format(value);
    }
    

    private ConversionMode mode;

    public ConversionMode ConversionMode
    {
        get => mode;
        set => Mode(value);
    }

    public override string OperationName => "pdf_to_doc";

    /// <summary>
    /// The field is recorded for every value. Only DocX and Doc change options.Format, and any
    /// other value leaves it as it was.
    /// </summary>
    private void Format(SaveFormat format)
    {
        this.format = format;
        switch (format)
        {
            case SaveFormat.DocX:
                options.Format = DocSaveOptions.DocFormat.DocX;
                break;
            case SaveFormat.Doc:
                options.Format = DocSaveOptions.DocFormat.Doc;
                break;
        }
    }

    /// <summary>
    /// As with Format, only the three listed modes change options.Mode, while the field always
    /// takes the new value.
    /// </summary>
    private void Mode(ConversionMode mode)
    {
        this.mode = mode;
        switch (mode)
        {
            case ConversionMode.TextBox:
                options.Mode = DocSaveOptions.RecognitionMode.Textbox;
                break;
            case ConversionMode.EnhancedFlow:
                options.Mode = DocSaveOptions.RecognitionMode.EnhancedFlow;
                break;
            case ConversionMode.Flow:
                options.Mode = DocSaveOptions.RecognitionMode.Flow;
                break;
        }
    }
}
