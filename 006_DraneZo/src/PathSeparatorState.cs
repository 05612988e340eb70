/*
 * A parser state step: a '/' or '\' moves to Handler03, forwarding a backslash first. Any other
 * character ends the path part.
 */
using System;
internal sealed class PathSeparatorState : CommandBase4
{
	public override void Apply(TemplateParser parser, CharCursor3 cursor)
	{
		if (CharClass.IsAnyOf(cursor.CurrentCodePoint(), 47, 92))
		{
			if (cursor.CurrentCodePoint() == 92)
			{
				parser.Send("\\");
			}
			parser.SetCurrentState(Handler03);
			return;
		}
		if (parser.GetParentToken() != null && parser.GetParentToken().Kind.Equals(Config2.Protocols.Sftp))
		{
			if (LocaleChecks.IsShortScriptCode(parser.GetParentToken().Items[0].ToString()))
			{
				parser.GetRootToken().Items.Add(parser.GetParentToken().Items[0]);
			}
			else
			{
				parser.GetRootToken().Value = parser.GetParentToken().Value;
			}
		}
		parser.SetCurrentState(DefaultHandler);
		// Stepping back lets the default handler reread the character that ended the separator.
		cursor.Retreat();
	}
}
