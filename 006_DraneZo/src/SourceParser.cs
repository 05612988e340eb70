/*
 * Recursive-descent parser that pulls tokens from a StreamSource4 and builds an ItemLists2 of rule
 * sets and directives in Result. Parse primes CurrentToken with an empty token, calls
 * ParseDocument, then expects a kind-0 token. Each Parse method picks its branch from
 * CurrentToken.Kind, directly or through StartOf, which looks the kind up in the static startSets
 * table, and hands back what it built through an out parameter. Errors are logged to a
 * ConsoleLogger rather than raised: a failed Expect logs without consuming, and errorDistance
 * keeps syntax errors quiet until two tokens have been read since the last one. Several literal
 * strings are fetched from StringDecoder2 by number and matched against token text.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed class SourceParser
{
    /// <summary>
    /// Token source; NextToken takes one token at a time from it with DetachNext.
    /// </summary>
    public StreamSource4 Tokens;

    public ConsoleLogger Errors;

    /// <summary>
    /// The token consumed by the latest NextToken; many methods read its Value right after
    /// consuming to append text, and ReportError positions messages at it.
    /// </summary>
    public Token PreviousToken;

    /// <summary>
    /// The lookahead token every branch decision reads; it is not consumed until NextToken or a
    /// matching Expect.
    /// </summary>
    public Token CurrentToken;

    /// <summary>
    /// Replaced with a new ItemLists2 by each ParseDocument call, so it is only meaningful after
    /// Parse.
    /// </summary>
    internal ItemLists2 Result;

    /// <summary>
    /// Tokens read since the last reported error. Starting at 2 lets the first error through; each
    /// report resets it to 0 and each NextToken adds 1. Example: an error sets 0, one token makes
    /// 1, a second error is then silent and resets to 0 again.
    /// </summary>
    private int errorDistance = 2;

    /// <summary>
    /// Rows are the set numbers passed to StartOf and columns are token kinds; a true cell means
    /// that kind belongs to that set.
    /// </summary>
    private static readonly bool[,] startSets;

    /// <summary>
    /// The constructor only stores the source and creates an empty error log; Parse must run before
    /// Result is read.
    /// </summary>
    public SourceParser(StreamSource4 tokens)
    {
        Tokens = tokens;
        Errors = new ConsoleLogger();
    }

    /// <summary>
    /// Decides whether the current token's text may be appended to a ParseHexValue result: the
    /// total must stay within seven characters and every character of the token must be in a fixed
    /// list.
    /// </summary>
    private bool CanExtendHex(string text)
    {
        if (text.Length == 7)
        {
            return false;
        }
        // Example: text of length 4 and a token value of length 3 gives 7 and passes this check; a
        // token value of length 4 gives 8 and is refused.
        if (text.Length + CurrentToken.Value.Length > 7)
        {
            return false;
        }

        // Twenty-two strings fetched by number; since each character is compared as a
        // one-character string, only one-character entries can ever match.
        List<string> list = new List<string>(new string[22] { StringDecoder2.GetString(1580706923), StringDecoder2.GetString(1580726572), StringDecoder2.GetString(1580708995), StringDecoder2.GetString(1580717390), StringDecoder2.GetString(1580679194), StringDecoder2.GetString(1581218789), StringDecoder2.GetString(1580680082), StringDecoder2.GetString(1581071419), StringDecoder2.GetString(1580657254), StringDecoder2.GetString(1581198198), StringDecoder2.GetString(1580727373), StringDecoder2.GetString(1580727562), StringDecoder2.GetString(1580565778), StringDecoder2.GetString(1580717241), StringDecoder2.GetString(1580565802), StringDecoder2.GetString(1580565794), StringDecoder2.GetString(1580565531), StringDecoder2.GetString(1580711592), StringDecoder2.GetString(1580665465), StringDecoder2.GetString(1580565523),
			StringDecoder2.GetString(1580565547), StringDecoder2.GetString(1580565539)
         });
        string value = CurrentToken.Value;
        // An empty token value skips this loop and is accepted if the length checks passed.
        for (int i = 0; i < value.Length; i++)
        {
            char c = value[i];
            if (!list.Contains(c.ToString()))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// True only for a kind-1 token whose lower-cased text is in a fixed list of 22 decoded
    /// strings; ParseTerm then parses that text as a CssUnit name.
    /// </summary>
    private bool IsUnitIdentifier()
    {
        if (CurrentToken.Kind != 1)
        {
            return false;
        }

        List<string> list = new List<string>(new string[22] { StringDecoder2.GetString(1580722358), StringDecoder2.GetString(1580723017), StringDecoder2.GetString(1580723008), StringDecoder2.GetString(1580645142), StringDecoder2.GetString(1580381947), StringDecoder2.GetString(1580381837), StringDecoder2.GetString(1580381828), StringDecoder2.GetString(1580841590), StringDecoder2.GetString(1580605910), StringDecoder2.GetString(1580723045), StringDecoder2.GetString(1580723026), StringDecoder2.GetString(1580723035), StringDecoder2.GetString(1580709982), StringDecoder2.GetString(1580723068), StringDecoder2.GetString(1580381897), StringDecoder2.GetString(1580381909), StringDecoder2.GetString(1580381891), StringDecoder2.GetString(1580340938), StringDecoder2.GetString(1580631816), StringDecoder2.GetString(1580565707),
			StringDecoder2.GetString(1580605651), StringDecoder2.GetString(1580381881)
         });
        return list.Contains(CurrentToken.Value.ToLower());
    }

    private bool StartsWithDigit()
    {
        if (CurrentToken.Value.Length > 0)
        {
            return char.IsDigit(CurrentToken.Value[0]);
        }

        return false;
    }

    /// <summary>
    /// Logs a numeric code at the current, unconsumed token; from Expect the code is the expected
    /// kind, and failed alternatives use codes from 50 upward.
    /// </summary>
    private void ReportSyntaxError(int code)
    {
        if (errorDistance >= 2)
        {
            Errors.LogCodedMessage(CurrentToken.Line, CurrentToken.Column, code);
        }
        errorDistance = 0;
    }

    /// <summary>
    /// Public counterpart for text messages, positioned at the last consumed token and sharing the
    /// same errorDistance throttle.
    /// </summary>
    public void ReportError(string message)
    {
        if (errorDistance >= 2)
        {
            Errors.LogFormatted(PreviousToken.Line, PreviousToken.Column, message);
        }
        errorDistance = 0;
    }

    /// <summary>
    /// Advances one token, discarding any token whose kind is above 49.
    /// </summary>
    private void NextToken()
    {
        while (true)
        {
            PreviousToken = CurrentToken;
            CurrentToken = Tokens.DetachNext();
            // For a discarded token CurrentToken is restored, so the next pass sets PreviousToken
            // back to the same token it held before the call, and the discarded token never
            // reaches the grammar.
            if (CurrentToken.Kind <= 49)
            {
                break;
            }
            CurrentToken = PreviousToken;
        }
        // Counted once per call, however many tokens were discarded.
        errorDistance++;
    }

    /// <summary>
    /// Consumes only on a match; on a mismatch the token stays current, so the caller carries on
    /// from the same place after the error is logged.
    /// </summary>
    private void Expect(int kind)
    {
        if (CurrentToken.Kind == kind)
        {
            NextToken();
        }
        else
        {
            ReportSyntaxError(kind);
        }
    }

    private bool StartOf(int set)
    {
        return startSets[set, CurrentToken.Kind];
    }

    private void ExpectWeak(int kind, int follow)
    {
        if (CurrentToken.Kind == kind)
        {
            NextToken();
            return;
        }

        ReportSyntaxError(kind);
        while (!StartOf(follow))
        {
            NextToken();
        }
    }

    private bool WeakSeparator(int kind, int syncSet, int repeatSet)
    {
        int current = CurrentToken.Kind;
        if (current == kind)
        {
            NextToken();
            return true;
        }
        if (StartOf(repeatSet))
        {
            return false;
        }

        ReportSyntaxError(kind);
        while (!startSets[syncSet, current] && !startSets[repeatSet, current] && !startSets[0, current])
        {
            NextToken();
            current = CurrentToken.Kind;
        }
        return StartOf(syncSet);
    }

    /// <summary>
    /// Top level: skips leading kind-4 tokens and any run of kind-5 and kind-6 tokens, then reads
    /// items while the current kind is in set 1.
    /// </summary>
    private void ParseDocument()
    {
        Result = new ItemLists2();
        ItemStore item = null;
        ModelGroup item2 = null;
        while (CurrentToken.Kind == 4)
        {
            NextToken();
        }
        while (CurrentToken.Kind == 5 || CurrentToken.Kind == 6)
        {
            if (CurrentToken.Kind == 5)
            {
                NextToken();
            }
            else
            {
                NextToken();
            }
        }
        // Kinds in set 2 start a rule set stored in GetDueItems; other kinds in set 1 are read as
        // directives stored in GetGoyItems.
        while (StartOf(1))
        {
            if (StartOf(2))
            {
                ParseRuleSet(out item);
                Result.GetDueItems().Add(item);
            }
            else
            {
                ParseDirective(out item2);
                Result.GetGoyItems().Add(item2);
            }
            // After each item the skips run in the opposite order to the start: kinds 5 and 6
            // first, then kind 4.
            while (CurrentToken.Kind == 5 || CurrentToken.Kind == 6)
            {
                if (CurrentToken.Kind == 5)
                {
                    NextToken();
                }
                else
                {
                    NextToken();
                }
            }
            while (CurrentToken.Kind == 4)
            {
                NextToken();
            }
        }
    }

    /// <summary>
    /// Reads one or more selectors, then a block of declarations; kind-4 tokens are skipped around
    /// every part.
    /// </summary>
    private void ParseRuleSet(out ItemStore ruleSet)
    {
        ruleSet = new ItemStore();
        EntryCollection item = null;
        LabelSettings item2 = null;
        ParseSelector(out item);
        ruleSet.GetSecondaryItems().Add(item);
        while (CurrentToken.Kind == 4)
        {
            NextToken();
        }
        // Kind 25 separates further selectors, each added in order to GetSecondaryItems.
        while (CurrentToken.Kind == 25)
        {
            NextToken();
            while (CurrentToken.Kind == 4)
            {
                NextToken();
            }
            ParseSelector(out item);
            ruleSet.GetSecondaryItems().Add(item);
            while (CurrentToken.Kind == 4)
            {
                NextToken();
            }
        }
        // Kind 26 opens the block; if it is missing an error is logged and the declarations are
        // still parsed.
        Expect(26);
        while (CurrentToken.Kind == 4)
        {
            NextToken();
        }
        // Declarations are read only when the current kind is in set 3, so an empty block goes
        // straight to Expect(28).
        if (StartOf(3))
        {
            ParseDeclaration(out item2);
            ruleSet.GetPrimaryItems().Add(item2);
            while (CurrentToken.Kind == 4)
            {
                NextToken();
            }
            // Kind 27 separates declarations, each added in order to GetPrimaryItems.
            while (CurrentToken.Kind == 27)
            {
                NextToken();
                while (CurrentToken.Kind == 4)
                {
                    NextToken();
                }
                // When the token after a separator has the text of a fixed decoded string, that
                // token is consumed and the method returns at once, skipping Expect(28) and the
                // trailing kind-4 skip.
                if (CurrentToken.Value.Equals(StringDecoder2.GetString(1580711058)))
                {
                    NextToken();
                    return;
                }
                ParseDeclaration(out item2);
                ruleSet.GetPrimaryItems().Add(item2);
                while (CurrentToken.Kind == 4)
                {
                    NextToken();
                }
            }
            if (CurrentToken.Kind == 27)
            {
                NextToken();
                while (CurrentToken.Kind == 4)
                {
                    NextToken();
                }
            }
        }
        // Kind 28 closes the block.
        Expect(28);
        while (CurrentToken.Kind == 4)
        {
            NextToken();
        }
    }

    /// <summary>
    /// Reads a kind-23 directive: a name, an optional prelude, then either a block or a kind-27
    /// ending.
    /// </summary>
    private void ParseDirective(out ModelGroup group)
    {
        group = new ModelGroup();
        string kindName;
        LabelSettings declaration = null;
        ItemStore ruleSet = null;
        ItemHolder expression = null;
        ModelGroup child = null;
        string identity = null;
        Expect(23);
        // The name starts as a fixed decoded string, gains a second fixed string when a kind-24
        // token comes first, and ends with the identity text.
        group.SetGroupName(StringDecoder2.GetString(1580708018));
        if (CurrentToken.Kind == 24)
        {
            NextToken();
            group.SetGroupName(group.GetGroupName() + StringDecoder2.GetString(1580698598));
        }
        ParseIdentity(out identity);
        group.SetGroupName(group.GetGroupName() + identity);
        // The whole lower-cased name, prefixes included, is compared with six decoded strings; any
        // other name is Other. Only FontFace and Page change how the block is read below.
        kindName = group.GetGroupName().ToLower();
        if (kindName == StringDecoder2.GetString(1580841481))
        {
            group.SetMaterial(DefinitionKind.Media);
        }
        else if (kindName == StringDecoder2.GetString(1580841500))
        {
            group.SetMaterial(DefinitionKind.Import);
        }
        else if (kindName == StringDecoder2.GetString(1580841490))
        {
            group.SetMaterial(DefinitionKind.Charset);
        }
        else if (kindName == StringDecoder2.GetString(1580377423))
        {
            group.SetMaterial(DefinitionKind.FontFace);
        }
        else if (kindName == StringDecoder2.GetString(1580841507))
        {
            group.SetMaterial(DefinitionKind.Page);
        }
        else if (kindName == StringDecoder2.GetString(1580841522))
        {
            group.SetMaterial(DefinitionKind.Namespace);
        }
        else
        {
            group.SetMaterial(DefinitionKind.Other);
        }
        while (CurrentToken.Kind == 4)
        {
            NextToken();
        }
        // Optional prelude: kinds in set 5 start a list of digits separated by kind 25, stored in
        // GetMeshes; other kinds in set 4 are read as one expression stored through SetTransform.
        if (StartOf(4))
        {
            if (StartOf(5))
            {
                Digit digit;
                ParseDigit(out digit);
                group.GetMeshes().Add(digit);
                while (CurrentToken.Kind == 4)
                {
                    NextToken();
                }
                while (CurrentToken.Kind == 25)
                {
                    NextToken();
                    while (CurrentToken.Kind == 4)
                    {
                        NextToken();
                    }
                    ParseDigit(out digit);
                    group.GetMeshes().Add(digit);
                    while (CurrentToken.Kind == 4)
                    {
                        NextToken();
                    }
                }
            }
            else
            {
                ParseExpression(out expression);
                group.SetTransform(expression);
                while (CurrentToken.Kind == 4)
                {
                    NextToken();
                }
            }
        }
        // Kind 26 opens a block and kind 27 ends the directive with no block; any other kind logs
        // code 50 and leaves the token unconsumed.
        if (CurrentToken.Kind == 26)
        {
            NextToken();
            while (CurrentToken.Kind == 4)
            {
                NextToken();
            }
            // The block's contents are read only when the kind is in set 6, and the loop then
            // repeats while the kind is in set 1.
            if (StartOf(6))
            {
                while (StartOf(1))
                {
                    // FontFace and Page directives hold declarations in GetBones; other kinds hold
                    // rule sets in GetAnimations and nested directives in GetChildren.
                    if (group.GetMaterial() == DefinitionKind.FontFace || group.GetMaterial() == DefinitionKind.Page)
                    {
                        ParseDeclaration(out declaration);
                        group.GetBones().Add(declaration);
                        while (CurrentToken.Kind == 4)
                        {
                            NextToken();
                        }
                        while (CurrentToken.Kind == 27)
                        {
                            NextToken();
                            while (CurrentToken.Kind == 4)
                            {
                                NextToken();
                            }
                            // As in ParseRuleSet, a token with the fixed decoded text is consumed
                            // and ends the whole directive, bypassing Expect(28).
                            if (CurrentToken.Value.Equals(StringDecoder2.GetString(1580711058)))
                            {
                                NextToken();
                                return;
                            }
                            ParseDeclaration(out declaration);
                            group.GetBones().Add(declaration);
                            while (CurrentToken.Kind == 4)
                            {
                                NextToken();
                            }
                        }
                        if (CurrentToken.Kind == 27)
                        {
                            NextToken();
                            while (CurrentToken.Kind == 4)
                            {
                                NextToken();
                            }
                        }
                    }
                    else if (StartOf(2))
                    {
                        ParseRuleSet(out ruleSet);
                        group.GetAnimations().Add(ruleSet);
                        while (CurrentToken.Kind == 4)
                        {
                            NextToken();
                        }
                    }
                    else
                    {
                        // Recursive call, so directives nest as deeply as the input does.
                        ParseDirective(out child);
                        group.GetChildren().Add(child);
                        while (CurrentToken.Kind == 4)
                        {
                            NextToken();
                        }
                    }
                }
            }
            Expect(28);
            while (CurrentToken.Kind == 4)
            {
                NextToken();
            }
            return;
        }
        if (CurrentToken.Kind == 27)
        {
            NextToken();
            while (CurrentToken.Kind == 4)
            {
                NextToken();
            }
            return;
        }
        ReportSyntaxError(50);
    }

    /// <summary>
    /// Reads a delimited string; the opening and closing tokens are consumed but not included in
    /// text.
    /// </summary>
    private void ParseQuotedString(out string text)
    {
        text = string.Empty;
        // Kinds 7 and 8 are two opening forms; each has its own continuation set and stop string,
        // and each must be closed by a token of the same kind.
        if (CurrentToken.Kind == 7)
        {
            NextToken();
            while (StartOf(7))
            {
                NextToken();
                text += PreviousToken.Value;
                // Stops before a token matching the stop string, unless the token just appended
                // matches a second fixed string; in that case the matching token is taken as
                // content on the next pass.
                if (CurrentToken.Value.Equals(StringDecoder2.GetString(1580704890)) && !PreviousToken.Value.Equals(StringDecoder2.GetString(1580711810)))
                {
                    break;
                }
            }
            Expect(7);
        }
        else if (CurrentToken.Kind == 8)
        {
            NextToken();
            while (StartOf(8))
            {
                NextToken();
                text += PreviousToken.Value;
                if (CurrentToken.Value.Equals(StringDecoder2.GetString(1580700880)) && !PreviousToken.Value.Equals(StringDecoder2.GetString(1580711810)))
                {
                    break;
                }
            }
            Expect(8);
        }
        else
        {
            // Neither opening kind: code 51 is logged, nothing is consumed and text stays empty.
            ReportSyntaxError(51);
        }
    }

    /// <summary>
    /// Reads a kind-9 value with optional kind-10 and kind-11 tokens around it; the content is a
    /// quoted string or a run of raw tokens.
    /// </summary>
    private void ParseUri(out string text)
    {
        text = string.Empty;
        Expect(9);
        while (CurrentToken.Kind == 4)
        {
            NextToken();
        }
        if (CurrentToken.Kind == 10)
        {
            NextToken();
        }
        while (CurrentToken.Kind == 4)
        {
            NextToken();
        }
        if (CurrentToken.Kind == 7 || CurrentToken.Kind == 8)
        {
            ParseQuotedString(out text);
        }
        else if (StartOf(9))
        {
            // Raw form: entry depends on set 9, but tokens are appended while in set 10, stopping
            // before a token whose text equals a fixed decoded string.
            while (StartOf(10))
            {
                NextToken();
                text += PreviousToken.Value;
                if (CurrentToken.Value.Equals(StringDecoder2.GetString(1580704161)))
                {
                    break;
                }
            }
        }
        else
        {
            ReportSyntaxError(52);
        }
        while (CurrentToken.Kind == 4)
        {
            NextToken();
        }
        // Kind 11 is consumed only if present, so its absence is not reported.
        if (CurrentToken.Kind == 11)
        {
            NextToken();
        }
    }

    /// <summary>
    /// Kinds 12 to 21 map in order to Digit.Zero to Digit.Nine; for example kind 15 gives Three.
    /// </summary>
    private void ParseDigit(out Digit digit)
    {
        digit = Digit.Zero;
        switch (CurrentToken.Kind)
        {
            case 12:
                NextToken();
                digit = Digit.Zero;
                break;
            case 13:
                NextToken();
                digit = Digit.One;
                break;
            case 14:
                NextToken();
                digit = Digit.Two;
                break;
            case 15:
                NextToken();
                digit = Digit.Three;
                break;
            case 16:
                NextToken();
                digit = Digit.Four;
                break;
            case 17:
                NextToken();
                digit = Digit.Five;
                break;
            case 18:
                NextToken();
                digit = Digit.Six;
                break;
            case 19:
                NextToken();
                digit = Digit.Seven;
                break;
            case 20:
                NextToken();
                digit = Digit.Eight;
                break;
            case 21:
                NextToken();
                digit = Digit.Nine;
                break;
            default:
                // Any other kind logs code 53, consumes nothing and leaves the result at Zero.
                ReportSyntaxError(53);
                break;
        }
    }

    /// <summary>
    /// Accepts one token of kind 22, 1, 9 or 12 to 21 and returns its text.
    /// </summary>
    private void ParseIdentity(out string text)
    {
        text = string.Empty;
        switch (CurrentToken.Kind)
        {
            case 22:
                NextToken();
                break;
            case 1:
                NextToken();
                break;
            case 9:
                NextToken();
                break;
            case 12:
                NextToken();
                break;
            case 13:
                NextToken();
                break;
            case 14:
                NextToken();
                break;
            case 15:
                NextToken();
                break;
            case 16:
                NextToken();
                break;
            case 17:
                NextToken();
                break;
            case 18:
                NextToken();
                break;
            case 19:
                NextToken();
                break;
            case 20:
                NextToken();
                break;
            case 21:
                NextToken();
                break;
            default:
                ReportSyntaxError(54);
                break;
        }
        // Text is read from PreviousToken after the switch, so on the error path, where nothing
        // was consumed, it holds the text of the last token consumed before this call.
        text += PreviousToken.Value;
    }

    /// <summary>
    /// Reads one term, then further terms while the kind is in set 11, each optionally preceded by
    /// a separator token.
    /// </summary>
    private void ParseExpression(out ItemHolder expression)
    {
        expression = new ItemHolder();
        char? c = null;
        ParserState2 item = null;
        ParseTerm(out item);
        expression.GetItems().Add(item);
        while (CurrentToken.Kind == 4)
        {
            NextToken();
        }
        while (StartOf(11))
        {
            // Kind 46 records '/' and kind 25 records ','; the letter is attached only to the term
            // that follows.
            if (CurrentToken.Kind == 25 || CurrentToken.Kind == 46)
            {
                if (CurrentToken.Kind == 46)
                {
                    NextToken();
                    c = '/';
                }
                else
                {
                    NextToken();
                    c = ',';
                }
                while (CurrentToken.Kind == 4)
                {
                    NextToken();
                }
            }
            ParseTerm(out item);
            if (c.HasValue)
            {
                item.SetLetter(c.Value);
            }
            expression.GetItems().Add(item);
            // Reset so a term reached without a separator keeps no letter; for example kind 25,
            // term b, term c gives b the letter ',' and c none.
            c = null;
            while (CurrentToken.Kind == 4)
            {
                NextToken();
            }
        }
    }

    /// <summary>
    /// Reads a label, a kind-43 token, an expression stored as the style, and an optional kind-44
    /// and kind-45 pair.
    /// </summary>
    private void ParseDeclaration(out LabelSettings declaration)
    {
        declaration = new LabelSettings();
        ItemHolder item = null;
        string empty = string.Empty;
        if (CurrentToken.Kind == 24)
        {
            NextToken();
            // If GetLabel returns null, string concatenation treats it as empty, so the label
            // becomes just the prefix.
            declaration.SetLabel(declaration.GetLabel() + StringDecoder2.GetString(1580698598));
        }

        ParseIdentity(out empty);
        declaration.SetLabel(declaration.GetLabel() + empty);
        while (CurrentToken.Kind == 4)
        {
            NextToken();
        }
        // On a mismatch here the value expression is still parsed from the current token.
        Expect(43);
        while (CurrentToken.Kind == 4)
        {
            NextToken();
        }

        ParseExpression(out item);
        declaration.SetStyle(item);
        while (CurrentToken.Kind == 4)
        {
            NextToken();
        }
        // SetVisible(true) is called once kind 44 is seen, even if Expect(45) then logs an error.
        if (CurrentToken.Kind == 44)
        {
            NextToken();
            while (CurrentToken.Kind == 4)
            {
                NextToken();
            }
            Expect(45);
            declaration.SetVisible(true);
            while (CurrentToken.Kind == 4)
            {
                NextToken();
            }
        }
    }

    /// <summary>
    /// Reads one simple selector, then more while the kind is in set 12, each optionally preceded
    /// by a combinator token.
    /// </summary>
    private void ParseSelector(out EntryCollection selector)
    {
        selector = new EntryCollection();
        ModelEntry item = null;
        Quantifier2? combinator = null;
        ParseSimpleSelector(out item);
        selector.GetEntries().Add(item);
        while (CurrentToken.Kind == 4)
        {
            NextToken();
        }
        while (StartOf(12))
        {
            // Kinds 29, 30 and 31 map to BAR_SIGN, FLY_SIGN and DAGGER_SIGN; the value is set
            // through SetSource on the simple selector that follows it, not the one before.
            if (CurrentToken.Kind == 29 || CurrentToken.Kind == 30 || CurrentToken.Kind == 31)
            {
                if (CurrentToken.Kind == 29)
                {
                    NextToken();
                    combinator = Quantifier2.BAR_SIGN;
                }
                else if (CurrentToken.Kind == 30)
                {
                    NextToken();
                    combinator = Quantifier2.FLY_SIGN;
                }
                else
                {
                    NextToken();
                    combinator = Quantifier2.DAGGER_SIGN;
                }
                while (CurrentToken.Kind == 4)
                {
                    NextToken();
                }
            }
            ParseSimpleSelector(out item);
            if (combinator.HasValue)
            {
                item.SetSource(combinator.Value);
            }
            selector.GetEntries().Add(item);
            combinator = null;
            while (CurrentToken.Kind == 4)
            {
                NextToken();
            }
        }
    }

    /// <summary>
    /// Reads a head part into entry, then links any further parts from set 13 into a chain behind
    /// it.
    /// </summary>
    private void ParseSimpleSelector(out ModelEntry entry)
    {
        entry = new ModelEntry();
        // The name starts empty so the prefix and identity concatenations build on an empty
        // string.
        entry.SetName(string.Empty);
        ModelEntry item = null;
        string empty = string.Empty;
        ModelEntry current = entry;
        // Head alternatives: an identity name with an optional fixed prefix, kind 32 giving a
        // fixed decoded name, or one part from set 13; anything else logs code 55 and keeps the
        // empty name.
        if (StartOf(3))
        {
            if (CurrentToken.Kind == 24)
            {
                NextToken();
                entry.SetName(entry.GetName() + StringDecoder2.GetString(1580698598));
            }
            ParseIdentity(out empty);
            entry.SetName(entry.GetName() + empty);
        }
        else if (CurrentToken.Kind == 32)
        {
            NextToken();
            entry.SetName(StringDecoder2.GetString(1580707054));
        }
        else if (StartOf(13))
        {
            // Parts: kind 33 sets the label, kind 34 the key, kind 35 an attribute target, and any
            // other kind in set 13 is read by ParsePseudo as text.
            if (CurrentToken.Kind == 33)
            {
                NextToken();
                if (CurrentToken.Kind == 24)
                {
                    NextToken();
                    entry.SetLabel(StringDecoder2.GetString(1580698598));
                }
                ParseIdentity(out empty);
                // The label is null unless the kind-24 branch set it, so the identity either
                // becomes the label or is appended after the prefix.
                if (entry.GetLabel() == null)
                {
                    entry.SetLabel(empty);
                }
                else
                {
                    entry.SetLabel(entry.GetLabel() + empty);
                }
            }
            else if (CurrentToken.Kind == 34)
            {
                NextToken();
                entry.SetKey(string.Empty);
                if (CurrentToken.Kind == 24)
                {
                    NextToken();
                    entry.SetKey(entry.GetKey() + StringDecoder2.GetString(1580698598));
                }
                ParseIdentity(out empty);
                entry.SetKey(entry.GetKey() + empty);
            }
            else if (CurrentToken.Kind == 35)
            {
                ParseAttribute(out NameInfo attribute);
                entry.SetTarget(attribute);
            }
            else
            {
                ParsePseudo(out string pseudo);
                entry.SetText(pseudo);
            }
        }
        else
        {
            ReportSyntaxError(55);
        }
        // Each extra part becomes a new ModelEntry passed to SetParent of the previous one, with
        // current tracking the tail; a head and two parts give entry, then item, then item.
        while (StartOf(13))
        {
            item = new ModelEntry();
            if (CurrentToken.Kind == 33)
            {
                NextToken();
                if (CurrentToken.Kind == 24)
                {
                    NextToken();
                    item.SetLabel(StringDecoder2.GetString(1580698598));
                }
                ParseIdentity(out empty);
                if (item.GetLabel() == null)
                {
                    item.SetLabel(empty);
                }
                else
                {
                    item.SetLabel(item.GetLabel() + empty);
                }
            }
            else if (CurrentToken.Kind == 34)
            {
                NextToken();
                item.SetKey(string.Empty);
                if (CurrentToken.Kind == 24)
                {
                    NextToken();
                    item.SetKey(item.GetKey() + StringDecoder2.GetString(1580698598));
                }
                ParseIdentity(out empty);
                item.SetKey(item.GetKey() + empty);
            }
            else if (CurrentToken.Kind == 35)
            {
                ParseAttribute(out NameInfo attribute);
                item.SetTarget(attribute);
            }
            else
            {
                ParsePseudo(out string text);
                item.SetText(text);
            }
            current.SetParent(item);
            current = item;
        }
    }

    /// <summary>
    /// Reads a kind-35 part: a local name, an optional operator with a value, and a closing kind-42
    /// token.
    /// </summary>
    private void ParseAttribute(out NameInfo attribute)
    {
        attribute = new NameInfo();
        // The prefix starts empty so later appends build on an empty string.
        attribute.SetPrefix(string.Empty);
        string text = null;
        string empty = string.Empty;
        Expect(35);
        while (CurrentToken.Kind == 4)
        {
            NextToken();
        }
        ParseIdentity(out empty);
        attribute.SetLocalName(empty);
        while (CurrentToken.Kind == 4)
        {
            NextToken();
        }
        // Kinds 36 to 41 map in order to LEFT_LINE, CENTER_LINE, RIGHT_LINE, FULL_LINE_JUSTIFIED,
        // PARAGRAPH_JUSTIFIED and USE_NORMAL_STYLE through SetParent, and a value must then
        // follow.
        if (StartOf(14))
        {
            switch (CurrentToken.Kind)
            {
                case 36:
                    NextToken();
                    attribute.SetParent(Option2.LEFT_LINE);
                    break;
                case 37:
                    NextToken();
                    attribute.SetParent(Option2.CENTER_LINE);
                    break;
                case 38:
                    NextToken();
                    attribute.SetParent(Option2.RIGHT_LINE);
                    break;
                case 39:
                    NextToken();
                    attribute.SetParent(Option2.FULL_LINE_JUSTIFIED);
                    break;
                case 40:
                    NextToken();
                    attribute.SetParent(Option2.PARAGRAPH_JUSTIFIED);
                    break;
                case 41:
                    NextToken();
                    attribute.SetParent(Option2.USE_NORMAL_STYLE);
                    break;
            }
            while (CurrentToken.Kind == 4)
            {
                NextToken();
            }

            // An identity value is appended to the prefix, after a fixed string when kind 24 comes
            // first; a quoted value replaces the prefix; anything else logs code 56.
            if (StartOf(3))
            {
                if (CurrentToken.Kind == 24)
                {
                    NextToken();
                    attribute.SetPrefix(attribute.GetPrefix() + StringDecoder2.GetString(1580698598));
                }
                ParseIdentity(out empty);
                attribute.SetPrefix(attribute.GetPrefix() + empty);
            }
            else if (CurrentToken.Kind == 7 || CurrentToken.Kind == 8)
            {
                ParseQuotedString(out text);
                attribute.SetPrefix(text);
            }
            else
            {
                ReportSyntaxError(56);
            }
            while (CurrentToken.Kind == 4)
            {
                NextToken();
            }
        }
        // Required whether or not the operator section was present.
        Expect(42);
    }

    /// <summary>
    /// Reads one or two kind-43 tokens, an identity with an optional fixed prefix, and an optional
    /// bracketed argument, all returned as one string.
    /// </summary>
    private void ParsePseudo(out string text)
    {
        text = string.Empty;
        ItemHolder item = null;
        string empty = string.Empty;
        Expect(43);
        // A second kind-43 token right after the first is consumed but not added to text.
        if (CurrentToken.Kind == 43)
        {
            NextToken();
        }
        while (CurrentToken.Kind == 4)
        {
            NextToken();
        }
        if (CurrentToken.Kind == 24)
        {
            NextToken();
            text += StringDecoder2.GetString(1580698598);
        }

        ParseIdentity(out empty);
        text += empty;
        // With kind 10, the opener text, the expression's ToString form and the closer text are
        // appended, so the argument is kept only as a string, not as a tree.
        if (CurrentToken.Kind == 10)
        {
            NextToken();
            text += PreviousToken.Value;
            while (CurrentToken.Kind == 4)
            {
                NextToken();
            }
            ParseExpression(out item);
            text += item.ToString();
            while (CurrentToken.Kind == 4)
            {
                NextToken();
            }
            Expect(11);
            text += PreviousToken.Value;
        }
    }

    /// <summary>
    /// Reads one value term and records its kind through SetOwner; set 15 covers identity-based and
    /// numeric terms, with a leading kind-24 token remembered in flag.
    /// </summary>
    private void ParseTerm(out ParserState2 term)
    {
        term = new ParserState2();
        string empty = string.Empty;
        string text;
        bool flag;
        ContextState2 item;
        ItemHolder item2 = null;
        if (CurrentToken.Kind == 7 || CurrentToken.Kind == 8)
        {
            ParseQuotedString(out empty);
            term.SetText(empty);
            term.SetOwner(ItemKind2.STRING_DATA);
        }
        else if (CurrentToken.Kind == 9)
        {
            ParseUri(out empty);
            term.SetText(empty);
            term.SetOwner(ItemKind2.COMPILED_REGEX_DATA);
        }
        else if (CurrentToken.Kind == 47)
        {
            NextToken();
            ParseIdentity(out text);
            // A fixed decoded string is put before the identity text, and the term is marked
            // TABLE_NAME.
            term.SetText(StringDecoder2.GetString(1580841693) + text);
            term.SetOwner(ItemKind2.TABLE_NAME);
        }
        else if (CurrentToken.Kind == 33)
        {
            ParseHexValue(out empty);
            term.SetText(empty);
            term.SetOwner(ItemKind2.NULL_DATA);
        }
        else if (StartOf(15))
        {
            flag = false;
            if (CurrentToken.Kind == 24)
            {
                NextToken();
                flag = true;
            }

            // Identity-based term: its text starts with the identity, marked STRING_DATA, with a
            // fixed prefix added when flag is set.
            if (StartOf(16))
            {
                ParseIdentity(out text);
                term.SetText(text);
                term.SetOwner(ItemKind2.STRING_DATA);
                if (flag)
                {
                    term.SetText(StringDecoder2.GetString(1580698598) + term.GetText());
                }
                if (StartOf(17))
                {
                    // Further segments of kinds 43, 34 and 36 are appended as raw token text, each
                    // followed by an identity, a hex value or a run of kind-3 tokens as the
                    // branches below allow.
                    while (CurrentToken.Kind == 34 || CurrentToken.Kind == 36 || CurrentToken.Kind == 43)
                    {
                        if (CurrentToken.Kind == 43)
                        {
                            NextToken();
                            term.SetText(term.GetText() + PreviousToken.Value);
                            if (StartOf(18))
                            {
                                if (CurrentToken.Kind == 43)
                                {
                                    NextToken();
                                    term.SetText(term.GetText() + PreviousToken.Value);
                                }
                                if (CurrentToken.Kind == 24)
                                {
                                    NextToken();
                                    term.SetText(term.GetText() + PreviousToken.Value);
                                }
                                ParseIdentity(out text);
                                term.SetText(term.GetText() + text);
                            }
                            else if (CurrentToken.Kind == 33)
                            {
                                ParseHexValue(out empty);
                                term.SetText(term.GetText() + empty);
                            }
                            else if (StartOf(19))
                            {
                                while (CurrentToken.Kind == 3)
                                {
                                    NextToken();
                                    term.SetText(term.GetText() + PreviousToken.Value);
                                }
                                if (CurrentToken.Kind == 34)
                                {
                                    NextToken();
                                    // Here a fixed decoded string is appended in place of the
                                    // kind-34 token's own text.
                                    term.SetText(term.GetText() + StringDecoder2.GetString(1580704052));
                                    while (CurrentToken.Kind == 3)
                                    {
                                        NextToken();
                                        term.SetText(term.GetText() + PreviousToken.Value);
                                    }
                                }
                            }
                            else
                            {
                                // No valid segment after kind 43: code 57, and the loop continues
                                // with the current token.
                                ReportSyntaxError(57);
                            }
                        }
                        else if (CurrentToken.Kind == 34)
                        {
                            NextToken();
                            term.SetText(term.GetText() + PreviousToken.Value);
                            if (CurrentToken.Kind == 24)
                            {
                                NextToken();
                                term.SetText(term.GetText() + PreviousToken.Value);
                            }
                            ParseIdentity(out text);
                            term.SetText(term.GetText() + text);
                        }
                        else
                        {
                            NextToken();
                            term.SetText(term.GetText() + PreviousToken.Value);
                            if (CurrentToken.Kind == 24)
                            {
                                NextToken();
                                term.SetText(term.GetText() + PreviousToken.Value);
                            }
                            if (StartOf(16))
                            {
                                ParseIdentity(out text);
                                term.SetText(term.GetText() + text);
                            }
                            else if (StartOf(19))
                            {
                                while (CurrentToken.Kind == 3)
                                {
                                    NextToken();
                                    term.SetText(term.GetText() + PreviousToken.Value);
                                }
                            }
                            else
                            {
                                ReportSyntaxError(58);
                            }
                        }
                    }
                }
                // With kind 10 the term becomes a PROPERTY: the text built so far becomes the
                // label of a ContextState2 whose source is the argument expression, and the term's
                // own text is cleared to null.
                if (CurrentToken.Kind == 10)
                {
                    NextToken();
                    while (CurrentToken.Kind == 4)
                    {
                        NextToken();
                    }
                    ParseExpression(out item2);
                    item = new ContextState2();
                    item.SetLabel(term.GetText());
                    item.SetSource(item2);
                    term.SetText(null);
                    term.SetSource(item);
                    term.SetOwner(ItemKind2.PROPERTY);
                    while (CurrentToken.Kind == 4)
                    {
                        NextToken();
                    }
                    Expect(11);
                }
            }
            else if (StartOf(15))
            {
                // Numeric term: kind 29 sets marker '+', but a remembered kind-24 token overrides
                // it with '-'; the sign is kept only as a marker, never in the text.
                if (CurrentToken.Kind == 29)
                {
                    NextToken();
                    term.SetMarker('+');
                }
                if (flag)
                {
                    term.SetMarker('-');
                }
                // The text is built from kind-3 tokens, then optionally a kind-34 token and more
                // kind-3 tokens; values A, B, t and C give "ABtC".
                while (CurrentToken.Kind == 3)
                {
                    NextToken();
                    empty += PreviousToken.Value;
                }
                if (CurrentToken.Kind == 34)
                {
                    NextToken();
                    empty += PreviousToken.Value;
                    while (CurrentToken.Kind == 3)
                    {
                        NextToken();
                        empty += PreviousToken.Value;
                    }
                }
                if (StartOf(20))
                {
                    // A token whose lower-cased text equals a fixed decoded string must be kind 22
                    // and is appended; an optional kind-29 or kind-24 token after it then needs at
                    // least one kind-3 token, all appended to the text.
                    if (CurrentToken.Value.ToLower().Equals(StringDecoder2.GetString(1580711603)))
                    {
                        Expect(22);
                        empty += PreviousToken.Value;
                        if (CurrentToken.Kind == 24 || CurrentToken.Kind == 29)
                        {
                            if (CurrentToken.Kind == 29)
                            {
                                NextToken();
                                empty += PreviousToken.Value;
                            }
                            else
                            {
                                NextToken();
                                empty += PreviousToken.Value;
                            }
                            Expect(3);
                            empty += PreviousToken.Value;
                            while (CurrentToken.Kind == 3)
                            {
                                NextToken();
                                empty += PreviousToken.Value;
                            }
                        }
                    }
                    else if (CurrentToken.Kind == 48)
                    {
                        // Kind 48 sets the Percent tag without adding anything to the text.
                        NextToken();
                        term.SetTag(CssUnit.Percent);
                    }
                    else if (IsUnitIdentifier())
                    {
                        ParseIdentity(out text);
                        try
                        {
                            // The name is parsed case-insensitively as a CssUnit; a name not in
                            // the enum is logged directly, bypassing errorDistance, and the tag is
                            // left unset.
                            term.SetTag((CssUnit)Enum.Parse(typeof(CssUnit), text, ignoreCase: true));
                        }
                        catch
                        {
                            Errors.LogFormatted(PreviousToken.Line, PreviousToken.Column, string.Format(StringDecoder2.GetString(1580841684), text));
                        }
                    }
                }
                // The text holds only the numeric part; any unit lives in the tag.
                term.SetText(empty);
                term.SetOwner(ItemKind2.NUM_BER_DATA);
            }
            else
            {
                ReportSyntaxError(59);
            }
        }
        else
        {
            ReportSyntaxError(60);
        }
    }

    /// <summary>
    /// Reads a kind-33 token, then either a run of kind-3 tokens or one kind-1 token, each appended
    /// to text.
    /// </summary>
    private void ParseHexValue(out string text)
    {
        text = string.Empty;
        bool flag = false;
        Expect(33);
        text += PreviousToken.Value;
        // A run of kind-3 tokens is read when the kind is in set 19; otherwise one kind-1 token is
        // taken if CanExtendHex allows it, and if not, code 61 is logged.
        if (StartOf(19))
        {
            while (CurrentToken.Kind == 3)
            {
                NextToken();
                text += PreviousToken.Value;
            }
        }
        else if (CanExtendHex(text))
        {
            Expect(1);
            text += PreviousToken.Value;
            flag = true;
        }
        else
        {
            ReportSyntaxError(61);
        }
        // After a kind-3 run or an error, one kind-1 token may still be appended if it passes
        // CanExtendHex, so at most one kind-1 token is ever added; for example a 4-character text
        // followed by a 3-character token of allowed characters reaches 7 and is accepted.
        if (!flag && CanExtendHex(text))
        {
            Expect(1);
            text += PreviousToken.Value;
        }
    }

    /// <summary>
    /// Entry point; a parser instance reads its token source once, and Result holds the parsed
    /// document afterwards.
    /// </summary>
    public void Parse()
    {
        // The empty-valued starting token gives PreviousToken a non-null token with empty text
        // after the first NextToken.
        CurrentToken = new Token();
        CurrentToken.Value = string.Empty;
        NextToken();
        ParseDocument();
        // Checks the token after the document; any kind other than 0 logs code 0.
        Expect(0);
    }
}
