using Aspose.Diagram;

internal sealed class HelpContentWriter : ElementBase
{
	private Help help;

	public HelpContentWriter(Help help, DisposableBase2 context) : base(help.GetOwner(), context)
	{
		this.help = help;
	}

	protected override void ReadEntries()
	{
		TokenReader token = new TokenReader();
		while (base.GetReader().ReadNext(token, StringTable.GetString2(-231457067)))
		{
			string name = token.GetName();
			// Tokens without a name are skipped, and names other than the two known ones are
			// ignored.
			if (name == null)
			{
				continue;
			}
			if (name == StringTable.GetString2(-231440404))
			{
				WriteHelpTopic();
			}
			else if (name == StringTable.GetString2(-231440388))
			{
				WriteCopyright();
			}
		}
	}

	protected override void WriteEntries()
	{
		WriteHelpTopic(StringTable.GetString2(-231440404));
		WriteCopyright(StringTable.GetString2(-231440388));
	}

	protected override void SyncDeleteFlagFromReader()
	{
		help.Del = base.GetReader().ReadBool(StringTable.GetString2(-231419205), help.Del);
	}

	protected override void SyncDeleteFlagToWriter()
	{
		base.GetWriter().WriteBool(StringTable.GetString2(-231419205), help.Del);
	}

	public void WriteHelpTopic()
	{
		this.WriteValue(help.HelpTopic);
	}

	public void WriteCopyright()
	{
		this.WriteValue(help.Copyright);
	}

	public void WriteHelpTopic(string name)
	{
		this.WriteValue(name, help.HelpTopic);
	}

	public void WriteCopyright(string name)
	{
		this.WriteValue(name, help.Copyright);
	}
}
