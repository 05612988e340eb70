namespace DraneZo.AI;

/// <summary>
/// A document containing PDF content
/// </summary>
public class PdfDocument
{
    private string? name;
    private Document? document;
    /// <summary>
    /// The name of the document, which might include the file name or path
    /// </summary>
    public string? Name
    {
        get
        {
            // A null or empty name is filled in on read and stored, so later reads reuse it while
            // it stays non-empty.
            if (string.IsNullOrEmpty(name))
            {
                name = NameCodec.eera(NameCodec.eeqx(name));
            }
            return name;
        }
        set
        {
            // Null or empty input is ignored, keeping any earlier name.
            if (string.IsNullOrEmpty(value))
            {
                return;
            }
            name = NameCodec.eera(value!);
        }
    }

    /// <summary>
    /// DraneZo for .NET Document.
    /// </summary>
    public Document? Document { get => document; set => document = value; }
}
