/// <summary>
/// A configuration node kind named by GetSymbolName. ParentNode yields a new empty instance, and
/// GetChildNames lists five accepted child names, taken from five other node types in a fixed
/// order.
/// </summary>
internal sealed class SymbolFontProvider : TextElement3
{
    /// <inheritdoc />
    internal override ConfigNode ParentNode()
    {
        return new SymbolFontProvider();
    }

    internal static string GetSymbolName()
    {
        return "ROKCPR+Caladea-Regular";
    }

    /// <inheritdoc />
    internal override string GetName()
    {
        return GetSymbolName();
    }

    /// <inheritdoc />
    internal override string[] GetChildNames()
    {
        return new[] {DrawingElement2.GetTypeName(), CharacterTable.GetTypeName(), ProviderFactory.DefaultName(), PlainTextOptions.GetTypeName(), MeasurementProvider.GetTitle()};
    }
}
