/*
 * A single shared empty script value whose Instance gets Descriptor.Empty in the static
 * constructor. It reports zero entries, ignores sets, finds no names, holds no object, is falsy
 * and converts to NaN. ToString returns the same text as GetKind.
 */
using System;
using System.Runtime.CompilerServices;

[Serializable]
internal sealed class EmptyValue : ScriptValue
{
	public static EmptyValue Instance = new EmptyValue();

	static EmptyValue()
	{
		Instance.SetDescriptor(Descriptor.Empty);
	}

	[SpecialName]
	public override int EntryCount()
	{
		return 0;
	}

	[SpecialName]
	public override void SetEntryCount(int value)
	{
	}

	public override NamedEntity Lookup(string name)
	{
		return null;
	}

	[SpecialName]
	public override string GetLabel()
	{
		return StringDecoder2.GetString(1580222071);
	}

	[SpecialName]
	public override string GetKind()
	{
		return StringDecoder2.GetString(1580452586);
	}

	public override string ToString()
	{
		return StringDecoder2.GetString(1580452586);
	}

	public override object GetValueObject()
	{
		return null;
	}

	public override bool IsTruthy()
	{
		return false;
	}

	public override double AsDouble()
	{
		return double.NaN;
	}
}
