using Aspose.Diagram;

internal sealed class HelpSection : FormulaRecordReader
{
	// FieldOfs
	private Help help;
	private byte[] data;
	
	// Constructors
	public HelpSection(DocumentContext2 context, Help help, BlockSegment it) : base(context, it.GetData(), help.GetParentContext(), 22)
	{
		this.help = help;
		data = it.GetData();
	}

	public HelpSection(DocumentContext2 context, Help help, byte[] it) : base(context, it, help.GetParentContext(), 22)
	{
		this.help = help;
		data = it;
	}
	
	protected override void OnEndRead()
	{
		ResolveUnitReference(help.HelpTopic.Ufev, 0);
		ResolveUnitReference(help.Copyright.Ufev, 1);
	}

	protected override void ReadFormulas()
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
		ReadValue(help.Copyright, 2, 1);
	}
}
