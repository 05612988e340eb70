/// <summary>
/// Stroke style with pen access, a double width and opacity, a dash source and a settable dashed
/// flag.
/// </summary>
internal interface IStrokeStyle
{
	void ApplyPen(PenSettings pen);
	Element4 GetPen();
	double Width();
	void Width(double width);
	double Opacity();
	void Opacity(double opacity);
	IStatistics Dash();
	bool IsDashed();
	void IsDashed(bool dashed);
}
