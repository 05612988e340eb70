/*
 * Binds script access for type zvp on the ObjectPrototype2.ObjectType host with four read-write
 * names. Execute adds one call that returns gqcr's string and one that passes the first argument's
 * text to gqcs, then returns the empty result. Other names go to the base mapping.
 */
using System;

internal sealed class TextTypeBinding : BaseFieldMapping
{
	#region Type Fields
	private static readonly Type targetType;

	static TextTypeBinding()
	{
		targetType = typeof(zvp);
	}
	#endregion
	#region Instance Methods
	public override void RegisterMembers()
	{
		fplc(StringTable.foup(618913716), BindingKind.ReadWrite);
		fplc(StringTable.foup(619642690), BindingKind.ReadWrite);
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
		// The cast runs before any name test, so even names handled by the base mapping throw
		// InvalidCastException when the wrapped object is not a zvp.
		zvp text = (zvp)paramTarget.__ncbeaa896b9e9f4f17c068c5e();
		if (paramName == StringTable.foup(619063176))
		{
			return dkpt(text.gqcr());
		}
		if (paramName == StringTable.foup(619063192))
		{
			text.gqcs(paramArguments[0].ToString());
			return dkpo();
		}
		return base.Execute(paramName, paramTarget, paramArguments);
	}
	#endregion
}
