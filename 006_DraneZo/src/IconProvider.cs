/// <summary>
/// Reads two entries from the dictionary it loads from its value at construction. GetPrimaryIcon
/// returns the GetYuv result of the first key's entry. GetSecondaryIcon wraps the second key's
/// dictionary in ResourceSlots. Each method returns null when its key is absent.
/// </summary>
internal sealed class IconProvider : LazyPdfObject
{
    public INamedValue GetPrimaryIcon()
    {
        if (entries.ContainsKey(StringDecoder2.GetString(1581236023)))
        {
            return entries[StringDecoder2.GetString(1581236023)].GetYuv();
        }

        return null;
    }

    public ResourceSlots GetSecondaryIcon()
    {
        if (entries.ContainsKey(StringDecoder2.GetString(1581158917)))
        {
            return new ResourceSlots(entries[StringDecoder2.GetString(1581158917)].__na9da9eac0c02df734c1add76());
        }

        return null;
    }

    public IconProvider(IChannelState state) : base((DocumentContext)state, state.__n36ed031f86baed71a7a0b0b7(), state.Generation()) { entries = this.Value().__na9da9eac0c02df734c1add76(); }

    private INamedValueMap entries;
}
