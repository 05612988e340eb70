/// <summary>
/// Receives path geometry as move, line, curve and close commands, on top of the hhp contract.
/// </summary>
internal interface IAnnotationSink : hhp
{
	void MoveTo(LineShape line);

	void LineTo(LineSegment segment);

	void CurveTo(BezierShape curve);

	void ClosePath();
}
