/// <summary>
/// Unsigned 32-bit platform codes with explicit values; Unknown is zero.
/// </summary>
internal enum ProfilePlatform : uint
{
	Macintosh = 1095782476u,
	Microsoft = 1297303124u,
	Solaris = 1398099543u,
	Sgi = 1397180704u,
	Taligent = 1413959252u,
	Unknown = 0u
}
