/*
 * Turns the component values of a SelectorBlock into a NamespaceRule. It accepts a single URL or
 * string, or an identifier prefix followed by a URL or string. Each rejection is appended to log
 * as a NamedOwner carrying the span of the offending part, and the method then returns null, so
 * callers must check the result and read log. ResolveImport reads tokens through one
 * ComponentValueReader and hands it to CompleteRule, which requires that only whitespace remains
 * after the rule's last token.
 */
using System;

internal static class ImportResolver
{
    internal static NamespaceRule ResolveImport(SelectorBlock declaration, ValueItemList log)
    {
        // Only a null declaration throws; every other invalid input is reported through log.
        if (declaration == null) { throw new ArgumentNullException("declaration"); }
        if (declaration.Condition != null)
        {
            log.Add(new NamedOwner(declaration.Condition.GetSourceSpan(), string.Format("Declaration '{0}' cannot contain a condition.", declaration.Condition.ToString())));

            return null;
        }
        if (CollectionHelpers.IsEmpty(declaration.Content))
        {
            log.Add(new NamedOwner(declaration.GetSourceSpan(), "Declaration content cannot be empty."));

            return null;
        }
        ComponentValue first;
        ComponentValue second;
        // This reader is later passed to CompleteRule, so its position after the last accepted
        // token is where the trailing check begins.
        var content = new ComponentValueReader(declaration.Content);
        content.ConsumeWhitespace();
        first = content.Consume();
        // A null first value means the content held nothing but whitespace, so the error points at
        // the reader's span.
        if (first == null)
        {
            log.Add(new NamedOwner(content.GetSpan(), StringResolver.GetString(-1069153018)));
            return null;
        }
        if (first.GetKind() != ComponentValueKind.Token)
        {
            log.Add(new NamedOwner(first.GetRawValue(), string.Format(StringResolver.GetString(-1069153082), first.GetKind().ToString(), first.ToString())));
            return null;
        }
        // Example: a lone url(x) or quoted string builds a rule with no prefix, while blank text
        // inside either is logged and rejected.
        if (first.GetToken().GetParent() == CssTokenKind.UrlToken)
        {
            string value = ((UrlTokenNode)first.GetToken()).GetName();
            if (StringHelpers.IsBlank(value))
            {
                log.Add(new NamedOwner(first.GetRawValue(), "URL or external resource path cannot be empty."));
                return null;
            }
            var rule = new NamespaceRule(value);
            return CompleteRule(content, log, rule);
        }
        if (first.GetToken().GetParent() == CssTokenKind.StringToken)
        {
            string value = ((QuotedStringToken)first.GetToken()).GetName();
            if (StringHelpers.IsBlank(value))
            {
                log.Add(new NamedOwner(first.GetRawValue(), StringResolver.GetString(-1069153246)));
                return null;
            }
            var rule = new NamespaceRule(value);
            return CompleteRule(content, log, rule);
        }
        if (first.GetToken().GetParent() == CssTokenKind.IdentToken)
        {
            string prefix = ((IdentifierValue)first.GetToken()).GetName();
            // A non-null result from the validator is the error, and its name goes into the logged
            // message.
            NamedOwner error = CssIdentifierValidator.ValidateKeyword(prefix);
            if (error != null)
            {
                log.Add(new NamedOwner(first.GetRawValue(), string.Format(StringResolver.GetString(-1069152260), prefix, error.GetName())));
                return null;
            }
            content.ConsumeWhitespace();
            // A prefix with nothing after it is logged against the whole declaration, since there
            // is no second value to point at.
            if (content.IsAtEnd())
            {
                log.Add(new NamedOwner(declaration.GetSourceSpan(), string.Format(StringResolver.GetString(-1069152446), prefix)));
                return null;
            }
            second = content.Consume();
            if (second.GetKind() != ComponentValueKind.Token)
            {
                log.Add(new NamedOwner(second.GetRawValue(), string.Format(StringResolver.GetString(-1069152556), prefix, second.GetKind().ToString(), second.ToString())));
                return null;
            }
            if (second.GetToken().GetParent() == CssTokenKind.UrlToken)
            {
                string value = ((UrlTokenNode)second.GetToken()).GetName();
                if (StringHelpers.IsBlank(value))
                {
                    // A blank value after a prefix is reported at the prefix's span, not at the
                    // empty value's span.
                    log.Add(new NamedOwner(first.GetRawValue(), string.Format(StringResolver.GetString(-1069152739), prefix)));
                    return null;
                }
                // The two-argument constructor records the prefix together with the value.
                var rule = new NamespaceRule(value, prefix);
                return CompleteRule(content, log, rule);
            }
            if (second.GetToken().GetParent() == CssTokenKind.StringToken)
            {
                string value = ((QuotedStringToken)second.GetToken()).GetName();
                if (StringHelpers.IsBlank(value))
                {
                    log.Add(new NamedOwner(first.GetRawValue(), string.Format(StringResolver.GetString(-1069139572), prefix)));
                    return null;
                }
                var rule = new NamespaceRule(value, prefix);
                return CompleteRule(content, log, rule);
            }
            log.Add(new NamedOwner(second.GetRawValue(), string.Format(StringResolver.GetString(-1069139600), prefix, second.GetToken().GetParent().ToString(), second.GetToken().ToString())));
            return null;
        }
        log.Add(new NamedOwner(first.GetRawValue(), string.Format(StringResolver.GetString(-1069139791), first.GetToken().GetParent().ToString(), first.GetToken().ToString())));
        return null;
    }

    /// <summary>
    /// Skips trailing whitespace and returns rule only when nothing else remains. Otherwise it logs
    /// the first leftover value together with the rule's serialization and discards the rule.
    /// Example: a prefix, a URL and then another identifier yields null.
    /// </summary>
    private static NamespaceRule CompleteRule(ComponentValueReader content, ValueItemList log, NamespaceRule rule)
    {
        content.ConsumeWhitespace();
        if (content.IsAtEnd())
        {
            return rule;
        }
        log.Add(new NamedOwner(content.Peek().GetRawValue(), string.Format(StringResolver.GetString(-1069138960), rule.Serialize(null), content.Peek().GetKind().ToString(), content.Peek().ToString())));
        return null;
    }
}
