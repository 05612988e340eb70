/// <summary>
/// Abstract ngx subtype whose implementations decide, for each aew element, whether it matches.
/// </summary>
internal abstract class ElementFilter : ngx
{
	public abstract bool Matches(aew element);
}
