/// <summary>
/// Applies style to a path builder, optionally at a given float scale.
/// </summary>
internal interface IStyleApplier2
{
	void Apply(IPathBuilder2 builder);

	void Apply(IPathBuilder2 builder, float scale);
}
