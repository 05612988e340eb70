/*
 * Resolves script member names on a wrapped decimal-holding object. Two names read its nullable
 * decimal, either as a double or as invariant-culture text. Two more names read other strings, and
 * matching setters write all four back. Any other name throws UnknownMemberException.
 */
using System.Globalization;

internal sealed class DecimalAccessor : srg
{
	protected override Value AccessMember(string name, Value target, Value[] args)
	{
		vi number = (vi)target.__nb9586971186595b87bb9fe9a();
		if (name == StringTable.fqxy(-1519379411))
		{
			if (number == null)
			{
				return eodm();
			}
			// Converting to double keeps only about 15 to 17 significant digits, so a decimal such
			// as 0.1234567890123456789 comes back rounded.
			return eods((double)number.aeyi().Value);
		}
		if (name == StringTable.fqxy(-1519866423))
		{
			if (number == null)
			{
				return eodm();
			}
			return eodq(number.aeyi().Value.ToString(CultureInfo.InvariantCulture));
		}
		if (name == StringTable.fqxy(-1519379339))
		{
			return eodq(number.aeyk());
		}
		if (name == StringTable.fqxy(-1519379351))
		{
			return eodq(number.aeym());
		}
		if (name == StringTable.fqxy(-1519379367))
		{
			number.aeyj(new decimal?((decimal)args[0].__n2b64924508e34e6452ab0a86()));
		}
		else if (name == StringTable.fqxy(-1519866375))
		{
			// NumberStyles.Any with the invariant culture accepts grouping, exponents and
			// parentheses, so "1,234.5" gives 1234.5 and "(12)" gives -12.
			number.aeyj(new decimal?(decimal.Parse(args[0].ToString(), NumberStyles.Any, CultureInfo.InvariantCulture)));
		}
		else if (name == StringTable.fqxy(-1519379333))
		{
			number.aeyl(args[0].ToString());
		}
		else if (name == StringTable.fqxy(-1519379301))
		{
			number.aeyn(args[0].ToString());
		}
		else
		{
			throw new UnknownMemberException(StringTable.fqxy(-1519379275));
		}
		// Only the setter branches reach this call. It runs after the object has been updated, so
		// its result is what the caller receives.
		return base.AccessMember(name, target, args);
	}
}
