/// <summary>
/// Loads an apj object from an IPdfDictionary.
/// </summary>
internal interface IPdfFontLoader
{
    apj Load(IPdfDictionary dictionary);
}
