/*
 * Handles tokens that arrive before anything else in a document and settles the quirks mode.
 * Whitespace character tokens are ignored, and comments are inserted under the node returned by
 * tb.GetParent(). A doctype is appended there, and its name and identifiers choose full, limited
 * or unchanged quirks mode before the builder switches to RuleInstance02. Any other token sets
 * full quirks, switches mode and is reprocessed in the new mode. Matches returns true when it
 * consumed the token itself.
 */
using System;
using System.Text;

internal sealed class InitialInsertionMode : RuleBase
{
    public override bool Matches(HtmlToken token, HtmlTreeBuilder tb)
    {
        // Whitespace-only character tokens are consumed with no effect on the tree.
        if (token.GetKind() == DomTokenKind.Character && ((HtmlToken.CharacterToken)token).IsWhitespace())
        {
            return true;
        }

        if (token.GetKind() == DomTokenKind.Comment)
        {
            // Comments become children of the same node that later holds the doctype, and the mode
            // does not change.
            tb.InsertCharacterUnder((HtmlToken.CommentToken)token, (Node4)tb.GetParent());
            return true;
        }

        if (token.GetKind() == DomTokenKind.Doctype)
        {
            HtmlToken.DoctypeToken doctype = (HtmlToken.DoctypeToken)token;
            // The doctype node copies the name, public id and system id, with null as the fourth
            // argument. It is appended before any quirks test, so it is added whatever mode
            // follows.
            DocumentTypeNode documentType = tb.GetParent().CreateDocumentType(doctype.GetName(), doctype.GetPublicId(), doctype.GetSystemId(), null);
            tb.GetParent().AppendChild(documentType);
            // Full quirks applies when any of these holds: ForceQuirks is set; the name differs,
            // case-sensitively, from one decoded string; the public id equals one of three strings
            // or starts with any of a long list of prefixes, ignoring case; the system id equals
            // one string; or the system id is null and the public id starts with either of two
            // prefixes. Each identifier test sits behind its own null check, so a missing public
            // or system id never matches those branches.
            if (doctype.ForceQuirks || !doctype.GetName().Equals(StringDecoder2.GetString(1580695755), StringComparison.Ordinal) || (doctype.GetPublicId() != null && (doctype.GetPublicId().Equals(StringDecoder2.GetString(1580334158), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().Equals(StringDecoder2.GetString(1580334179), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().Equals(StringDecoder2.GetString(1580393579), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580334106), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580334277), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580334324), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580334265), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580334935), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580334861), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580334880), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580335063), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580335090), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580334992), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580335025), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580334679), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580334707), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580334609), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580334645), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580334807), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580334833), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580334739), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580333389), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580333412), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580333343), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580333366), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580333545), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580333448), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580333458), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580333123), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580333063), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580333106), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580333307), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580333247), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580333930), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580333843), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580334021), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580334068), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580333991), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580333673), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580333611), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580333781), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580333728), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580320116), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580320041), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580320213), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580320158), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580320180), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580319825), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580319858), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580319761), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580319949), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580319979), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580319901), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580319922), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580320609), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580320517), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580320549), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580320735), StringComparison.OrdinalIgnoreCase))) || (doctype.GetSystemId() != null && doctype.GetSystemId().Equals(StringDecoder2.GetString(1580320757), StringComparison.OrdinalIgnoreCase) || (doctype.GetSystemId() == null && doctype.GetPublicId() != null && (doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580320692), StringComparison.OrdinalIgnoreCase) || doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580320365), StringComparison.OrdinalIgnoreCase)))))
            {
                tb.GetParent().SetQuirksMode(DocumentLocator.Quirks);
            }
            else if ((doctype.GetPublicId() != null && doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580320262), StringComparison.OrdinalIgnoreCase)) || (doctype.GetPublicId() != null && doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580320319), StringComparison.OrdinalIgnoreCase)) || (doctype.GetSystemId() != null && doctype.GetPublicId() != null && doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580320692), StringComparison.OrdinalIgnoreCase)) || (doctype.GetSystemId() != null && doctype.GetPublicId() != null && doctype.GetPublicId().StartsWith(StringDecoder2.GetString(1580320365), StringComparison.OrdinalIgnoreCase)))
            {
                // Limited quirks applies when the public id starts with one of two other prefixes.
                // It also applies when a system id is present and the public id starts with one of
                // the two prefixes that force full quirks when the system id is missing. For
                // example, a public id starting with the 1580320692 string gives limited quirks
                // with a system id and full quirks without one. Any other doctype leaves the mode
                // as it was.
                tb.GetParent().SetQuirksMode(DocumentLocator.LimitedQuirks);
            }

            // The switch happens after every doctype, whichever quirks branch ran.
            tb.SetInsertionMode(RuleBase.RuleInstance02);
            return true;
        }

        // Any other token kind, such as a start tag, means no doctype came first, so full quirks
        // is set.
        tb.GetParent().SetQuirksMode(DocumentLocator.Quirks);
        tb.SetInsertionMode(RuleBase.RuleInstance02);
        // The same token is handed back to the builder after the mode switch, so it is handled by
        // RuleInstance02 and not lost. Its result becomes this method's result.
        return tb.ProcessToken(token);
    }
}
