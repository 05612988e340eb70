/// <summary>
/// Tags CSS lengths, percentages, angles, times and frequencies; None is the zero default.
/// </summary>
internal enum CssLengthUnit
{
	None,
	Percent,
	EM,
	EX,
	PX,
	GD,
	REM,
	VW,
	VH,
	VM,
	CH,
	MM,
	CM,
	IN,
	PT,
	PC,
	DEG,
	GRAD,
	RAD,
	TURN,
	MS,
	S,
	Hz,
	kHz
}
