/*
 * Base for elements written as one record. Write registers the element with the writer, writes a
 * display-name field supplied by the subclass and a fixed second field, then ends the record and
 * calls WriteEnd.
 */
using System.Drawing;

internal abstract class LabeledElement : SectionNode
{
	internal LabeledElement(string sourceFile, PointF position, BlockContext tags) : base(tags)
	{
		this.sourceFile = sourceFile;
		this.position = position;
	}

	public override void Write(StringTableWriter traslator)
	{
		traslator.AddEntry(this);
		traslator.BeginRecord();
		traslator.WriteField(StringTable.GetString2(-231354379), this.GetDisplayName());
		traslator.WriteField(StringTable.GetString2(-231353312), StringTable.GetString2(-231354418));
		traslator.EndRecord();
		traslator.WriteEnd();
	}

	internal abstract string GetDisplayName();

	private readonly string sourceFile;

	private PointF position = PointF.Empty;
}
