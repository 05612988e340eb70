/// <summary>
/// Decodes an ASN.1 element's three children: an object identifier, a tagged operand, and the third
/// child's encoded content.
/// </summary>
internal sealed class ResourceEntry6
{
    internal readonly string ObjectId;
    internal readonly TaggedOperand Info;
    internal readonly byte[] Payload;

    internal ResourceEntry6(AsnElement element)
    {
        this.ObjectId = element[0].DecodeObjectIdentifier();
        this.Info = new TaggedOperand(element[1]);
        this.Payload = element[2].EncodeContent();
    }
}
