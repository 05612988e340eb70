/// <summary>
/// Writer contract that exposes a title node and three ISymbolMap values, then writes entries,
/// color spaces, number arrays, names and path-source arrays; WriteColorSpace, WriteNumbers and
/// WriteArray take an ArrayOperand target, while WriteEntry and WriteNames do not.
/// </summary>
internal interface IDocumentWriter2
{
    INamedValue2 GetTitleNode();

    ISymbolMap GetMinBounds();

    ISymbolMap GetMaxBounds();

    ISymbolMap GetOffset();

    void WriteEntry(INamedValue2 name, IEntryWriter writer);
    void WriteColorSpace(ArrayOperand operand, ColorSpace colorSpace);
    void WriteNumbers(ArrayOperand operand, double[] values);

    void WriteNames(string[] names);

    void WriteArray(ArrayOperand operand, IPathSource2[] items);
}
