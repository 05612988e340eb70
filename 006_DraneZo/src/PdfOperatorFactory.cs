internal sealed partial class PdfOperatorFactory : ErrorBase
{
    /// <summary>
    /// Only this kind is also given an index, taken from weight, and a cipher header.
    /// </summary>
    internal static PdfOperatorFactory CreateWithValue(string name, CipherHeader header, int weight)
    {
        PdfOperatorFactory node = new PdfOperatorFactory(name, ErrorCode3.WithValue);
        node.SetIndex(weight);
        node.SetCipherHeader(header);
        return node;
    }

    /// <summary>
    /// The Basic node gets just a name and code.
    /// </summary>
    internal static PdfOperatorFactory CreateBasic(string name)
    {
        PdfOperatorFactory node = new PdfOperatorFactory(name, ErrorCode3.Basic);
        return node;
    }

    /// <summary>
    /// The Extended node puts its argument in the name slot.
    /// </summary>
    internal static PdfOperatorFactory CreateExtended(string value)
    {
        PdfOperatorFactory node = new PdfOperatorFactory(value, ErrorCode3.Extended);
        return node;
    }
}
