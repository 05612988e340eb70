using System.Text.Json.Serialization;

namespace DraneZo.AI;

/// <summary>
/// Represents an OpenAI PDF document. The document can be specified by name or by providing a document object.
/// </summary>
public class PdfDocument
{
    private string _name;
    private Document _document;

    /// <summary>
    /// Gets a document name. Can be empty.
    /// </summary>
    public string Name
    {
        get
        {
            // When no name is stored, one is produced through NameFormatter and cached in _name,
            // so later reads return it.
            if (string.IsNullOrEmpty(_name))
            {
                _name = NameFormatter.cymn(NameFormatter.cymk(_name));
            }

            return _name;
        }
        set
        {
            // Null or empty values are ignored, so a name once set cannot be cleared through this
            // setter.
            if (string.IsNullOrEmpty(value)) 
                return;

            _name = NameFormatter.cymn(value);
        }
    }

    /// <summary>
    /// Gets the pdf document for the OpenAI assistant to read.
    /// </summary>
    public Document Document { get => _document; set => _document = value; }
}
