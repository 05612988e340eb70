/*
 * Reads and writes two actions under keys "O" and "C" through the inherited GetValue and SetValue.
 */
namespace DraneZo;

public class PageActionCollection : BaseActionCollection
{
    public DraneZo.Annotations.PdfAction OnOpen
    {
        // The hard cast lets null through but throws InvalidCastException for a stored value of
        // another type.
        get => (DraneZo.Annotations.PdfAction)GetValue("O");
        set => SetValue("O", value);
    }

    public DraneZo.Annotations.PdfAction OnClose
    {
        get => (DraneZo.Annotations.PdfAction)GetValue("C");
        set => SetValue("C", value);
    }
}
