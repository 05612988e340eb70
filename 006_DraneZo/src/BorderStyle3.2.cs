/// <summary>
/// Five values, numbered zero to four; Center is the zero default.
/// </summary>
internal enum BorderStyle3
{
	Center,
	Inset,
	Outset,
	Left,
	Right
}
