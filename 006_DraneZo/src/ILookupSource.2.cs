/// <summary>
/// Both Lookup and LookupAll turn a ProviderRequest into a TextLayout3.
/// </summary>
internal interface ILookupSource
{
    TextLayout3 Lookup(ProviderRequest p0);
    TextLayout3 LookupAll(ProviderRequest p0);
}
