/// <summary>
/// Applies a style to a path builder, optionally with an explicit width.
/// </summary>
internal interface IStrokeApplier
{
	void ApplyStyle(IPathBuilder6 visitor);

	void ApplyStyle(IPathBuilder6 visitor, float width);
}
