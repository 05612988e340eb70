/*
 * Parses a CSS value made of one identifier into a PageValue. Problems go to the issue list and
 * the result is null. ParseValue skips whitespace and reads one component. It maps four fixed
 * keywords to predefined values and accepts any other identifier that passes keyword validation.
 * CompleteValue then allows only whitespace before the end of input or a semicolon, and it leaves
 * that semicolon for the caller.
 */
using System;

internal static class CssValueParser9
{
    internal static PageValue? ParseValue (
        ComponentValueReader reader
        , ValueItemList issues)
    {
        var index = reader.ConsumeWhitespace();

        // Input holding only whitespace stops here with an "incomplete" issue.
        if (reader.IsAtEnd())
        {
            issues.Add(new NamedOwner(reader.GetSpan(), "CSS: Incomplete at rule."));

            return null;
        }

        var value = reader.Consume();

        if (value.GetKind() == ComponentValueKind.Token)
        {
            if (value.GetToken().GetKind() == CssTokenKind.SemicolonToken)
            {
                // The semicolon is pushed back, so the caller still sees the end of the
                // declaration, just as the success path only peeks at it.
                reader.Rewind(1);
                issues.Add(new NamedOwner(value.GetRawValue(), string.Format("CSS: Unexpected token \"{0}\".", value.GetToken().ToString())));

                return null;
            }

            if (value.GetToken().GetKind() == CssTokenKind.IdentToken)
            {
                var keyword = ((IdentifierValue)(object)value.GetToken()).GetName();

                // Fixed keywords use an ordinal, case-sensitive match and are checked before
                // general validation, so they map to the shared predefined values.
                if (string.Equals(StringResolver.Resolve(-1069072309), keyword, StringComparison.Ordinal))
                {
                    return CompleteValue(reader, issues, PageValue.Default);
                }

                if (string.Equals(StringResolver.Resolve(-1069031508), keyword, StringComparison.Ordinal))
                {
                    return CompleteValue(reader, issues, PageValue.Keyword2);
                }

                if (string.Equals(StringResolver.Resolve(-1069031580), keyword, StringComparison.Ordinal))
                {
                    return CompleteValue(reader, issues, PageValue.Keyword3);
                }

                if (string.Equals(StringResolver.Resolve(-1069031620), keyword, StringComparison.Ordinal))
                {
                    return CompleteValue(reader, issues, PageValue.Keyword4);
                }

                NamedOwner issue;

                // A null result means the identifier is acceptable; a non-null result is the issue
                // to report.
                if ((issue = CssIdentifierValidator.ValidateKeyword(keyword)) == null)
                {
                    return CompleteValue(reader, issues, PageValue.FromKeyword(keyword));
                }

                issues.Add(issue);

                return null;
            }

            issues.Add(new NamedOwner(value.GetRawValue(), string.Format("CSS: Unexpected token \"{0}\" of type \"{1}\".", value.GetToken().ToString(), value.GetToken().GetKind().ToString())));

            return null;
        }

        issues.Add(new NamedOwner(value.GetRawValue(), string.Format("CSS: Invalid token kind \"{0}\".", value.GetKind().ToString(), value.ToString())));

        return null;
    }


    private static PageValue? CompleteValue (
        ComponentValueReader reader
        , ValueItemList issues
        , PageValue value)
    {
        // Peek keeps a trailing semicolon in the reader; for example, "x ;" yields the value with
        // the reader left on the semicolon.
        reader.ConsumeWhitespace();

        if (reader.IsAtEnd())
        {
            return value;
        }

        if (reader.Peek().GetKind() == ComponentValueKind.Token && reader.Peek().GetToken().GetKind() == CssTokenKind.SemicolonToken)
        {
            return value;
        }

        // Any other content after the value, such as a second identifier, invalidates the whole
        // value.
        issues.Add(new NamedOwner(reader.Peek().GetRawValue(), string.Format(StringResolver.Resolve(-1069141524), value.ToCssValue(), reader.Peek().GetKind().ToString(), reader.Peek().ToString())));

        return null;
    }
}
