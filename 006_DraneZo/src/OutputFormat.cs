/// <summary>
/// Output layout choice; Default is zero, with Compact and Indented as alternatives.
/// </summary>
internal enum OutputFormat
{
	Default,
	Compact,
	Indented
}
