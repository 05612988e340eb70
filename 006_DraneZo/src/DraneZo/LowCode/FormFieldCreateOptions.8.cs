namespace DraneZo.LowCode;

/// <summary>
/// Defines options connected with new fields.
/// </summary>
public abstract class FormFieldCreateOptions : FormFieldOptions
{
    /// <summary>
    /// The page number is stored as given. No check against the document's page count happens here.
    /// </summary>
    private int _pageNum;
    private Rectangle _rect;

    /// <summary>
    /// Both values go through the setters, so construction and later changes store them the same
    /// way. Neither is validated.
    /// </summary>
    protected FormFieldCreateOptions(int pageNum, Rectangle rect)
    {
        SetPageNumber(pageNum);
        SetRect(rect);
    }
    
    /// <summary>
    /// Gets number of the page where fields need to be located at; read-only.
    /// </summary>
    internal int GetPageNumber()
    {
        return _pageNum;
    }

    /// <summary>
    /// Defines number of the page where fields need to be located at.
    /// </summary>
    internal void SetPageNumber(int pageNum)
    {
        _pageNum = pageNum;
    }
    
    /// <summary>
    /// Gets the bounding rectangle of the newly-created field; read-only.
    /// </summary>
    internal Rectangle GetRect()
    {
        return _rect;
    }
    
    /// <summary>
    /// Defines the bounding rectangle of the newly-created field.
    /// </summary>
    internal void SetRect(Rectangle rect)
    {
        _rect = rect;
    }
}
