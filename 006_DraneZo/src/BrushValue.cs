/// <summary>
/// Abstract brush value that subclasses write, clone and build from bounds; Validate returns a
/// default brush unless overridden.
/// </summary>
internal abstract class BrushValue : IDocumentWriter3
{
	public abstract void Write(IStyleBuilder builder);

	public abstract BrushValue Clone();

	public abstract ColorValue6 Build(BoundsSource source);

	[ElementTag(true)]
	public virtual BrushBase3 Validate(BoundsSource source)
	{
		return BrushBase3.CreateDefault();
	}
}
