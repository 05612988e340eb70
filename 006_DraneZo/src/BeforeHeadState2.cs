/*
 * Insertion-mode handler whose Process branches on the token's kind and, for tags, on the name
 * resolved through builder.ayqp. Depending on that, it passes the token to builder methods,
 * delegates it to another InsertionMode, or falls back to AnythingElse. Tokens handled here return
 * true. Every path that calls builder.ayto(this) returns false, except the EOF branch, which
 * returns true. Delegated start tags return the other mode's result.
 */
using System;


internal sealed class BeforeHeadState2 : InsertionMode
{

    public override bool Process(Token token, TreeBuilder2 builder)
    {
        // A character token reaches ayqy only when aqwr() is true; the rest drop to the final else
        // and AnythingElse.
        if (token.aquw() == TokenKind7.Character && ((Token.CharacterToken)token).aqwr())
        {
            builder.ayqy((Token.CharacterToken)token);
        }
        else if (token.aquw() == TokenKind7.Comment)
        {
            builder.ayqy((Token.TreeToken)token);
        }
        else if (token.aquw() == TokenKind7.Doctype)
        {
            builder.ayto(this);
            return false;
        }
        else if (token.aquw() == TokenKind7.StartTag)
        {
            Token.TagToken2 startTag = (Token.TagToken2)token;
            // The name is resolved once and then tested against four table entries in order; any
            // other start tag goes to AnythingElse.
            AttributeKey3 name = startTag.aqvy(builder.ayqp);
            if (AttributeNames.AttributeNameTable.diwq.Equals(name))
            {
                return InsertionMode.efes.Process(startTag, builder);
            }
            else if (AttributeNames.AttributeNameTable.djau.Equals(name))
            {
                builder.ayqy(startTag);
            }
            else if (AttributeNames.AttributeNameTable.djbn.Equals(name))
            {
                // Both djau and djbn are inserted through ayqy, but only djbn is followed by ayre
                // and then ayst.
                builder.ayqy(startTag);
                builder.ayre();
                builder.ayst();
            }
            else if (AttributeNames.AttributeNameTable.djav.Equals(name))
            {
                return InsertionMode.efep.Process(startTag, builder);
            }
            else
            {
                return AnythingElse(token, builder);
            }
        }
        else if (token.aquw() == TokenKind7.EndTag && ((Token.TagToken)token).aqvy(builder.ayqp).Equals(AttributeNames.AttributeNameTable.djau))
        {
            // If ayrj().fgsq(diwq) holds, the tag is reported through ayto and refused before ayre
            // can run.
            if (builder.ayrj().fgsq(AttributeNames.AttributeNameTable.diwq))
            {
                builder.ayto(this);
                return false;
            }
            builder.ayre();
            // After ayre, the mode switches to effg only when aysy() is false and ayrj() no longer
            // reports djau.
            if (!builder.aysy() && !builder.ayrj().fgsq(AttributeNames.AttributeNameTable.djau))
            {
                builder.ayrm(InsertionMode.effg);
            }
        }
        else if (token.aquw() == TokenKind7.EOF)
        {
            // At EOF, ayto is called only when ayrj() lacks diwq. __n8d14c9c4bc0b2f011d52f539 then
            // runs in either case, and the method returns true.
            if (!builder.ayrj().fgsq(AttributeNames.AttributeNameTable.diwq))
            {
                builder.ayto(this);
            }
            builder.__n8d14c9c4bc0b2f011d52f539();
        }
        else
        {
            return AnythingElse(token, builder);
        }
        return true;
    }

    /// <summary>
    /// Shared fallback for unmatched tokens: it calls ayto(this) and returns false.
    /// </summary>
    public override bool AnythingElse(Token token, TreeBuilder2 builder)
    {
        builder.ayto(this);
        return false;
    }
}
