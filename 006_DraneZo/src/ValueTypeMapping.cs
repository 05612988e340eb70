using System;

/// <summary>
/// Binds ValueModel for script access. It registers the same four ids as ScriptTypeMapping and
/// dispatches the same member names, but the value members carry a number instead of text.
/// </summary>
internal sealed class ValueTypeMapping : ElementBindingBase
{
	private static readonly Type MappedValueType;

	static ValueTypeMapping()
	{
		MappedValueType = typeof(ValueModel);
	}

	public override void RegisterMappings()
	{
		RegisterMember(StringTable.GetString(244289743), ComponentKind.Property);
		RegisterMember(StringTable.GetString(243639394), ComponentKind.Property);
		RegisterMember(StringTable.GetString(244007587), ComponentKind.Property);
		RegisterMember(StringTable.GetString(243331403), ComponentKind.Property);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Type GetMappedType()
	{
		return MappedValueType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override Type GetBinderType()
	{
		return ScriptObjectBinder.ObjectType;
	}

	protected override ActionResult InvokeMember(string name, ActionResult target, ActionResult[] arguments)
	{
		// The cast throws InvalidCastException if the target is not a ValueModel.
		ValueModel model = (ValueModel)target.GetTarget();
		// Number members go through CreateNumberResult and ToNumber, while name and display text
		// stay strings.
		if (name == StringTable.GetString(244289759))
		{
			return CreateNumberResult(model.GetNumber());
		}
		else if (name == StringTable.GetString(244289763))
		{
			// Setters then fall through to base.InvokeMember; getters return at once.
			model.SetNumber(arguments[0].ToNumber());
		}
		else if (name == StringTable.GetString(244289783))
		{
			return CreateResult(model.GetName());
		}
		else if (name == StringTable.GetString(244289665))
		{
			model.SetName(arguments[0].ToString());
		}
		else if (name == StringTable.GetString(244289683))
		{
			return CreateResult(model.GetDisplayText());
		}
		else if (name == StringTable.GetString(244289697))
		{
			model.SetDisplayText(arguments[0].ToString());
		}
		else if (name == StringTable.GetString(243756964))
		{
			return CreateNumberResult(model.GetNumber());
		}
		else if (name == StringTable.GetString(243756980))
		{
			model.SetNumber(arguments[0].ToNumber());
		}
		else
		{
			// Unknown names throw before base.InvokeMember is reached.
			throw new UnknownMemberException(StringTable.GetString(244289719));
		}
		return base.InvokeMember(name, target, arguments);
	}
}
