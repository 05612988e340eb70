/*
 * Handles the cells of a TextBlock (margins, vertical alignment, background, tab stop, text
 * direction, background transparency) through the ElementBase reader and writer. ReadRecords walks
 * the named entries, maps each name to an index in a shared lookup table and calls the matching
 * no-argument method. WriteDefaults passes every cell, with its name, to the overloads that take a
 * string. Vertical alignment and text direction also carry an integer alongside their cell.
 */
using Aspose.Diagram;

internal class BlockWriter : ElementBase
{
	private TextBlock textBlock;
	public BlockWriter(TextBlock block, DisposableBase2 owner) : base(block.GetParentElement(), owner)
	{
			textBlock = block;
	}
	protected override void ReadRecords()
	{
		TokenReader reader = new TokenReader();
		// Loops while the reader yields another entry under the given section name; entries whose
		// current name is null are skipped.
		while (GetReader().ReadNext(reader, StringTable.GetString2(-231277532)))
		{
			string key;
			if ((key = reader.GetCurrentName()) != null)
			{
					// The table is built once and cached in the static LookupTables field; it uses
					// the same nine names, in the same order, that WriteDefaults passes, so the
					// two must change together.
					if (LookupTables.LookupTable026 == null)
					{
					System.Collections.Generic.Dictionary<string, int> table = new System.Collections.Generic.Dictionary<string, int>(9);
					table.Add(StringTable.GetString2(-231456411), 0);
					table.Add(StringTable.GetString2(-231456394), 1);
					table.Add(StringTable.GetString2(-231456448), 2);
					table.Add(StringTable.GetString2(-231456432), 3);
					table.Add(StringTable.GetString2(-231456477), 4);
					table.Add(StringTable.GetString2(-231456497), 5);
					table.Add(StringTable.GetString2(-231456481), 6);
					table.Add(StringTable.GetString2(-231456284), 7);
					table.Add(StringTable.GetString2(-231456272), 8);
						LookupTables.LookupTable026 = table;
					}
				int index;
				// Names not found in the table fall through, and the loop moves on to the next
				// entry.
				if (LookupTables.LookupTable026.TryGetValue(key, out index))
				{
					// Each index matches the Add order above, e.g. the name added with 4
					// dispatches to WriteVerticalAlign().
					switch (index)
					{
					case 0:
						WriteLeftMargin();
						continue;
					case 1:
						WriteRightMargin();
						continue;
					case 2:
						WriteTopMargin();
						continue;
					case 3:
						WriteBottomMargin();
						continue;
					case 4:
						WriteVerticalAlign();
						continue;
					case 5:
						WriteBackground();
						continue;
					case 6:
						WriteTabStop();
						continue;
					case 7:
						WriteTextDirection();
						continue;
					case 8:
						WriteBackgroundTrans();
						continue;
					}
	  
				}
			}
		}
	}
	protected override void WriteDefaults()
	{
			WriteLeftMargin(StringTable.GetString2(-231456411));
			WriteRightMargin(StringTable.GetString2(-231456394));
			WriteTopMargin(StringTable.GetString2(-231456448));
			WriteBottomMargin(StringTable.GetString2(-231456432));
			WriteVerticalAlign(StringTable.GetString2(-231456477));
			WriteBackground(StringTable.GetString2(-231456497));
			WriteTabStop(StringTable.GetString2(-231456481));
			WriteTextDirection(StringTable.GetString2(-231456284));
			WriteBackgroundTrans(StringTable.GetString2(-231456272));
	}
	protected override void LoadDelete()
	{
			// The current Del value is passed as the default for the read.
			textBlock.Del = GetReader().ReadBool(StringTable.GetString2(-231419205), textBlock.Del);
	}
	protected override void SaveDelete()
	{
			GetWriter().WriteBool(StringTable.GetString2(-231419205), textBlock.Del);
	}
	public void WriteLeftMargin()
	{
			this.ProcessCell(textBlock.LeftMargin);
	}
	public void WriteRightMargin()
	{
			this.ProcessCell(textBlock.RightMargin);
	}
	public void WriteTopMargin()
	{
			this.ProcessCell(textBlock.TopMargin);
	}
	public void WriteBottomMargin()
	{
			this.ProcessCell(textBlock.BottomMargin);
	}

	public void WriteVerticalAlign()
	{
			this.ProcessCell(textBlock.VerticalAlign.Cell);
			// The integer is read from GetReader() after ProcessCell runs and is cast straight to
			// VerticalAlignValue, so any int is accepted by the cast.
			textBlock.VerticalAlign.Value = (VerticalAlignValue)GetReader().ReadInt();
	}
	public void WriteBackground()
	{
			this.ProcessCell(textBlock.TextBkgnd);
	}
	public void WriteTabStop()
	{
			this.ProcessCell(textBlock.DefaultTabStop);
	}

	public void WriteTextDirection()
	{
			this.ProcessCell(textBlock.TextDirection.Cell);
			// Same read order as WriteVerticalAlign(): first the cell, then an int cast to
			// TextDirectionValue.
			textBlock.TextDirection.Value = (TextDirectionValue)GetReader().ReadInt();
	}

	public void WriteBackgroundTrans()
	{
			this.ProcessCell(textBlock.TextBkgndTrans);
	}

	public void WriteLeftMargin(string name)
	{
			this.ProcessCell(name, textBlock.LeftMargin);
	}
	public void WriteRightMargin(string name)
	{
			this.ProcessCell(name, textBlock.RightMargin);
	}
	public void WriteTopMargin(string name)
	{
			this.ProcessCell(name, textBlock.TopMargin);
	}
	public void WriteBottomMargin(string name)
	{
			this.ProcessCell(name, textBlock.BottomMargin);
	}

	public void WriteVerticalAlign(string name)
	{
			// Passes the enum's integer value together with its cell, the counterpart of the int
			// read in WriteVerticalAlign().
			this.ProcessCell(name, textBlock.VerticalAlign.Cell, (int)textBlock.VerticalAlign.Value);
	}
	public void WriteBackground(string name)
	{
			this.ProcessCell(name, textBlock.TextBkgnd);
	}
	public void WriteTabStop(string name)
	{
			this.ProcessCell(name, textBlock.DefaultTabStop);
	}

	public void WriteTextDirection(string name)
	{
			this.ProcessCell(name, textBlock.TextDirection.Cell, (int)textBlock.TextDirection.Value);
	}

	public void WriteBackgroundTrans(string name)
	{
			this.ProcessCell(name, textBlock.TextBkgndTrans);
	}
}
