/*
 * Declares a table element that exposes a read-only Rectangle.
 */
namespace DraneZo.Text
{
    public interface ITableElement
    {
        Rectangle Rectangle {
            get;
        }
    }
}
