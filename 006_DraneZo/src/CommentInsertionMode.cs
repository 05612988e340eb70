/// <summary>
/// Routes tree-builder tokens for one insertion mode. Comments are inserted through builder.ayra
/// and consumed. Doctype tokens, aqwr-flagged character tokens and one named start tag go to mode
/// efes. EOF calls a builder method and returns true, another named start tag goes to efep, and
/// every other token falls to ProcessOtherToken.
/// </summary>
internal sealed class CommentInsertionMode : InsertionMode
{
	public override bool ProcessToken(Token token, TreeBuilder2 builder)
	{
		if (token.aquw() == TokenKind7.Comment)
		{
			builder.ayra((Token.TreeToken)token);
			return true;
		}
		else if (token.aquw() == TokenKind7.Doctype || (token.aquw() == TokenKind7.Character && ((Token.CharacterToken)token).aqwr()) || (token.aquw() == TokenKind7.StartTag && ((Token.TagToken)token).aqvy(builder.ayqp).Equals(AttributeNames.AttributeNameTable.diwq)))
		{
			return InsertionMode.efes.ProcessToken(token, builder);
		}
		if (token.aquw() == TokenKind7.EOF)
		{
			builder.__n8d14c9c4bc0b2f011d52f539();
		}
		else
		{
			if (token.aquw() == TokenKind7.StartTag && ((Token.TagToken)token).aqvy(builder.ayqp).Equals(AttributeNames.AttributeNameTable.djav))
			{
				return InsertionMode.efep.ProcessToken(token, builder);
			}
			return ProcessOtherToken(token, builder);
		}
		return true;
	}

	public override bool ProcessOtherToken(Token token, TreeBuilder2 builder)
	{
		builder.ayto(this);
		return false;
	}
}
