/// <summary>
/// Platform identifiers stored as uint values, with Unknown as zero.
/// </summary>
internal enum PlatformKind : uint
{
    Macintosh = 1095782476u,
    Microsoft = 1297303124u,
    Solaris = 1398099543u,
    Sgi = 1397180704u,
    Taligent = 1413959252u,
    Unknown = 0u
}
