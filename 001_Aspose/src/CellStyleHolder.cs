/*
 * Keeps two integer values, both starting at zero, and an optional Style whose font it returns.
 */
using Aspose.Cells;

internal sealed class CellStyleHolder
{
    private int firstValue;

    private int secondValue;

    private Style style;

    public CellStyleHolder(WorksheetCollection worksheets)
    {
        this.firstValue = 0;
        this.secondValue = 0;
    }

    /// <summary>
    /// Returns null until SetStyle has stored a non-null style, and otherwise returns that style's
    /// font.
    /// </summary>
    public Font GetFont()
    {
        if (this.style != null)
        {
            return this.style.Font;
        }
        return null;
    }

    public void SetStyle(Style value)
    {
        this.style = value;
    }

    public int GetFirstValue()
    {
        return this.firstValue;
    }

    public void SetFirstValue(int value)
    {
        this.firstValue = value;
    }

    public int GetSecondValue()
    {
        return this.secondValue;
    }

    public void SetSecondValue(int value)
    {
        this.secondValue = value;
    }
}
