/*
 * An attribute rule holding a float parsed as a length. It prints in invariant culture with a
 * fixed suffix and copies the value on clone.
 */
using System.Globalization;

internal sealed class FloatValue : AttributeRule
{
	public override bool SetFromString( string text )
	{
		float num = XmlContext.ParseLength(text);

		// Returns true only when the stored value was unset or different, so callers can tell that
		// a change happened.
		if (ekhe() == null || ((float) ekhe() != num))
		{
			ekhf(num);

			return true;
		}

		return false;
	}

	public override string ToText()
	{
		return (((float) ekhe()).ToString(CultureInfo.InvariantCulture)) + StringDecoder2.GetString(1580709982);
	}

	protected override AttributeRule __na47afea5e9416d617305d504()
	{
		var copy = new FloatValue();

		copy.ekhf(ekhe());

		return copy;
	}
}
