/// <summary>
/// Resource categories: None at zero, then Font, Pattern, ExtGState and XObject.
/// </summary>
internal enum ResourceKind
{
	None = 0,
	Font = 1,
	Pattern = 2,
	ExtGState = 3,
	XObject = 4
}
