/*
 * Range record that carries a text label, which defaults to a string-table value and is emitted
 * ahead of the base body.
 */
using System.Runtime.CompilerServices;
using System.Xml.XPath;

internal sealed class LabelRecord6 : RangeRecord
{
	private string label = StringTable.GetString2(-231342358);

	public LabelRecord6(BlockContext context, int first, int second, float[] firstValues, float[] secondValues)
		: base(context, first, second, firstValues, secondValues)
	{
	}

	public string Label()
	{
		return this.label;
	}

	public void Label(string value)
	{
		this.label = value;
	}

	public override void WriteBody(StringTableWriter writer)
	{
		// The label is wrapped between two fixed strings and sent through mby before the base
		// writes the rest.
		this.mby(StringTable.GetString2(-231342381) + this.label + StringTable.GetString2(-231342428));
		base.WriteBody(writer);
	}

	[SpecialName]
	protected override int RecordKind()
	{
		return 4;
	}
}
