/// <summary>
/// Represents an ASN.1 SEQUENCE (tag 0x30) whose first child is an object identifier and whose
/// second child is an operand. Both constructors cache the decoded identifier string and the second
/// child, which is null when it is not an AsnElement. GetDisplayName resolves the cached identifier
/// through AsnEncoding.ResolveOidName.
/// </summary>
internal class TaggedOperand : AsnElement {
    private string oid;
    private AsnElement operand;
    public TaggedOperand(string type, AsnElement value) {
        this.SetTagByte(0x30);
        this.AddChild(new AsnElement(Asn1Tag.ObjectIdentifier, AsnEncoding.EncodeObjectIdentifier(type)));
        this.AddChild(value);
        this.oid = this[0].DecodeObjectIdentifier();
        this.operand = this[1] as AsnElement;
    }
    public TaggedOperand(AsnElement source) : base(source) {
        this.oid = this[0].DecodeObjectIdentifier();
        this.operand = this[1] as AsnElement;
    }
    public string GetRawName() => 
        this.oid;

    public string GetDisplayName() => 
        AsnEncoding.ResolveOidName(this.oid);

    public AsnElement GetOperand() => 
        this.operand;
}
