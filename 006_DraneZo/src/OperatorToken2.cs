/*
 * Token with a fixed key from StringDecoder2 that always reports itself as selected and prints
 * that key through AppendIndex.
 */
using System.Runtime.CompilerServices;

internal sealed class OperatorToken2 : IndexedItem4
{
    [SpecialName]
    public override string GetKey()
    {
        return StringDecoder2.GetString(1581197246);
    }

    [SpecialName]
    public override bool IsSelected()
    {
        return true;
    }

    public override string ToString()
    {
        return AppendIndex(StringDecoder2.GetString(1581197246));
    }
}
