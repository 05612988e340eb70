/// <summary>
/// Power-of-two values declared without the Flags attribute, so a combined value prints as a
/// number.
/// </summary>
internal enum ResourceFlags
{
	Flag4 = 4,
	Flag8 = 8,
	Flag16 = 16,
	Flag32 = 32,
	Flag256 = 256,
	Flag512 = 512,
	Flag1024 = 1024,
	Flag2048 = 2048
}
