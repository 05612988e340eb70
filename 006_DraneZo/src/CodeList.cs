/*
 * A ValueRange over two longs that also keeps ushort codes; Read loads base state from the stream,
 * then replaces the code list.
 */
using System.Collections.Generic;

internal sealed class CodeList : ValueRange
{
    private List<ushort> codes = new List<ushort>();

    internal CodeList(long a, long b) : base(a, b)
    {
    }

    internal int GetCodeCount()
    {
        return codes.Count;
    }

    internal ushort[] ToCodeArray()
    {
        return codes.ToArray();
    }

    public override void Read(SerializationStream a)
    {
        a.gamb(this.fymw);
        codes = fymz(a);
    }
}
