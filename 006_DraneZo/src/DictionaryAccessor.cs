/// <summary>
/// Exposes a wrapped object to scripts. One fixed name returns the nested object from
/// fcdg().buso(). When cmsi() is present, names starting with one of two prefixes read, or
/// overwrite as text, the entry keyed by the rest of the name.
/// </summary>
internal sealed class DictionaryAccessor : gwf
{
	protected override Value AccessMember(string name, Value target, Value[] args)
	{
		kxq source = (kxq)target.__nb9586971186595b87bb9fe9a();
		if (name == StringTable.fqxy(-1519385617))
		{
			rya rya = source.fcdg().buso();
			return eodp(rya, rya.GetType());
		}
		if (source.cmsi() != null)
		{
			if (name.StartsWith(StringTable.fqxy(-1519866523)))
			{
				// The key is the name with its first four characters removed, so these prefixes
				// must stay four characters long.
				string key = name.Substring(4);
				if (source.cmsi().TryGetValue(key, out md value))
				{
					return eodp(value, value.GetType());
				}
			}
			else if (name.StartsWith(StringTable.fqxy(-1519521421)))
			{
				string key2 = name.Substring(4);
				if (source.cmsi().TryGetValue(key2, out md value2))
				{
					value2.adqd = args[0].ToString();
				}
			}
		}
		// Names that are not prefixed, or whose key is not in the map, go to the base accessor.
		return base.AccessMember(name, target, args);
	}
}
