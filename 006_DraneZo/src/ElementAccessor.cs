/// <summary>
/// Maps member names to an element's string accessors. Both value-getter names return crew(), and
/// two other getters return crey() and crfa(). The setters store args[0] as text, and unknown names
/// throw UnknownMemberException.
/// </summary>
internal sealed class ElementAccessor : srg
{
	protected override Value AccessMember(string name, Value target, Value[] args)
	{
		lvg element = (lvg)target.__nb9586971186595b87bb9fe9a();
		if (name == StringTable.fqxy(-1519379411) || name == StringTable.fqxy(-1519866423))
		{
			return eodq(element.crew());
		}
		if (name == StringTable.fqxy(-1519379339))
		{
			return eodq(element.crey());
		}
		if (name == StringTable.fqxy(-1519379351))
		{
			return eodq(element.crfa());
		}
		if (name == StringTable.fqxy(-1519379367) || name == StringTable.fqxy(-1519866375))
		{
			// Both setter names share crex, with no numeric parsing, because the element holds its
			// value as a string.
			element.crex(args[0].ToString());
		}
		else if (name == StringTable.fqxy(-1519379333))
		{
			element.crez(args[0].ToString());
		}
		else if (name == StringTable.fqxy(-1519379301))
		{
			element.crfb(args[0].ToString());
		}
		else
		{
			throw new UnknownMemberException(StringTable.fqxy(-1519379275));
		}
		// Only the three setter branches reach the base call, after the write.
		return base.AccessMember(name, target, args);
	}
}
