/*
 * Names color spaces using distinct power-of-two values, so several can be combined in one int by
 * OR-ing them.
 */
#pragma warning disable CS1591
internal enum ColorSpace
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
#pragma warning restore CS1591
