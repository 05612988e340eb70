/// <summary>
/// Hands out six service objects, among them a font resolver and a font measurer.
/// </summary>
internal interface IServiceLocator
{
    IGroupSplitter GetPrimary();

    IChildSelector GetSecondary();

    IFontResolver GetFactory();

    IConverter4 GetProvider();

    IEntryRegistry GetRegistry();

    IFontMeasurer GetFontMeasurer();
}
