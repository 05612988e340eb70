/// <summary>
/// Holds three bytes as a node of kind ByteTriple. WriteTo emits them through the writer's fluent
/// chain: a keyword, the first byte, a text separator, the second byte, a comma, the third byte and
/// a closing parenthesis. Clone builds a new instance from the same three bytes.
/// </summary>
internal sealed class ByteTriple : ResourceHolder4
{
    private byte _first;
    private byte _second;
    private byte _third;

    internal ByteTriple(byte first, byte second, byte third) : base(NodeKind10.ByteTriple)
    {
        _first = first;
        _second = second;
        _third = third;
    }

    internal byte GetFirst()
    {
        return _first;
    }

    internal byte GetSecond()
    {
        return _second;
    }

    internal byte GetThird()
    {
        return _third;
    }

    internal override void WriteTo(OutputWriter writer)
    {
        writer.WriteKeyword(StringDecoder2.GetString(1579582820))
            .WriteNumber(_first)
            .WriteText(StringDecoder2.GetString(1579581723))
            .WriteNumber(_second)
            .WriteChar(',')
            .WriteNumber(_third)
            .WriteChar(')');
    }

    internal override ResourceBase2 Clone()
    {
        return new ByteTriple(_first, _second, _third);
    }
}
