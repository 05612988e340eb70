/// <summary>
/// Three modes: Default 0, Incremental 1 and Full 2.
/// </summary>
internal enum ProcessingMode
{
	Default = 0,
	Incremental,
	Full,
}
