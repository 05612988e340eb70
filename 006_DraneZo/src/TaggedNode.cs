/// <summary>
/// Asn1Node with two children, a label and a value. The key constructor calls ebgf(48), then adds
/// an ObjectIdentifier node built from PdfTextEncoder.fjnx(key), then the value node. Both
/// constructors cache child 0's ebgj() text and child 1.
/// </summary>
internal class TaggedNode : Asn1Node
{
    private string label;
    private Asn1Node valueNode;

    public TaggedNode(string key, Asn1Node node)
    {
        ebgf(48);
        ebhb(new Asn1Node(Asn1Tag.ObjectIdentifier, PdfTextEncoder.fjnx(key)));
        ebhb(node);
        label = this[0].ebgj();
        valueNode = this[1];
    }

    public TaggedNode(Asn1Node source) : base(source)
    {
        label = this[0].ebgj();
        valueNode = this[1];
    }

    /// <summary>
    /// Returns key
    /// </summary>
    public string GetLabel()
    {
        return label;
    }

    /// <summary>
    /// Returns decoded key
    /// </summary>
    public string GetDecodedLabel()
    {
        return PdfTextEncoder.fjny(label);
    }

    public Asn1Node GetValue()
    {
        return valueNode;
    }
}
