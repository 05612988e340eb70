/*
 * Represents a semicolon value that writes a separator when applied and returns index 0 for every
 * name passed to LookupIndex; ToString appends ';' to its looked-up name.
 */
using System.Text;

internal sealed class SemicolonToken : ValueBase3
{
    public override string GetName()
    {
        return StringTable5.Lookup(-844203720);
    }

    public override int LookupIndex(string name)
    {
        return 0;
    }

    public override void Apply(RenderContext2 context)
    {
        context.GetWriter().WriteSeparator();
    }

    public override string ToString()
    {
        StringBuilder builder = new StringBuilder(StringTable5.Lookup(-844203720));
        builder.Append(';');
        return builder.ToString();
    }
}
