/*
 * Handles script member calls on a ScriptTarget. One key returns dfet as a script string, and
 * another sets dfet from the first argument's ToString. Every other name, and the setter once it
 * is done, goes on to the base handler.
 */
using System;

internal sealed class ScriptPropertyHandler : ObjectBase
{
	static ScriptPropertyHandler()
	{
		ScriptPropertyHandler.targetType = typeof(ScriptTarget);
	}

	public override void Register()
	{
		this.eyvu(StringTable.xmn(-74987783), RegistrationKind.ReadWrite);
	}

	public override Type TargetType()
	{
		return ScriptPropertyHandler.targetType;
	}

	protected override ScriptValue InvokeScriptMember(string name, ScriptValue target, ScriptValue[] args)
	{
		ScriptTarget scriptTarget = (ScriptTarget)target.abcg();
		if (!(name == StringTable.xmn(-74987799)))
		{
			if (name == StringTable.xmn(-74988003))
			{
				scriptTarget.dfet = args[0].ToString();
			}
			return base.InvokeScriptMember(name, target, args);
		}
		return ScriptPropertyHandler.bmmu(scriptTarget.dfet);
	}

	private static Type targetType;
}
