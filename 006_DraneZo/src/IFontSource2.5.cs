/// <summary>
/// Font-resource accessors built on aahh and IPdfElement. FirstChar, LastChar and Source return
/// INumericValue2, Widths returns an INumericList, and the descriptor, encoding, ToUnicode, image
/// and pattern entries return IDataDictionary objects.
/// </summary>
internal interface IFontSource2 : aahh, IPdfElement
{
    global::INumericValue2 Source();

    global::INumericList Widths();

    global::IValueList Page();

    global::IResourceMap Resources();

    global::IDataDictionary Descriptor();

    global::IDataDictionary Encoding();

    global::IPropertyBag Properties();

    global::IDataDictionary ToUnicode();

    global::ITimedResource Id();

    global::INumericValue2 FirstChar();

    global::INumericValue2 LastChar();

    global::IDataDictionary Images();

    global::IDataDictionary Patterns();

    global::ITextNode Data();
}
