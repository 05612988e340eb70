/// <summary>
/// Applies a style through a single ItemCallback argument.
/// </summary>
internal interface IStyleApplier
{
	void Apply(ItemCallback callback);
}
