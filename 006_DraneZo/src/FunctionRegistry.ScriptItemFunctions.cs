/*
 * Exposes members of ScriptItem through RegisterFunctions and ResolveFunction. RegisterFunctions
 * lists eleven names through eyvt and six through eyvu with their access kinds. ResolveFunction
 * matches the requested name against table strings and passes anything unmatched to the base
 * class. RegisterFunctions also stores this instance in Instance, which FindFunction reads, so
 * FindFunction depends on registration having run.
 */
using System;

internal sealed partial class FunctionRegistry : ElementMemberBase
{
	static FunctionRegistry()
	{
		ObjectType = typeof(ScriptItem);
	}

	public override void RegisterFunctions()
	{
		eyvt(StringTable.xmn(-74975116));
		eyvt(StringTable.xmn(-74975129));
		eyvt(StringTable.xmn(-74974316));
		eyvt(StringTable.xmn(-74623392));
		eyvt(StringTable.xmn(-74974336));
		eyvt(StringTable.xmn(-74974287));
		eyvt(StringTable.xmn(-74974241));
		eyvt(StringTable.xmn(-74974263));
		eyvt(StringTable.xmn(-74974221));
		eyvt(StringTable.xmn(-74626632));
		eyvt(StringTable.xmn(-74974227));
		eyvu(StringTable.xmn(-74894929), RegistrationKind.ReadOnly);
		eyvu(StringTable.xmn(-74974446), RegistrationKind.ReadOnly);
		eyvu(StringTable.xmn(-74975100), RegistrationKind.ReadOnly);
		eyvu(StringTable.xmn(-74974464), RegistrationKind.ReadOnly);
		eyvu(StringTable.xmn(-74900516), RegistrationKind.ReadWrite);
		eyvu(StringTable.xmn(-74974404), RegistrationKind.ReadOnly);
		Instance = this;
	}

	public override Type GetObjectType
	{
		get { return ObjectType; }
	}

	protected override ScriptValue ResolveFunction(string name, ScriptValue target, ScriptValue[] args)
	{
		ScriptItem item = (ScriptItem)target.abcg();
		// This check comes first because it is the only branch that accepts a null item.
		if (name.Equals(StringTable.xmn(-74975015)))
			return bmmx(item == null);
		// The first three names registered through eyvt all return bmmp() whatever the item holds.
		if (name == StringTable.xmn(-74975116))
			return bmmp();
		if (name == StringTable.xmn(-74975129))
			return bmmp();
		if (name == StringTable.xmn(-74974316))
			return bmmp();
		if (name == StringTable.xmn(-74974419))
			return bmmu(item.azge());
		if (name == StringTable.xmn(-74974370))
			return bmmx(item.azgh());
		if (name == StringTable.xmn(-74974400))
		{
			// A missing parent gives bmmp(). Otherwise the parent is wrapped together with its
			// runtime type.
			ScriptItem parent = item.azgi();
			if (parent == null)
				return bmmp();
			return bmmt(parent, parent.GetType());
		}
		return base.ResolveFunction(name, target, args);
	}

	public static ScriptValue FindFunction(string value)
	{
		return Instance.bmmu(value);
	}

	protected override Type GetClassType
	{
		get { return ComputedStyleResolver.dlch; }
	}
}
