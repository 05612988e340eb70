/*
 * Reports a fixed string-table element name and the evfj element kind, and adds nothing else to
 * OpcodeInfoBase.
 */
#pragma warning disable 1591
internal sealed class NamedElementDescriptor : OpcodeInfoBase
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetElementName()
    {
        return StringTable5.Lookup(-844955541);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind3 GetElementKind()
    {
        return ValueKind3.evfj;
    }
}
#pragma warning restore 1591
