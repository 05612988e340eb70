/// <summary>
/// Tree node with kind id 11 whose ReadIdentity fills the primary text, secondary text and level
/// from context properties 232, 73 and 204. HandleCommand forwards to ApplyCommand only when the
/// command equals one fixed decoded string and ignores every other command.
/// </summary>
internal sealed class TextRecord : TreeNodeBase {
	private string primaryText;
	private string secondaryText;
	private int level;

	public override void ReadIdentity(ParseContext context)
	{
		primaryText = context.GetProperty(232).AsString();
		secondaryText = context.GetProperty(73).AsString();
		level = context.GetProperty(204).AsInt32();
	}

	internal override void HandleCommand(IViewportInfo viewport, string command, string argument)
	{
		if (StringDecoder2.GetString(1580666737).Equals(command))
		{
			ApplyCommand(viewport, command, argument);
		}
	}

	public string GetSecondaryText()
	{
		return secondaryText;
	}

	public override string GetKindName()
	{
		return StringDecoder2.GetString(1580679896);
	}

	public override int GetKindId()
	{
		return 11;
	}

	public string GetPrimaryText()
	{
		return primaryText;
	}

	public int GetLevel()
	{
		return level;
	}
}
