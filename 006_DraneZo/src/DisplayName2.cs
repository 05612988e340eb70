/*
 * Reports its name as a string decoded from a fixed numeric key.
 */
#region DisplayName2

internal sealed class DisplayName2 : ProviderRegistry3
{
    public override string GetName()
    {
        return StringDecoder2.GetString(1581227037);
    }
}
#endregion
