/*
 * Parses one alignment keyword value from a component-value stream into an AnchorValue, and
 * reports problems by adding a NamedOwner diagnostic and returning null rather than by throwing.
 * ParseBorder reads the first identifier and first tries the single-word keywords. If none match,
 * it handles two-word forms: two prefixes that must be followed by the baseline keyword, and two
 * prefixes that must be followed by a positional keyword, with TryReadIdentifier reading the
 * second word. Every successful path ends in TryEndParsingWithDefaultValueProvided, which accepts
 * the value only if the input ends or continues with a semicolon. Any semicolon found is pushed
 * back with Rewind(1), so the caller still sees the declaration terminator.
 */
using System;

internal static class BorderParser2
{
    internal static AnchorValue? ParseBorder(ComponentValueReader p, ValueItemList diagnostics)
    {
        // Whitespace is skipped first, so input that holds only whitespace counts as end of input
        // and is reported at the reader's current span.
        p.ConsumeWhitespace();
        if (p.IsAtEnd())
        {
            diagnostics.Add(new NamedOwner(p.GetSpan(), StringResolver.Resolve(-1069034585)));
            return null;
        }

        var element = p.Consume();
        // A semicolon as the first token means the value is missing. Rewinding by one leaves that
        // semicolon unread for the caller that ends the declaration, and the diagnostic is
        // attached to the semicolon's raw value.
        if (element.GetKind() == ComponentValueTypeCode.PreservedToken && element.GetToken().GetParent() == CssTokenKind.SemicolonToken)
        {
            p.Rewind(1);
            diagnostics.Add(new NamedOwner(element.GetRawValue(), StringResolver.Resolve(-1069034628)));
            return null;
        }

        // Only preserved tokens can carry a keyword. Other component kinds are rejected, and the
        // format arguments put their kind and text into the message.
        if (element.GetKind() != ComponentValueTypeCode.PreservedToken)
        {
            diagnostics.Add(new NamedOwner(element.GetRawValue(), String.Format(StringResolver.Resolve(-1069034689), element.GetKind(), element)));
            return null;
        }

        // A preserved token that is not an identifier is reported with both its token kind and the
        // token itself.
        if (element.GetToken().GetParent() != CssTokenKind.IdentifierToken)
        {
            diagnostics.Add(new NamedOwner(element.GetRawValue(), String.Format(StringResolver.Resolve(-1069034876), element.GetToken().GetParent(), element.GetToken())));
            return null;
        }

        // The cast to IdentifierValue depends on the identifier-kind check just above.
        var tokenValueText = ((IdentifierValue)element.GetToken()).GetName();
        AnchorValue? result = null;

        // Keyword matching is ordinal and ignores letter case throughout this method, so any
        // casing of a keyword matches.
        StringComparison caseInsensitive = StringComparison.OrdinalIgnoreCase;
        // The single-word keywords are compared in a fixed order against each well-known value's
        // CssText, and the first match wins.
        if (String.Equals(AnchorValue.Auto.CssText, tokenValueText, caseInsensitive))
            result = AnchorValue.Auto;
        else if (String.Equals(AnchorValue.Normal.CssText, tokenValueText, caseInsensitive))
            result = AnchorValue.Normal;
        else if (String.Equals(AnchorValue.Stretch.CssText, tokenValueText, caseInsensitive))
            result = AnchorValue.Stretch;
        else if (String.Equals(AnchorValue.Left.CssText, tokenValueText, caseInsensitive))
            result = AnchorValue.Left;
        else if (String.Equals(AnchorValue.Right.CssText, tokenValueText, caseInsensitive))
            result = AnchorValue.Right;
        else if (String.Equals(AnchorValue.Create(BaselineAlignment.Baseline).CssText, tokenValueText, caseInsensitive))
            result = AnchorValue.Create(BaselineAlignment.Baseline);
        else
        {
            // Any other identifier may still be a bare positional keyword, which gives a value
            // with OverflowSafety.None.
            AlignItems? position = TryParseAlignItems(tokenValueText);
            if (position.HasValue)
                result = AnchorValue.Create(OverflowSafety.None, position.Value);
        }

        // A single-word match is complete, so the value must end here.
        if (result.HasValue)
            return TryEndParsingWithDefaultValueProvided(p, tokenValueText, result.Value, diagnostics);

        ComponentValue next;
        string nextText;

        // These two prefixes must be followed by the baseline keyword. The four message ids passed
        // on pick the texts for end of input, a non-token value, a semicolon and a non-identifier
        // token, in that order.
        if (String.Equals(StringResolver.Resolve(-1069068652), tokenValueText, caseInsensitive) || String.Equals(StringResolver.Resolve(-1069034923), tokenValueText, caseInsensitive))
        {
            if (!TryReadIdentifier(p, tokenValueText, diagnostics, -1069034910, -1069034097, -1069034235, -1069034356, out next, out nextText))
                return null;

            // The second word must equal the baseline value's CssText. Anything else is reported
            // against the second word, with both words in the message.
            if (!String.Equals(AnchorValue.Create(BaselineAlignment.Baseline).CssText, nextText, caseInsensitive))
            {
                diagnostics.Add(new NamedOwner(next.GetRawValue(), String.Format(StringResolver.Resolve(-1069034466), tokenValueText, nextText)));
                return null;
            }

            // The first prefix gives FirstBaseline and the second gives LastBaseline.
            if (String.Equals(StringResolver.Resolve(-1069068652), tokenValueText, caseInsensitive))
                result = AnchorValue.Create(BaselineAlignment.FirstBaseline);
            else
                result = AnchorValue.Create(BaselineAlignment.LastBaseline);
            // The second word is passed on, so a trailing-garbage message names the last word that
            // was read.
            return TryEndParsingWithDefaultValueProvided(p, nextText, result.Value, diagnostics);
        }

        // These two prefixes must be followed by a keyword that TryParseAlignItems accepts. For
        // example, the first prefix followed by a matching keyword becomes OverflowSafety.Safe
        // with that position, and the second prefix becomes OverflowSafety.Unsafe.
        if (String.Equals(StringResolver.Resolve(-1069033584), tokenValueText, caseInsensitive) || String.Equals(StringResolver.Resolve(-1069033555), tokenValueText, caseInsensitive))
        {
            if (!TryReadIdentifier(p, tokenValueText, diagnostics, -1069033544, -1069033773, -1069033881, -1069037084, out next, out nextText))
                return null;

            AlignItems? position = TryParseAlignItems(nextText);
            if (!position.HasValue)
            {
                diagnostics.Add(new NamedOwner(next.GetRawValue(), String.Format(StringResolver.Resolve(-1069037300), tokenValueText, nextText)));
                return null;
            }

            if (String.Equals(StringResolver.Resolve(-1069033584), tokenValueText, caseInsensitive))
                result = AnchorValue.Create(OverflowSafety.Safe, position.Value);
            else
                result = AnchorValue.Create(OverflowSafety.Unsafe, position.Value);
            return TryEndParsingWithDefaultValueProvided(p, nextText, result.Value, diagnostics);
        }

        // The identifier matched no single-word keyword and no prefix.
        diagnostics.Add(new NamedOwner(element.GetRawValue(), String.Format(StringResolver.Resolve(-1069037412), tokenValueText)));
        return null;
    }

