/// <summary>
/// Holds a fixed set of shared fza values. Each is built once, when the class is initialized, by
/// wrapping the string that StringTable.gsek returns for a numeric id. The fields are static and
/// readonly, so every caller sees the same instance for a key and none can be reassigned later.
/// </summary>
internal static class ConfigKeys
{
    /// <summary>
    /// Each id goes to StringTable.gsek unchanged, and the result goes straight into the fza
    /// constructor. A key's meaning comes only from that looked-up string, so changing or reusing
    /// an id changes what the key wraps.
    /// </summary>
    internal static readonly fza ConfigKey01 = new fza(StringTable.gsek(-701612681));
    internal static readonly fza ConfigKey02 = new fza(StringTable.gsek(-701381878));
    internal static readonly fza ConfigKey03 = new fza(StringTable.gsek(-701614959));
    internal static readonly fza ConfigKey04 = new fza(StringTable.gsek(-701612144));
    internal static readonly fza ConfigKey05 = new fza(StringTable.gsek(-701612676));
    internal static readonly fza ConfigKey06 = new fza(StringTable.gsek(-701887208));
    internal static readonly fza ConfigKey07 = new fza(StringTable.gsek(-702284732));
    internal static readonly fza ConfigKey08 = new fza(StringTable.gsek(-702316273));
    internal static readonly fza ConfigKey09 = new fza(StringTable.gsek(-702046412));
    internal static readonly fza ConfigKey10 = new fza(StringTable.gsek(-702295554));
    internal static readonly fza ConfigKey11 = new fza(StringTable.gsek(-702348432));
    internal static readonly fza ConfigKey12 = new fza(StringTable.gsek(-701351956));
    internal static readonly fza ConfigKey13 = new fza(StringTable.gsek(-702305947));
    internal static readonly fza ConfigKey14 = new fza(StringTable.gsek(-702441753));
    internal static readonly fza ConfigKey15 = new fza(StringTable.gsek(-702051067));
    internal static readonly fza ConfigKey16 = new fza(StringTable.gsek(-702441883));
    internal static readonly fza ConfigKey17 = new fza(StringTable.gsek(-701613101));
    internal static readonly fza ConfigKey18 = new fza(StringTable.gsek(-701613276));
    internal static readonly fza ConfigKey19 = new fza(StringTable.gsek(-701613259));
    internal static readonly fza ConfigKey20 = new fza(StringTable.gsek(-702262380));
    internal static readonly fza ConfigKey21 = new fza(StringTable.gsek(-702526669));
}
