/*
 * Binds host type yns and keeps, in static globalInstance, the instance whose RegisterMembers ran
 * last. GetGlobal reads that instance to resolve a name through dkpt. InvokeMember answers one
 * read name and two write names itself and defers all other names to the base class.
 */
using System;
using System.Collections.Generic;

internal sealed partial class GlobalBinding : AccessorBase
{
	static GlobalBinding()
	{
		globalType = typeof(yns);
	}

	public override void RegisterMembers()
	{
		fplc(StringTable.foup(619642690), BindingKind.Method);
		globalInstance = this;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Type GetTargetType()
	{
		return globalType;
	}

	protected override Attribute InvokeMember(string name, Attribute target, Attribute[] array)
	{
		yns item = (yns)target.__ncbeaa896b9e9f4f17c068c5e();
		if (!(name == StringTable.foup(619063176)))
		{
			if (name == StringTable.foup(620724591) || name == StringTable.foup(619063192))
			{
				item.geid(array[0].ToString());
				return dkpo();
			}
			return base.InvokeMember(name, target, array);
		}
		// A null geic() result answers dkpp() instead of a wrapped value.
		if (item.geic() != null)
		{
			return dkpt(item.geic());
		}
		return dkpp();
	}

	protected override void __nde9ddc79853b9b4aa401fabb(ProxyObject proxy, Dictionary<string, bool> visited)
	{
		if (proxy != null)
		{
			__nbbf849bc1b7231b12ab13a20(proxy, visited);
		}
	}

	protected override void SetPrototype(Attribute prototype)
	{
		base.SetPrototype(prototype);
	}

	/// <summary>
	/// RegisterMembers must have run on some instance first, since it is the only place
	/// globalInstance is set.
	/// </summary>
	public static Attribute GetGlobal(string name)
	{
		return globalInstance.dkpt(name);
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override Type GetBaseType()
	{
		return ObjectPrototype2.ObjectType;
	}
}
