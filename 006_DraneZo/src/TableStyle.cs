/*
 * Holds table style parts: numbering, run and table property objects, a Layout2 format, CellSpan
 * options and an override type. GetSheets and GetRules expose these as one name-value pair and
 * five named child catalogs, while ApplyStyle writes only the numbering, run and table properties
 * to a ContentWriter.
 */
using System.ComponentModel;

internal sealed class TableStyle : IStyleCatalog
{
	public TableStyle()
	{
	}

	public Layout2 GetFormat()
	{
		return this.format;
	}

	public void SetFormat(Layout2 value)
	{
		this.format = value;
	}

	public CellSpan GetOptions()
	{
		return this.options;
	}

	public void SetOptions(CellSpan value)
	{
		this.options = value;
	}

	public NameValuePair2[] GetSheets()
	{
		// The override type defaults to NullValue, so an untouched style still reports this one
		// entry.
		return new NameValuePair2[]
		{
			NameValuePair2.fbvt<TableStyle.WtStyleOverrideTypeValue>(StringTable5.Lookup(-844747364), this.overrideType)
		};
	}

	public ChildNode2[] GetRules()
	{
		// Children come in a fixed order; each field is cast to IStyleCatalog, and a null field is
		// passed on as a null catalog rather than left out.
		return new global::System.Collections.Generic.List<ChildNode2>
		{
			new ChildNode2(StringTable5.Lookup(-844725206), (IStyleCatalog)this.numberingProperties),
			new ChildNode2(StringTable5.Lookup(-844725200), (IStyleCatalog)this.characterProperties),
			new ChildNode2(StringTable5.Lookup(-844718007), (IStyleCatalog)this.tableProperties),
			new ChildNode2(StringTable5.Lookup(-844717987), (IStyleCatalog)this.format),
			new ChildNode2(StringTable5.Lookup(-844717982), (IStyleCatalog)this.options)
		}.ToArray();
	}

	internal void ApplyStyle(ContentWriter writer, DocumentContext3 context)
	{
		// Each part is written only when present, in numbering, run, table order; format and
		// options are not written here.
		if (this.numberingProperties != null)
		{
			this.numberingProperties.gxig(writer, context);
		}
		if (this.characterProperties != null)
		{
			this.characterProperties.WriteRunProperties(writer, context);
		}
		if (this.tableProperties != null)
		{
			this.tableProperties.WriteProperties(writer);
		}
	}

	private NumberingProperties numberingProperties;

	private CharacterProperties characterProperties;

	private TableProperties2 tableProperties;

	private Layout2 format;

	private CellSpan options;

	private TableStyle.WtStyleOverrideTypeValue overrideType = TableStyle.WtStyleOverrideTypeValue.NullValue;

	/// <summary>
	/// The descriptions are the WordprocessingML table-style override type names, apart from
	/// NullValue, the field's default.
	/// </summary>
	internal enum WtStyleOverrideTypeValue
	{
		[Description("wholeTable")]
		WholeTable,
		[Description("firstRow")]
		FirstRow,
		[Description("lastRow")]
		LastRow,
		[Description("firstCol")]
		FirstCol,
		[Description("lastCol")]
		LastCol,
		[Description("band1Vert")]
		Band1Vert,
		[Description("band2Vert")]
		Band2Vert,
		[Description("band1Horz")]
		Band1Horz,
		[Description("band2Horz")]
		Band2Horz,
		[Description("neCell")]
		NeCell,
		[Description("nwCell")]
		NwCell,
		[Description("seCell")]
		SeCell,
		[Description("swCell")]
		SwCell,
		[Description("null value")]
		NullValue
	}
}
