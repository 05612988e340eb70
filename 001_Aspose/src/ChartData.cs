/*
 * Reads a chart description from a RecordReader4 token stream into one ChartData. Parse calls
 * bqzm, then loops on bqyr until a token of Kind 0 arrives. Each known kind either fills a
 * PayloadMessage4 field or hands off to ParseItems, ParseValueMap or an ItemCollection4, and any
 * other kind's Payload is passed to bqyq. The nested readers follow the same pattern, with their
 * own bqzm call and their own Kind 0 stop, so each nested block is consumed before the outer loop
 * reads its next token.
 */
using System.Collections;
using System.Collections.Generic;

internal sealed class ChartData
{
	/// <summary>
	/// Keyed by the int read in ParseValueMapEntry, holding the PayloadMessage4 read after it.
	/// </summary>
	internal Hashtable ValueMap;

	internal Hashtable NameMap;

	internal PayloadMessage4 Title;

	internal PayloadMessage4 Series;

	internal PayloadMessage4 Category;

	internal PayloadMessage4 Values;

	internal PayloadMessage4 Border;

	internal PayloadMessage4 Font;

	/// <summary>
	/// Stays null unless a Kind 9 token appears; when set, it is sorted with SortedEntry.SortByKey.
	/// </summary>
	internal List<SortedEntry> SortedEntries;

	internal PayloadMessage4 Fill;

	internal PayloadMessage4 Shadow;

	internal PayloadMessage4 Axis;

	internal PayloadMessage4 Grid;

	internal PayloadMessage4 Label;

	internal PayloadMessage4 Marker;

	internal PayloadMessage4 Trend;

	internal PayloadMessage4 Note;

	/// <summary>
	/// Stays 0 unless a Kind 1 token appears inside an items block, and a later one overwrites it.
	/// </summary>
	internal uint Version;

	/// <summary>
	/// Created empty by the constructor; ParseItems appends to it in the order items are read.
	/// </summary>
	internal List<PayloadMessage4> Items;

	internal ChartData()
	{
		Items = new List<PayloadMessage4>();
		ValueMap = new Hashtable();
		NameMap = new Hashtable();
	}

	internal static ChartData Parse(RecordReader4 reader)
	{
		ChartData chartData = new ChartData();
		reader.bqzm();
		while (true)
		{
			ParseToken token = reader.bqyr();
			int kind = token.Kind;
			if (kind == 0)
			{
				break;
			}
			// A repeated kind that sets a field keeps only its last occurrence, while repeated
			// Kind 1 and Kind 3 blocks add to Items and ValueMap.
			switch (kind)
			{
			case 1:
				ParseItems(chartData, reader);
				break;
			case 2:
				chartData.Title = PayloadMessage4.Read(reader);
				break;
			case 3:
				ParseValueMap(chartData, reader);
				break;
			case 4:
				chartData.Series = PayloadMessage4.Read(reader);
				break;
			case 5:
				chartData.Category = PayloadMessage4.Read(reader);
				break;
			case 6:
				chartData.Values = PayloadMessage4.Read(reader);
				break;
			case 12:
				chartData.Border = PayloadMessage4.Read(reader);
				break;
			case 11:
				chartData.Fill = PayloadMessage4.Read(reader);
				break;
			case 16:
				chartData.Shadow = PayloadMessage4.Read(reader);
				break;
			case 13:
				chartData.Axis = PayloadMessage4.Read(reader);
				break;
			case 15:
				chartData.Grid = PayloadMessage4.Read(reader);
				break;
			case 9:
			{
				ItemCollection4 items = new ItemCollection4();
				items.ReadItems(reader);
				chartData.SortedEntries = items.ateq;
				SortedEntry.SortByKey(chartData.SortedEntries);
				break;
			}
			case 17:
				chartData.Label = PayloadMessage4.Read(reader);
				break;
			case 18:
				chartData.Marker = PayloadMessage4.Read(reader);
				break;
			case 19:
				chartData.Trend = PayloadMessage4.Read(reader);
				break;
			case 20:
				chartData.Note = PayloadMessage4.Read(reader);
				break;
			case 22:
				chartData.Font = PayloadMessage4.Read(reader);
				break;
			default:
				reader.bqyq(token.Payload);
				break;
			}
		}
		return chartData;
	}

	private static void ParseItems(ChartData chartData, RecordReader4 reader)
	{
		reader.bqzm();
		while (true)
		{
			ParseToken token = reader.bqyr();
			switch (token.Kind)
			{
			case 0:
				return;
			case 1:
				chartData.Version = reader.bqzd();
				break;
			case 2:
				chartData.Items.Add(PayloadMessage4.Read(reader));
				break;
			default:
				reader.bqyq(token.Payload);
				break;
			}
		}
	}

	private static void ParseValueMap(ChartData chartData, RecordReader4 reader)
	{
		reader.bqzm();
		while (true)
		{
			ParseToken token = reader.bqyr();
			switch (token.Kind)
			{
			case 0:
				// Kind 0 leaves the switch and reaches the break after it, which ends the loop;
				// every other case continues.
				break;
			case 1:
				ParseValueMapEntry(chartData, reader);
				continue;
			default:
				reader.bqyq(token.Payload);
				continue;
			}
			break;
		}
	}

	private static void ParseValueMapEntry(ChartData chartData, RecordReader4 reader)
	{
		reader.bqzm();
		int key = 0;
		while (true)
		{
			ParseToken token = reader.bqyr();
			switch (token.Kind)
			{
			case 0:
				break;
			case 1:
				key = reader.bqyx();
				continue;
			case 2:
			{
				PayloadMessage4 value = PayloadMessage4.Read(reader);
				// Hashtable.Add throws ArgumentException when the key is already present, so a
				// repeated key fails the parse. A value read before any Kind 1 token uses key 0.
				chartData.ValueMap.Add(key, value);
				continue;
			}
			default:
				reader.bqyq(token.Payload);
				continue;
			}
			break;
		}
	}
}
