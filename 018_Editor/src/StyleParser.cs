/// <summary>
/// Parses a comma-separated list of page selectors from a component value reader, where each
/// selector is a name, pseudo-classes, or a name followed by pseudo-classes. ParseDeclarations
/// drives the loop and hands each colon to ParsePseudoClasses. ParsePseudoClasses collects up to
/// four entries, calling ParsePseudoClass for the keyword after each colon. Problems are appended
/// to errors and signalled by a null return, so callers must check both; a few reader states throw
/// InvalidOperationException instead.
/// </summary>
internal static class StyleParser {
    /// <summary>
    /// Returns null without adding an error when the input is empty or only whitespace. Any error
    /// in a selector is added to errors and discards the whole list.
    /// </summary>
    internal static PageRule2.PageSelectorList ParseDeclarations(ComponentValueReader reader, ValueItemList errors) {
        if (reader == null) {
            throw new System.ArgumentNullException(StringResolver.Resolve(-1069141726));
        }
        if (errors == null) {
            throw new System.ArgumentNullException(StringResolver.Resolve(-1069141697));
        }
        reader.ConsumeWhitespace();
        if (reader.IsAtEnd()) {
            return null;
        }
        ComponentValue item;
        PageRule2.PageSelector selector;
        ComponentValue next;
        PageRule2.PageSelectorList selectors = new PageRule2.PageSelectorList();
        // Each pass consumes one selector and, when present, the comma after it.
        while (!reader.IsAtEnd()) {
            item = reader.Consume();
            if (item.GetKind() != ComponentValue.BlockKind.Token) {
                errors.Add(new NamedOwner(item.GetRawValue(), string.Format(StringResolver.Resolve(-1069141708), item.GetKind().ToString(), item.ToString())));
                return null;
            }
            string name;
            System.Collections.Generic.List<PageRule2.PagePseudoClass> leadingPseudoClasses, pseudoClasses;
            int index, leadingIndex;
            if (item.GetToken().GetTokenKind() == CssTokenKind.IdentToken) {
                name = ((IdentifierValue)(object)item.GetToken()).GetName();
                // A non-null result from the validator means the identifier is invalid.
                if (CssIdentifierValidator.ValidateIdentifier(name, false) != null) {
                    errors.Add(new NamedOwner(item.GetRawValue(), string.Format(StringResolver.Resolve(-1069141928), name)));
                    return null;
                }
                // A name equal to this resolved keyword is refused outright.
                if (string.Equals(StringResolver.Resolve(-1069072309), name, System.StringComparison.Ordinal)) {
                    errors.Add(new NamedOwner(item.GetRawValue(), StringResolver.Resolve(-1069141979)));
                    return null;
                }
                selector = new PageRule2.PageSelector(name);
                // Whitespace after the name is skipped, so a colon may follow the name after
                // spaces.
                reader.ConsumeWhitespace();
                if (reader.IsAtEnd()) {
                    selectors.AddSelector(selector);
                    break;
                }
                next = reader.Consume();
                if (next.GetKind() != ComponentValue.BlockKind.Token) {
                    errors.Add(new NamedOwner(next.GetRawValue(), string.Format(StringResolver.Resolve(-1069141012), name, next.GetKind().ToString(), next.ToString())));
                    return null;
                }
                // The whitespace after a comma is skipped so that the next pass starts at a
                // selector.
                if (next.GetToken().GetTokenKind() == CssTokenKind.CommaToken) {
                    reader.ConsumeWhitespace();
                    selectors.AddSelector(selector);
                } else {
                    if (next.GetToken().GetTokenKind() != CssTokenKind.ColonToken) {
                        errors.Add(new NamedOwner(next.GetRawValue(), string.Format(StringResolver.Resolve(-1069141286), name, next.GetToken().GetTokenKind().ToString(), next.GetToken().ToString())));
                        return null;
                    }
                    // next is the colon just consumed, which satisfies the check
                    // ParsePseudoClasses makes on reader.Previous().
                    pseudoClasses = ParsePseudoClasses(reader, errors);
                    if (pseudoClasses == null || pseudoClasses.Count == 0) {
                        return null;
                    }
                    for (index = 0; index < pseudoClasses.Count; index++) {
                        selector.AddPseudoClass(pseudoClasses[index]);
                    }
                    if (reader.IsAtEnd()) {
                        selectors.AddSelector(selector);
                        break;
                    }
                    // On success, ParsePseudoClasses leaves the reader at the end or before a
                    // comma, so the comma is consumed here.
                    if (reader.Peek().IsComma()) {
                        reader.Consume();
                        reader.ConsumeWhitespace();
                        selectors.AddSelector(selector);
                    } else {
                        // Any other trailing content throws rather than being recorded in errors.
                        throw new System.InvalidOperationException(string.Format(StringResolver.Resolve(-1069141504), reader.Peek().GetKind().ToString(), reader.Peek().ToString(), selector.ToString()));
                    }
                }
            } else if (item.GetToken().GetTokenKind() == CssTokenKind.ColonToken) {
                // The colon consumed at the top of the loop is reader.Previous() here. The
                // selector then has no name and starts from the first pseudo-class.
                leadingPseudoClasses = ParsePseudoClasses(reader, errors);
                if (leadingPseudoClasses == null || leadingPseudoClasses.Count == 0) {
                    return null;
                }
                selector = new PageRule2.PageSelector(leadingPseudoClasses[0]);
                for (leadingIndex = 1; leadingIndex < leadingPseudoClasses.Count; leadingIndex++) {
                    selector.AddPseudoClass(leadingPseudoClasses[leadingIndex]);
                }
                if (reader.IsAtEnd()) {
                    selectors.AddSelector(selector);
                    break;
                }
                if (reader.Peek().IsComma()) {
                    reader.Consume();
                    reader.ConsumeWhitespace();
                    selectors.AddSelector(selector);
                } else {
                    throw new System.InvalidOperationException(string.Format(StringResolver.Resolve(-1069141504), reader.Peek().GetKind().ToString(), reader.Peek().ToString(), selector.ToString()));
                }
            } else {
                errors.Add(new NamedOwner(item.GetRawValue(), string.Format(StringResolver.Resolve(-1069140725), item.GetToken().GetTokenKind().ToString(), item.GetToken().ToString())));
                return null;
            }
        }
        return selectors;
    }
    /// <summary>
    /// Precondition: the item just consumed is a colon token, and rewinding one step makes the loop
    /// read that colon again as its first marker. Example: for two recognized keywords, each after
    /// a colon, and then a comma, passes 1 and 2 each read a colon and a keyword. Pass 3 reads the
    /// comma, rewinds, and returns both entries with the comma left for the caller.
    /// </summary>
    private static System.Collections.Generic.List<PageRule2.PagePseudoClass> ParsePseudoClasses(ComponentValueReader reader, ValueItemList errors) {
        if (reader.Previous().GetKind() != ComponentValue.BlockKind.Token || reader.Previous().GetToken().GetTokenKind() != CssTokenKind.ColonToken) {
            throw new System.ArgumentException(StringResolver.Resolve(-1069140824));
        }
        reader.Rewind(1);
        System.Collections.Generic.List<PageRule2.PagePseudoClass> pseudoClasses = new System.Collections.Generic.List<PageRule2.PagePseudoClass>(4);
        int position;
        ComponentValue item;
        // At most four pseudo-classes are read; a fifth colon is left in place and reported after
        // the loop.
        for (position = 1; position <= 4; position++) {
            if (reader.IsAtEnd()) {
                return pseudoClasses;
            }
            item = reader.Consume();
            if (item.GetKind() != ComponentValue.BlockKind.Token) {
                errors.Add(new NamedOwner(item.GetRawValue(), string.Format(StringResolver.Resolve(-1069140947), item.GetKind().ToString(), item.ToString(), position)));
                return null;
            }
            if (item.GetToken().GetTokenKind() != CssTokenKind.ColonToken) {
                if (item.GetToken().GetTokenKind() == CssTokenKind.CommaToken) {
                    // The comma is put back so the caller can consume it.
                    reader.Rewind(1);
                    return pseudoClasses;
                }
                if (item.GetToken().GetTokenKind() == CssTokenKind.WhitespaceToken) {
                    // ConsumeWhitespace reports how many items it skipped; after stepping back
                    // onto a whitespace token, it must skip at least one.
                    reader.Rewind(1);
                    if (reader.ConsumeWhitespace() < 1) {
                        throw new System.InvalidOperationException(StringResolver.Resolve(-1069140101));
                    }
                    // Whitespace that is not followed by the end or a comma is reported as an
                    // error after the loop.
                    if (reader.IsAtEnd() || reader.Peek().IsComma()) {
                        return pseudoClasses;
                    }
                    break;
                } else {
                    errors.Add(new NamedOwner(item.GetRawValue(), string.Format(StringResolver.Resolve(-1069140352), item.GetToken().GetTokenKind().ToString(), item.GetToken().ToString(), position)));
                    return null;
                }
            }
            System.Nullable<PageRule2.PagePseudoClass> pseudoClass = ParsePseudoClass(reader, errors);
            // ParsePseudoClass has already recorded its own error, so this failure adds a second
            // error that names the position.
            if (!pseudoClass.HasValue) {
                errors.Add(new NamedOwner(reader.Previous().GetRawValue(), string.Format(StringResolver.Resolve(-1069140434), position)));
                return null;
            }
            // Repeating a pseudo-class within one selector is an error.
            if (pseudoClasses.Contains(pseudoClass.Value)) {
                errors.Add(new NamedOwner(reader.Previous().GetRawValue(), string.Format(StringResolver.Resolve(-1069143676), pseudoClass.Value.SerializeDefault(), position)));
                return null;
            }
            pseudoClasses.Add(pseudoClass.Value);
        }
        // Reached after four entries, or after whitespace followed by something other than the end
        // or a comma.
        reader.ConsumeWhitespace();
        if (reader.IsAtEnd() || reader.Peek().IsComma()) {
            return pseudoClasses;
        }
        errors.Add(new NamedOwner(reader.Previous().GetRawValue(), string.Format(StringResolver.Resolve(-1069143731), reader.Peek().GetKind().ToString(), reader.Peek().ToString())));
        return null;
    }
    /// <summary>
    /// Expects the reader to be just past a colon. Reads one identifier token and maps it through
    /// TryFromKeyword, and each failure records an error and returns null.
    /// </summary>
    private static System.Nullable<PageRule2.PagePseudoClass> ParsePseudoClass(ComponentValueReader reader, ValueItemList errors) {
        if (reader.IsAtEnd()) {
            errors.Add(new NamedOwner(reader.Previous().GetRawValue(), StringResolver.Resolve(-1069143859)));
            return default(System.Nullable<PageRule2.PagePseudoClass>);
        }
        ComponentValue item = reader.Consume();
        if (item.GetKind() != ComponentValue.BlockKind.Token) {
            errors.Add(new NamedOwner(item.GetRawValue(), string.Format(StringResolver.Resolve(-1069143824), item.GetKind().ToString(), item.ToString())));
            return default(System.Nullable<PageRule2.PagePseudoClass>);
        }
        if (item.GetToken().GetTokenKind() != CssTokenKind.IdentToken) {
            errors.Add(new NamedOwner(item.GetRawValue(), string.Format(StringResolver.Resolve(-1069143099), item.GetToken().GetTokenKind().ToString(), item.GetToken().ToString())));
            return default(System.Nullable<PageRule2.PagePseudoClass>);
        }
        string name = ((IdentifierValue)(object)item.GetToken()).GetName();
        {
            System.Nullable<PageRule2.PagePseudoClass> pseudoClass = PageRule2.PagePseudoClass.TryFromKeyword(name);
            if (!pseudoClass.HasValue) {
                errors.Add(new NamedOwner(item.GetRawValue(), string.Format(StringResolver.Resolve(-1069143274), name)));
                return default(System.Nullable<PageRule2.PagePseudoClass>);
            }
            return new System.Nullable<PageRule2.PagePseudoClass>(pseudoClass.Value);
        }
    }
}
