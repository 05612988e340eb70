/// <summary>
/// Names profile platforms as uint values, and Unknown = 0 is what an unassigned field holds.
/// </summary>
internal enum ColorProfilePlatform : uint
{
    Macintosh = 1095782476u,
    Microsoft = 1297303124u,
    Solaris = 1398099543u,
    Sgi = 1397180704u,
    Taligent = 1413959252u,
    Unknown = 0u,
}
