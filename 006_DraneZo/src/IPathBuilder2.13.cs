/// <summary>
/// Extends IStyleContext2 with path calls that each return IPathBuilder2, so calls can be chained.
/// They cover close, reverse, curve, line, move, caps, joins, values with a phase, appended mnv
/// paths, width and text.
/// </summary>
internal interface IPathBuilder2 : IStyleContext2
{
	IPathBuilder2 Close();

	IPathBuilder2 Reverse();

	IPathBuilder2 CurveTo(double x1, double y1, double x2, double y2, double x3, double y3);

	IPathBuilder2 LineTo(double value);

	IPathBuilder2 AddSegment(LineCapCode cap);

	IPathBuilder2 AddJoin(LineJoinCode join);

	IPathBuilder2 MoveTo(double value);

	IPathBuilder2 AddValues(double[] values, double phase);

	IPathBuilder2 Append(mnv path);

	IPathBuilder2 SetWidth(double width);

	IPathBuilder2 AddText(string text);
}
