/*
 * Reads one record from a RecordReader4 token stream after calling bqzm, stopping at a kind-0
 * token. Kinds 1 and 2 keep the latest title or description in the fields and every one in the
 * lists. Kinds 3 and 4 build a fresh ExtentContainer or LayoutInfo, replacing any earlier one, and
 * all other kinds go to bqyq with their payload.
 */
using System.Collections.Generic;

internal sealed class ParsedRecord
{
	internal string Title;

	internal string Description;

	private List<string> titles = new List<string>();

	private List<string> descriptions = new List<string>();

	internal ExtentContainer Extent;

	internal LayoutInfo Layout;

	internal ParsedRecord()
	{
	}

	internal void ReadFrom(RecordReader4 reader)
	{
		reader.bqzm();
		while (true)
		{
			ParseToken token = reader.bqyr();
			switch (token.Kind)
			{
			case 1u:
				Title = reader.bqzb();
				titles.Add(Title);
				break;
			case 2u:
				Description = reader.bqzb();
				descriptions.Add(Description);
				break;
			case 3u:
				Extent = new ExtentContainer();
				Extent.Read(reader);
				break;
			case 4u:
				Layout = new LayoutInfo();
				Layout.vlc(reader);
				break;
			case 0u:
				return;
			default:
				reader.bqyq(token.Payload);
				break;
			}
		}
	}
}
