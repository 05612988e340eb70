/// <summary>
/// Mutable holder for three integer margins, left, top and bottom, each with a getter and a setter.
/// The constructor defaults left to 8 and top and bottom to 0 through the setters. There is no
/// right margin field.
/// </summary>
internal sealed class PageMargins2
{
    // Fields
    private int leftMargin;
    private int topMargin;
    private int bottomMargin;

    // Constructors
    internal PageMargins2()
    {
        this.SetLeftMargin(8);
        this.SetTopMargin(0);
        this.SetBottomMargin(0);
    }

    // Properties
    internal int GetLeftMargin()
    {
        return this.leftMargin;
    }

    internal void SetLeftMargin(int value)
    {
        this.leftMargin = value;
    }

    internal int GetTopMargin()
    {
        return this.topMargin;
    }

    internal void SetTopMargin(int value)
    {
        this.topMargin = value;
    }

    internal int GetBottomMargin()
    {
        return this.bottomMargin;
    }

    internal void SetBottomMargin(int value)
    {
        this.bottomMargin = value;
    }
}
