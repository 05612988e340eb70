/// <summary>
/// Keeps four width values read from table cell-padding property records, turns a flag on once any
/// record is applied, and writes the set values out as named entries. ApplySprm reads a sides mask
/// and one shared width from the record bytes and stores that width into each side the mask
/// selects; WriteEntries emits only the non-null values, and GetDependencies lists all four.
/// </summary>
internal sealed class TableCellWidths : IFlagged2, IResourceArrays
{
	private jfq tableWidth;

	private jfq leftMargin;

	private jfq rightMargin;

	private jfq topMargin;

	private bool isFlagged;

	public jfq GetTableWidth()
	{
		return tableWidth;
	}

	public void SetTableWidth(jfq tableWidth)
	{
		this.tableWidth = tableWidth;
	}

	public jfq GetLeftMargin()
	{
		return leftMargin;
	}

	public void SetLeftMargin(jfq leftMargin)
	{
		this.leftMargin = leftMargin;
	}

	public jfq GetRightMargin()
	{
		return rightMargin;
	}

	public void SetRightMargin(jfq rightMargin)
	{
		this.rightMargin = rightMargin;
	}

	public jfq GetTopMargin()
	{
		return topMargin;
	}

	public void SetTopMargin(jfq topMargin)
	{
		this.topMargin = topMargin;
	}

	/// <summary>
	/// Returns true only for the two padding codes; any other code, including
	/// sprmTCellSpacingDefault, changes nothing and returns false.
	/// </summary>
	internal bool ApplySprm(SubRecord record)
	{
		var num = true;
		switch ((WordSprm)record.femx().dwpi())
		{
			case WordSprm.sprmTCellPadding:
			case WordSprm.sprmTCellPaddingDefault:
			{
				// Byte 3 is a mask: bit 1 tableWidth, 2 leftMargin, 4 rightMargin, 8 topMargin;
				// each selected target gets the type in byte 4 and the Int16 at offset 5, e.g.
				// mask 6 sets left and right.
				var sides = record.femz()[3];
				if ((sides & 1) == 1)
				{
					tableWidth = new jfq((jfq.WtableWidthPropertyType)(int)record.femz()[4],
						System.BitConverter.ToInt16(record.femz(), 5));
				}

				if ((sides & 2) == 2)
				{
					leftMargin =
						new jfq((jfq.WtableWidthPropertyType)(int)record.femz()[4],
							System.BitConverter.ToInt16(record.femz(), 5));
				}

				if ((sides & 4) == 4)
				{
					rightMargin =
						new jfq((jfq.WtableWidthPropertyType)(int)record.femz()[4],
							System.BitConverter.ToInt16(record.femz(), 5));
				}

				if ((sides & 8) == 8)
				{
					topMargin =
						new jfq((jfq.WtableWidthPropertyType)(int)record.femz()[4],
							System.BitConverter.ToInt16(record.femz(), 5));
				}

				break;
			}
			case WordSprm.sprmTCellSpacingDefault:
			default:
				num = false;
				break;
		}

		// The flag is only ever turned on, never cleared.
		if (num && !isFlagged)
		{
			isFlagged = true;
		}

		return num;
	}

	public bool IsFlagged()
	{
		return isFlagged;
	}

	public ChildNode[] GetExports()
	{
		return new ChildNode[0];
	}

	public ContentEntry[] GetDependencies()
	{
		var list = new System.Collections.Generic.List<ContentEntry>();
		// All four entries are listed even when a value is null.
		list.Add(new ContentEntry(StringTable2.GetString2(2122315037), (IResourceArrays)this.tableWidth));
		list.Add(new ContentEntry(StringTable2.GetString2(2122288108), (IResourceArrays)this.leftMargin));
		list.Add(new ContentEntry(StringTable2.GetString2(2122294075), (IResourceArrays)this.rightMargin));
		list.Add(new ContentEntry(StringTable2.GetString2(2122294056), (IResourceArrays)this.topMargin));
		return list.ToArray();
	}

	internal void WriteEntries(kas writer)
	{
		// Unset values are skipped, so only values set by ApplySprm or the setters are written.
		if (tableWidth != null)
		{
			writer.cupg(new ilz(StringTable2.GetString2(2122288440),
				iqk.cnbt(tableWidth.cpsi(), tableWidth.cpsg().dlps())));
		}

		if (leftMargin != null)
		{
			writer.cupg(new ilz(StringTable2.GetString2(2122287825),
				iqk.cnbt(leftMargin.cpsi(), leftMargin.cpsg().dlps())));
		}

		if (rightMargin != null)
		{
			writer.cupg(new ilz(StringTable2.GetString2(2122287868),
				iqk.cnbt(rightMargin.cpsi(), rightMargin.cpsg().dlps())));
		}

		if (topMargin != null)
		{
			writer.cupg(new ilz(StringTable2.GetString2(2122287812),
				iqk.cnbt(topMargin.cpsi(), topMargin.cpsg().dlps())));
		}
	}
}
