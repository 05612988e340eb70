/*
 * Holds one boolean and shows it as a grid source with no rows and a single column. The column is
 * labelled by a table string, and its value is GetDescription, which returns one of two table
 * strings depending on the flag.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Drawing.Text;

internal sealed class FlagValue : IGridSource, IDescribed
{
    private bool flag;
    /// <summary>
    /// Only 1 gives true; 0, 2 and -1 all give false.
    /// </summary>
    internal FlagValue(int value)
    {
        this.flag = value == 1;
    }
    internal FlagValue(bool value)
    {
        this.flag = value;
    }
    public bool GetFlag()
    {
        return this.flag;
    }

    public void SetFlag(bool value)
    {
        this.flag = value;
    }

    public ValueEntry[] GetColumns()
    {
        ValueEntry[] columns = new ValueEntry[1];
        columns[0] = new ValueEntry(StringTable2.GetString2(2122293749), this.GetDescription());
        return columns;
    }

    public ChildEntry[] GetRows()
    {
        return new ChildEntry[0];
    }

    public string GetDescription()
    {
        if (this.flag)
        {
            return StringTable2.GetString2(2122275285);
        }

        return StringTable2.GetString2(2122275307);
    }
}
