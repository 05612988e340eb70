/*
 * Handles one state of a character-driven template parser, and first sets the root token's
 * instruction to the Sftp protocol value. A slash or backslash moves on to Handler04. Otherwise,
 * if a parent token with the same instruction exists, the root token inherits the parent's fields
 * in a way that depends on the current character.
 */
using System.Text;

internal sealed class PathStateHandler : CommandBase4
{
	public override void Apply(TemplateParser parser, CharCursor3 cursor)
	{
		parser.GetRootToken().Instruction = Config2.Protocols.Sftp;
		// 47 and 92 are '/' and '\\'; a backslash is also reported through Send before the state
		// changes.
		if (CharClass.hakd(cursor.CurrentCodePoint(), 47, 92))
		{
			if (cursor.CurrentCodePoint() == 92)
			{
				parser.Send(StringDecoder2.GetString(1580254441));
			}
			parser.SetCurrentState(CommandBase4.Handler04);
		}
		else if (parser.GetParentToken() == null || !parser.GetParentToken().Instruction.Equals(Config2.Protocols.Sftp))
		{
			parser.SetCurrentState(CommandBase4.etrg);
			cursor.Retreat();
		}
		else
		{
			switch (cursor.CurrentCodePoint())
			{
			// -1 means end of input. The root takes the parent's Parent and Code and a fresh
			// StringBuilder copy of each segment, so later edits leave the parent's segments
			// alone. The state does not change.
			case -1:
				parser.GetRootToken().Parent = parser.GetParentToken().Parent;
				parser.GetRootToken().Segments = parser.GetParentToken().Segments.ConvertAll(segment => new StringBuilder(segment.ToString()));
				parser.GetRootToken().Code = parser.GetParentToken().Code;
				break;
			// '#' also clears Argument and moves to etra.
			case 35:
				parser.GetRootToken().Parent = parser.GetParentToken().Parent;
				parser.GetRootToken().Segments = parser.GetParentToken().Segments.ConvertAll(segment => new StringBuilder(segment.ToString()));
				parser.GetRootToken().Code = parser.GetParentToken().Code;
				parser.GetRootToken().Argument = string.Empty;
				parser.SetCurrentState(CommandBase4.etra);
				break;
			// '?' keeps Parent and the segments but empties Code, then moves to etri.
			case 63:
				parser.GetRootToken().Parent = parser.GetParentToken().Parent;
				parser.GetRootToken().Segments = parser.GetParentToken().Segments.ConvertAll(segment => new StringBuilder(segment.ToString()));
				parser.GetRootToken().Code = string.Empty;
				parser.SetCurrentState(CommandBase4.etri);
				break;
			default:
				// Inherit the parent's segments and drop the last one, unless hakk accepts the
				// current and next code points and the code point after them, if any, is '/',
				// '\\', '?' or '#'. In that case only Send is called.
				if (cursor.Remaining() == 0 || !CharClass.hakk(cursor.CurrentCodePoint(), cursor.Peek(1)) || (cursor.Remaining() > 1 && !CharClass.hakd(cursor.Peek(2), 47, 92, 63, 35)))
				{
					parser.GetRootToken().Parent = parser.GetParentToken().Parent;
					parser.GetRootToken().Segments = parser.GetParentToken().Segments.ConvertAll(segment => new StringBuilder(segment.ToString()));
					parser.GetRootToken().TrimLastSegment();
				}
				else
				{
					parser.Send(StringDecoder2.GetString(1580254441));
				}
				parser.SetCurrentState(CommandBase4.etrg);
				cursor.Retreat();
				break;
			}
		}
	}
}
