/*
 * Holds the page number and rectangle shared by all field creation options; the constructor stores
 * both through the internal setters, which keep the values exactly as given.
 */
namespace DraneZo.LowCode;

public abstract class FormFieldCreateOptions : FormFieldOptions
{
    private int _pageNum;
    private Rectangle _rect;

    protected FormFieldCreateOptions(int pageNum, Rectangle rect)
    {
        SetPageNumber(pageNum);
        SetRectangle(rect);
    }

    internal int GetPageNumber()
    {
        return _pageNum;
    }

    internal void SetPageNumber(int pageNum)
    {
        _pageNum = pageNum;
    }

    internal Rectangle GetRectangle()
    {
        return _rect;
    }

    internal void SetRectangle(Rectangle rect)
    {
        _rect = rect;
    }
}
