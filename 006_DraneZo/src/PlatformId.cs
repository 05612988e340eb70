/// <summary>
/// Unsigned platform identifiers with large constant values; Unknown is zero.
/// </summary>
enum PlatformId : uint
{
    Macintosh = 0x4150504C,
    Microsoft = 0x4D534654,
    Solaris = 0x53554E57,
    Sgi = 0x53474920,
    Taligent = 0x54474E54,
    Unknown = 0
}
