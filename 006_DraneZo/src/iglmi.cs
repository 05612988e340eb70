/// <summary>
/// Holds a flag and a text pair and builds a table of 100 bindings, each tying one listed value to
/// a consecutively numbered mapper. It also picks an error message according to the provider's
/// category.
/// </summary>
struct TextState2
{
	bool flag;
	string text;
	internal bool GetFlag()
	{
		return this.flag;
	}
	internal void SetFlag(bool d)
	{
		flag = d;
	}
	internal string GetText()
	{
		return this.text;
	}
	internal void SetText(string p)
	{
		text = p;
	}
}

sealed class EntryTableProvider : RangeTableBase<EntryTableProvider>
{
	protected override ResolvedBinding[] __n82bae9c6fbde1dd25cf41f2f()
	{
		int[] values = new int[]
		{
			24125, 24169, 14434, 139651, 14460, 24240, 24243, 24246, 24266, 172946,
			24318, 140081, 33281, 24354, 14535, 144056, 156122, 24418, 24427, 14563,
			24474, 24525, 24535, 24569, 24705, 14650, 14620, 24724, 141012, 24775,
			24904, 24908, 24910, 24908, 24954, 24974, 25010, 24996, 25007, 25054,
			25074, 25078, 25104, 25115, 25181, 25265, 25300, 25424, 142092, 25405,
			25340, 25448, 25475, 25572, 142321, 25634, 25541, 25513, 14894, 25705,
			25726, 25757, 25719, 14956, 25935, 25964, 143370, 26083, 26360, 26185,
			15129, 26257, 15112, 15076, 20882, 20885, 26368, 26268, 32941, 17369,
			26391, 26395, 26401, 26462, 26451, 144323, 15177, 26618, 26501, 26706,
			26757, 144493, 26766, 26655, 26900, 15261, 26946, 27043, 27114, 27304
		};
		ResolvedBinding[] entries = new ResolvedBinding[values.Length];
		// Keys run consecutively from here, but entries 11 and 13 each take a two-key range.
		// Entries 0 to 10 use 194694 to 194704, entry 11 uses 194705 to 194706, entry 12 uses
		// 194707, and entry 13 uses 194708 to 194709. Entry 99 ends at 194795.
		int key = 194694;
		for (int i = 0; i < values.Length; i++)
		{
			ValueMapper mapper;
			if (i == 11 || i == 13)
			{
				mapper = new RangeValidator(key, key + 1);
				key += 2;
			}
			else
			{
				mapper = new IndexComparer(key);
				key++;
			}
			// Each binding matches exactly the one value at its own index.
			entries[i] = new ResolvedBinding(mapper, EntryFlags.Exact, new int[] { values[i] });
		}
		return entries;
	}
}

sealed class ErrorTextFormatter
{
	public string FormatMessage(IResourceProvider6 provider)
	{
		// The Address and Runs categories build their message. Any other category returns the
		// provider's pages object cast to string, which throws if that object is not a string.
		switch (provider.GetReader())
		{
			case ErrorCategory.Address: return new AddressFormatter().FormatAddress(provider.GetWriter());
			// The formatted runs are placed between two fixed decoded strings.
			case ErrorCategory.Runs: return StringDecoder2.GetString(1580709942) + new RunFormatter().FormatZeroRuns(provider.GetCatalog()) + StringDecoder2.GetString(1580709332);
		}
		return (string)provider.GetPages();
	}
}
