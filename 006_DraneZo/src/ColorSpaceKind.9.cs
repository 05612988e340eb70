/// <summary>
/// Color space families as single-bit flags from 0x1 to 0x1000, so they can be combined with
/// bitwise OR and tested with AND; for example, DeviceRGB | DeviceCMYK gives 6. No member has the
/// value 0, and the value 8 is not used.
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
