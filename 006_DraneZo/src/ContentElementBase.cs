/// <summary>
/// Re-abstracts the inherited Find(string) and Apply(RenderContext2), so each concrete subclass
/// must override both again.
/// </summary>
internal abstract class ContentElementBase : ValueBase3
{
	public abstract override int Find(string p0);

	public abstract override void Apply(RenderContext2 p0);
}
