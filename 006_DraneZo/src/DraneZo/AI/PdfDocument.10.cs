namespace DraneZo.AI;

/// <summary>
/// Represents a PDF document in AI.
/// </summary>
public class PdfDocument
{
    private string name;

    /// <summary>
    /// Gets or sets the name of the PDF document.
    /// </summary>
    public string Name
    {
        get
        {
            if (string.IsNullOrEmpty(name))
            {
                name = StringCodec.Encode(StringCodec.Decode(name));
            }
            return name;
        }
        set
        {
            // Null or empty input is ignored, so an existing name cannot be cleared through this
            // setter. Other values are stored encoded.
            if (string.IsNullOrEmpty(value))
            {
                return;
            }
            name = StringCodec.Encode(value);
        }
    }

    /// <summary>
    /// Gets or sets the Pdf document.
    /// </summary>
    public Document Document { get; set; }
}
