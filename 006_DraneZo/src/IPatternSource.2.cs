/// <summary>
/// Supplies a compressor and a hash computer.
/// </summary>
internal interface IPatternSource
{
	ICompressor GetCompressor();

	IHashComputer GetHashComputer();
}
