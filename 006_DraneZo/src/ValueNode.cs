/// <summary>
/// Exception-like object exposing one dynamic member, Value, through hash-keyed accessors. The
/// setters for that member's hash store the incoming value (a double is boxed). The getter returns
/// it as stored or converted to a number, and another hash yields a method binding on this object.
/// Any other hash goes to the base class. GetMessageText appends four members read from Value to
/// the base message, the last cut to an integer, with fixed separators between them. SetHandler
/// adds one member name before the base's names.
/// </summary>
internal class ValueNode : WrappedException
{
	public object Value;

	public override string GetMessageText()
	{
		string text = StringOps.Concat(StringOps.Concat(string.Empty, base.GetMessageText()), StringDecoder2.GetString(1580210871));
		text = StringOps.Concat(StringOps.Concat(text, StringOps.ToText(StringOps.GetMember(Value, StringDecoder2.GetString(1580436876), 1547539107, true))), StringDecoder2.GetString(1580704052));
		text = StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(StringOps.Concat(text, StringOps.ToText(StringOps.GetMember(Value, StringDecoder2.GetString(1579381318), 302979532, true))), StringDecoder2.GetString(1580706712)), StringOps.ToText(StringOps.GetMember(Value, StringDecoder2.GetString(1580697451), 1648581351, true))), StringDecoder2.GetString(1580706436)), StringOps.ToText((object)(int)StringOps.GetNumber(Value, StringDecoder2.GetString(1580434059), 1981972957, true)));
		return text;
	}

	public override double GetDoubleWithFlag(string name, int hash, double value, bool strict)
	{
		if (hash == 1512997393)
		{
			Value = value;
			return value;
		}
		return base.GetDoubleWithFlag(name, hash, value, strict);
	}

	public override object SetMember(string name, int hash, object value, bool strict)
	{
		if (hash == 1512997393)
		{
			Value = value;
			return value;
		}
		return base.SetMember(name, hash, value, strict);
	}

	public override object GetFlags(string name, int hash, bool first, bool second, bool third)
	{
		if (hash == 946786476)
		{
			return new TargetMethodBinding(this, StringDecoder2.GetString(1580888417), 946786476);
		}
		if (hash == 1512997393)
		{
			return Value;
		}
		return base.GetFlags(name, hash, first, second, third);
	}

	public override double GetNumberWithFlags(string name, int hash, bool first, bool second)
	{
		if (hash == 1512997393)
		{
			return (double)StringOps.ToNumber(Value);
		}
		return base.GetNumberWithFlags(name, hash, first, second);
	}

	public override void SetHandler(DynamicArray<string> names)
	{
		names.Add(StringDecoder2.GetString(1579381329));
		base.SetHandler(names);
	}
}
