/*
 * Binds script access for type bfx on the ObjectPrototype2.ObjectType host with seven read-write
 * names. Execute adds two calls: one returns apgp's string, the other passes the first argument's
 * text to apgq. All other names go to the base mapping.
 */
using System;

internal sealed class ObjectTypeBinding : BaseFieldMapping
{
	#region Type Fields
	private static readonly Type targetType;

	static ObjectTypeBinding()
	{
		targetType = typeof(bfx);
	}
	#endregion
	#region Instance Methods
	public override void RegisterMembers()
	{
		fplc(StringTable.foup(620724619), BindingKind.ReadWrite);
		fplc(StringTable.foup(619373809), BindingKind.ReadWrite);
		fplc(StringTable.foup(619597033), BindingKind.ReadWrite);
		fplc(StringTable.foup(619362281), BindingKind.ReadWrite);
		fplc(StringTable.foup(618907607), BindingKind.ReadWrite);
		fplc(StringTable.foup(619431210), BindingKind.ReadWrite);
		fplc(StringTable.foup(618910524), BindingKind.ReadWrite);
	}

	public override Type GetTargetType()
	{
		return targetType;
	}

	protected override Type GetHostType()
	{
		return ObjectPrototype2.ObjectType;
	}

	protected override Attribute Execute(string paramName, Attribute paramTarget, Attribute[] paramArguments)
	{
		// The target is cast before the name is checked, so calls meant for the base mapping also
		// throw InvalidCastException when the wrapped object is not a bfx.
		bfx item = (bfx)paramTarget.__ncbeaa896b9e9f4f17c068c5e();
		if (paramName == StringTable.foup(620724635))
		{
			return dkpt(item.apgp());
		}
		if (paramName == StringTable.foup(620724591))
		{
			item.apgq(paramArguments[0].ToString());
			return dkpo();
		}
		return base.Execute(paramName, paramTarget, paramArguments);
	}
	#endregion
}
