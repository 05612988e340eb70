/// <summary>
/// Exposes a Bounds object's X, Y, Width and Height to scripts as four read-write members.
/// RegisterMembers hands the builder a getter and setter pair for each one, under a name taken from
/// StringTable. Each getter passes the float through cxub, and each setter turns the script value
/// back into a float.
/// </summary>
internal sealed class BoundsMap : ElementBinding<Bounds>
{
	public BoundsMap(BindingContext context)
		: base(context)
	{
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override string BindingName()
	{
		return StringTable.zlf(-880901965);
	}

	protected override void RegisterMembers(AttributeRegistry<Bounds>.Builder builder)
	{
		builder.cxuh(StringTable.zlf(-881148683), MemberKind.ReadWrite, new global::System.Func<Bounds, ScriptValue2>(GetX), new global::System.Action<Bounds, ScriptValue2>(SetX));
		builder.cxuh(StringTable.zlf(-881148712), MemberKind.ReadWrite, new global::System.Func<Bounds, ScriptValue2>(GetY), new global::System.Action<Bounds, ScriptValue2>(SetY));
		builder.cxuh(StringTable.zlf(-881162750), MemberKind.ReadWrite, new global::System.Func<Bounds, ScriptValue2>(GetWidth), new global::System.Action<Bounds, ScriptValue2>(SetWidth));
		builder.cxuh(StringTable.zlf(-881163022), MemberKind.ReadWrite, new global::System.Func<Bounds, ScriptValue2>(GetHeight), new global::System.Action<Bounds, ScriptValue2>(SetHeight));
	}

	private ScriptValue2 GetX(Bounds target)
	{
		return cxub(target.X);
	}

	private void SetX(Bounds target, ScriptValue2 value)
	{
		// The unwrapped value goes through Convert.ChangeType, so a double 2.5 becomes 2.5f and a
		// string such as "3" is parsed with the current culture into 3f. A null value or
		// non-numeric text makes the call throw, leaving X unchanged. The Y, Width and Height
		// setters follow the same rule.
		target.X = (float)global::System.Convert.ChangeType(value.apuz(), typeof(float));
	}

	private ScriptValue2 GetY(Bounds target)
	{
		return cxub(target.Y);
	}

	private void SetY(Bounds target, ScriptValue2 value)
	{
		target.Y = (float)global::System.Convert.ChangeType(value.apuz(), typeof(float));
	}

	private ScriptValue2 GetWidth(Bounds target)
	{
		return cxub(target.Width);
	}

	private void SetWidth(Bounds target, ScriptValue2 value)
	{
		target.Width = (float)global::System.Convert.ChangeType(value.apuz(), typeof(float));
	}

	private ScriptValue2 GetHeight(Bounds target)
	{
		return cxub(target.Height);
	}

	private void SetHeight(Bounds target, ScriptValue2 value)
	{
		target.Height = (float)global::System.Convert.ChangeType(value.apuz(), typeof(float));
	}
}
