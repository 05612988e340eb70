/// <summary>
/// A tree node with kind id 47. A static flag makes only the first constructed instance make the
/// ajws() registration call. HandleEvent forwards to ajwv only when the event name equals a decoded
/// string and ignores every other name.
/// </summary>
internal sealed class RegisteredModule : TreeNodeBase
{
	private static bool registered;

	public RegisteredModule(Node10 node)
		: base(node)
	{
		if (!registered)
		{
			ajws().__n12533775e827f670e83fb6a2(this, ajxd(), ajxd(), ajwm());
			registered = true;
		}
	}

	public override void ReadIdentity(ParseContext context)
	{
		base.ReadIdentity(context);
	}

	internal override void HandleEvent(IViewportInfo viewport, string name, string value)
	{
		if (StringDecoder2.GetString(1580666737).Equals(name))
		{
			ajwv(viewport, name, value);
		}
	}

	public override string __n3fabb84777053298af0acb1f()
	{
		return StringDecoder2.GetString(1580656406);
	}

	public override int GetKindId()
	{
		return 47;
	}
}
