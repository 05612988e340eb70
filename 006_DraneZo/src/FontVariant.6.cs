/// <summary>
/// Two variants with Normal fixed at 1 and SmallCaps at 2, so the default value 0 names no member.
/// </summary>
internal enum FontVariant
{
	Normal = 1,
	SmallCaps
}
