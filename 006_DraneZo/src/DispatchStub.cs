/// <summary>
/// Adds one member, with id 589990625, to the dynamic lookup and invocation of its base gis. For
/// that id, ResolveMember returns an ngo built from this object, another string-table entry and the
/// same id, and ignores the name it was passed. InvokeMember answers the same id by returning
/// BuildSignature, which joins a fixed series of string-table entries, some used more than once,
/// into one string. Any other id goes to the base implementation. The constructor calls
/// InitializeInstance, which is empty.
/// </summary>
internal sealed class DispatchStub : gis
{
	public DispatchStub()
	{
		InitializeInstance(this);
	}

	protected static void InitializeInstance(DispatchStub instance)
	{
	}

	public string BuildSignature()
	{
		return StringTable.amnu(-292158757) + StringTable.amnu(-292145910) + StringTable.amnu(-292145661) + StringTable.amnu(-292145601) + StringTable.amnu(-292145561) + StringTable.amnu(-292145507) + StringTable.amnu(-292145483) + StringTable.amnu(-292145425) + StringTable.amnu(-292145302) + StringTable.amnu(-292145290) + StringTable.amnu(-292145238) + StringTable.amnu(-292145561) + StringTable.amnu(-292145198) + StringTable.amnu(-292145483) + StringTable.amnu(-292147190) + StringTable.amnu(-292145302) + StringTable.amnu(-292147067) + StringTable.amnu(-292147009) + StringTable.amnu(-292145561) + StringTable.amnu(-292145507) + StringTable.amnu(-292145483) + StringTable.amnu(-292145425) + StringTable.amnu(-292145302) + StringTable.amnu(-292146969) + StringTable.amnu(-292146916) + StringTable.amnu(-292145561) + StringTable.amnu(-292145507) + StringTable.amnu(-292145483) + StringTable.amnu(-292146876) + StringTable.amnu(-292145302) + StringTable.amnu(-292146745);
	}

	public override object ResolveMember(string name, int id, bool isStatic, bool isProperty, bool throwOnMissing)
	{
		if (id == 589990625)
		{
			return new ngo(this, StringTable.amnu(-292145931), 589990625);
		}
		return base.ResolveMember(name, id, isStatic, isProperty, throwOnMissing);
	}

	public override object InvokeMember(string name, int id, object[] args)
	{
		if (id == 589990625)
		{
			return BuildSignature();
		}
		return base.InvokeMember(name, id, args);
	}
}
