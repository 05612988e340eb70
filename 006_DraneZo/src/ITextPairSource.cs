/// <summary>
/// Returns its text pairs as an array.
/// </summary>
internal interface ITextPairSource
{
    ITextPair[] GetParts();
}
