/// <summary>
/// Gives a string label, a kha filter and a hug source.
/// </summary>
internal interface ITextSource
{
    string GetLabel();

    kha GetFilter();

    hug GetSource();
}
