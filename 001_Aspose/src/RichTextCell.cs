/*
 * Reads a rich-text cell record as a stream of numbered tokens into its fields, then later applies
 * the result to a Cell. ReadRecord and ReadRecords build an instance and keep the context's
 * current record. ApplyToCell uses that record to look up named ranges, name records and styles.
 * ApplyToCell may add a hyperlink from the first field run, then sets the plain text. It copies
 * fonts from the style runs onto character ranges only when no hyperlink was added and the cell is
 * not a formula.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Aspose.Cells;

internal sealed class RichTextCell
{
	internal int Version;

	internal PayloadMessage4 DefaultFont;

	internal string PlainText;

	internal bool IsAutoFit;

	internal List<RecordItem2> PrimaryRuns;

	internal List<ListItemMessage> ImageAnchors;

	internal List<RecordItem2> SecondaryRuns;

	internal List<RecordItem2> StyleRuns;

	internal List<RecordItem2> ShadowRuns;

	internal bool IsMerged;

	internal List<RecordItem2> FieldRuns;

	internal List<RecordItem2> ExtraRuns;

	internal List<ListItemMessage> ExtraAnchors;

	internal List<RecordItem2> RunsField15;

	internal List<RecordItem2> RunsField16;

	internal List<RecordItem2> RunsField17;

	internal List<RecordItem2> RunsField18;

	internal List<ListEntry> ItemsField19;

	internal List<ListEntry> ItemsField20;

	internal List<RecordItem2> RunsField21;

	internal List<RecordItem2> RunsField22;

	internal List<RecordItem2> UnderlineRuns;

	internal List<ListItemMessage> AnchorsField24;

	internal List<RecordItem2> RunsField27;

	internal List<RecordItem2> RunsField28;

	private ProtoRecord record;

	private ParseContext context;

	internal RichTextCell(ParseContext context)
	{
		this.context = context;
		// Version stays 3 when the record carries no version token.
		Version = 3;
	}

	internal void ApplyToCell(Cell cell)
	{
		bool handled = false;
		if (FieldRuns != null && FieldRuns.Count > 0)
		{
			RecordItem2 firstRun = FieldRuns[0];
			if (firstRun.Data != null)
			{
				// A named range takes priority; the name record path is tried only when it yields
				// nothing.
				NamedRangeRecord namedRange = NamedRangeRecord.Read(context, record, firstRun.Data.Code);
				string address;
				if (namedRange != null)
				{
					cell.Owner.ParentSheet.HyperlinkList.Add(cell.Row, cell.Column, 1, 1, namedRange.Name);
					handled = true;
				}
				else
				{
					NameRecord4 nameRecord = NameRecord4.ReadFrom(context, record, firstRun.Data.Code);
					if (nameRecord != null)
					{
						// The name text must contain '='. The text between the first '=' and any
						// next one is parsed as the target cell.
						CellRef target = CellRef.Parse(nameRecord.Name.Split(new char[1] { '=' })[1]);
						long position = 0L;
						// Finds the record key whose cell reference equals the target, then the
						// loader at that position. The position stays 0 when no entry matches, and
						// when several loaders match, the last one sets the address.
						foreach (DictionaryEntry entry in ((ProtoRecord)context.Records[(object)1]).Entries)
						{
							if (((CellRef)entry.Value).Equals(target))
							{
								position = (long)entry.Key;
								break;
							}
						}
						address = null;
						foreach (PageSetupLoader loader in LoaderRegistry.Loaders)
						{
							if (loader.Position == position)
							{
								address = StringTable.GetString(-301356183) + loader.Sheet.Name + StringTable.GetString(-301255374);
							}
						}
						// When no loader matches, the hyperlink is still added, with a null
						// address.
						cell.Owner.ParentSheet.HyperlinkList.Add(cell.Row, cell.Column, 1, 1, address);
						handled = true;
					}
				}
			}
		}
		if (PlainText != null)
		{
			cell.SetValue(ValueKind5.String, (object)PlainText);
		}
		// Style fonts are not applied to formula cells or to cells that got a hyperlink above.
		if (cell.IsFormula || handled || StyleRuns == null)
		{
			return;
		}
		for (int i = 0; i < StyleRuns.Count; i++)
		{
			RecordItem2 run = StyleRuns[i];
			Style style = context.GetStyle(run.Data, record);
			if (style != null)
			{
				// Each run covers the characters from its Tag to the next run's Tag, or to the end
				// of the text. For example, text of length 10 with runs at 0 and 4 gives lengths 4
				// and 6.
				uint end = (uint)PlainText.Length;
				if (i + 1 < StyleRuns.Count)
				{
					end = StyleRuns[i + 1].Tag;
				}
				cell.Characters((int)run.Tag, (int)(end - run.Tag)).Font.Copy(style.Font, null);
			}
		}
	}

	internal static PayloadMessage4 ReadFont(ParseContext context, ProtoRecord record, int position)
	{
		RecordReader4 reader = context.OpenReader(position, RecordId.CellFont, record, true);
		while (true)
		{
			ParseToken token = reader.NextToken();
			// Kind 0 means the end was reached without a font; any other kind except 1 is skipped
			// by its payload size.
			switch (token.Kind)
			{
			case 0:
				return null;
			case 1:
				return PayloadMessage4.Read(reader);
			}
			reader.Skip(token.Payload);
		}
	}

	internal static RichTextCell ReadRecord(ParseContext context, ProtoRecord record, int position)
	{
		// Accepts either record id; a missing record gives null rather than an empty instance.
		RecordReader4 reader = context.OpenReader(position, new RecordId[] { RecordId.RichTextCell, RecordId.RichTextCellEx }, record, true);
		if (reader == null)
		{
			return null;
		}
		return ReadRecords(context, reader, 1);
	}

	internal static RichTextCell ReadRecords(ParseContext context, RecordReader4 reader, int mode)
	{
		RichTextCell result = new RichTextCell(context);
		result.record = context.CurrentRecord;
		// A negative mode means a length prefix comes before the tokens and is read first;
		// ReadRecord passes 1, so it reads no prefix.
		if (mode < 0)
		{
			reader.ReadLength();
		}
		while (true)
		{
			ParseToken token = reader.NextToken();
			switch (token.Kind)
			{
			case 0:
				return result;
			case 1:
				result.Version = reader.ReadInt32();
				continue;
			case 2:
				result.DefaultFont = PayloadMessage4.Read(reader);
				continue;
			case 3:
				result.PlainText = reader.ReadString();
				if (result.PlainText != null)
				{
					// Line separator characters U+2028 are stored as '\n' in the text.
					result.PlainText = result.PlainText.Replace('\u2028', '\n');
				}
				continue;
			case 4:
				result.IsAutoFit = reader.ReadBoolean();
				continue;
			case 10:
				result.IsMerged = reader.ReadBoolean();
				continue;
			case 5:
				result.PrimaryRuns = RecordItem2.ReadList(reader);
				continue;
			case 6:
				result.ImageAnchors = ListItemMessage.ReadList(reader);
				continue;
			case 7:
				result.SecondaryRuns = RecordItem2.ReadList(reader);
				continue;
			case 8:
				result.StyleRuns = RecordItem2.ReadList(reader);
				continue;
			case 9:
				result.ShadowRuns = RecordItem2.ReadList(reader);
				continue;
			case 11:
				result.FieldRuns = RecordItem2.ReadList(reader);
				continue;
			case 12:
				result.ExtraRuns = RecordItem2.ReadList(reader);
				continue;
			case 14:
				result.ExtraAnchors = ListItemMessage.ReadList(reader);
				continue;
			case 15:
				result.RunsField15 = RecordItem2.ReadList(reader);
				continue;
			case 16:
				result.RunsField16 = RecordItem2.ReadList(reader);
				continue;
			case 17:
				result.RunsField17 = RecordItem2.ReadList(reader);
				continue;
			case 18:
				result.RunsField18 = RecordItem2.ReadList(reader);
				continue;
			case 19:
				result.ItemsField19 = ListEntry.ReadList(reader);
				continue;
			case 20:
				result.ItemsField20 = ListEntry.ReadList(reader);
				continue;
			case 21:
				result.RunsField21 = RecordItem2.ReadList(reader);
				continue;
			case 22:
				result.RunsField22 = RecordItem2.ReadList(reader);
				continue;
			case 23:
				result.UnderlineRuns = RecordItem2.ReadList(reader);
				continue;
			case 24:
				result.AnchorsField24 = ListItemMessage.ReadList(reader);
				continue;
			case 27:
				result.RunsField27 = RecordItem2.ReadList(reader);
				continue;
			case 28:
				result.RunsField28 = RecordItem2.ReadList(reader);
				continue;
			}
			// Token kinds not listed are skipped by payload size, so they are ignored rather than
			// failing the read.
			reader.Skip(token.Payload);
		}
	}
}
