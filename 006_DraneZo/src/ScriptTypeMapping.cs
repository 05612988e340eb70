using System;

/// <summary>
/// Binds ScriptModel for script access with four registered properties, and dispatches member calls
/// by name to the model's text, name and display text.
/// </summary>
internal sealed class ScriptTypeMapping : ElementBindingBase
{
	private static readonly Type MappedScriptType;

	static ScriptTypeMapping()
	{
		MappedScriptType = typeof(ScriptModel);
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
		return MappedScriptType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override Type GetBinderType()
	{
		return ScriptObjectBinder.ObjectType;
	}

	protected override ActionResult InvokeMember(string name, ActionResult target, ActionResult[] arguments)
	{
		// The cast throws InvalidCastException if the target is not a ScriptModel.
		ScriptModel model = (ScriptModel)target.GetTarget();
		// Getters return at once; setters update the model and then fall through to
		// base.InvokeMember.
		if (name == StringTable.GetString(244289759))
		{
			return CreateResult(model.GetText());
		}
		else if (name == StringTable.GetString(244289763))
		{
			// Setters read only the first argument, so such calls need at least one.
			model.SetText(arguments[0].ToString());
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
			return CreateResult(model.GetText());
		}
		else if (name == StringTable.GetString(243756980))
		{
			model.SetText(arguments[0].ToString());
		}
		else
		{
			// Any other name throws, so base.InvokeMember is reached only after a setter.
			throw new UnknownMemberException(StringTable.GetString(244289719));
		}
		return base.InvokeMember(name, target, arguments);
	}
}
