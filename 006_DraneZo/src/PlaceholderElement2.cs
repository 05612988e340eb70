/// <summary>
/// Action that registers itself on initialization and does nothing on begin or end.
/// </summary>
internal sealed class PlaceholderElement2 : ActionBase3
{
	public override string GetKind()
	{
		return StringTable5.Lookup(-844678894);
	}

	public override void OnInitialize()
	{
		Register(this);
	}

	public override void OnBegin(ChangeArgs args)
	{
	}

	public override void OnEnd(ChangeArgs args)
	{
	}
}
