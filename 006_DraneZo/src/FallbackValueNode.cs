/// <summary>
/// Resolves to the raw value only when it is numeric; otherwise it resolves to a fixed default
/// string.
/// </summary>
internal sealed class FallbackValueNode : ResourceBase
{
	public FallbackValueNode(string a, ActionBase3 b)
	{
		this.RawValue = a;
		this.Owner = b;
		this.DefaultValue = StringTable5.Lookup(-844736497);
	}

	/// <summary>
	/// Does nothing, so the owner is set only by the constructor.
	/// </summary>
	public override void Bind(ActionBase3 a)
	{
	}

	public override void Resolve()
	{
		// The default is assigned first, so any non-numeric raw value, including null, falls back
		// to it.
		base.ResolvedValue = base.DefaultValue;
		if (DocumentLoader2.IsNumericValue(base.RawValue))
		{
			base.ResolvedValue = base.RawValue;
		}
	}
}
