/*
 * Binds host type ziu and registers eight method names through fplc. InvokeMember handles four
 * names itself and defers every other name to the base class. For each call it unwraps the host
 * object from the target Attribute and casts it to AnnotationKind.
 */
using System;

internal sealed partial class DateBinding : BaseFieldMapping
{
	static DateBinding()
	{
		elementType = typeof(ziu);
	}

	public override void RegisterMembers()
	{
		fplc(StringTable.foup(620724619), BindingKind.Method);
		fplc(StringTable.foup(618907073), BindingKind.Method);
		fplc(StringTable.foup(619373809), BindingKind.Method);
		fplc(StringTable.foup(619597033), BindingKind.Method);
		fplc(StringTable.foup(618907607), BindingKind.Method);
		fplc(StringTable.foup(619431210), BindingKind.Method);
		fplc(StringTable.foup(618910524), BindingKind.Method);
		fplc(StringTable.foup(619642690), BindingKind.Method);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override Type GetTargetType()
	{
		return elementType;
	}

	[System.Runtime.CompilerServices.SpecialName]
	protected override Type GetBaseType()
	{
		return ObjectPrototype2.ObjectType;
	}

	protected override Attribute InvokeMember(string name, Attribute target, Attribute[] array)
	{
		AnnotationKind annotation = (AnnotationKind)target.__ncbeaa896b9e9f4f17c068c5e();
		if (!(name == StringTable.foup(620724635)))
		{
			if (!(name == StringTable.foup(619063176)))
			{
				// Both of these names write: the first argument's ToString text goes to azng and
				// dkpo() is returned. array must hold at least one element.
				if (name == StringTable.foup(620724591) || name == StringTable.foup(619063192))
				{
					annotation.azng(array[0].ToString());
					return dkpo();
				}
				return base.InvokeMember(name, target, array);
			}
			return dkpt(annotation.aznf());
		}
		return dkpt(annotation.aznf());
	}
}
