/// <summary>
/// Vendor codes stored as explicit uint values, with Unknown at zero.
/// </summary>
internal enum PlatformVendor : uint
{
    Unknown = 0u,
    Microsoft = 1297303124u,
    Macintosh = 1095782476u,
    Sgi = 1397180704u,
    Solaris = 1398099543u,
    Taligent = 1413959252u
}
