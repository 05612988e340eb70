/// <summary>
/// Holds two 256-entry tables of unsigned 16-bit values, all zero at construction.
/// </summary>
internal sealed class ProbabilityTables
{
	internal ushort[] firstTable = new ushort[256];
	internal ushort[] secondTable = new ushort[256];
}
