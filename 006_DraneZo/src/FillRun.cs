/// <summary>
/// Stores one run's layout numbers (column count, offsets, spacing, kind, code and variant) with
/// getters for most of them. The constructor hands options, kind, position and size to the base
/// class and forces the variant to 0 whenever code is 75.
/// </summary>
internal sealed class FillRun : ImageItemBase
{
    public int Columns;

    public float OffsetX;

    public float OffsetY;

    public float Spacing;

    public int Kind;

    public int Code;

    public int Variant;

    public FillRun(StyleOptions2 options, float x, float y, float size, string text, int kind, int columns, int variant, int code) : base(options, kind, x, y, size)
    {
        Columns = columns;
        Kind = kind;
        Code = code;
        if (code == 75)
        {
            variant = 0;
        }

        Variant = variant;
    }
    public int GetBaseIndex()
    {
        return aimi;
    }

    public int GetColumns()
    {
        return Columns;
    }

    public int GetCode()
    {
        return Code;
    }

    public int GetVariant()
    {
        return Variant;
    }
}
