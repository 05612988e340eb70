/// <summary>
/// Returns to the data state in both cases: a matched '/' is consumed, while anything else sends
/// "&lt;/" and steps the cursor back.
/// </summary>
internal sealed class SlashSegmentHandler : CommandBase4
{
	public override void Apply(TemplateParser htmlWrt, CharCursor3 reader)
	{
		if (reader.CurrentCodePoint() == 47 && reader.Matches('/'))
		{
			htmlWrt.SetCurrentState(CommandBase4.DataState);
			reader.Advance();
			return;
		}
		htmlWrt.Send("</");
		htmlWrt.SetCurrentState(CommandBase4.DataState);
		reader.Retreat();
	}
}
