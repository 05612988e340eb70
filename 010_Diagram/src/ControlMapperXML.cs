/*
 * Fills a control from its record: the header identifier becomes the control ID, a name-record
 * entry with that identifier supplies Name and NameU, and the master shape's control with the same
 * ID is returned as the base control.
 */
using Aspose.Diagram;

internal sealed class ControlMapperXML : ControlRecordReader
{
	private StyleCollection2 nameRecords;
	public ControlMapperXML(DocumentContext2 context, Control control, BlockSegment segment, LocalizedNameCollection names, StyleCollection2 nameRecords) : base(context, control, segment, names, 47)
	{
		this.nameRecords = nameRecords;
	}

	protected override void AssignIdentifiers()
	{
		GetControl().ID = GetRecord().GetHeader().vba();
		EntryData entry = nameRecords.FindById(GetRecord().GetHeader().vba());
		if (entry != null)
		{
			GetControl().Name = entry.GetName();
			GetControl().NameU = entry.GetValue();
		}
	}

	protected override Control FindBaseControl()
	{
		// Null when there is no master shape or it has no control collection.
		Control master = GetMasterShape() == null || GetMasterShape().Controls == null ? null : GetMasterShape().Controls.GetControlFromId(GetControl().ID);
		return master;
	}
}
