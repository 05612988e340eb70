/// <summary>
/// First insertion mode: comments are added to the document, and doctype, whitespace and html start
/// tags go to BeforeHtml's handler. End of file triggers OnEndOfFile, and any other token raises an
/// error.
/// </summary>
internal sealed class InitialMode : InsertionMode
{
    public override bool ProcessToken(Token token, TreeBuilder2 builder)
    {
        if (token.GetKind() == TokenKind7.Comment)
        {
            builder.InsertComment((Token.TreeToken)token, builder.GetDocument());
        }
        else if (token.GetKind() == TokenKind7.Doctype || (token.GetKind() == TokenKind7.Character && ((Token.CharacterToken)token).IsWhitespace()) || (token.GetKind() == TokenKind7.StartTag && ((Token.TagToken)token).GetName(builder.Settings).Equals(AttributeNames.AttributeNameTable.Html)))
        {
            return BeforeHtml.ProcessToken(token, builder);
        }
        else if (token.GetKind() == TokenKind7.EOF)
        {
            builder.OnEndOfFile();
        } else {
            return ProcessByDefault(token, builder);
        }
        return true;
    }

    public override bool ProcessByDefault(Token token, TreeBuilder2 builder)
    {
        builder.Error(this);
        builder.Transition(BeforeHtml);
        // After the switch to BeforeHtml, the same token is processed again, so it is not lost.
        return builder.Process(token);
    }
}
