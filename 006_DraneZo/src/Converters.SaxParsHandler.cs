/*
 * Handles HTML tree-construction tokens while inside a noscript element in the head. Doctypes,
 * head or noscript start tags and most end tags are reported and dropped; an html start tag goes
 * to InBody rules; whitespace, comments and a few head tags use InHead rules without leaving this
 * mode; the noscript end tag pops and returns to InHead; anything else, including a br end tag,
 * closes noscript and is reprocessed.
 */
using System;

internal sealed class InHeadNoscriptMode : InsertionMode
{
    public override bool ProcessToken(Token token, TreeBuilder2 builder)
    {
        // Name stays null for non-tag tokens, so every name test below is paired with a kind
        // check.
        AttributeKey3 name = null;
        if (token.GetKind() == TokenKind7.StartTag)
            name = ((Token.StartTagToken)token).GetName(builder.Settings);
        if (token.GetKind() == TokenKind7.EndTag)
            name = ((Token.EndTagToken)token).GetName(builder.Settings);

        if (token.GetKind() == TokenKind7.Doctype)
        {
            builder.Error(this);
            return true;
        }
        if (token.GetKind() == TokenKind7.StartTag && AttributeNames.AttributeNameTable.Html.Equals(name))
        {
            return InsertionMode.InBody.ProcessToken(token, builder);
        }
        if (token.GetKind() == TokenKind7.EndTag && AttributeNames.AttributeNameTable.Noscript.Equals(name))
        {
            builder.Pop();
            builder.Transition(InsertionMode.InHead);
            return true;
        }
        if ((token.GetKind() == TokenKind7.Character && ((Token.CharacterToken)token).IsWhitespace())
            || token.GetKind() == TokenKind7.Comment
            || (token.GetKind() == TokenKind7.StartTag
                && (AttributeNames.AttributeNameTable.Basefont.Equals(name)
                    || AttributeNames.AttributeNameTable.Bgsound.Equals(name)
                    || AttributeNames.AttributeNameTable.Link.Equals(name)
                    || AttributeNames.AttributeNameTable.Meta.Equals(name)
                    || AttributeNames.AttributeNameTable.Noframes.Equals(name)
                    || AttributeNames.AttributeNameTable.Style.Equals(name))))
        {
            return InsertionMode.InHead.ProcessToken(token, builder);
        }
        // The br end tag is checked before the generic end-tag error so it closes noscript instead
        // of being dropped.
        if (token.GetKind() == TokenKind7.EndTag && AttributeNames.AttributeNameTable.Br.Equals(name))
        {
            return ProcessAnyOtherToken(token, builder);
        }
        if ((token.GetKind() == TokenKind7.StartTag
                && (AttributeNames.AttributeNameTable.Head.Equals(name) || AttributeNames.AttributeNameTable.Noscript.Equals(name)))
            || token.GetKind() == TokenKind7.EndTag)
        {
            builder.Error(this);
            return false;
        }
        return ProcessAnyOtherToken(token, builder);
    }

    public override bool ProcessAnyOtherToken(Token token, TreeBuilder2 builder)
    {
        builder.Error(this);
        // Pop and transition happen before the token is handed back to the builder, whose result
        // is returned.
        builder.Pop();
        builder.Transition(InsertionMode.InHead);
        return builder.Process(token);
    }
}
