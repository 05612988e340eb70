/// <summary>
/// Resolve sets ancr to the name in ancq when DocumentLoader2.IsNumericValue accepts it, otherwise
/// to the string-table value in ancp; Bind does nothing.
/// </summary>
internal sealed class ResourceNameResolver : ResourceBase
{
	public ResourceNameResolver(string name, ActionBase3 action)
	{
		this.ancq = name;
		this.anco = action;
		this.ancp = StringTable5.Lookup(-844736497);
	}

	public override void Bind(ActionBase3 action)
	{
	}

	public override void Resolve()
	{
		this.ancr = this.ancp;
		if (DocumentLoader2.IsNumericValue(this.ancq))
		{
			this.ancr = this.ancq;
		}
	}
}
