/// <summary>
/// Two-valued enumeration: Pages is 0 and thus the default, Interval is 1.
/// </summary>
internal enum SplitMode
{
	Pages,
	Interval
}
