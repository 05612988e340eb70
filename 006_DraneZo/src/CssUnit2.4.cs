/// <summary>
/// CSS value units: none, percent, relative and absolute lengths, angles, times and frequencies.
/// </summary>
internal enum CssUnit2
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
