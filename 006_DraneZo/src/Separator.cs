/*
 * A value whose name comes from the string table. Its ordinal is 0 for any name, rendering it
 * makes one call on the context, and its text is the name followed by a semicolon.
 */
using System.Text;

internal sealed class Separator : ValueBase3
{
    public override string GetKeyName()
    {
        return StringTable5.Lookup(-844203754);
    }

    public override int GetOrdinal(string name)
    {
        return 0;
    }

    public override void Accept(RenderContext2 context)
    {
        context.__nb905b5d755922750d24dffae().__n476dd6e8d525e1e29da07ba1();
    }

    public override string ToString()
    {
        StringBuilder stringBuilder = new StringBuilder(GetKeyName());
        stringBuilder.Append(';');
        return stringBuilder.ToString();
    }
}
