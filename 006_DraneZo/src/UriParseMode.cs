/// <summary>
/// Lists three modes: Error is zero, RelativeOrAbsolute is one and Bare is two.
/// </summary>
internal enum UriParseMode
{
	Error,
	RelativeOrAbsolute,
	Bare
}