    /// <summary>
    /// Reads the next non-whitespace component value and requires it to be an identifier token,
    /// returning its name in identifier. On failure it adds exactly one diagnostic, formatted from
    /// the matching message id with modifier as the first argument, and returns false.
    /// </summary>
    private static bool TryReadIdentifier(
        ComponentValueReader p,
        string modifier,
        ValueItemList diagnostics,
        int endOfFileMessageId,
        int unexpectedValueMessageId,
        int semicolonMessageId,
        int unexpectedTokenMessageId,
        out ComponentValue element,
        out string identifier)
    {
        // Both outputs are reset before any check, so a false return never leaves values from an
        // earlier call in them.
        element = default(ComponentValue);
        identifier = null;

        p.ConsumeWhitespace();
        if (p.IsAtEnd())
        {
            diagnostics.Add(new NamedOwner(p.GetSpan(), String.Format(StringResolver.Resolve(endOfFileMessageId), modifier)));
            return false;
        }

        element = p.Consume();
        if (element.GetKind() != ComponentValueTypeCode.PreservedToken)
        {
            diagnostics.Add(new NamedOwner(element.GetRawValue(), String.Format(StringResolver.Resolve(unexpectedValueMessageId), modifier, element.GetKind(), element)));
            return false;
        }

        // A semicolon here means the second word is missing. It is rewound so the declaration
        // terminator stays available to the caller.
        if (element.GetToken().GetParent() == CssTokenKind.SemicolonToken)
        {
            diagnostics.Add(new NamedOwner(element.GetRawValue(), String.Format(StringResolver.Resolve(semicolonMessageId), modifier)));
            p.Rewind(1);
            return false;
        }

        if (element.GetToken().GetParent() != CssTokenKind.IdentifierToken)
        {
            diagnostics.Add(new NamedOwner(element.GetRawValue(), String.Format(StringResolver.Resolve(unexpectedTokenMessageId), modifier, element.GetToken().GetParent(), element.GetToken())));
            return false;
        }

        identifier = ((IdentifierValue)element.GetToken()).GetName();
        return true;
    }

    /// <summary>
    /// Returns result only if the input ends after optional whitespace or continues with a
    /// semicolon, which is rewound. Any other value is reported with text (the last word read) and
    /// the offending value's kind and text, and the parsed result is discarded.
    /// </summary>
    private static AnchorValue? TryEndParsingWithDefaultValueProvided(ComponentValueReader p, string text, AnchorValue result, ValueItemList diagnostics)
    {
        p.ConsumeWhitespace();
        if (p.IsAtEnd())
            return result;
        var element = p.Consume();
        if (element.GetKind() == ComponentValueTypeCode.PreservedToken && element.GetToken().GetParent() == CssTokenKind.SemicolonToken)
        {
            p.Rewind(1);
            return result;
        }
        diagnostics.Add(new NamedOwner(element.GetRawValue(), String.Format(StringResolver.Resolve(-1069037492), text, element.GetKind(), element)));
        return null;
    }

    /// <summary>
    /// Compares text against the CssText of an AnchorValue built with OverflowSafety.None for each
    /// of the seven candidates, in array order. It returns the first match, or null when none
    /// match.
    /// </summary>
    private static AlignItems? TryParseAlignItems(string text)
    {
        StringComparison caseInsensitive = StringComparison.OrdinalIgnoreCase;
        AlignItems[] candidates =
        {
            AlignItems.Center,
            AlignItems.Start,
            AlignItems.End,
            AlignItems.SelfStart,
            AlignItems.SelfEnd,
            AlignItems.FlexStart,
            AlignItems.FlexEnd
        };

        foreach (var candidate in candidates)
        {
            if (String.Equals(AnchorValue.Create(OverflowSafety.None, candidate).CssText, text, caseInsensitive))
                return candidate;
        }

        return null;
    }
}
