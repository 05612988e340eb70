/*
 * Holds table-level formatting read from SprmEntry lists, lists it as named entries, and writes it
 * into an RTF container. ReadSprms resets the parts it owns and passes each entry to the
 * justification, cell padding and border readers before decoding the rest itself. After the loop,
 * missing padding is filled from the gap value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

class TableProperties : IResources
{
	public TableProperties()
	{
	}
	public TableWidthProperty GetTableWidth()
	{
		return this.tableWidth;
	}
	public void SetTableWidth(TableWidthProperty value)
	{
		this.tableWidth = value;
	}
	/// <summary>
	/// This pair reads and writes the justification field. GetShading and SetShading handle the
	/// borders, and GetColumns and SetColumns handle the cell formatter.
	/// </summary>
	public JustificationProperty GetTableBorders()
	{
		return this.justification;
	}
	public void SetTableBorders(JustificationProperty value)
	{
		this.justification = value;
	}
	public TableWidthProperty GetTableWidthAfter()
	{
		return this.tableWidthAfter;
	}
	public void SetTableWidthAfter(TableWidthProperty value)
	{
		this.tableWidthAfter = value;
	}
	public TableWidthProperty GetWidthIndent()
	{
		return this.widthIndent;
	}
	public void SetWidthIndent(TableWidthProperty value)
	{
		this.widthIndent = value;
	}
	public TableBorders GetShading()
	{
		return this.borders;
	}
	public void SetShading(TableBorders value)
	{
		this.borders = value;
	}
	public PatternFill GetShadingInfo()
	{
		return this.shading;
	}
	public void SetShadingInfo(PatternFill value)
	{
		this.shading = value;
	}
	public TableProperties.WtableLayoutTypeType GetLayoutType()
	{
		return this.layoutType;
	}

	public void SetLayoutType(TableProperties.WtableLayoutTypeType value)
	{
		this.layoutType = value;
	}
	public TableCellFormatter GetColumns()
	{
		return this.cellFormatter;
	}
	public void SetColumns(TableCellFormatter value)
	{
		this.cellFormatter = value;
	}
	public ShortValue2 GetLook()
	{
		return this.look;
	}
	public void SetLook(ShortValue2 value)
	{
		this.look = value;
	}

	internal virtual void ReadSprms(DocumentSession session, List<SprmEntry> sprms)
	{
		// Stays 0 when no gap entry is seen, so the fallback margins are then 0.
		short value = 0;
		this.justification = new JustificationProperty();
		// Fixed replaces the NullValue initializer; only an autofit entry whose first byte is 1
		// switches the layout to Auto.
		this.layoutType = TableProperties.WtableLayoutTypeType.Fixed;
		this.cellFormatter = new TableCellFormatter();
		this.borders = new TableBorders();
		foreach (SprmEntry entry in sprms)
		{
			// The readers are tried in order, and the first one that accepts an entry consumes it,
			// so the switch sees only entries none of them claimed.
			if (!this.justification.ReadJustification(entry) && !this.cellFormatter.TryReadCellPadding(entry) && !this.borders.ReadBorders(entry))
			{
				switch ((SprmOperation)entry.GetSprm().ewso())
				{
				case SprmOperation.sprmTDxaGapHalf:
					// Half the gap between cells; reused as both left and right margin when no
					// padding entry was read.
					value = BitConverter.ToInt16(entry.ToBytes(), 0);
					continue;
				case SprmOperation.sprmTDefTable:
					BitConverter.ToInt16(entry.ToBytes(), 3);
					continue;
				case SprmOperation.sprmTTableWidth:
					// Byte 0 is the width type and bytes 1 to 2 hold the width, read with
					// BitConverter in the host's byte order.
					this.tableWidth = new TableWidthProperty((TableWidthProperty.WtableWidthPropertyType)entry.ToBytes()[0], BitConverter.ToInt16(entry.ToBytes(), 1));
					continue;
				case SprmOperation.sprmTWidthIndent:
					this.widthIndent = new TableWidthProperty((TableWidthProperty.WtableWidthPropertyType)entry.ToBytes()[0], BitConverter.ToInt16(entry.ToBytes(), 1));
					continue;
				case SprmOperation.sprmTTlp:
					// The value comes from bytes 2 and 3; the first two bytes are skipped.
					this.look = new ShortValue2((int)BitConverter.ToInt16(entry.ToBytes(), 2));
					continue;
				case SprmOperation.sprmTFAutofit:
					if (entry.ToBytes()[0] != 1)
					{
						continue;
					}
					this.layoutType = TableProperties.WtableLayoutTypeType.Auto;
					continue;
				case SprmOperation.sprmTSetShdTable:
					// Only this case leaves the switch and reaches the shading assignment below;
					// all others continue to the next entry.
					break;
				default:
					continue;
				}
				this.shading = new PatternFill(entry);
			}
		}
		// A gap entry of 108 with no padding entry gives left and right margins of 108 with type
		// Nil. If several gap entries appear, the last one wins.
		if (!this.cellFormatter.HasPadding())
		{
			this.cellFormatter.SetLeftCellMargin(new TableWidthProperty(TableWidthProperty.WtableWidthPropertyType.Nil, (int)value));
			this.cellFormatter.SetRightCellMargin(new TableWidthProperty(TableWidthProperty.WtableWidthPropertyType.Nil, (int)value));
		}
	}

	/// <summary>
	/// No plain entries are produced; the table's parts are listed by BuildLinkEntries instead.
	/// </summary>
	public ItemDescriptor2[] BuildEntries()
	{
		return new ItemDescriptor2[0];
	}

	/// <summary>
	/// Nine entries in a fixed order, with null fields added as they are. The layout type is shown
	/// by its Description text, so Fixed appears as "fixed".
	/// </summary>
	public ItemDescriptor4[] BuildLinkEntries()
	{
		List<ItemDescriptor4> entries = new List<ItemDescriptor4>();
		entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580662947), this.tableWidth));
		entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672304), this.justification));
		entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580662964), this.tableWidthAfter));
		entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663619), this.widthIndent));
		entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663638), this.borders));
		entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580672978), this.shading));
		entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663649), ItemDescriptor2.GetDescriptionText<TableProperties.WtableLayoutTypeType>(this.layoutType)));
		entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663665), this.cellFormatter));
		entries.Add(new ItemDescriptor4(StringDecoder2.GetString(1580663552), this.look));
		return entries.ToArray();
	}

	/// <summary>
	/// Writes cell properties, shading, width indent and justification in that order, skipping any
	/// that are null. Table width, width after, borders, layout type and look are not written here.
	/// </summary>
	internal void WriteProperties(RtfContainer container)
	{
		if (this.cellFormatter != null)
		{
			this.cellFormatter.WriteCellProperties(container);
		}
		if (this.shading != null)
		{
			this.shading.WriteAttributes(container);
		}
		if (this.widthIndent != null)
		{
			container.AddItem(new TextDefaults(StringDecoder2.GetString(1580718191), BindingInfo.crlc(this.GetWidthIndent().GetWidthType(), this.GetWidthIndent().GetWidth().gbwt())));
		}
		if (this.justification != null)
		{
			this.justification.WriteJustification(container);
		}
	}
	private TableWidthProperty tableWidth;
	private JustificationProperty justification;
	private TableWidthProperty tableWidthAfter;
	private TableWidthProperty widthIndent;
	private TableBorders borders;
	private PatternFill shading;
	private TableProperties.WtableLayoutTypeType layoutType = TableProperties.WtableLayoutTypeType.NullValue;
	private TableCellFormatter cellFormatter;
	private ShortValue2 look;

	internal enum WtableLayoutTypeType
	{
		[Description("autofit")]
		Auto = 0,
		[Description("fixed")]
		Fixed = 1,
		[Description("null value")]
		NullValue = 2
	}
}
