/// <summary>
/// Handles tokens in one tree-building mode and either consumes them here or hands them on.
/// Character tokens that pass aqwr, and start tags whose name equals diwq, go straight to efes.
/// Comments are attached through ayqy. A doctype, or a diwq end tag when aysy holds, is passed to
/// ayto and returns false. Any other diwq end tag switches to effh. All remaining tokens go to
/// ProcessOther, which calls ayto, switches to efes and replays the token through ayqx.
/// </summary>
internal sealed class BeforeHeadState : InsertionMode
{
	public override bool Process(Token token, TreeBuilder2 builder)
	{
		if (token.aquw() == TokenKind7.Character && ((Token.CharacterToken)token).aqwr())
		{
			return InsertionMode.efes.Process(token, builder);
		}
		if (token.aquw() == TokenKind7.Comment)
		{
			builder.ayqy((Token.TreeToken)token, (Node3)builder.ayrf().edqc());
		}
		else
		{
			if (token.aquw() == TokenKind7.Doctype)
			{
				builder.ayto(this);
				return false;
			}
			if (token.aquw() == TokenKind7.StartTag)
			{
				if (AttributeNames.AttributeNameTable.diwq.Equals(((Token.TagToken)token).aqvy(builder.ayqp)))
				{
					return InsertionMode.efes.Process(token, builder);
				}
				return ProcessOther(token, builder);
			}
			if (token.aquw() == TokenKind7.EndTag)
			{
				if (AttributeNames.AttributeNameTable.diwq.Equals(((Token.TagToken)token).aqvy(builder.ayqp)))
				{
					if (builder.aysy())
					{
						builder.ayto(this);
						return false;
					}
					builder.ayrm(InsertionMode.effh);
				}
				else
				{
					return ProcessOther(token, builder);
				}
			}
			else if (token.aquw() == TokenKind7.EOF)
			{
				builder.__n8d14c9c4bc0b2f011d52f539();
			}
			else
			{
				return ProcessOther(token, builder);
			}
		}
		return true;
	}

	public override bool ProcessOther(Token token, TreeBuilder2 builder)
	{
		builder.ayto(this);
		builder.ayrm(InsertionMode.efes);
		return builder.ayqx(token);
	}
}
