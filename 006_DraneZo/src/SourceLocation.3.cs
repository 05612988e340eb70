/// <summary>
/// Sealed record of a file name with unsigned line, column and offset.
/// </summary>
internal sealed class SourceLocation
{
	public string FileName;

	public uint Line;

	public uint Column;

	public uint Offset;
}
