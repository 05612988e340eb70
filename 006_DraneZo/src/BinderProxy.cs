/// <summary>
/// Exposes one dynamically callable member with id 589990625. GetFlags answers that id with a
/// TargetMethodBinding on this object, and Invoke with the same id returns GetLabel. GetLabel
/// passes eleven decoded strings pairwise through nested StringOps.ahhf calls. Every other id goes
/// to DynamicMemberBase, so both overrides must test the same id.
/// </summary>
internal sealed class BinderProxy : DynamicMemberBase
{
	public BinderProxy()
	{
		OnCreated(this);
	}

	/// <summary>
	/// Empty hook that the constructor calls with the new instance; it currently has no effect.
	/// </summary>
	protected static void OnCreated(BinderProxy proxy)
	{
	}

	public string GetLabel()
	{
		return StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringDecoder2.GetString(1579398407), StringDecoder2.GetString(1579386065)), StringDecoder2.GetString(1579386371)), StringDecoder2.GetString(1579400237)), StringDecoder2.GetString(1579386570)), StringDecoder2.GetString(1579400417)), StringDecoder2.GetString(1579400438)), StringDecoder2.GetString(1579386597)), StringDecoder2.GetString(1579400337)), StringDecoder2.GetString(1579398494)), StringDecoder2.GetString(1579386497));
	}

	public override object GetFlags(string name, int id, bool option1, bool option2, bool option3)
	{
		if (id == 589990625)
		{
			return new TargetMethodBinding(this, StringDecoder2.GetString(1579400993), 589990625);
		}
		return base.GetFlags(name, id, option1, option2, option3);
	}

	public override object Invoke(string name, int id, object[] args)
	{
		if (id == 589990625)
		{
			return this.GetLabel();
		}
		return base.Invoke(name, id, args);
	}
}
