/// <summary>
/// Fills a sheet holder from a diagram when Reset runs. Four name-value pairs go to the holder's
/// sheet, and key-value entries go to its cache. Cache keys are built with string.Format from table
/// strings. Two fixed entries come first, then three per page whose keys embed the page number
/// counted from 1, then four more fixed entries. Pages are counted at Reset time, so a diagram with
/// 2 pages yields 2 + 6 + 4 = 12 cache entries.
/// </summary>
internal sealed class LayerWriter : ShapeGeometryBase
{
	private Aspose.Diagram.Diagram diagram;

	private SheetHolder sheetHolder;

	public LayerWriter(Aspose.Diagram.Diagram e, SheetHolder f)
	{
		diagram = e;
		sheetHolder = f;
	}

	public override void Reset()
	{
		AddNameValue(StringTable.GetString2(-231414093), StringTable.GetString2(-231414139));
		AddNameValue(StringTable.GetString2(-231414123), StringTable.GetString2(-231414424));
		AddNameValue(StringTable.GetString2(-231414481), StringTable.GetString2(-231414495));
		AddNameValue(StringTable.GetString2(-231414513), StringTable.GetString2(-231414526));
		AddEntry(string.Format(StringTable.GetString2(-231414511), StringTable.GetString2(-231414304), StringTable.GetString2(-231414281)), StringTable.GetString2(-231414331));
		AddEntry(string.Format(StringTable.GetString2(-231414511), StringTable.GetString2(-231414304), StringTable.GetString2(-231414375)), StringTable.GetString2(-231414680));
		for (int i = 0; i < diagram.Pages.Count; i++)
		{
			AddEntry(string.Format(StringTable.GetString2(-231414743), StringTable.GetString2(-231414736), StringTable.GetString2(-231419467), StringTable.GetString2(-231414784), string.Format(StringTable.GetString2(-231414764), i + 1)), StringTable.GetString2(-231414526));
			AddEntry(string.Format(StringTable.GetString2(-231414743), StringTable.GetString2(-231414736), StringTable.GetString2(-231419467), StringTable.GetString2(-231414784), string.Format(StringTable.GetString2(-231414557), i + 1)), StringTable.GetString2(-231414526));
			AddEntry(string.Format(StringTable.GetString2(-231414743), StringTable.GetString2(-231414736), StringTable.GetString2(-231419467), StringTable.GetString2(-231414784), string.Format(StringTable.GetString2(-231414591), i + 1)), StringTable.GetString2(-231414526));
		}
		AddEntry(string.Format(StringTable.GetString2(-231414613), StringTable.GetString2(-231414736), StringTable.GetString2(-231419467), StringTable.GetString2(-231414602)), StringTable.GetString2(-231414526));
		AddEntry(string.Format(StringTable.GetString2(-231414613), StringTable.GetString2(-231414736), StringTable.GetString2(-231419467), StringTable.GetString2(-231414625)), StringTable.GetString2(-231414526));
		AddEntry(string.Format(StringTable.GetString2(-231414613), StringTable.GetString2(-231414736), StringTable.GetString2(-231419467), StringTable.GetString2(-231414939)), StringTable.GetString2(-231414526));
		AddEntry(string.Format(StringTable.GetString2(-231414613), StringTable.GetString2(-231414736), StringTable.GetString2(-231419467), StringTable.GetString2(-231414971)), StringTable.GetString2(-231414526));
	}

	private void AddNameValue(string name, string value)
	{
		sheetHolder.GetSheet().Add(new NameValuePair(name, value));
	}

	private void AddEntry(string key, string value)
	{
		sheetHolder.GetCache().Add(new KeyValueEntry(key, value));
	}
}
