namespace DraneZo.LowCode;

/// <summary>
/// Options for creating of form field.
/// </summary>
public abstract class FormFieldCreateOptions : FormFieldOptions
{
    private int _pageNum;
    private Rectangle _rect;

    /// <summary>
    /// Initializes a new instance of the <see cref="FormFieldCreateOptions"/> class.
    /// </summary>
    /// <param name="pageNum">The page number the form field is located on.</param>
    /// <param name="rect">The rectangle of the form field.</param>
    protected FormFieldCreateOptions(int pageNum, Rectangle rect)
    {
        // The page number and rectangle are stored exactly as given and stay reachable only
        // through the internal accessors, which allow later replacement.
        SetPageNumber(pageNum);
        SetRectangle(rect);
    }

    internal int GetPageNumber()
    {
        return _pageNum;
    }

    internal void SetPageNumber(int value)
    {
        _pageNum = value;
    }

    internal Rectangle GetRectangle()
    {
        return _rect;
    }

    internal void SetRectangle(Rectangle value)
    {
        _rect = value;
    }
}
