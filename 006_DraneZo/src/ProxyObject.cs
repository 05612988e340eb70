/// <summary>
/// Exposes two members by numeric id to a dynamic dispatch layer. GetFlags returns a
/// TargetMethodBinding for ids 589990625 and 1994919510, and Invoke runs the matching action when
/// one of those ids is called. Every other id goes to the base class. BuildSource registers three
/// symbols before returning its assembled text.
/// </summary>
internal sealed class ProxyObject : CodeGenerator
{
	public ProxyObject()
		: base(default(Handle3))
	{
		InitializeInstance(this);
	}

	protected static void InitializeInstance(ProxyObject instance)
	{
		CodeGenerator.InitializeFields(instance);
	}

	public void Register()
	{
		RegisterSymbol(StringDecoder2.GetString(1579367670), StringOps.ahhf(StringOps.ahhf(StringDecoder2.GetString(1579380384), StringOps.ahhb(bmie)), StringDecoder2.GetString(1580669796)), null);
	}

	public override string BuildSource()
	{
		RegisterSymbol(StringDecoder2.GetString(1580910132), StringDecoder2.GetString(1579397723), null);
		RegisterSymbol(StringDecoder2.GetString(1580713458), StringDecoder2.GetString(1579396790), null);
		RegisterSymbol(StringDecoder2.GetString(1579367470), StringDecoder2.GetString(1579379017), null);
		return StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringDecoder2.GetString(1579379025), StringDecoder2.GetString(1580465861)), StringDecoder2.GetString(1580708027)), TextEscaper.DescribeValue(bmic)), StringDecoder2.GetString(1579367884));
	}

	public override object GetFlags(string name, int memberId, bool option1, bool option2, bool option3)
	{
		// These two ids must stay in step with the ones handled in Invoke, or a bound member would
		// fall through to base.Invoke.
		if (memberId == 589990625)
		{
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579400993), 589990625);
		}
		if (memberId == 1994919510)
		{
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579379007), 1994919510);
		}
		return base.GetFlags(name, memberId, option1, option2, option3);
	}

	public override object Invoke(string name, int memberId, object[] args)
	{
		object result;
		if (memberId == 589990625)
		{
			result = StringOps.ahha(this, name, args);
		}
		else if (memberId == 1994919510)
		{
			// Register returns nothing, so this call yields null to the caller.
			Register();
			result = null;
		}
		else
		{
			result = base.Invoke(name, memberId, args);
		}
		return result;
	}
}
