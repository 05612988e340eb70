/// <summary>
/// Applies itself to a path builder, optionally with an extra float x.
/// </summary>
internal interface IScalable {
	void Apply(IPathBuilder5 builder);
	void Apply(IPathBuilder5 builder, float x);
}
