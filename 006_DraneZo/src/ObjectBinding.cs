/*
 * Binds System.Object through BaseColorMap and registers one name as a property. InvokeMember
 * unwraps the target as oer, answers only one name through dkpt, and throws ProxyException for any
 * other name.
 */
using System;

internal sealed partial class ObjectBinding : BaseColorMap
{
	static ObjectBinding()
	{
		objectType = typeof(object);
	}

	public override void RegisterMembers()
	{
		fplc(StringTable.foup(619374832), BindingKind.Property);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Type GetTargetType()
	{
		return objectType;
	}

	protected override Attribute InvokeMember(string name, Attribute target, Attribute[] array)
	{
		oer item = (oer)target.__ncbeaa896b9e9f4f17c068c5e();
		if (name == StringTable.foup(620727307))
		{
			return dkpt(item.__n1b5db4e7b6a191d404abee84());
		}
		throw new ProxyException(StringTable.foup(620724531));
	}
}
