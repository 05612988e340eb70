/// <summary>
/// Six line patterns: solid or dashed, each plain, with an arrow, or X-prefixed.
/// </summary>
internal enum LinePattern2
{
	Solid,
	Dashed,
	SolidArrow,
	DashedArrow,
	XSolid,
	XDashed
}
