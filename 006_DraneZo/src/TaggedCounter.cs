/// <summary>
/// Error carrying an integer code beside the base cursor; ToString wraps a base-supplied value and
/// the code in fixed text.
/// </summary>
class TaggedCounter : ErrorBase2
{
    private int code;

    public TaggedCounter(int code, IIndexCursor cursor) : base(cursor)
    {
        this.code = code;
    }

    internal int GetCode() => code;

    internal void SetCode(int value)
    {
        code = value;
    }

    public override string ToString() => StringTable5.Lookup(-844754714) + __nad3d2b4c3bd7d116b939d13d() + StringTable5.Lookup(-844754906) + code + StringTable5.Lookup(-844758521);
}
