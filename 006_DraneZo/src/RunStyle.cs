/*
 * Holds one vertical-alignment choice for a text run. GetFirst reports it as a single record and
 * GetSecond as no child nodes. ApplyRunProperties turns the choice into writer attributes.
 */
using System.ComponentModel;

internal sealed class RunStyle : IArrayHolder
{
	internal enum WverticalAlignRunType
	{
		[Description("baseline")]
		Baseline,
		[Description("superscript")]
		Superscript,
		[Description("subscript")]
		Subscript,
		[Description("null value")]
		NullValue
	}

	/// <summary>
	/// The NullValue default is always overwritten, because the only constructor assigns this
	/// field.
	/// </summary>
	private WverticalAlignRunType alignment = WverticalAlignRunType.NullValue;

	internal RunStyle(WverticalAlignRunType alignment)
	{
		this.alignment = alignment;
	}

	public ErrorRecord[] GetFirst()
	{
		return new ErrorRecord[1]
		{
			ErrorRecord.Create(StringTable2.GetString(936642574), alignment)
		};
	}

	public ChildNode[] GetSecond()
	{
		return new ChildNode[0];
	}

	internal void ApplyRunProperties(AttributeWriter writer)
	{
		// Subscript and Superscript each add two attributes, with the same second attribute and
		// value and a different first value. Baseline and NullValue add nothing.
		switch (alignment)
		{
		case WverticalAlignRunType.Subscript:
			writer.Add(new Attribute3(StringTable2.GetString(936703611), StringTable2.GetString(936695981)));
			writer.Add(new Attribute3(StringTable2.GetString(936649282), StringTable2.GetString(936695995)));
			break;
		case WverticalAlignRunType.Superscript:
			writer.Add(new Attribute3(StringTable2.GetString(936703611), StringTable2.GetString(936695990)));
			writer.Add(new Attribute3(StringTable2.GetString(936649282), StringTable2.GetString(936695995)));
			break;
		}
	}
}
