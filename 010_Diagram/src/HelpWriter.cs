internal sealed class HelpWriter
{
	private Aspose.Diagram.Help help;
	private XmlStreamWriter writer;
	internal HelpWriter(Aspose.Diagram.Help help, XmlStreamWriter writer)
	{
			this.help = help;
			this.writer = writer;
	}

	internal void WriteAll()
	{
			WriteHelpTopic();
			WriteCopyright();
	}

	internal void WriteHelpTopic()
	{
		writer.WriteStrValueElement(StringTable.GetString2(-231440404), help.HelpTopic);
	}

	internal void WriteCopyright()
	{
		writer.WriteStrValueElement(StringTable.GetString2(-231440388), help.Copyright);
	}
}
