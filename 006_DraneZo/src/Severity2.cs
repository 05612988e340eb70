/// <summary>
/// Declared from Critical 4 down to Low 1, so a higher number means a higher severity.
/// </summary>
internal enum Severity2
{
	Critical = 4,
	High = 3,
	Medium = 2,
	Low = 1
}
