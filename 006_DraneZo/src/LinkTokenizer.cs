/*
 * Recognises links and e-mail addresses in inline text in two passes that share the state field.
 * IsValidText looks ahead and restores the reader, picks a starting LinkState from the leading
 * text and says whether a link may start here. FilterCharacters then runs a character-by-character
 * state machine from that state. On success AddLink stores a link over the span from the start
 * position to the reader's position on the context and leaves the reader at the span's end. On
 * failure Reject rewinds the reader to the start. Scanning ends when the reader yields '\0'.
 */
using System;
using System.Linq;
using System.Text;

    internal sealed class LinkTokenizer : InlineParser
    {
        #region Constants and Fields

        /// <summary>
        /// Only membership matters: IsValidText tests the character at the current position against
        /// this set with Array.IndexOf.
        /// </summary>
        private static readonly char[] Separators = new[]
                                            {
                                                '@', '.', '_', ':', '/', '\\',
                                                '?', '#', '=', '+', ';', '&'
                                            };

        /// <summary>
        /// The state.
        /// </summary>
        private LinkState state;

        #endregion

        #region Public Methods

        public override bool IsValidText(IResourceProvider2 context)
        {
            var isMail = false;
            // The position is saved so the look-ahead for '@' can be undone before any prefix
            // test.
            var index = context.GetImageSource().GetPosition();
            char nextChar;

            // Scans to the end of the text, not just the current word, so an '@' anywhere further
            // on marks the candidate as mail.
            while ((nextChar = context.GetImageSource().ReadNext()) != Encoding.ASCII.GetChars(new byte[1])[0])
            {
                if (nextChar == '@')
                {
                    isMail = true;
                    break;
                }
            }

            context.GetImageSource().SetPosition(index);
            nextChar = context.GetImageSource().Peek();

            // With no separator here and no '@' ahead, the method returns false and leaves state
            // as it was.
            if (Array.IndexOf(LinkTokenizer.Separators, nextChar) > -1 || isMail)
            {
                // Prefixes are tried in order and the first match sets the state. The mail branch
                // also wins when an '@' was seen and no earlier prefix matched, so the scheme
                // prefixes take precedence over mail.
                if (this.StartsWithText(StringTable5.Lookup(-844996637), context) || this.StartsWithText(StringTable5.Lookup(-845062974), context) || this.StartsWithText(StringTable5.Lookup(-845062957), context) || this.StartsWithText(StringTable5.Lookup(-844748056), context))
                {
                    this.state = LinkState.Scheme;
                    return true;
                }
                else if (this.StartsWithText(StringTable5.Lookup(-844710962), context) || isMail)
                {
                    this.state = LinkState.Mail;
                    return true;
                }
                else if (this.StartsWithText(StringTable5.Lookup(-845062938), context))
                {
                    this.state = LinkState.OtherScheme;
                    return true;
                }
            }

            return false;
        }

        private bool StartsWithText(string prefix, IResourceProvider2 context)
        {
            try
            {
                // Compares case-insensitively in the invariant culture at the current position.
                // When fewer than prefix.Length characters remain, Substring throws
                // ArgumentOutOfRangeException and the result is false; a 7-character prefix with 3
                // characters left simply doesn't match.
                return context.GetImageSource().GetText().Substring(context.GetImageSource().GetPosition(), prefix.Length).StartsWith(prefix, StringComparison.InvariantCultureIgnoreCase);
            }
            catch (ArgumentOutOfRangeException)
            {
                return false;
            }
        }

        #endregion

        #region Methods

        public override ParseResult3 FilterCharacters(IResourceProvider2 context)
        {
            var scanner = context.GetImageSource();
            // Kept as the owner the link spans are built against in AddLink.
            var originalText = context.GetImageSource().GetText();
            // Start of the candidate: Reject returns here and AddLink measures the span from it.
            var startPosition = scanner.GetPosition();

            char nextChar;
            var isPath = false;
            var parenthesesLevel = 0;
            var isMail = false;

            nextChar = scanner.ReadNext();
            // The first character must be a letter, a digit or a word character as CharClassifier
            // defines it; otherwise the reader is rewound at once.
            if (!char.IsLetterOrDigit(nextChar) && !CharClassifier.IsWordChar(nextChar))
                return this.Reject(scanner, startPosition);

			// Each iteration reads one character and dispatches on the state chosen by
			// IsValidText. The state can change mid-loop, from Mail to MailDomain or from Scheme
			// to QueryString.
			while ((nextChar = scanner.ReadNext()) != Encoding.ASCII.GetChars(new byte[] { 0x0 })[0])
            {
                switch (this.state)
                {
                    case LinkState.Mail:
                        // Local part: letters, digits and word characters continue. A ':' passes
                        // only if the text so far has a valid scheme length, '@' switches to the
                        // domain, and anything else rejects.
                        if (!CharClassifier.IsWordChar(nextChar) && !char.IsLetterOrDigit(nextChar))
                        {
                            if (nextChar == ':')
                            {
                                if (!this.IsValidSchemeLength(scanner, startPosition))
                                {
                                    return this.Reject(scanner,startPosition);
                                }
                            }                            
                            else if (nextChar == '@')
                            {
                                isMail = true;
                                this.state = LinkState.MailDomain;
                            }
                            else
                            {
                                return this.Reject(scanner,startPosition);
                            }
                        }

                        break;

                    case LinkState.MailDomain:
                        // Domain: letters and digits continue. Whitespace ends the address, a dot
                        // must be followed by a letter, digit or whitespace, and any other
                        // character rejects the whole candidate.
                        if (!char.IsLetterOrDigit(nextChar))
                        {
                            if (nextChar == ' ' || nextChar == '\r' || nextChar == '\n')
                            {
                                // Skips non-alphanumeric characters up to the next letter, digit
                                // or '\0', then steps back one place before the span end is taken.
                                while (!char.IsLetterOrDigit(nextChar) && nextChar != Encoding.ASCII.GetChars(new byte[] { 0x0 })[0])
                                {
                                    scanner.Advance();
                                    nextChar = scanner.Peek();
                                }

                                scanner.StepBack();
                                this.AddLink(isMail, startPosition, scanner, context, originalText);
                                return ParseResult3.Success;
                            }

                            if (nextChar == '.')
                            {
                                // The character after the dot is read only to test it; StepBack
                                // puts it back so the next iteration handles it. A dot followed by
                                // '\0' rejects.
                                var nextCharAfterDot = scanner.ReadNext();
                                if (char.IsLetterOrDigit(nextCharAfterDot) || nextCharAfterDot == ' ' || nextCharAfterDot == '\r' || nextCharAfterDot == '\n')
                                {
                                    scanner.StepBack();
                                }
                                else
                                {
                                    return this.Reject(scanner,startPosition);
                                }
                            }
                            else
                            {
                                return this.Reject(scanner,startPosition);
                            }
                        }

                        break;

                    case LinkState.Scheme:
                        // Letters, digits, '/' and '.' continue the URL. Any other character
                        // either runs the scheme length check for ':', starts the query string for
                        // '?', or ends the URL.
                        if (!char.IsLetterOrDigit(nextChar) && nextChar != '/' && nextChar != '.')
                        {
                            if (nextChar == ':' && !isPath)
                            {
                                if (!this.IsValidSchemeLength(scanner, startPosition))
                                {
                                    return this.Reject(scanner,startPosition);
                                }
                            }
                            else if (nextChar == '?')
                            {
                                this.state = LinkState.QueryString;
                            }
                            else if (nextChar == ';' && CharClassifier.IsWhiteSpace(scanner.Peek(1)))
                            {
                                while (nextChar != '&')
                                {
                                    scanner.Advance();
                                    nextChar = scanner.Peek();

                                    if (nextChar == Encoding.ASCII.GetChars(new byte[] { 0x0 })[0])
                                    {
                                        return this.Reject(scanner,startPosition);
                                    }
                                }

                                this.AddLink(isMail, startPosition, scanner, context, originalText);
                                return ParseResult3.Success;
                            }
                            else
                            {
                                // Any other character ends the URL: trailing non-alphanumerics are
                                // skipped up to a letter, digit, ')' or '\0', then the reader
                                // steps back once before the link is recorded.
                                while (!char.IsLetterOrDigit(nextChar) && nextChar != ')' && nextChar != Encoding.ASCII.GetChars(new byte[] { 0x0 })[0])
                                {
                                    scanner.Advance();
                                    nextChar = scanner.Peek();
                                }

                                scanner.StepBack();
                                this.AddLink(isMail, startPosition, scanner, context, originalText);
                                return ParseResult3.Success;
                            }
                        }
                        
                        break;

                    case LinkState.QueryString:      // start of querystring
                        // parenthesesLevel counts '(' against ')', so a balanced pair stays inside
                        // the link.
                        if (nextChar == '(')
                        {
                            parenthesesLevel++;
                        }
                        else if (nextChar == ')')
                        {
                            parenthesesLevel--;
                            // An unmatched ')' looks ahead for any later letter or digit. If there
                            // is one, the reader is restored and scanning goes on; if not, it is
                            // restored, advanced once and the link recorded. The level isn't
                            // reset, so each later ')' repeats this look-ahead.
                            if (parenthesesLevel < 0)
                            {
                                var afterIndex = scanner.GetPosition();
                                var isStillQuerystring = false;

                                while ((nextChar = scanner.ReadNext()) != Encoding.ASCII.GetChars(new byte[] { 0x0 })[0])
                                {
                                    if (char.IsLetterOrDigit(nextChar))
                                    {
                                        isStillQuerystring = true;
                                        break;
                                    }
                                }

                                scanner.SetPosition(afterIndex);

                                if (!isStillQuerystring)
                                {
                                    scanner.Advance();
                                    this.AddLink(isMail, startPosition, scanner, context, originalText);
                                    return ParseResult3.Success;
                                }
                            }
                        }
                        else if (nextChar == ';' && CharClassifier.IsWhiteSpace(scanner.Peek()))
                        {
                            while (nextChar != '&')
                            {
                                scanner.Advance();
                                nextChar = scanner.Peek();

                                if (nextChar == Encoding.ASCII.GetChars(new byte[] { 0x0 })[0])
                                {
                                    return this.Reject(scanner,startPosition);
                                }
                            }

                            this.AddLink(isMail, startPosition, scanner, context, originalText);
                            return ParseResult3.Success;
                        }
                        else if (!char.IsLetterOrDigit(nextChar))
                        {
                            // Non-alphanumerics that CharClassifier accepts as query-string
                            // characters stay in the link; any other one ends it.
                            if (!CharClassifier.IsQueryStringChar(nextChar))
                            {
                                // trailing punctuation found; exclude it from result
                                while (!char.IsLetterOrDigit(nextChar) && nextChar != ')' && nextChar != Encoding.ASCII.GetChars(new byte[] { 0x0 })[0])
                                {
                                    scanner.Advance();
                                    nextChar = scanner.Peek();
                                }

                                scanner.StepBack();
                                this.AddLink(isMail, startPosition, scanner, context, originalText);
                                return ParseResult3.Success;
                            }
                        }
                        break;
                }

            }

            // Reaching '\0' without one of the ending cases rejects, so a candidate that runs to
            // the end of the text produces no link.
            return this.Reject(scanner,startPosition);
        }

        private void AddLink(bool isMail, int start, CharReader scanner, IResourceProvider2 context, OwnerRef originalText)
        {
            // The span runs from start up to, but not including, the reader's position: start 10
            // and position 30 give CharSpan2(10, 20).
            var text = new CharSpan2(start, scanner.GetPosition() - start);
            // The link gets empty (0, 0) inline parts on both sides of the URL span, plus the mail
            // flag. SetSource hands the result to the context.
            OperationBase resource = context.GetLinkFactory().CreateLink(context.GetLinkFactory().CreateInline(originalText, new CharSpan2(0, 0)), context.GetLinkFactory().CreateUrl(originalText, text), context.GetLinkFactory().CreateInline(originalText, new CharSpan2(0, 0)), isMail);

            context.SetSource(resource);
        }

        private bool IsValidSchemeLength(CharReader scanner, int start)
        {
            // The extra 1 drops the ':' just read. Start 0 with position 5 gives length 4, which
            // is accepted; position 2 gives length 1, which is rejected. Valid lengths run from 2
            // to 32 inclusive.
            var length = scanner.GetPosition() - start - 1;

            return !(length < 2 || length > 32);
        }

        private ParseResult3 Reject(CharReader scanner, int start)
        {
            // Rewinding to the start leaves the reader where IsValidText found it, so other
            // parsers can try the same text.
            scanner.SetPosition(start);

            return ParseResult3.Failure;
        }

        #endregion

        /// <summary>
        /// These are states for the finite automata.
        /// </summary>
        private enum LinkState
        {
            /// <summary>
            /// Has been detected as being a scheme.
            /// </summary>
            Scheme,

            /// <summary>
            /// Has been detected as being a stating query string.
            /// </summary>
            QueryString,

            /// <summary>
            /// Has been detected as being an e-mail address.
            /// </summary>
            Mail,

            /// <summary>
            /// Past the '@' of an address, where only letters, digits and dots followed by a
            /// letter, digit or whitespace are accepted until whitespace ends it.
            /// </summary>
            MailDomain,

            /// <summary>
            /// Selected by the last prefix test in IsValidText.
            /// </summary>
            OtherScheme
        }
    }
