/*
 * Turns CSS text into style sheets and style declarations. The public ParseStyleSheet tokenizes
 * the text and walks the rules; leading import rules trigger a fetch and a recursive parse through
 * a fresh parser. Declarations go through ParseDeclarations, then ApplyDeclaration or
 * ApplyListDeclaration, which build value chains with ParseValue, ParseFunction and
 * ParseValueList. Write and WriteAll then store the results in the shared declaration field, so
 * that field must be set before any write. Parse errors are reported to the engine's logger, and
 * the faulty declaration or rule is dropped.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// <para>Parses style sheets and style declarations.</para>
/// </summary>
internal sealed partial class StyleSheetParser : IOutputSink
{
    /// <summary>
    /// Supplies property lookup, the parser factory and the logger. Most methods call GetLogger()
    /// on it, and some dereference it without a null check.
    /// </summary>
    private readonly StyleEngine styleEngine;
    /// <summary>
    /// Resolves hrefs and reaches the owning document for statistics, services and network access.
    /// An import gets a child resolver built from this one.
    /// </summary>
    private readonly UrlResolver urlResolver;
    /// <summary>
    /// Decides which declaration type ParseStyleDeclarations creates and which attributes
    /// CreateStyleSheet reads. It is null for style sheets fetched through imports.
    /// </summary>
    private Element6 ownerElement;
    /// <summary>
    /// Target of Write, WriteAll and RemoveProperty. ApplyDeclaration and ApplyListDeclaration
    /// reassign it to the declaration being filled, so it holds whichever one was applied last.
    /// </summary>
    private CssStyleDeclaration declaration;
    /// <summary>
    /// <para>Initializes a new instance of the <see cref="StyleSheetParser" /> class.
    /// </para>
    /// </summary>
    /// <param name="context">
    /// <para>Standard handler context. </para>
    /// </param>
    /// <param name="owner">
    /// <para> Owner <see cref="UrlResolver" /></para>
    /// </param>
    /// <param name="href"> Owner element of the style sheet</param>
    public StyleSheetParser(StyleEngine context, UrlResolver owner, Element6 href)
    {
        // Stores the dependencies only; this constructor leaves the declaration field null until a
        // later call or the four-argument constructor sets it.
        styleEngine = context;
        ownerElement = href;
        urlResolver = owner;
    }

    /// <summary>
    /// <para>Initializes a new instance of the <see cref="StyleSheetParser" /> class. </para>
    /// </summary>
    /// <param name="context">
    /// <para>Standard handler context.</para>
    /// </param>
    /// <param name="owner">
    /// <para> Owner <see cref="UrlResolver" />. </para>
    /// </param>
    /// <param name="href"> Owner element of the style sheet. </param>
    /// <param name="referentElement">
    /// <para> Target declaration <see cref="CssStyleDeclaration" />. </para>
    /// </param>
    public StyleSheetParser(StyleEngine context, UrlResolver owner, Element6 href, CssStyleDeclaration referentElement) : this(context, owner, href)
    {
        // Lets Write, WriteAll and RemoveProperty be called directly on this parser as an output
        // sink, without going through a parse first.
        declaration = referentElement;
    }

    /// <summary>
    /// <para>Parses the style by <see cref="TextParser" />.</para>
    /// </summary>
    /// <param name="ss">
    /// <para>Style sheet. </para>
    /// </param>
    /// <param name="text">
    /// <para>Parser. </para>
    /// </param>
    /// <returns>
    /// <para>Style sheet <see cref="StyleSheet" />. </para>
    /// </returns>
    public StyleSheet ParseStyleSheet(StyleSheet ss, TextParser text)
    {
        // Records the elapsed time of the whole parse, imports included, in the document
        // statistics when the using block ends.
        using (ElapsedTimer2.Measure(urlResolver.GetDocument().GetStatistics().RecordStyleParseTime))
        {
            // The scope may be null, which is why the finally block checks it before disposing. It
            // is disposed even when parsing throws.
            ChainableBuilder scope = urlResolver.GetDocument().GetServices().CreateScope();
            try
            {
                // The namespace manager comes from the sheet itself, so the sheet must be a
                // CssParent; any other StyleSheet implementation fails this cast.
                System.Xml.XmlNamespaceManager k = ((CssParent)ss).GetNamespaceManager();
                XPathContext context = styleEngine.parser.CreateContext(k);
                // Installs an ErrorReporter as the context's schema, so tokenizer errors go to the
                // engine logger as CssException events.
                context.SetSchema(new ErrorReporter(styleEngine.GetLogger()));
                // The tokenizer receives the resolver, the schema and the options from the same
                // context, so the error reporter set just above is in effect during tokenizing.
                using (CssTokenizer cssTokenizer = new CssTokenizer(text, context.GetResolver(), context.GetSchema(), context.GetOptions()))
                {
                    using (TokenCursor i = cssTokenizer.Tokenize())
                    {
                        // The cursor and the tokenizer are disposed only after the private
                        // overload has consumed every rule, because that overload enumerates the
                        // rules lazily from this cursor.
                        return ParseStyleSheet(i, ss, context);
                    }
                }
            }
            finally
            {
                if (scope != null)
                {
                    scope.Dispose();
                }
            }
        }
    }

    /// <summary>
    /// <para>Parses style by token given.</para>
    /// </summary>
    /// <param name="tokenizer">
    /// <para>Token. </para>
    /// </param>
    /// <param name="styleSheet">
    /// <para>Style sheet. </para>
    /// </param>
    /// <param name="policy">
    /// <para>Resolution policy. <see cref="XPathContext" />. </para>
    /// </param>
    /// <returns>
    /// <para> Style sheet <see cref="StyleSheet" />. </para>
    /// </returns>
    private StyleSheet ParseStyleSheet(TokenCursor tokenizer, StyleSheet styleSheet, XPathContext policy)
    {
        // Resolver for the current import target, rebuilt for each import rule.
        UrlResolver childStyle;
        // Stays true only while every rule so far has type 3 or 2. A type-3 rule is processed as
        // an import only in that leading run. Example: types 2, 3, 1, 3 give true, true, false;
        // the first three rules are added and the last one is logged and skipped.
        bool initial = true;
        // The initial flag is also passed into ParseRules, but it carries its value at call time,
        // so later changes in the loop do not reach that call.
        foreach (ICssRule blkStyle in ParseRules(tokenizer, initial, styleSheet, policy).GetValue())
        {
            // Type-3 rules are cast to LinkElement3 below, so ParseRules must only produce that
            // type for this rule type.
            if (blkStyle.RuleType == 3)
            {
                // A type-3 rule after any other rule type is reported, and the continue keeps it
                // out of CssRules.
                if (!initial)
                {
                    if (styleEngine != null)
                    {
                        styleEngine.GetLogger().HandleEnd(new CssException(StringDecoder2.GetString(1580384129)));
                    }

                    // Skips both the initial-flag update and the Add at the end of the loop.
                    continue;
                }

                // The href is resolved against this parser's resolver, so nested imports resolve
                // relative to the sheet that imports them.
                LinkElement3 import = (LinkElement3)blkStyle;
                childStyle = urlResolver.WithHref(import.Href);
                // Both the request options and the response are disposed before the next rule is
                // handled, whether or not the fetch succeeded.
                using (HttpRequestOptions mediaList = new HttpRequestOptions(childStyle.GetBaseUrl()))
                {
                    using (ResponseWrapper mediaElement = childStyle.GetDocument().Network.Send(mediaList))
                    {
                        // On a failed status the import rule is still added to CssRules, but its
                        // StyleSheet is not set by this code.
                        if (mediaElement.IsSuccessStatusCode())
                        {
                            // The child parser has no owner element, so its sheet gets no title or
                            // media from attributes, and it recursively fetches its own leading
                            // imports.
                            StyleSheetParser importParser = new StyleSheetParser(styleEngine, childStyle, null);
                            import.StyleSheet = importParser.CreateStyleSheet();
                            // The sheet is created and filled first; only afterwards are its Href,
                            // parent sheet and owner rule linked back to this sheet.
                            importParser.LoadStyleSheetText(import.StyleSheet, mediaElement.GetContent().ReadAsString());
                            ((CssParent)import.StyleSheet).Href = childStyle.GetBaseUrl().Href;
                            ((CssParent)import.StyleSheet).SetParentStyleSheet(styleSheet);
                            ((CssParent)import.StyleSheet).OwnerRule = blkStyle;
                        }
                    }
                }
            }

            // Once initial is false it stays false, even if later rules have type 3 or 2.
            if (initial)
            {
                // Rules of type 2 and 3 keep the import window open; any other type closes it.
                initial = (blkStyle.RuleType == 3) || (blkStyle.RuleType == 2);
            }

            ((ContainerNode5)styleSheet.CssRules).Add(blkStyle);
        }

        // Returns the same instance that was passed in, now filled with its rules.
        return styleSheet;
    }

    /// <summary>
    /// Reads a single URL operand without consuming anything on failure. A plain String or Url
    /// token is returned as is. A function token is accepted only when its name matches one fixed
    /// name.
    /// </summary>
    private static string ReadUrl(TokenCursor tokenizer)
    {
        Token3 c = tokenizer.Peek();
        // ReadNonWhitespace consumes the peeked token here, so the caller's cursor advances past
        // it.
        if (c.Kind == TokenKind6.String || c.Kind == TokenKind6.Url)
        {
            return tokenizer.ReadNonWhitespace().GetBaseValue().ToText();
        }
        else if (c.Kind == TokenKind6.Function && c.GetBaseValue().EqualsIgnoreCase(StringDecoder2.GetString(1580438103)))
        {
            // The parameter is replaced by the inner group cursor. The caller's cursor has already
            // moved past the group by then, whether the call succeeds or returns empty.
            tokenizer = tokenizer.ReadGroup();
            c = tokenizer.ReadNonWhitespace();
            // The group must hold exactly one usable token. A bad string, or any token left after
            // it, yields an empty string rather than null.
            if (c.Kind == TokenKind6.BadString || tokenizer.Peek() != Token3.EndOfFile)
            {
                return string.Empty;
            }

            return c.GetBaseValue().ToText();
        }

        return string.Empty;
    }

    /// <summary>
    /// Convenience overload with no output sink and no list for margin rules.
    /// </summary>
    private Result ParseDeclarations(TokenCursor tokenizer, ICssRule ss, ICssStyleDeclaration stylable, XPathContext policy)
    {
        return ParseDeclarations(tokenizer, ss, stylable, null, null, policy);
    }

    /// <summary>
    /// Reads declarations until end of input, splitting on semicolons. At-rules are parsed in
    /// place, and only margin rules are kept, in the given list. The only exit is the EOF case,
    /// which always returns Result.Empty().
    /// </summary>
    private Result ParseDeclarations(TokenCursor tokenizer, ICssRule ss, ICssStyleDeclaration stylable, IOutputSink property, ICssRuleList style, XPathContext policy)
    {
        // Each pass starts at a fresh token. The saved position marks the start of a declaration,
        // so the slice below can include its name.
        while (true)
        {
            int pos = tokenizer.GetPosition();
            Token3 c = tokenizer.Peek();
            switch (c.Kind)
            {
            // End of input ends parsing; no error is reported for a missing final semicolon.
            case TokenKind6.EOF:
                return Result.Empty();
            case TokenKind6.Whitespace:
            case TokenKind6.Semicolon:
                tokenizer.Next();
                continue;
            // The nested at-rule is parsed against the parent sheet of the given rule, or against
            // no sheet when the rule is null, as it is for style attributes.
            case TokenKind6.AtKeyword:
                StyleSheet child = ss != null ? ss.ParentStyleSheet : null;
                ICssRule styleU = ParseAtRule(tokenizer, child, policy).GetValue();
                // Margin rules are collected only when a list was supplied; any other parsed
                // at-rule is dropped.
                if (style != null && styleU != null)
                {
                    if (styleU is ICssMarginRule)
                    {
                        ((ContainerNode5)style).Add(styleU);
                    }
                }
                continue;
            }

            // Skips to the next semicolon with nested blocks kept whole, so a semicolon inside
            // brackets does not end the declaration early.
            if (c.Kind == TokenKind6.Ident)
            {
                while (tokenizer.Peek() != Token3.EndOfFile && tokenizer.Peek().Kind != TokenKind6.Semicolon)
                {
                    tokenizer.SkipNested();
                }

                // The slice runs from the identifier to just before the semicolon. Example: with
                // pos 4 and the cursor at 9 afterwards, it covers tokens 4 to 8.
                TokenCursor declTokenizer = tokenizer.Slice(pos, tokenizer.GetPosition() - pos);
                // A failed declaration parse is dropped without a log entry here; the loop simply
                // moves on.
                Result2<ParsedItem> sub = ParseDeclaration(declTokenizer);
                if (sub.IsSuccess())
                {
                    Declaration decl = (Declaration)sub.GetValue();
                    // List-valued declarations are parsed as a flat token list; the others become
                    // an operator and operand chain.
                    if (decl.IsListValue())
                    {
                        ApplyListDeclaration(stylable, decl, property);
                    }
                    else
                    {
                        ApplyDeclaration(stylable, decl, property);
                    }
                }

                continue;
            }
            else
            {
                // A declaration that does not start with an identifier is skipped up to the next
                // semicolon, which the next pass then consumes.
                while (tokenizer.Peek() != Token3.EndOfFile && tokenizer.Peek().Kind != TokenKind6.Semicolon)
                {
                    tokenizer.SkipNested();
                }
            }
        }
    }

    /// <summary>
    /// Maps one token to a value without moving the cursor; the caller advances. It matches
    /// ParseValue's mapping, except that unknown tokens become strings instead of errors.
    /// </summary>
    private IMeasurement CreateValue(Token3 token)
    {
        IMeasurement v = null;
        switch (token.Kind)
        {
        case TokenKind6.Ident:
            // Two fixed seven-character identifiers become operator codes 12 and 51. Any other
            // identifier of that length becomes a plain identifier.
            if (token.GetBaseValue().GetLength() == 7)
            {
                if (token.GetBaseValue().EqualsIgnoreCase(StringDecoder2.GetString(1580722336)))
                {
                    return TokenSplitter.CreateOperator(v, (short)12, StringDecoder2.GetString(1580722336));
                }

                if (token.GetBaseValue().EqualsIgnoreCase(StringDecoder2.GetString(1580457627)))
                {
                    return TokenSplitter.CreateOperator(v, (short)51, StringDecoder2.GetString(1580457627));
                }

                // v is always null here, so every value this method builds has no parent.
                return TokenSplitter.CreateIdentifier(v, token.GetBaseValue().ToText());
            }
            else
            {
                if (token.GetBaseValue().EqualsIgnoreCase(StringDecoder2.GetString(1580457641)))
                {
                    return TokenSplitter.CreateOperator(v, (short)57, StringDecoder2.GetString(1580457641));
                }

                return TokenSplitter.CreateIdentifier(v, token.GetBaseValue().ToText());
            }

        case TokenKind6.Number:
        case TokenKind6.Dimension:
        case TokenKind6.Percentage:
            return TokenSplitter.CreateNumber(v, token);
        case TokenKind6.Hash:
            return TokenSplitter.CreateHash(v, token);
        case TokenKind6.Url:
            return TokenSplitter.CreateUrl(v, token);
        case TokenKind6.Comma:
            // Comma always becomes operator code 0, which ParseValue also uses.
            return TokenSplitter.CreateOperator(v, (short)0, StringDecoder2.GetString(1580709144));
        case TokenKind6.Delimiter:
            // Only the first character is checked. '+', '-' and '/' get operator codes 1, 2 and 4;
            // ',' and '.' become strings; any other delimiter falls to the final string case.
            switch (token.GetBaseValue()[0])
            {
            case '+':
                return TokenSplitter.CreateOperator(v, (short)1, token.GetBaseValue().ToText());
            case '-':
                return TokenSplitter.CreateOperator(v, (short)2, token.GetBaseValue().ToText());
            case '/':
                return TokenSplitter.CreateOperator(v, (short)4, token.GetBaseValue().ToText());
            case ',':
            case '.':
                // A comma or dot delimiter is kept as plain text rather than as an operator.
                return TokenSplitter.CreateString(v, token.GetBaseValue().ToText());
            }
            break;
        case TokenKind6.Whitespace:
            // Whitespace is kept as operator code 62, so value lists keep spacing between items.
            return TokenSplitter.CreateOperator(v, (short)62, token.GetBaseValue().ToString());
        case TokenKind6.String:
        case TokenKind6.BadString:
        case TokenKind6.SuffixMatch:
        case TokenKind6.LeftParenthesis:
        case TokenKind6.RightParenthesis:
        case TokenKind6.SubstringMatch:
        case TokenKind6.Function:
        case TokenKind6.AtKeyword:
            return TokenSplitter.CreateString(v, token.GetBaseValue().ToText());
        }

        // Token kinds not listed above, including '*' delimiters, end up here as plain strings.
        return TokenSplitter.CreateString(v, token.GetBaseValue().ToText());
    }

    /// <summary>
    /// <para>Sets element style.</para>
    /// </summary>
    /// <param name="tokenizer">
    /// <para>Tokenizer. </para>
    /// </param>
    /// <param name="interleaveFunctionBraces">
    /// <para>Whether delimiters inside nested groups are kept as values. </para>
    /// </param>
    /// <returns>
    /// <para>List of <see cref="IMeasurement" />. </para>
    /// </returns>
    private System.Collections.Generic.List<IMeasurement> ParseValueList(TokenCursor tokenizer, bool interleaveFunctionBraces)
    {
        // Produces a flat list of values, or null when any part is invalid. Brackets appear as
        // separate open and close items around their contents. With the flag set, delimiters and
        // similar tokens are kept as values instead of rejecting the list.
        Token3 n = null;
        System.Collections.Generic.List<IMeasurement> result = new System.Collections.Generic.List<IMeasurement>();
        while ((n = tokenizer.Peek()) != Token3.EndOfFile)
        {
            switch (n.Kind)
            {
            case TokenKind6.LeftParenthesis:
            case TokenKind6.LeftSquareBracket:
            case TokenKind6.LeftCurlyBracket:
            {
                // When ReadGroup returns null, the group is invalid and the whole list is
                // rejected.
                TokenCursor inner = tokenizer.ReadGroup();
                if (inner == null)
                {
                    return null;
                }

                // The opening bracket is added before the group's contents and the closing bracket
                // after them. For "(a b)" this yields "(", a, whitespace, b, ")".
                result.Add(CreateValue(n));
                // Nested contents are always parsed with the flag set, so delimiters inside
                // brackets never reject the list.
                System.Collections.Generic.List<IMeasurement> innerResult = ParseValueList(inner, true);
                if (innerResult == null)
                {
                    return null;
                }

                result.AddRange(innerResult);
                // Steps back one token and peeks there to pick up the closing bracket, then Next
                // moves past it again.
                tokenizer.Retreat();
                n = tokenizer.Peek();
                result.Add(CreateValue(n));
                tokenizer.Next();
                break;
            }

            // ParseFunction consumes the whole function including its arguments. A null result
            // rejects the list.
            case TokenKind6.Function:
            {
                IMeasurement f;
                if ((f = ParseFunction(tokenizer, null)) == null)
                {
                    return null;
                }

                // A function is kept when its code is 58 or when Invert returns non-null;
                // otherwise the whole list is rejected.
                if (f.GetInt16() != 58 && f.Invert() == null)
                {
                    return null;
                }

                result.Add(f);
                break;
            }

            // A closing bracket at this level has no matching opener, because matched ones are
            // consumed through ReadGroup.
            case TokenKind6.RightParenthesis:
            case TokenKind6.RightSquareBracket:
            case TokenKind6.RightCurlyBracket:
                return null;
            case TokenKind6.BadString:
            case TokenKind6.Delimiter:
            case TokenKind6.BadUrl:
            case TokenKind6.Semicolon:
                // Inside groups these tokens are kept as values; at top level they are errors.
                if (interleaveFunctionBraces)
                {
                    result.Add(CreateValue(n));
                    tokenizer.Next();
                    break;
                }

                // The offending token text is logged before the whole list is rejected.
                if (styleEngine.GetLogger() != null)
                {
                    styleEngine.GetLogger().HandleEnd(new CssException(n.GetBaseValue().ToText()));
                }

                return null;
            // Every other token becomes a single value through CreateValue and is consumed.
            default:
                result.Add(CreateValue(n));
                tokenizer.Next();
                break;
            }
        }

        return result;
    }

    /// <summary>
    /// <para>Applies a list-valued declaration to <see cref="ICssStyleDeclaration" />.</para>
    /// </summary>
    /// <param name="stylable">
    /// <para>Element. </para>
    /// </param>
    /// <param name="searchState">
    /// <para>Parsed declaration. </para>
    /// </param>
    /// <param name="condition"> Property. </param>
    private void ApplyListDeclaration(ICssStyleDeclaration stylable, Declaration searchState, IOutputSink condition)
    {
        // Applies a declaration whose value is kept as a flat list. Trailing whitespace is
        // trimmed, the tokens are parsed with ParseValueList, and the result goes to WriteAll. A
        // CssException from any step is logged and the declaration is dropped.
        TokenCursor managed = default;
        string name;
        bool important;
        try
        {
            name = searchState.GetToken().GetBaseValue().ToText();
            important = searchState.IsImportant();
            managed = searchState.GetValueTokens();
            System.Collections.Generic.List<IMeasurement> props;
            // An empty value is not rejected; it becomes a single empty string below.
            if (managed.GetCount() != 0)
            {
                int s = managed.GetPosition();
                // s and e bound the value tokens. Moving to the end and stepping back once places
                // the cursor on the last token for the trim.
                int e = s + managed.GetCount();
                managed.MoveToEnd();
                managed.Retreat();
                while (managed.Peek().Kind == TokenKind6.Whitespace)
                {
                    e--;
                    // The cursor moves backward here. Retreat is used as the reverse step from the
                    // last token, and e is decremented once per whitespace token.
                    managed.Retreat();
                }

                TokenCursor content;
                // Example: 5 value tokens starting at s=10, the last two whitespace, give e=13, so
                // the slice is tokens 10 to 12.
                content = managed.Slice(s, e - s);
                props = ParseValueList(content, false);
                if (props == null)
                {
                    return;
                }
            }
            else
            {
                // An empty declaration value is stored as one empty string.
                props = new System.Collections.Generic.List<IMeasurement>();
                props.Add(TokenSplitter.CreateString(null, string.Empty));
            }

            // Write targets must be set before WriteAll. The cast fails for any declaration that
            // is not a CssStyleDeclaration.
            declaration = (CssStyleDeclaration)stylable;
            WriteAll(name, props, important, null);
        }
        catch (CssException ex)
        {
            if (styleEngine.GetLogger() != null)
            {
                styleEngine.GetLogger().HandleEnd(new CssException(ex.Message));
            }
        }
    }

    /// <summary>
    /// <para>Applies a declaration to <see cref="ICssStyleDeclaration" />. </para>
    /// </summary>
    /// <param name="stylable">
    /// <para> Element. </para>
    /// </param>
    /// <param name="searchState">
    /// <para> Parsed declaration. </para>
    /// </param>
    /// <param name="condition"> Property. </param>
    private void ApplyDeclaration(ICssStyleDeclaration stylable, Declaration searchState, IOutputSink condition)
    {
        // Applies a single-valued declaration. The value tokens are parsed into one chain, the
        // name may be remapped through OptionTable, and the result is written to the sink if one
        // is given, or else to the declaration.
        string name;
        bool important;
        TokenCursor managed;
        try
        {
            name = searchState.GetToken().GetBaseValue().ToText();
            important = searchState.IsImportant();
            managed = searchState.GetValueTokens();
            // An empty value is logged and ignored.
            if (managed.Peek() == Token3.EndOfFile)
            {
                if (styleEngine.GetLogger() != null)
                {
                    styleEngine.GetLogger().HandleEnd(new CssException(StringDecoder2.GetString(1580382496)));
                }

                return;
            }

            // Holds the latest parsed value. Each ParseValue call gets it as the parent, so the
            // values chain in source order.
            IMeasurement node = null;
            Token3 c;
            // Whitespace between values is skipped here; it does not appear in the chain.
            while ((c = managed.Peek()) != Token3.EndOfFile)
            {
                if (c.Kind == TokenKind6.Whitespace)
                {
                    managed.Next();
                }
                else
                {
                    // The first invalid token aborts the whole declaration. ParseValue has already
                    // logged it.
                    node = ParseValue(managed, node);
                    if (node == null)
                    {
                        return;
                    }
                }
            }

            PropertyResult fps;
            // When the option table recognises the name, it is replaced by the name the table
            // returns before the write.
            if (OptionTable.TryParseOption(name, out fps, out string str))
            {
                name = str;
            }

            // Reached only if the value held nothing but whitespace, because an entirely empty
            // value returned earlier.
            if (node == null)
            {
                return;
            }

            // Abs is called on the last node of the chain, and its result is what gets written.
            node = node.Abs();
            // With an output sink the declaration field is left unchanged and the sink receives
            // the write.
            if (condition != null)
            {
                condition.Write(name, node, important);
            }
            else
            {
                // Must be set before Write, since Write stores into the declaration field.
                declaration = (CssStyleDeclaration)stylable;
                Write(name, node, important);
            }
        }
        catch (CssException ex)
        {
            if (styleEngine.GetLogger() != null)
            {
                styleEngine.GetLogger().HandleEnd(new CssException(ex.Message));
            }
        }
    }

    /// <summary>
    /// <para>Parses a single value.</para>
    /// </summary>
    /// <param name="tokenizer">
    /// <para>Tokenizer. </para>
    /// </param>
    /// <param name="parent">
    /// <para> Parent value. </para>
    /// </param>
    /// <returns>
    /// <para>Node <see cref="IMeasurement" />. </para>
    /// </returns>
    private IMeasurement ParseValue(TokenCursor tokenizer, IMeasurement parent)
    {
        // Parses one value at the cursor and chains it to the parent. Most kinds consume one
        // token, while functions and bracketed groups consume their whole group. Tokens that
        // cannot start a value are consumed, logged, and yield null.
        Token3 c = tokenizer.Peek();
        switch (c.Kind)
        {
        case TokenKind6.Ident:
            tokenizer.Next();
            // The identifier was consumed above, so every following return and the error path
            // leave the cursor past it.
            if (c.GetBaseValue().GetLength() == 7)
            {
                if (c.GetBaseValue().EqualsIgnoreCase(StringDecoder2.GetString(1580722336)))
                {
                    return TokenSplitter.CreateOperator(parent, (short)12, StringDecoder2.GetString(1580722336));
                }
                else if (c.GetBaseValue().EqualsIgnoreCase(StringDecoder2.GetString(1580457627)))
                {
                    return TokenSplitter.CreateOperator(parent, (short)51, StringDecoder2.GetString(1580457627));
                }
            }
            else
            {
                if (c.GetBaseValue().EqualsIgnoreCase(StringDecoder2.GetString(1580457641)))
                {
                    return TokenSplitter.CreateOperator(parent, (short)57, StringDecoder2.GetString(1580457641));
                }
            }

            // A two-character identifier starting with one fixed prefix is rejected as a value.
            // ParseVariable relies on the same prefix to recognise its first argument.
            if (c.GetBaseValue().GetLength() == 2 && c.GetBaseValue().StartsWithText(StringDecoder2.GetString(1580423844)))
            {
                break;
            }

            // Any identifier not caught above becomes a plain identifier node.
            return TokenSplitter.CreateIdentifier(parent, c.GetBaseValue().ToText());
        case TokenKind6.Number:
        case TokenKind6.Dimension:
        case TokenKind6.Percentage:
            tokenizer.Next();
            return TokenSplitter.CreateNumber(parent, c);
        case TokenKind6.Hash:
            tokenizer.Next();
            return TokenSplitter.CreateHash(parent, c);
        case TokenKind6.Function:
            return ParseFunction(tokenizer, parent);
        case TokenKind6.String:
            tokenizer.Next();
            return TokenSplitter.CreateString(parent, c.GetBaseValue().ToText());
        case TokenKind6.Url:
            tokenizer.Next();
            return TokenSplitter.CreateUrl(parent, c);
        case TokenKind6.Comma:
            tokenizer.Next();
            return TokenSplitter.CreateOperator(parent, (short)0, StringDecoder2.GetString(1580709144));
        // Unlike CreateValue, '*' is accepted here as operator code 3. Comma, dot and any other
        // delimiter fall through to the error path.
        case TokenKind6.Delimiter:
            tokenizer.Next();
            switch (c.GetBaseValue()[0])
            {
            case '+':
                return TokenSplitter.CreateOperator(parent, (short)1, c.GetBaseValue().ToText());
            case '-':
                return TokenSplitter.CreateOperator(parent, (short)2, c.GetBaseValue().ToText());
            case '/':
                return TokenSplitter.CreateOperator(parent, (short)4, c.GetBaseValue().ToText());
            case '*':
                return TokenSplitter.CreateOperator(parent, (short)3, c.GetBaseValue().ToText());
            case ',':
            case '.':
                break;
            }

            break;
        // Both parentheses and square brackets go to ParseParenthesized, which records the opening
        // token's text.
        case TokenKind6.LeftParenthesis:
        case TokenKind6.LeftSquareBracket:
            return ParseParenthesized(tokenizer, parent);
        case TokenKind6.BadString:
        case TokenKind6.SuffixMatch:
        case TokenKind6.RightParenthesis:
        case TokenKind6.SubstringMatch:
        case TokenKind6.AtKeyword:
        default:
            tokenizer.Next();
            break;
        }

        // Shared error path for invalid tokens. The token has already been consumed, so a caller
        // that keeps looping still makes progress.
        if (styleEngine.GetLogger() != null)
        {
            styleEngine.GetLogger().HandleEnd(new CssException(c.GetBaseValue().ToText()));
        }

        return null;
    }

    /// <summary>
    /// Reads a bracketed group as a single group value. Its contents are parsed into a chain with
    /// whitespace skipped, and the opening token's text is kept as a string.
    /// </summary>
    private IMeasurement ParseParenthesized(TokenCursor tokenizer, IMeasurement parent)
    {
        Token3 c = tokenizer.Peek();
        // ReadGroup moves the outer cursor past the whole group; the inner cursor covers only its
        // contents.
        TokenCursor managed = tokenizer.ReadGroup();
        IMeasurement node = null;
        Token3 c1;
        while ((c1 = managed.Peek()) != Token3.EndOfFile)
        {
            if (c1.Kind == TokenKind6.Whitespace)
            {
                managed.Next();
            }
            else
            {
                // A null result is not checked here, so the next value starts a new chain with no
                // parent.
                node = ParseValue(managed, node);
            }
        }

        if (node != null)
        {
            node = node.Abs();
        }

        // The inner node may be null for an empty group such as "()".
        return TokenSplitter.CreateGroup(parent, node, TokenSplitter.CreateString(null, c.GetBaseValue().ToText()));
    }

    /// <summary>
    /// Parses a function call, choosing by function name: one special form, a variable reference,
    /// math functions, or a generic call. Known generic names map to an id from TokenSplitter. The
    /// outer cursor is moved past the whole call by ReadGroup before any argument is parsed.
    /// </summary>
    private IMeasurement ParseFunction(TokenCursor tokenizer, IMeasurement parent)
    {
        Token3 c = tokenizer.Peek();
        TokenCursor managed = tokenizer.ReadGroup();
        IMeasurement node = null;
        string name = c.GetBaseValue().ToText();
        Token3 c1;
        // Special form: when the first argument token matches one fixed text, the raw text up to
        // the first comma is gathered into an operator with code 60.
        if (name.Equals(StringDecoder2.GetString(1580381954), System.StringComparison.OrdinalIgnoreCase))
        {
            bool firstIteration = true;
            while ((c1 = managed.Peek()) != Token3.EndOfFile)
            {
                // Only the very first argument position can start the raw-text capture.
                if (firstIteration && c1.GetBaseValue().EqualsIgnoreCase(StringDecoder2.GetString(1580630917)))
                {
                    System.Text.StringBuilder sb = StringBuilderPool.Rent();
                    // Token text is appended until a comma or a nested variable-reference function
                    // is reached. The comma is not consumed here; the ReadNonWhitespace call below
                    // moves past it.
                    while (c1 != Token3.EndOfFile)
                    {
                        if (c1.Kind == TokenKind6.Comma)
                        {
                            // The parent, not the previous node, is passed here, so this node
                            // starts the chain.
                            node = TokenSplitter.CreateOperator(parent, (short)60, sb.ToString());
                            break;
                        }
                        else if (c1.Kind == TokenKind6.Function && c1.GetBaseValue().EqualsIgnoreCase(StringDecoder2.GetString(1580384037)))
                        {
                            // A nested variable-reference function replaces the raw text; the
                            // extra Next skips the token that follows it.
                            node = ParseFunction(managed, parent);
                            managed.Next();
                            break;
                        }

                        sb.Append(c1.GetBaseValue().ToText());
                        managed.Next();
                        c1 = managed.Peek();
                    }

                    // The pooled builder is returned on every path, including when end of input
                    // ends the capture.
                    StringBuilderPool.Return(sb);
                }
                else if (c1.Kind != TokenKind6.Comma && c1.Kind != TokenKind6.Whitespace)
                {
                    node = ParseValue(managed, node);
                }

                firstIteration = false;
                // Moves past the next non-whitespace token after each step, which also skips the
                // separating commas.
                managed.ReadNonWhitespace();
            }

            if (node != null)
            {
                node = node.Abs();
            }

            return TokenSplitter.CreateSpecialFunction(parent, node);
        }

        // The variable-reference function has its own parser for the name and the optional
        // fallback.
        if (name.Equals(StringDecoder2.GetString(1580384037), System.StringComparison.OrdinalIgnoreCase))
        {
            return ParseVariable(managed, parent);
        }

        // Two of the three math function names accept commas as part of the expression; the third
        // drops them.
        bool commaSeparated = name.Equals(StringDecoder2.GetString(1580383375), System.StringComparison.OrdinalIgnoreCase) || name.Equals(StringDecoder2.GetString(1580650873), System.StringComparison.OrdinalIgnoreCase);
        if (name.Equals(StringDecoder2.GetString(1580383394), System.StringComparison.OrdinalIgnoreCase) | commaSeparated)
        {
            managed.SkipWhitespace();
            IMeasurement expression = null;
            while ((c1 = managed.Peek()) != Token3.EndOfFile)
            {
                // Delimiters, numbers, dimensions, percentages, parentheses, identifiers, known
                // math constants and nested variable or math function names count as operands.
                // Whitespace does not, so it is skipped.
                bool operand = c1.Kind == TokenKind6.Delimiter || c1.Kind == TokenKind6.Number || c1.Kind == TokenKind6.Dimension || c1.Kind == TokenKind6.Percentage || c1.Kind == TokenKind6.LeftParenthesis || c1.Kind == TokenKind6.RightParenthesis || c1.Kind == TokenKind6.Ident || MathConstant.Constants.ContainsKey(c1.GetBaseValue().ToText().ToLowerInvariant()) || c1.GetBaseValue().EqualsIgnoreCase(StringDecoder2.GetString(1580384037)) || c1.GetBaseValue().EqualsIgnoreCase(StringDecoder2.GetString(1580383394));
                // For the non-comma math name, commas are consumed and dropped.
                if (c1.Kind == TokenKind6.Comma && !commaSeparated)
                {
                    managed.Next();
                }
                else if (!operand && c1.Kind != TokenKind6.Comma)
                {
                    managed.Next();
                }
                else
                {
                    // Operands, and commas for the comma-separated names, are chained into one
                    // expression through ParseValue.
                    expression = ParseValue(managed, expression);
                }
            }

            // A math function with no operand at all is rejected with null.
            if (expression == null)
            {
                return null;
            }

            return TokenSplitter.CreateMathFunction(parent, name, expression.Abs());
        }

        // Generic functions chain their non-whitespace arguments like a declaration value.
        while ((c1 = managed.Peek()) != Token3.EndOfFile)
        {
            if (c1.Kind == TokenKind6.Whitespace)
            {
                managed.Next();
            }
            else
            {
                node = ParseValue(managed, node);
            }
        }

        if (node != null)
        {
            node = node.Abs();
        }

        // Names found in the function id table become known functions with that id; all others
        // keep their name.
        if (TokenSplitter.GetFunctionIds().ContainsKey(name))
        {
            short propId = TokenSplitter.GetFunctionIds()[name];
            return TokenSplitter.CreateKnownFunction(parent, propId, node);
        }

        // Unknown names are still accepted; only the name and the argument chain are stored.
        return TokenSplitter.CreateFunction(parent, name, node);
    }

    /// <summary>
    /// <para>Sets the value of the style property with the specified name on the current declaration. </para>
    /// </summary>
    /// <param name="path">
    /// <para>Specifies the property name. </para>
    /// </param>
    /// <param name="value">
    /// <para>Node value. <see cref="IMeasurement" />. </para>
    /// </param>
    /// <param name="important">
    /// <para>Note important styles. </para>
    /// </param>
    public void Write(string path, IMeasurement value, bool important)
    {
        // A property index of -1 means an unknown name, handled in the else branch.
        int sid = styleEngine.GetPropertyIndex(path);
        if (sid != -1)
        {
            CssValue3 val = null;
            PropertyHandlerBase a = styleEngine.GetProperty(sid);
            // For properties where IsInherited is true, the handler itself receives this parser
            // and the value, and can call back into it. No entry is written directly here.
            if (styleEngine.IsInherited(sid))
            {
                ((DependencyResolver)a).BindParameters(styleEngine, this, value, important);
            }
            else
            {
                // Operator codes 57, 12 and 51 map to the palette's unset, empty and inherit
                // values without calling the handler.
                if (value.GetInt16() == 57)
                {
                    val = ValueCatalog.Palette.UnsetValue;
                }
                else if (value.GetInt16() == 12)
                {
                    val = ValueCatalog.Palette.EmptyValue;
                }
                else if (value.GetInt16() == 51)
                {
                    val = ValueCatalog.Palette.InheritValue;
                }
                else
                {
                    val = a.ComputeValue(value, styleEngine);
                }

                // For handlers whose type is not a value list, a computed value whose CSSValueType
                // is not 2 is rejected when Floor on the input is non-null.
                if (a.GetValueType() != ValueKind2.ValueList)
                {
                    // The thrown exception ends this write; ApplyDeclaration logs it if it is a
                    // CssException.
                    if (val.CSSValueType != (short)2 && value.Floor() != null)
                    {
                        throw CharUtils.EmptyName(path);
                    }
                }

                // The entry is created if missing, so later checks always have a state to read.
                NodeState currentValue = declaration.GetOrCreateEntry(sid);
                // An entry whose IsHidden is true is replaced only by an important write;
                // otherwise any write replaces it. Example: hidden entry plus non-important write
                // leaves the entry unchanged.
                if (!currentValue.IsHidden() || currentValue.IsHidden() == important)
                {
                    declaration.SetValueById(sid, val, important);
                }
            }
        }
        else
        {
            // Unknown names are stored under index -1 only when the environment allows unknown
            // properties; otherwise they are logged.
            if ((styleEngine.GetEnvironment().GetContext() & Document4.AllowUnknownProperties) == Document4.AllowUnknownProperties)
            {
                CssValue3 style = styleEngine.GetDefaultProperty().ComputeValue(value, styleEngine);
                declaration.SetValueById(sid, style, important);
            }
            else
            {
                // The property name is formatted into the logged message.
                if (styleEngine.GetLogger() != null)
                {
                    styleEngine.GetLogger().HandleEnd(new CssException(string.Format(StringDecoder2.GetString(1580382684), path)));
                }
            }
        }
    }

    /// <summary>
    /// <para>Sets the value of the style property with the specified name on the current declaration. </para>
    /// </summary>
    /// <param name="pathch">
    /// <para> Specifies the property name.  </para>
    /// </param>
    /// <param name="value"> Node value. <see cref="T:System.Collections.Generic.List`1" />. <see cref="IMeasurement" />. </param>
    /// <param name="important">
    /// <para>Note important styles. </para>
    /// </param>
    /// <param name="custom">Precomputed value, or null.</param>
    public void WriteAll(string pathch, System.Collections.Generic.List<IMeasurement> value, bool important, CssValue3 custom)
    {
        // Unknown names are ignored here without any log entry.
        int sid = styleEngine.GetPropertyIndex(pathch);
        if (sid != -1)
        {
            PropertyHandlerBase vm = styleEngine.GetProperty(sid);
            // As in Write, such properties hand the whole list to the handler instead of storing
            // it.
            if (styleEngine.IsInherited(sid))
            {
                ((DependencyResolver)vm).BindCollected(this, styleEngine, value, important);
            }
            else
            {
                NodeState currentValue = declaration.GetOrCreateEntry(sid);
                // A non-null custom value is stored as given, with no computation.
                if (custom == null)
                {
                    // List-typed handlers compute from a single list node; other handlers get an
                    // ExpressionValue holding the raw values.
                    if (vm.GetValueType() == ValueKind2.ValueList)
                    {
                        custom = vm.ComputeValue(TokenSplitter.CreateList(value).Abs(), styleEngine);
                    }
                    else
                    {
                        // The collection expression copies the list into an array, so later
                        // changes to the list do not reach the stored value.
                        custom = new ExpressionValue([.. value]);
                    }
                }

                // Same rule as in Write: an entry whose IsHidden is true is replaced only by an
                // important write.
                if (!currentValue.IsHidden() || currentValue.IsHidden() == important)
                {
                    declaration.SetValueById(sid, custom, important);
                }
            }
        }
    }

    /// <summary>
    /// <para>Remove existing style element. </para>
    /// </summary>
    /// <param name="path">
    /// <para>Specifies the property name. </para>
    /// </param>
    /// <param name="important">
    /// <para>Note important styles. </para>
    /// </param>
    public void RemoveProperty(string path, bool important)
    {
        // Resets a property to its handler's initial value. Dependent properties are handled by
        // resetting each of their dependency keys recursively.
        int sid = styleEngine.GetPropertyIndex(path);
        if (sid != -1)
        {
            PropertyHandlerBase style = styleEngine.GetProperty(sid);
            // No value is stored for the name itself here, only for its dependency keys.
            if (styleEngine.IsInherited(sid))
            {
                // Each key goes through RemoveProperty again, so nested dependencies are also
                // reset.
                foreach (string child in ((DependencyResolver)style).GetDependencyKeys())
                {
                    this.RemoveProperty(child, important);
                }
            }
            else
            {
                // The entry is created if missing, so removing a property that was never set still
                // records its initial value.
                NodeState currentValue = declaration.GetOrCreateEntry(sid);
                if (!currentValue.IsHidden() || currentValue.IsHidden() == important)
                {
                    // The extra true argument marks this store as a removal; it is used only on
                    // this path.
                    declaration.SetValueById(sid, style.GetInitialValue(), important, true);
                }
            }
        }
        else
        {
            // Unknown names follow the same rule as in Write, using the default property's initial
            // value.
            if ((styleEngine.GetEnvironment().GetContext() & Document4.AllowUnknownProperties) == Document4.AllowUnknownProperties)
            {
                CssValue3 toUpdate = styleEngine.GetDefaultProperty().GetInitialValue();
                declaration.SetValueById(sid, toUpdate, important);
            }
            else
            {
                if (styleEngine.GetLogger() != null)
                {
                    styleEngine.GetLogger().HandleEnd(new CssException(string.Format(StringDecoder2.GetString(1580382684), path)));
                }
            }
        }
    }

    /// <summary>
    /// <para>Parses a custom property reference with an optional fallback.</para>
    /// </summary>
    /// <param name="tokenizer">
    /// <para>Tokenizer. </para>
    /// </param>
    /// <param name="parent">
    /// <para> Parent value. </para>
    /// </param>
    /// <returns>
    /// <para> Value <see cref="IMeasurement" />. </para>
    /// </returns>
    private IMeasurement ParseVariable(TokenCursor tokenizer, IMeasurement parent)
    {
        // Parses the arguments of a variable reference: a name starting with a fixed prefix, then
        // optionally a comma and a fallback. The fallback stops at a comma or a closing curly
        // bracket. Any other shape yields null.
        IMeasurement node;
        tokenizer.SkipWhitespace();
        Token3 c = tokenizer.Peek();
        node = null;
        // The first non-whitespace token must be an identifier; anything else returns null.
        if (c.Kind == TokenKind6.Ident)
        {
            // The prefix is checked on the computed text. The call to ParseValue then also rejects
            // a two-character name with that prefix.
            if (c.GetComputedText().StartsWith(StringDecoder2.GetString(1580423844)))
            {
                node = ParseValue(tokenizer, null);
            }
        }

        if (node == null)
        {
            return null;
        }

        // Only whitespace may follow the name before a comma or the end; any other token rejects
        // the reference.
        c = tokenizer.Peek();
        while (c != Token3.EndOfFile && c.Kind != TokenKind6.Comma)
        {
            if (c.Kind == TokenKind6.Whitespace)
            {
                tokenizer.Next();
            }
            else
            {
                return null;
            }

            c = tokenizer.Peek();
        }

        // The comma itself is consumed by ParseValue and chained after the name as operator code
        // 0.
        if (c.Kind == TokenKind6.Comma)
        {
            node = ParseValue(tokenizer, node);
        }

        System.Collections.Generic.List<IMeasurement> list = new System.Collections.Generic.List<IMeasurement>();
        // With no comma the fallback list stays empty rather than null.
        if (c.Kind != TokenKind6.EOF)
        {
            // The fallback runs up to the next comma or closing curly bracket, and ParseValueList
            // with the flag off rejects stray delimiters in it.
            TokenCursor content = tokenizer.ReadGroup(TokenKind6.Comma, TokenKind6.RightCurlyBracket);
            list = ParseValueList(content, false);
            if (list == null)
            {
                return null;
            }
        }

        // Abs is called on the last node, the name or the comma after it, and CssSelector.Create
        // receives that result together with the fallback list.
        return CssSelector.Create(parent, node.Abs(), list);
    }

    /// <summary>
    /// <para>Creates the document style sheet for the owner element. </para>
    /// </summary>
    /// <returns>
    /// <para>Style sheet <see cref="ResolvedResource" />. </para>
    /// </returns>
    public ResolvedResource CreateStyleSheet()
    {
        // Reused for both attribute values read below.
        string media;
        // Creates the sheet for the owner element. Without an owner element it has no title and no
        // media.
        CssParent ss = new CssParent(styleEngine, ownerElement);
        if (ownerElement != null)
        {
            // When this attribute is present its value becomes the sheet title.
            media = Accessors.GetAttribute(ownerElement, Config2.CatalogKeys.CatalogKey101);
            if (media != null)
            {
                ss.Title = media;
            }

            // When this second attribute is present, its value is parsed as a list of media
            // entries.
            media = Accessors.GetAttribute(ownerElement, Config2.CatalogKeys.CatalogKey066);
            if (media != null)
            {
                using (TextParser a = new TextParser(media))
                {
                    // The context uses the new sheet's namespace manager.
                    XPathContext policy = styleEngine.parser.CreateContext(ss.GetNamespaceManager());
                    using (CssTokenizer b = new CssTokenizer(a, policy.GetResolver(), policy.GetSchema(), policy.GetOptions()))
                    {
                        using (TokenCursor tokenizer = b.Tokenize())
                        {
                            IStringProvider medium;
                            ArgumentParser2 pe = new ArgumentParser2();
                            KeyedItemList l = (KeyedItemList)ss.Media;
                            // Each ParseTokens call must consume input, or this loop will not end.
                            // Null results are skipped rather than stopping the parse.
                            while (tokenizer.Peek() != Token3.EndOfFile)
                            {
                                // A single parser instance is reused for every entry.
                                medium = pe.ParseTokens(tokenizer);
                                if (medium != null)
                                {
                                    l.Add(medium);
                                }
                            }
                        }
                    }
                }
            }
        }

        return ss;
    }

    /// <summary>
    /// <para>Fills the style sheet from text. </para>
    /// </summary>
    /// <param name="ss">
    /// <para> Style sheet. </para>
    /// </param>
    /// <param name="text">
    /// <para>String. </para>
    /// </param>
    public void LoadStyleSheetText(StyleSheet ss, string text)
    {
        // The text is parsed once, with or without an owner element.
        if (ownerElement != null)
        {
            // The TextParser created here is not wrapped in a using block on either path.
            ParseStyleSheet(ss, new TextParser(text));
            return;
        }

        ParseStyleSheet(ss, new TextParser(text));
    }

    /// <summary>
    /// <para>Parses the property value.</para>
    /// </summary>
    /// <param name="propertyValue">
    /// <para>Attribute value. </para>
    /// </param>
    /// <returns>
    /// <para> Parsed elements <see cref="ElementList2" />. </para>
    /// </returns>
    public ElementList2 ParseToResult(string propertyValue)
    {
        // Parses a value with the engine's rule parser and a context without a namespace manager.
        // The result is returned before the TextParser is disposed.
        using (TextParser parser = new TextParser(propertyValue))
        {
            // Unlike ParseStyleSheet, this context gets no error reporter from this class.
            XPathContext policy = styleEngine.parser.CreateContext();
            return styleEngine.parser.GetRuleParser().Parse(parser, policy);
        }
    }

    /// <summary>
    /// <para>Gets <see cref="ICssStyleDeclaration" /> by attribute value.</para>
    /// </summary>
    /// <param name="styleAttributeValue">
    /// <para> Attribute value. </para>
    /// </param>
    /// <returns>
    /// <para> Declaration <see cref="ICssStyleDeclaration" />. </para>
    /// </returns>
    public ICssStyleDeclaration ParseStyleDeclarations(string styleAttributeValue)
    {
        // With an owner element the declaration is a CssTextBinding for that element; otherwise it
        // is a standalone declaration.
        CssStyleDeclaration stylable = ownerElement != null ? new CssTextBinding(ownerElement) : new CssStyleDeclaration(styleEngine);
        // A null or empty value returns the new, empty declaration without tokenizing.
        if (string.IsNullOrEmpty(styleAttributeValue))
        {
            return stylable;
        }

        TokenCursor tokenizer;
        XPathContext policy = styleEngine.parser.CreateContext();
        using (TextParser reader = new TextParser(styleAttributeValue))
        {
            using (CssTokenizer jtok = new CssTokenizer(reader, policy.GetResolver(), policy.GetSchema(), policy.GetOptions()))
            {
                using (tokenizer = jtok.Tokenize())
                {
                    // No rule, sink or margin list is passed, so declarations go straight into
                    // stylable and any at-rules are parsed and dropped.
                    ParseDeclarations(tokenizer, null, stylable, null, null, policy);
                }
            }
        }

        return stylable;
    }

    /// <summary>
    /// Each call returns the result of PartFactory.Create(); nothing is stored on the parser.
    /// </summary>
    internal PartFactory GetEnvironment()
    {
        return PartFactory.Create();
    }

    /// <summary>
    /// Base for parsed items, holding the token that starts the item and a kind byte set once by
    /// the constructor.
    /// </summary>
    private abstract class ParsedItem
    {
        /// <summary>
        /// For a declaration this is the property name token, which GetName, ToString and both
        /// apply methods read.
        /// </summary>
        private Token3 token;
        private byte kind;
        protected ParsedItem(Token3 token, byte flags)
        {
            SetToken(token);
            SetKind(flags);
        }

        public Token3 GetToken()
        {
            return token;
        }

        private void SetToken(Token3 a)
        {
            token = a;
        }

        public byte GetKind()
        {
            return kind;
        }

        private void SetKind(byte a)
        {
            kind = a;
        }

        /// <summary>
        /// The text is the starting token's text, which for a declaration is just its name.
        /// </summary>
        public override string ToString()
        {
            return GetToken().GetBaseValue().ToText();
        }
    }

    /// <summary>
    /// <para>Parsing CSS catcher of error events.</para>
    /// </summary>
    private sealed class ErrorReporter : NodeVisitor6
    {
        /// <summary>
        /// Receives every event as a CssException. Start and end events go to HandleEnd and text
        /// events to HandleStart.
        /// </summary>
        private readonly ContentEventListener listener;
        public ErrorReporter(ContentEventListener consumer)
        {
            listener = consumer;
        }

        /// <inheritdoc />
        public override void VisitStart(TokenKind6 a, TokenSlice b)
        {
            // Only the token slice text is passed on; the token kind argument is not used.
            listener.HandleEnd(new CssException(b.ToText()));
        }

        /// <inheritdoc />
        public override void VisitEnd(TokenKind6 a, TokenSlice b)
        {
            listener.HandleEnd(new CssException(b.ToText()));
        }

        /// <inheritdoc />
        public override void VisitText(TokenSlice a)
        {
            // Text events go to HandleStart, unlike start and end events, which use HandleEnd.
            listener.HandleStart(new CssException(a.ToText()));
        }
    }

    /// <summary>
    /// <para>Parsed declaration.  </para>
    /// </summary>
    private sealed partial class Declaration : ParsedItem
    {
        /// <summary>
        /// Cursor over the value tokens only. ApplyListDeclaration trims its trailing whitespace,
        /// and ApplyDeclaration skips whitespace while reading it.
        /// </summary>
        private TokenCursor valueTokens;
        private bool important;
        /// <summary>
        /// Chooses between ApplyListDeclaration and ApplyDeclaration in ParseDeclarations.
        /// </summary>
        private bool listValue;

        public TokenCursor GetValueTokens()
        {
            return valueTokens;
        }

        public void SetValueTokens(TokenCursor a)
        {
            valueTokens = a;
        }

        public string GetName()
        {
            return GetToken().GetBaseValue().ToText();
        }

        public bool IsImportant()
        {
            return important;
        }

        public void SetImportant(bool a)
        {
            important = a;
        }

        public bool IsListValue()
        {
            return listValue;
        }

        public void SetListValue(bool a)
        {
            listValue = a;
        }
    }
}
