/// <summary>
/// Maps njq.Mode values to and from fixed table strings. ToName and TryParse use the same five
/// lookups for First through Fifth, so those names round-trip exactly. TryParseIgnoreCase
/// lowercases its input and compares it against a separate set of table strings. Both parsers also
/// accept one more table string as Unset.
/// </summary>
internal static class EnumNames
{
	public static string ToName(njq.Mode mode)
	{
		switch (mode)
		{
		case njq.Mode.First:
			return StringTable5.Lookup(-845095678);
		case njq.Mode.Second:
			return StringTable5.Lookup(-845095657);
		case njq.Mode.Third:
			return StringTable5.Lookup(-845095652);
		case njq.Mode.Fourth:
			return StringTable5.Lookup(-845095647);
		case njq.Mode.Fifth:
			return StringTable5.Lookup(-845095627);
		// Unset has no name here and gives null, even though both parsers accept a table string
		// for it.
		case njq.Mode.Unset:
			return null;
		}
		// Reached only for values outside the six listed members, such as an integer cast to
		// njq.Mode.
		throw new System.ArgumentException(StringTable5.Lookup(-845015779));
	}

	public static bool TryParse(string name, out njq.Mode mode)
	{
		if (name == StringTable5.Lookup(-845095678))
		{
			mode = njq.Mode.First;
			return true;
		}
		if (name == StringTable5.Lookup(-845095657))
		{
			mode = njq.Mode.Second;
			return true;
		}
		if (name == StringTable5.Lookup(-845095652))
		{
			mode = njq.Mode.Third;
			return true;
		}
		if (name == StringTable5.Lookup(-845095647))
		{
			mode = njq.Mode.Fourth;
			return true;
		}
		if (name == StringTable5.Lookup(-845095627))
		{
			mode = njq.Mode.Fifth;
			return true;
		}
		if (name == StringTable5.Lookup(-844714411))
		{
			mode = njq.Mode.Unset;
			return true;
		}
		// On failure the out value is First, the same as a genuine First match, so callers must
		// check the return value rather than the mode.
		mode = njq.Mode.First;
		return false;
	}

	public static bool TryParseIgnoreCase(string name, out njq.Mode mode)
	{
		// A null name throws here, and ToLower uses the current culture. The table strings below
		// must therefore be in lowercased form to ever match.
		string text = name.ToLower();
		if (!(text == StringTable5.Lookup(-845095623)))
		{
			if (!(text == StringTable5.Lookup(-845095474)))
			{
				if (!(text == StringTable5.Lookup(-845095469)))
				{
					if (!(text == StringTable5.Lookup(-845095464)))
					{
						if (!(text == StringTable5.Lookup(-845095444)))
						{
							if (text == StringTable5.Lookup(-844714411))
							{
								mode = njq.Mode.Unset;
								return true;
							}
							mode = njq.Mode.First;
							return false;
						}
						mode = njq.Mode.Fifth;
						return true;
					}
					mode = njq.Mode.Fourth;
					return true;
				}
				mode = njq.Mode.Third;
				return true;
			}
			mode = njq.Mode.Second;
			return true;
		}
		mode = njq.Mode.First;
		return true;
	}
}
