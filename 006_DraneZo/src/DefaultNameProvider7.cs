/// <summary>
/// Returns a decoded string as the format name for the localized text base.
/// </summary>
internal sealed class DefaultNameProvider7 : LocalizedTextBase
{
    protected override string GetFormatName() { return StringDecoder2.GetString(1580658496); }
}
