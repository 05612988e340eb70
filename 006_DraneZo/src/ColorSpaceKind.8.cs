/// <summary>
/// PDF color space families; each member is a distinct single bit value.
/// </summary>
internal enum ColorSpaceKind
{
	DeviceGray = 1,
	DeviceRGB = 2,
	DeviceCMYK = 4,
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
