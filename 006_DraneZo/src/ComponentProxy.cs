/// <summary>
/// Answers member id 589990625 itself and passes any other id to the base class.
/// </summary>
internal sealed class ComponentProxy : ProxyBase
{
	public ComponentProxy()
		: base(default(ConstructionMode))
	{
		RegisterSelf(this);
	}

	protected static void RegisterSelf(ComponentProxy proxy)
	{
		ProxyBase.apaq(proxy);
	}

	public string GetName()
	{
		return "W762-ns26";
	}

	public override object GetMember(string name, int id, bool first, bool second, bool third)
	{
		int memberId = id;
		// GetMember and Invoke must test the same id, or a member found here could not be invoked.
		if (memberId == 589990625)
		{
			return new MemberInfo2(this, "W263-ns23", 589990625);
		}
		return base.GetMember(name, id, first, second, third);
	}

	public override object Invoke(string name, int id, object[] arguments)
	{
		int memberId = id;
		if (memberId == 589990625)
		{
			return GetName();
		}
		return base.Invoke(name, id, arguments);
	}
}
