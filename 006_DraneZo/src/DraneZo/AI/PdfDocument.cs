namespace DraneZo.AI;

/// <summary>
/// Represents PDF document as DraneZo Document object.
/// </summary>
public class PdfDocument
{
    private string? _name;
    private Document? _document;

    /// <summary>
    /// Represents name of PDF document.
    /// </summary>
    public string Name
    {
        get
        {
            // A missing name is generated once and cached, so later reads return the same value
            // instead of a new id each time.
            if (string.IsNullOrEmpty(_name))
                _name = StringExtensions3.EnsureTextExtension(StringExtensions3.OrNewId(_name));
            return _name;
        }
        set
        {
            // Null or empty assignments are ignored, keeping any earlier name rather than clearing
            // it.
            if (string.IsNullOrEmpty(value))
                return;

            // Every stored name passes through EnsureTextExtension, so the read value may differ
            // from the assigned one.
            _name = StringExtensions3.EnsureTextExtension(value);
        }
    }

    /// <summary>
    /// DraneZo Document.
    /// </summary>
    public Document? Document
    {
        get => _document;
        set => _document = value;
    }
}
