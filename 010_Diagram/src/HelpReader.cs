using Aspose.Diagram;

internal sealed class HelpReader : FormulaRecordReader
{
	private Help help;

	private BlockSegment segment;

	private byte[] data;

	public HelpReader(DocumentContext2 context, Help help, BlockSegment segment)
		: base(context, segment.GetData(), help.GetFormulaNames(), 30)
	{
		this.help = help;
		this.segment = segment;
		data = segment.GetData();
	}

	protected override void OnEndRead()
	{
		ResolveUnitReference(help.HelpTopic.Ufev, 0);
		ResolveUnitReference(help.Copyright.Ufev, 1);
	}

	protected override void OnReadFields()
	{
		ReadHelpTopic();
		ReadCopyright();
	}

	private void ReadHelpTopic()
	{
		ReadValue(help.HelpTopic, 0, 0);
	}

	private void ReadCopyright()
	{
		ReadValue(help.Copyright, 4, 1);
	}
}
