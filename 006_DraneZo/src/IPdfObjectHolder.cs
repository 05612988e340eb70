/// <summary>
/// Wide getter contract over IDocumentBorders and IPdfObject. It returns lists, title and name
/// values, parent, root, host and owner objects, key and reference operands, a stream node, a
/// filter, and minimum and maximum bounds. It also has dirty, hidden and key-presence checks.
/// </summary>
internal interface IPdfObjectHolder : IDocumentBorders, IPdfObject
{
    INumericValue2 GetAnnotations();

    INumericValue2 GetContents();

    ColorSpace GetPageInfo();
    INumericValue2 GetFonts();

    INamedValue2 GetTitle();
    IActivatable GetParent();
    IPdfObject GetHost();

    ArrayOperand GetKey();

    ArrayOperand GetValue();
    IActivatable GetRoot();
    ArrayOperand GetReference2();
    INamedValues GetAction();
    INumericValue2 GetEntries();

    INamedValue2 GetName();
    INumericValue2 GetArray2();

    ITextNode GetStream2();

    ISymbolMap GetBoundsMin();

    ISymbolMap GetBoundsMax();

    bool IsDirty();

    IFilterSpec GetFilter2();

    bool IsHidden();
    IPdfObject GetOwner5();

    /// <summary>
    /// ContainsKey is the only member of this interface that takes an argument; all the others are
    /// parameterless.
    /// </summary>
    bool ContainsKey(string key);
}
