/// <summary>
/// Resolves a font name with properties, subset flag, bold and italic into a text buffer, a render
/// context and a resolved name. The second overload also takes an IFlagSource.
/// </summary>
internal interface IFontSource
{
    bool TryResolve(string fontName, IPropertyBag2 properties, FontSubsetFlag subsetFlag, bool bold, bool italic, out ITextBuffer buffer, out IRenderContext2 context, out string resolvedName);
    bool TryResolve(string fontName, IPropertyBag2 properties, FontSubsetFlag subsetFlag, bool bold, bool italic, IFlagSource flags, out ITextBuffer buffer, out IRenderContext2 context, out string resolvedName);
}
