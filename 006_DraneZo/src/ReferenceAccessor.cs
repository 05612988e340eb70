/// <summary>
/// Maps member names to a reference object's string accessors. Both value-getter names return
/// cwxv(), two other getters return cwxx() and cwxz(), and the setters store args[0] as text.
/// Unknown names throw UnknownMemberException.
/// </summary>
internal sealed class ReferenceAccessor : srg
{
	protected override Value AccessMember(string name, Value target, Value[] args)
	{
		nar reference = (nar)target.__nb9586971186595b87bb9fe9a();
		if (name == StringTable.fqxy(-1519379411) || name == StringTable.fqxy(-1519866423))
		{
			return eodq(reference.cwxv());
		}
		if (name == StringTable.fqxy(-1519379339))
		{
			return eodq(reference.cwxx());
		}
		if (name == StringTable.fqxy(-1519379351))
		{
			return eodq(reference.cwxz());
		}
		// Both setter names share cwxw, since the value is held as a string and needs no parsing.
		if (name == StringTable.fqxy(-1519379367) || name == StringTable.fqxy(-1519866375))
		{
			reference.cwxw(args[0].ToString());
		}
		else if (name == StringTable.fqxy(-1519379333))
		{
			reference.cwxy(args[0].ToString());
		}
		else if (name == StringTable.fqxy(-1519379301))
		{
			reference.cwya(args[0].ToString());
		}
		else
		{
			throw new UnknownMemberException(StringTable.fqxy(-1519379275));
		}
		// Only the setter branches reach the base call, after the write.
		return base.AccessMember(name, target, args);
	}
}
