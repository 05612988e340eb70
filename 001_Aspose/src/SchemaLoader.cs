using System;
using Aspose.Cells;

internal sealed class SchemaLoader
{
	public SchemaLoader()
	{
	}

	/// <summary>
	/// Maps a format name to a provider. Candidates are narrowed by length, and then by one
	/// character (the third for four-character names, the first for seven- and eight-character
	/// names), before an exact string comparison. A name that matches returns its provider and
	/// leaves resolvedName equal to the input. Any name that does not match, including an unlisted
	/// length, gets a fixed fallback name and an EmptySchema. Null throws.
	/// </summary>
	public static IListProvider FromFormatName(string name, out string resolvedName)
	{
		if (name == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301943353));
		}
		resolvedName = name;
		switch (name.Length)
		{
		case 7:
			switch (name[0])
			{
			case 'e':
				if (name == StringTable.xjd(-301244156))
				{
					return new baw();
				}
				break;
			case 'p':
				if (name == StringTable.xjd(-300942884))
				{
					return new PlaceholderContext();
				}
				break;
			case 'r':
				if (name == StringTable.xjd(-300945191))
				{
					return new DefaultDescriptor();
				}
				break;
			}
			break;
		case 4:
			// Four-character names are told apart by their third character, so a name with 'c'
			// there is compared only against one candidate.
			switch (name[2])
			{
			case 'c':
				if (name == StringTable.xjd(-301286114))
				{
					return new DefaultMessage();
				}
				break;
			case 'e':
				if (name == StringTable.xjd(-300945167))
				{
					return new ivi();
				}
				break;
			case 'n':
				if (name == StringTable.xjd(-301321901))
				{
					return new DefaultContainer();
				}
				break;
			case 'o':
				if (name == StringTable.xjd(-301363937))
				{
					return new ReservedFunctionNames();
				}
				break;
			case 't':
				if (name == StringTable.xjd(-301288942))
				{
					return new ReservedNameList();
				}
				break;
			case 'x':
				if (name == StringTable.xjd(-301361690))
				{
					return new ExtensionRegistration();
				}
				break;
			}
			break;
		case 8:
			switch (name[0])
			{
			case 'a':
				if (name == StringTable.xjd(-300945365))
				{
					return new DefaultProvider();
				}
				break;
			case 'p':
				if (name == StringTable.xjd(-300941749))
				{
					return new arf();
				}
				break;
			case 't':
				if (name == StringTable.xjd(-301943492))
				{
					return new kov();
				}
				break;
			}
			break;
		case 6:
			if (name == StringTable.xjd(-301354248))
			{
				return new eia();
			}
			break;
		case 5:
			if (name == StringTable.xjd(-300945205))
			{
				return new DefaultNameList();
			}
			break;
		case 3:
			if (name == StringTable.xjd(-300945157))
			{
				return new EmptyRecord2();
			}
			break;
		}
		// Reached by every name that does not match, so callers can tell the fallback from a real
		// match by resolvedName.
		resolvedName = StringTable.xjd(-301943507);
		return new EmptySchema();
	}
}
