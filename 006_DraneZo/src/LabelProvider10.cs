/// <summary>
/// Supplies a fixed kind name, read from a stored string id.
/// </summary>
internal sealed class LabelProvider10 : TagContainer
{
    [System.Runtime.CompilerServices.SpecialName]
    internal override string GetKindName()
    {
        var result = StringDecoder2.GetString(1580479378);
        return result;
    }
}
