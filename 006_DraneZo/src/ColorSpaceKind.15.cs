/// <summary>
/// Color space kinds given distinct powers of two from 1 to 4096, skipping 8, so values can be
/// OR-ed into one mask without collisions.
/// </summary>
internal enum ColorSpaceKind
{
    DeviceGray = 1,
    DeviceRGB = 2,
    DeviceCMYK = 4,
    CalGray = 16,
    CalRGB = 32,
    Lab = 64,
    ICCBased = 128,
    Indexed = 256,
    Pattern = 512,
    Separation = 1024,
    DeviceN = 2048,
    Unknown = 4096,
}
