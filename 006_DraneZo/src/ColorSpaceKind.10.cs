/// <summary>
/// Available color spaces.
/// </summary>
internal enum ColorSpaceKind : int
{
    /// <summary>
    /// Each value is a distinct single bit, so kinds can be combined into a mask; 0x8 is skipped.
    /// </summary>
    DeviceGray = 0x1,

    DeviceRGB = 0x2,

    DeviceCMYK = 0x4,

    CalGray = 0x10,

    CalRGB = 0x20,

    Lab = 0x40,

    ICCBased = 0x80,

    Indexed = 0x100,

    Pattern = 0x200,

    Separation = 0x400,

    DeviceN = 0x800,

    Unknown = 0x1000
}
