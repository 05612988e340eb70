/// <summary>
/// Visitor over shape visuals and text visuals.
/// </summary>
internal interface IVisualTarget {
	void Visit(ShapeVisual visual);
	void Visit(TextVisual visual);
}
