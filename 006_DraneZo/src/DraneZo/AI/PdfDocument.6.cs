namespace DraneZo.AI;

using System.Linq;

/// <summary>
/// Represents a PDF document by its name and associated <see cref="Document"/> object.
/// </summary>
public class PdfDocument
{
    private string name;
    private Document document;
   
    /// <summary>
    /// Gets or sets the name of the PDF document, extracted from Document if not set manually.
    /// </summary>
    public string Name
    {
        // The derived name is cached in the field. "C:\docs\a.pdf" gives "a.pdf". The result is
        // null when Document or FileName is null.
        get => string.IsNullOrEmpty(name) ? name = Document?.FileName?.Split('\\').Last() : name;
        set
        {
            // Null or empty input is ignored, so a set name cannot be cleared this way.
            if (string.IsNullOrEmpty(value))
                return;
            
            name = value.Split('\\').Last();
        }
    }

    /// <summary>
    /// Gets or sets the associated <see cref="Document"/> object representing the PDF content.
    /// </summary>
    public Document Document
    {
        get => document;
        set => document = value;
    }
}
