internal sealed class ServiceProvider : MemberAccessor
{
	public ServiceProvider()
	{
		Initialize(this);
	}

	protected static void Initialize(ServiceProvider provider)
	{
	}

	public string GetIdentifier()
	{
		return ValueConverter2.cqab(StringTable5.Lookup(-843718177), StringTable5.Lookup(-843962930));
	}

	/// <summary>
	/// Matching uses the hash alone and ignores name. Other hashes go to the base lookup.
	/// </summary>
	public override object GetField(string name, int hash, bool isStatic, bool isPublic, bool isInstance)
	{
		if (hash == 589990625)
		{
			return new PropertyAccessor(this, StringTable5.Lookup(-843715587), 589990625);
		}
		return base.GetField(name, hash, isStatic, isPublic, isInstance);
	}

	public override object InvokeMethod(string name, int hash, object[] args)
	{
		if (hash == 589990625)
		{
			return GetIdentifier();
		}
		return base.InvokeMethod(name, hash, args);
	}
}
