/// <summary>
/// Transforms a character sequence with a name and a value, with an overload that also takes jagged
/// int ranges.
/// </summary>
internal interface IXmlTransform
{
    bool IsSupported();
    ICharSequence Transform(ICharSequence input, string name, string value);
    ICharSequence Transform(ICharSequence input, int[][] ranges, string name, string value);
}
