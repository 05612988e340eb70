/*
 * Reads a font-family declaration value from a component reader into a FontFamilyValue. ParseValue
 * first handles an empty value, a block, a bare semicolon and the three global keywords. It then
 * calls ParseFamily once per comma-separated entry until an entry ends without a comma.
 * ParseFamily builds each entry name from identifiers, quoted strings or escaped names.
 * ParseEscapedName reads an escaped name between two ampersand markers, and ExpectEntityKeyword
 * checks each marker. All methods advance the same reader, so each step starts where the previous
 * one stopped.
 */
using System;

    internal static class CssValueParser4
    {
        /// <summary>
        /// Parses a font family list value.
        /// </summary>
        internal static FontFamilyValue ParseValue(ComponentValueReader reader)
        {
            reader.ConsumeWhitespace();
            ComponentValue xToken = reader.Consume();
            // An exhausted reader yields null, so an empty or whitespace-only value produces no
            // result.
            if (xToken == null)
            {
                return null;
            }

            // A block or function as the first item cannot begin a family list, so the value is
            // rejected without rewinding.
            if (xToken.GetKind() != ComponentValue.BlockKind.Token)
            {
                return null;
            }

            Token token = xToken.GetToken();
            // A leading semicolon means the value is empty; rewinding one step leaves the
            // semicolon for the caller to consume as the declaration end.
            if (token.TokenKind() == CssTokenKind.SemicolonToken)
            {
                reader.Rewind(1);
                return null;
            }

            // Identifiers are put back so the general property-value parser can check for a global
            // keyword. Each of the three recognized kinds consumes through the semicolon (the true
            // flag) and returns a shared FontFamilyValue instance.
            if (token.TokenKind() == CssTokenKind.IdentToken)
            {
                reader.Rewind(1);
                CssPropertyValue propertyValue = CssTreeParser.ParsePropertyValue(reader);
                if (propertyValue?.IsGlobalKeyword() == true)
                {
                    if (propertyValue.GetKind() == CssPropertyValue.ValueKind.Inherit)
                    {
                        reader.ReadUntil(CssTokenKind.SemicolonToken, true); // consume
                        return FontFamilyValue.Plain;
                    }

                    if (propertyValue.GetKind() == CssPropertyValue.ValueKind.Initial)
                    {
                        reader.ReadUntil(CssTokenKind.SemicolonToken, true); // consume
                        return FontFamilyValue.Quoted;
                    }

                    if (propertyValue.GetKind() == CssPropertyValue.ValueKind.Unset)
                    {
                        reader.ReadUntil(CssTokenKind.SemicolonToken, true); // consume
                        return FontFamilyValue.Cascaded;
                    }
                }
            }

            // For a first token that is not an identifier, this puts it back so ParseFamily sees
            // the value from its start.
            reader.Rewind(1);

            FontFamilyValue family = new FontFamilyValue();
            bool? hasMore;

            // ParseFamily returns true after a comma, false after a semicolon and null on anything
            // else, so only a comma keeps the loop going; a list such as a, b; takes two calls.
            do
            {
                hasMore = ParseFamily(reader, family, ValueItemList.Empty);
            } while (hasMore.HasValue && hasMore.Value);

            // When the built value still reports IsDefault, for example because the first entry
            // hit an unexpected token, null is returned instead.
            if (family.IsDefault)
            {
                return null;
            }

            return family;
        }




        /// <summary>
        /// Parse single element (tag) font family from the input.
        /// </summary>
        private static bool? ParseFamily(ComponentValueReader reader, FontFamilyValue family, ValueItemList errors)
        {
            // The builder comes from a shared pool and is handed back through Release only when an
            // entry ends with a comma or semicolon.
            var builder = StringBuilderPool.Acquire();
            // These flags keep one entry from mixing identifiers with quoted strings; whichever
            // kind appears first decides the entry's kind.
            var isIdentifier = false;
            var isQuoted = false;
            // Stays null unless a comma or semicolon ends the entry; null tells ParseValue to stop
            // the list.
            bool? result = null;

            reader.ConsumeWhitespace();

            while (true)
            {
                ComponentValue value = reader.Consume();
                if (value == null)
                {
                    break;
                }

                if (value.GetKind() != ComponentValue.BlockKind.Token)
                {
                    break;
                }

                Token token = value.GetToken();
                if (token.TokenKind() == CssTokenKind.SemicolonToken)
                {
                    result = false;
                    break;
                }

                if (token.TokenKind() == CssTokenKind.CommaToken)
                {
                    result = true;
                    break;
                }

                // Whitespace between words is skipped, so spacing from the source is not copied
                // into the name.
                if (token.TokenKind() == CssTokenKind.WhitespaceToken)
                {
                    continue;
                }

                if (token.TokenKind() == CssTokenKind.IdentToken)
                {
                    if (isQuoted)
                    {
                        break;
                    }

                    isIdentifier = true;
                    // Each identifier is appended after the resolved prefix string, so a
                    // multi-word name collects every word in one builder.
                    builder.Append(string.Concat(StringResolver.Resolve(-1069069169), ((IdentifierValue)token).GetName()));
                }
                else if (token.TokenKind() == CssTokenKind.StringToken)
                {
                    // A quoted string after an identifier ends the entry without a result, while
                    // several quoted strings in a row are concatenated.
                    if (isIdentifier)
                    {
                        break;
                    }

                    isQuoted = true;
                    builder.Append(((QuotedStringToken)token).GetName());
                }
                else if (token.TokenKind() == CssTokenKind.DelimToken && ((DelimiterToken)token).GetChar() == '&')
                {
                    // An ampersand starts an escaped name. It sets neither flag, so it can join
                    // either kind of entry, and a name made only of escapes is added without the
                    // generic-family check.
                    string name = ParseEscapedName(reader, errors);
                    if (name == null)
                    {
                        break;
                    }

                    builder.Append(name);
                }
                else
                {
                    // Any other token, such as a number, aborts the entry with a null result.
                    break;
                }
            }

            if (result.HasValue)
            {
                // Trimming removes outer spaces from the joined text. An entry that is only a
                // comma adds an empty string as a family name.
                string text = StringBuilderPool.Release(builder).Trim();

                if (isIdentifier)
                {
                    // Identifier entries are first tried as a generic family; on a match the
                    // generic family is set and no named family is added.
                    FontFamilyValue.GenericFamily generic = FontFamilyValue.GenericFamily.Parse(text);
                    if (generic != FontFamilyValue.GenericFamily.GetNone())
                    {
                        family.SetGenericFamily(generic);
                    }
                    else
                    {
                        family.AddFamily(text);
                    }
                }
                else
                {
                    family.AddFamily(text);
                }
            }
            else
            {
                // On failure the rest of the declaration is skipped up to the semicolon, passing
                // false where the global-keyword paths pass true.
                reader.ReadUntil(CssTokenKind.SemicolonToken, false);
            }

            return result;
        }

        /// <summary>
        /// Reads an escaped name written as an ampersand marker, then raw tokens, then a second
        /// marker. It returns the tokens' text joined together, or null after recording one error.
        /// </summary>
        private static string ParseEscapedName(ComponentValueReader reader, ValueItemList errors)
        {
            // The opening ampersand was already consumed by ParseFamily, which is the precondition
            // ExpectEntityKeyword checks.
            if (ExpectEntityKeyword(reader, errors) == false)
            {
                return null;
            }

            // Nothing may follow the opening marker at the end of input; the error is tied to the
            // last consumed item.
            if (reader.IsAtEnd())
            {
                errors.Add(new NamedOwner(reader.Previous().GetRawValue(), string.Format(StringResolver.Resolve(-1069148893))));
                return null;
            }

            string text = string.Empty;
            // Every other token, including a semicolon or comma, is appended by its ToString form,
            // so inside an escape those tokens do not end the entry.
            while (true)
            {
                ComponentValue value = reader.Consume();
                if (value == null)
                {
                    errors.Add(new NamedOwner(reader.Previous().GetRawValue(), string.Format(StringResolver.Resolve(-1069149015), (object)reader.Previous().GetToken().ToString(), (object)text)));
                    return null;
                }

                if (value.GetKind() != ComponentValue.BlockKind.Token)
                {
                    errors.Add(new NamedOwner(value.GetRawValue(), string.Format(StringResolver.Resolve(-1069148178), (object)value.GetKind().ToString(), (object)value.ToString(), (object)text)));
                    return null;
                }

                // Strings and URLs, including their bad forms, are refused inside an escape, each
                // with a message that includes the text gathered so far.
                if (value.GetToken().TokenKind() == CssTokenKind.StringToken || value.GetToken().TokenKind() == CssTokenKind.BadStringToken)
                {
                    errors.Add(new NamedOwner(value.GetRawValue(), string.Format(StringResolver.Resolve(-1069148476), (object)value.GetToken().TokenKind().ToString(), (object)value.GetToken().ToString(), (object)text)));
                    return null;
                }

                if (value.GetToken().TokenKind() == CssTokenKind.UrlToken || value.GetToken().TokenKind() == CssTokenKind.BadUrlToken)
                {
                    errors.Add(new NamedOwner(value.GetRawValue(), string.Format(StringResolver.Resolve(-1069151777), (object)value.GetToken().TokenKind().ToString(), (object)value.GetToken().ToString(), (object)text)));
                    return null;
                }

                // A second ampersand must be followed by the keyword and semicolon as well; only
                // then does the loop end with the gathered text.
                if (value.GetToken().TokenKind() == CssTokenKind.DelimToken && ((DelimiterToken)value.GetToken()).GetChar() == '&')
                {
                    if (ExpectEntityKeyword(reader, errors) == false)
                    {
                        return null;
                    }

                    break;
                }

                text += value.GetToken().ToString();
            }

            return text;
        }

        /// <summary>
        /// Checks that the item just consumed is an ampersand, and that the next two items are the
        /// expected identifier (compared ignoring case) and a semicolon, consuming them. A bad
        /// reader state throws; bad input adds one error and returns false, and items already
        /// consumed stay consumed.
        /// </summary>
        private static bool ExpectEntityKeyword(ComponentValueReader reader, ValueItemList errors)
        {
            if (reader == null)
            {
                throw new ArgumentNullException(StringResolver.Resolve(-1069152061));
            }

            // Callers must meet this condition, so breaking it throws instead of recording a parse
            // error.
            if (reader.Previous() == null || reader.Previous().GetKind() != ComponentValue.BlockKind.Token || reader.Previous().GetToken().TokenKind() != CssTokenKind.DelimToken || ((DelimiterToken)reader.Previous().GetToken()).GetChar() != '&')
            {
                throw new ArgumentException(string.Format(StringResolver.Resolve(-1069152040), (object)reader.Previous()));
            }

            ComponentValue keyword = reader.Consume();
            if (keyword == null)
            {
                // Errors at the end of input point at the previous item, since there is no current
                // one.
                errors.Add(new NamedOwner(reader.Previous().GetRawValue(), StringResolver.Resolve(-1069152241)));
                return false;
            }

            if (keyword.GetKind() != ComponentValue.BlockKind.Token)
            {
                errors.Add(new NamedOwner(keyword.GetRawValue(), string.Format(StringResolver.Resolve(-1069151250), (object)keyword.GetKind().ToString(), (object)keyword.ToString())));
                return false;
            }

            if (keyword.GetToken().TokenKind() != CssTokenKind.IdentToken)
            {
                errors.Add(new NamedOwner(keyword.GetRawValue(), string.Format(StringResolver.Resolve(-1069151482), (object)keyword.GetToken().TokenKind().ToString(), (object)keyword.GetToken().ToString())));
                return false;
            }

            if (string.Equals(StringResolver.Resolve(-1069151561), ((IdentifierValue)keyword.GetToken()).GetName(), StringComparison.OrdinalIgnoreCase) == false)
            {
                errors.Add(new NamedOwner(keyword.GetRawValue(), string.Format(StringResolver.Resolve(-1069151668), (object)keyword.GetToken().ToString())));
                return false;
            }

            // The semicolon closes the marker; because it is consumed here, it never reaches
            // ParseFamily's semicolon check.
            ComponentValue xToken = reader.Consume();
            if (xToken == null)
            {
                errors.Add(new NamedOwner(reader.Previous().GetRawValue(), StringResolver.Resolve(-1069150747)));
                return false;
            }

            if (xToken.GetKind() != ComponentValue.BlockKind.Token)
            {
                errors.Add(new NamedOwner(keyword.GetRawValue(), string.Format(StringResolver.Resolve(-1069150850), (object)xToken.GetKind().ToString(), (object)xToken.ToString())));
                return false;
            }

            if (xToken.GetToken().TokenKind() != CssTokenKind.SemicolonToken)
            {
                errors.Add(new NamedOwner(keyword.GetRawValue(), string.Format(StringResolver.Resolve(-1069151087), (object)xToken.GetToken().TokenKind().ToString(), (object)xToken.GetToken().ToString())));
                return false;
            }

            return true;
        }
    }
