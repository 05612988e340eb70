/// <summary>
/// Passes the base class one of three inputs: a block's content as a collection, a source's
/// identity bytes, encoding and parameter value, or an operand converted to key info.
/// </summary>
internal sealed class DataSourceAdapter : KeyParameters4
{
    public DataSourceAdapter(BodyBlock block) : base(Asn1Collection.FromObject(block.GetContent())) { }

    public DataSourceAdapter(DataSource source)
        : base(KeyConverter3.GetKeyBytesFromIdentity(source), new ElementCollection3(new ByteBuffer7(source.GetEncoded())), source.GetParameters().GetValue()) { }

    public DataSourceAdapter(FlagOperand operand) : base(KeyConverter3.ToPublicKeyInfo(operand)) { }
}
