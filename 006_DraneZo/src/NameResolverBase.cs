/// <summary>
/// Re-declares name access, code-page lookup and ToString as abstract, so every concrete subclass
/// must implement them.
/// </summary>
internal abstract class NameResolverBase : RuleBase
{
	public override abstract string GetName();

	public override abstract void SetName(IGraphicsContext2 strm);

	public override abstract int GetCodePage(string charset);

	public override abstract string ToString();
}
