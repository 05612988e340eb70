/// <summary>
/// Selects one of three file timestamps: atime, mtime or ctime, numbered 0 to 2.
/// </summary>
internal enum FileTimeKind
{
	atime,
	mtime,
	ctime
}
