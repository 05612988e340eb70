/// <summary>
/// ResolveValue yields the stored value, except when it equals a marker string: then the result
/// stays a default string and the value is replaced by attribute text read from the action.
/// </summary>
internal sealed class FactoryProduct139 : ResourceBase
{
	public FactoryProduct139(string value, ActionBase3 action)
	{
		this.ancq = value;
		this.anco = action;
		this.ancp = StringTable5.Lookup(-844740210);
	}

	public override void ResolveValue()
	{
		this.ancr = this.ancp;
		if (this.ancq.Equals(StringTable5.Lookup(-844740205)))
		{
			this.ancq = DocumentLoader2.GetAttributeText(this.anco.bnfe, StringTable5.Lookup(-844704777));
			return;
		}
		this.ancr = this.ancq;
	}

	public override void Bind(ActionBase3 action)
	{
	}
}
