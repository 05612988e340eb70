/// <summary>
/// Switches to Handler01 on a '/' code point; otherwise it hands control to FallbackHandler and
/// steps the cursor back.
/// </summary>
internal sealed class SlashTagHandler : CommandBase4
{
	public override void Apply(TemplateParser parser, CharCursor3 cursor)
	{
		if (cursor.CurrentCodePoint() == 47)
		{
			parser.SetCurrentState(CommandBase4.Handler01);
			return;
		}
		parser.SetCurrentState(CommandBase4.FallbackHandler);
		cursor.Retreat();
	}
}
