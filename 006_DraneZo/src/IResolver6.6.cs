/// <summary>
/// Resolves an element filter from converter input at an int index.
/// </summary>
internal interface IResolver6
{
    IElementFilter Resolve(ConverterInput input, int index);
}
