/// <summary>
/// Receiver that takes a brush description and a pen description through separate setters.
/// </summary>
internal interface IBrushSink
{
	void SetBrush(BrushInfo brush);

	void SetPen(PenInfo pen);
}
