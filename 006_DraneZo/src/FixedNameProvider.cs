/// <summary>
/// Supplies a name that is always the same decoded string.
/// </summary>
internal sealed class FixedNameProvider : ItemCollection14
{
    [System.Runtime.CompilerServices.SpecialName]
    internal override string GetName()
    {
        return StringDecoder2.GetString(1580479044);
    }
}
