/// <summary>
/// Reads and writes integer shape options held in a PropertyTable, keyed by numeric id. axwt reads
/// an id with a default, axwq writes one, and the indexer tests whether an id is present. Each
/// accessor is tied to the id it passes, not to its name. For example, AnchorTop() reads id 320,
/// which AnchorLeft(int) writes.
/// </summary>
internal sealed class ShapeOptions
{
    private Aspose.Cells.Drawing.Shape shape;

    private PropertyTable properties;

    internal ShapeOptions(Aspose.Cells.Drawing.Shape owner, PropertyTable table)
    {
        properties = table;
        shape = owner;
    }

    /// <summary>
    /// The no-argument AnchorLeft() returns the table itself, and every other member goes through
    /// it.
    /// </summary>
    internal PropertyTable AnchorLeft()
    {
        return properties;
    }

    /// <summary>
    /// Reads of ids 320 and 321 return 0 when the id is unset.
    /// </summary>
    internal int AnchorTop()
    {
        return AnchorLeft().axwt(320, 0);
    }

    internal void AnchorLeft(int value)
    {
        AnchorLeft().axwq(320, 0, value);
    }

    internal int AnchorRight()
    {
        return AnchorLeft().axwt(321, 0);
    }

    internal void AnchorTop(int value)
    {
        AnchorLeft().axwq(321, 0, value);
    }

    /// <summary>
    /// Reads of ids 322 and 323 return 21600 when the id is unset.
    /// </summary>
    internal int AnchorBottom()
    {
        return AnchorLeft().axwt(322, 21600);
    }

    internal void AnchorRight(int value)
    {
        AnchorLeft().axwq(322, 0, value);
    }

    internal int GetAnchorBottom()
    {
        return AnchorLeft().axwt(323, 21600);
    }

    internal void AnchorBottom(int value)
    {
        AnchorLeft().axwq(323, 0, value);
    }

    internal int GetOptionById(int id)
    {
        return AnchorLeft().axwt((ushort)id, 0);
    }

    internal int GetOption(ChartLabelStyle option)
    {
        return AnchorLeft().axwt((ushort)(int)option, 0);
    }

    internal void SetOption(ChartLabelStyle option, int value)
    {
        AnchorLeft().axwq((ushort)(int)option, 0, value);
    }

    /// <summary>
    /// True when the table's indexer returns non-null for the id, whatever value is stored.
    /// </summary>
    internal bool HasOption(ChartLabelStyle option)
    {
        return AnchorLeft()[(ushort)(int)option] != null;
    }

    internal bool HasOptionId(int id)
    {
        return AnchorLeft()[(ushort)id] != null;
    }

    /// <summary>
    /// Checks ids 320 through 335 and then 383, and returns true at the first one present.
    /// </summary>
    internal bool HasAnyOption()
    {
        for (int id = 320; id < 336; id++)
        {
            if (AnchorLeft()[(ushort)id] != null)
            {
                return true;
            }
        }
        return AnchorLeft()[(ushort)383] != null;
    }

    /// <summary>
    /// Counts only ids 327 through 335, which is nine ids, so the result ranges from 0 to 9.
    /// </summary>
    internal int CountOptions()
    {
        int count = 0;
        for (int id = 327; id < 336; id++)
        {
            if (AnchorLeft()[(ushort)id] != null)
            {
                count++;
            }
        }
        return count;
    }
}
