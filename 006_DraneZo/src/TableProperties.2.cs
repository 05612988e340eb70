/*
 * Holds table-level properties behind get/set pairs and moves them between three forms: sprm lists
 * are read in, the fields are listed as named child rules, and some of them are written out.
 * ReadProperties offers each sprm to the cell spacing, cell margin and cell default readers first,
 * and only unclaimed codes reach its own switch. A gap value read there also supplies default cell
 * margins when no sprm set any.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

internal class TableProperties : IStyleCatalog
{
	internal enum WtableLayoutTypeType
	{
		[Description("autofit")]
		Auto,
		[Description("fixed")]
		Fixed,
		[Description("null value")]
		NullValue
	}

	private sue tableWidth;

	private JustificationProperty cellSpacing;

	private sue tableIndent;

	private sue widthIndent;

	private kra cellDefaults;

	private ShadingPattern tableShading;

	private lij cellMargins;

	private bsa tableLook;

	/// <summary>
	/// Stays NullValue until ReadProperties sets Fixed or Auto.
	/// </summary>
	private TableProperties.WtableLayoutTypeType layoutType = TableProperties.WtableLayoutTypeType.NullValue;

	public sue GetTableWidth()
	{
		return this.tableWidth;
	}

	public void SetTableWidth(sue value)
	{
		this.tableWidth = value;
	}

	public JustificationProperty GetCellSpacing()
	{
		return this.cellSpacing;
	}

	public void SetCellSpacing(JustificationProperty value)
	{
		this.cellSpacing = value;
	}

	public sue GetTableIndent()
	{
		return this.tableIndent;
	}

	public void SetTableIndent(sue value)
	{
		this.tableIndent = value;
	}

	public sue GetWidthIndent()
	{
		return this.widthIndent;
	}

	public void SetWidthIndent(sue value)
	{
		this.widthIndent = value;
	}

	public kra GetCellDefaults()
	{
		return this.cellDefaults;
	}

	public void SetCellDefaults(kra value)
	{
		this.cellDefaults = value;
	}

	public ShadingPattern GetTableShading()
	{
		return this.tableShading;
	}

	public void SetTableShading(ShadingPattern value)
	{
		this.tableShading = value;
	}

	public TableProperties.WtableLayoutTypeType GetLayoutType()
	{
		return this.layoutType;
	}

	public void SetLayoutType(TableProperties.WtableLayoutTypeType value)
	{
		this.layoutType = value;
	}

	public lij GetCellMargins()
	{
		return this.cellMargins;
	}

	public void SetCellMargins(lij value)
	{
		this.cellMargins = value;
	}

	public bsa GetTableLook()
	{
		return this.tableLook;
	}

	public void SetTableLook(bsa value)
	{
		this.tableLook = value;
	}

	/// <summary>
	/// Only cellSpacing, cellMargins, cellDefaults and layoutType are reset here; the width,
	/// indent, shading and look fields keep any earlier values when no matching sprm appears.
	/// Unknown codes are ignored.
	/// </summary>
	internal virtual void ReadProperties(Document8 document, List<BlockItem> sprms)
	{
		short gapHalf = 0;
		this.cellSpacing = new JustificationProperty();
		this.layoutType = TableProperties.WtableLayoutTypeType.Fixed;
		this.cellMargins = new lij();
		this.cellDefaults = new kra();
		foreach (BlockItem current in sprms)
		{
			if (!this.cellSpacing.TryReadAlignment(current) && !this.cellMargins.cszm(current) && !this.cellDefaults.cpfl(current))
			{
				switch ((SprmCode)current.cidc().ezvn())
				{
				case SprmCode.sprmTDxaGapHalf:
					// Must come before any use: the fallback margins at the end read gapHalf, and
					// it stays 0 if this sprm is absent.
					gapHalf = BitConverter.ToInt16(current.cide(), 0);
					break;
				case SprmCode.sprmTDefTable:
				{
					short cellEdge = BitConverter.ToInt16(current.cide(), 3);
					cellEdge += gapHalf;
					break;
				}
				case SprmCode.sprmTTableWidth:
					// Byte 0 is the width type and bytes 1 to 2 hold the 16-bit value.
					this.tableWidth = new sue((sue.WtableWidthPropertyType)(int)current.cide()[0], (int)BitConverter.ToInt16(current.cide(), 1));
					break;
				case SprmCode.sprmTWidthIndent:
					this.widthIndent = new sue((sue.WtableWidthPropertyType)(int)current.cide()[0], (int)BitConverter.ToInt16(current.cide(), 1));
					break;
				case SprmCode.sprmTSetShdTable:
					this.tableShading = new ShadingPattern(current);
					break;
				case SprmCode.sprmTTlp:
					this.tableLook = new bsa((int)BitConverter.ToInt16(current.cide(), 2));
					break;
				case SprmCode.sprmTFAutofit:
					// Any first byte other than 1 leaves the layout Fixed.
					if (current.cide()[0] == 1)
					{
						this.layoutType = TableProperties.WtableLayoutTypeType.Auto;
					}
					break;
				}
			}
		}
		// If no sprm set the margins, both are set to type Nil with the gap value, for example 108
		// and 108 when the gap is 108.
		if (!this.cellMargins.__n1a9316177c843fdb49731351())
		{
			this.cellMargins.cszh(new sue(sue.WtableWidthPropertyType.Nil, (int)gapHalf));
			this.cellMargins.cszl(new sue(sue.WtableWidthPropertyType.Nil, (int)gapHalf));
		}
	}

	public NameValuePair2[] GetSheets()
	{
		return new NameValuePair2[0];
	}

	/// <summary>
	/// Always returns nine entries in a fixed order, null fields included, with the layout type
	/// converted through NameValuePair2.fbvs.
	/// </summary>
	public ChildNode2[] GetRules()
	{
		List<ChildNode2> list = new List<ChildNode2>();
		list.Add(new ChildNode2(StringTable5.Lookup(-844717678), this.tableWidth));
		list.Add(new ChildNode2(StringTable5.Lookup(-844725213), this.cellSpacing));
		list.Add(new ChildNode2(StringTable5.Lookup(-844717657), this.tableIndent));
		list.Add(new ChildNode2(StringTable5.Lookup(-844717646), this.widthIndent));
		list.Add(new ChildNode2(StringTable5.Lookup(-844717499), this.cellDefaults));
		list.Add(new ChildNode2(StringTable5.Lookup(-844724543), this.tableShading));
		list.Add(new ChildNode2(StringTable5.Lookup(-844717484), NameValuePair2.fbvs<TableProperties.WtableLayoutTypeType>(this.layoutType)));
		list.Add(new ChildNode2(StringTable5.Lookup(-844717468), this.cellMargins));
		list.Add(new ChildNode2(StringTable5.Lookup(-844717453), this.tableLook));
		return list.ToArray();
	}

	/// <summary>
	/// Writes margins, shading, the width-indent attribute and spacing in that order, skipping null
	/// parts. Table width, indent, cell defaults, look and layout type are not written here.
	/// </summary>
	internal void WriteProperties(ContentWriter writer)
	{
		if (this.cellMargins != null)
		{
			this.cellMargins.cszn(writer);
		}
		if (this.tableShading != null)
		{
			this.tableShading.WriteShading(writer);
		}
		if (this.widthIndent != null)
		{
			writer.bmmb(new XmlAttribute2(StringTable5.Lookup(-844727986), TableProperties2.FormatWidth(this.GetWidthIndent().eysz(), this.GetWidthIndent().eysx().fsqn())));
		}
		if (this.cellSpacing != null)
		{
			this.cellSpacing.WriteAlignment(writer);
		}
	}
}
