/*
 * A mutable holder for one Payload2, set by the constructor and replaceable through SetValue.
 */
using System.Xml.XPath;

internal sealed class ValueHolder14 : Pair6
{
	private Payload2 value;

	public ValueHolder14(Payload2 initialValue)
		: base(5, 38)
	{
		SetValue(initialValue);
	}

	public Payload2 GetValue()
	{
		return value;
	}

	public void SetValue(Payload2 newValue)
	{
		value = newValue;
	}
}
