/// <summary>
/// Names color space kinds with distinct power-of-two values from 1 through 4096, so each kind
/// occupies its own bit.
/// </summary>
internal enum ColorSpaceKind : int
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
