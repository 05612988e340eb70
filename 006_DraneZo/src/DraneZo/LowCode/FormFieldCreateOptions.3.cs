/*
 * Base for field-creation settings, adding the target page number and rectangle to the shared
 * field options. Values are stored without checks and can be replaced later through the internal
 * setters.
 */
namespace DraneZo.LowCode
{
    public abstract class FormFieldCreateOptions : FormFieldOptions
    {
        private int _pageNumber;
        private Rectangle _rectangle;

        protected FormFieldCreateOptions(int pageNum, Rectangle rect)
        {
            SetPageNumber(pageNum);
            SetRect(rect);
        }

        internal int GetPageNumber() => _pageNumber;
        internal void SetPageNumber(int pageNum) => _pageNumber = pageNum;

        internal Rectangle GetRect() => _rectangle;
        internal void SetRect(Rectangle rect) => _rectangle = rect;
    }
}
