/*
 * Resolves script member names on a wrapped float-holding object. Two names read its nullable
 * float, either directly or as invariant-culture text. Two more names read other strings, and
 * matching setters write all four back. Any other name throws UnknownMemberException.
 */
using System.Globalization;

internal sealed class SingleAccessor : srg
{
	protected override Value AccessMember(string name, Value target, Value[] args)
	{
		eyj number = (eyj)target.__nb9586971186595b87bb9fe9a();
		if (name == StringTable.fqxy(-1519379411))
		{
			if (number == null)
			{
				return eodm();
			}
			return eods(number.bgdk().Value);
		}
		if (name == StringTable.fqxy(-1519866423))
		{
			if (number == null)
			{
				return eodm();
			}
			// Invariant culture keeps the decimal point as '.', so 2.5f is always returned as
			// "2.5" whatever the thread culture.
			return eodq(number.bgdk().Value.ToString(CultureInfo.InvariantCulture));
		}
		if (name == StringTable.fqxy(-1519379339))
		{
			return eodq(number.bgdm());
		}
		if (name == StringTable.fqxy(-1519379351))
		{
			return eodq(number.bgdo());
		}
		if (name == StringTable.fqxy(-1519379367))
		{
			// The argument's numeric value is cast to float, so digits beyond float precision are
			// rounded away.
			number.bgdl(new float?((float)args[0].__n2b64924508e34e6452ab0a86()));
		}
		else if (name == StringTable.fqxy(-1519866375))
		{
			// NumberStyles.Any lets exponent and grouping forms parse, so "1e3" gives 1000 and
			// "1,000" gives 1000.
			number.bgdl(new float?(float.Parse(args[0].ToString(), NumberStyles.Any, CultureInfo.InvariantCulture)));
		}
		else if (name == StringTable.fqxy(-1519379333))
		{
			number.bgdn(args[0].ToString());
		}
		else if (name == StringTable.fqxy(-1519379301))
		{
			number.bgdp(args[0].ToString());
		}
		else
		{
			throw new UnknownMemberException(StringTable.fqxy(-1519379275));
		}
		// Only the setter branches reach the base call, after the object has been updated.
		return base.AccessMember(name, target, args);
	}
}
