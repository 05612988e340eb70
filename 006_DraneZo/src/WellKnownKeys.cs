/// <summary>
/// Eleven CachedString keys, each decoded once by StringDecoder2.DecodeString from a fixed id and
/// then cast to CachedString. Static readonly fields are set during type initialization, so every
/// use shares the same instances. If a decode throws, the error surfaces as a
/// TypeInitializationException on first access to the class.
/// </summary>
internal static class WellKnownKeys
{
    internal static readonly CachedString Key1 = (CachedString)StringDecoder2.DecodeString(1580890550);
    internal static readonly CachedString Key2 = (CachedString)StringDecoder2.DecodeString(1579487008);
    internal static readonly CachedString Key3 = (CachedString)StringDecoder2.DecodeString(1580891039);
    internal static readonly CachedString Key4 = (CachedString)StringDecoder2.DecodeString(1580708682);
    internal static readonly CachedString Key5 = (CachedString)StringDecoder2.DecodeString(1579576914);
    internal static readonly CachedString Key6 = (CachedString)StringDecoder2.DecodeString(1580890557);
    internal static readonly CachedString Key7 = (CachedString)StringDecoder2.DecodeString(1580726757);
    internal static readonly CachedString Key8 = (CachedString)StringDecoder2.DecodeString(1580664529);
    internal static readonly CachedString Key9 = (CachedString)StringDecoder2.DecodeString(1580461430);
    internal static readonly CachedString Key10 = (CachedString)StringDecoder2.DecodeString(1580452586);
    internal static readonly CachedString Key11 = (CachedString)StringDecoder2.DecodeString(1580704460);
}
