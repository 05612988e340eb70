/// <summary>
/// Color space kinds, where each value is a distinct power of two from 1 to 4096, so none is zero.
/// </summary>
internal enum ColorSpaceType : int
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
