/// <summary>
/// Plain enums for platform vendor codes, image formats, fifteen numbered element options, spacing
/// modes and flow kinds.
/// </summary>
internal enum PlatformVendor : uint
{
    Macintosh = 0x41_50_50_4C,
    Microsoft = 0x4D_53_46_54,
    Solaris = 0x53_55_4E_57,
    Sgi = 0x53_47_49_20,
    Taligent = 0x54_47_4E_54,
    /// <summary>
    /// Zero, so a default-initialized PlatformVendor reads as Unknown.
    /// </summary>
    Unknown = 0
}
internal enum ImageFormat2
{
    Bmp,
    Jpeg,
    Png,
    Gif,
    Tiff,
    Emf,
    Wmf
}
internal enum ElementOption
{
    /// <summary>
    /// Members number 0 to 14 implicitly, so reordering changes their stored values.
    /// </summary>
    Option0,
    Option1,
    Option2,
    Option3,
    Option4,
    Option5,
    Option6,
    Option7,
    Option8,
    Option9,
    Option10,
    Option11,
    Option12,
    Option13,
    Option14
}
internal enum SpacingMode
{
    None = 0,
    Single = 1,
    Double = 2,
}
internal enum FlowKind
{
    Any = 0,
    Block = 1,
    Flow = 2
}
