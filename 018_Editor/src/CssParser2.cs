using System;
using System.Collections.Generic;

/// <summary>
///  CSS parser
/// </summary>
internal static class CssParser2
{
    /// <summary>
    /// Consumes list of rules from already parsed component values
    /// </summary>
    /// <param name="tokenizer">Component value reader</param>
    /// <returns>Returns list of rules</returns>
    internal static List<CssNode> ParseStylesheet(ComponentValueReader tokenizer)
    {
        // The returned list holds at-rules and qualified rules in source order; whitespace values
        // between rules are dropped.
        List<CssNode> retVal = new List<CssNode>();

        while (!tokenizer.IsAtEnd())
        {
            ComponentValue token = tokenizer.Consume();
            // A null value from the reader ends parsing early with the rules gathered so far.
            if (token == null)
            {
                return retVal;
            }

            if (token.GetKind() == ComponentValue.BlockKind.Token && token.GetToken().Kind == CssTokenKind.AtKeywordToken)
            {
                // The at-keyword is pushed back because ConsumeAtRule reads the keyword itself as
                // its first value.
                tokenizer.Rewind(1);
                SelectorBlock rule = ConsumeAtRule(tokenizer);
                if (rule != null)
                {
                    retVal.Add(rule);
                }
            }
            else if (token.GetKind() != ComponentValue.BlockKind.Token || token.GetToken().Kind != CssTokenKind.WhitespaceToken)
            {
                // Any value other than whitespace starts a qualified rule, so the value is pushed
                // back to become the first part of its prelude.
                tokenizer.Rewind(1);
                DeclarationBlock2 declaration = ConsumeQualifiedRule(tokenizer);
                if (declaration != null)
                {
                    retVal.Add(declaration);
                }
            }
        }

        return retVal;
    }

    /// <summary>
    /// Consumes list of component values
    /// </summary>
    /// <param name="tokenizer">Tokenizer</param>
    /// <returns>Returns list of component values</returns>
    internal static List<ComponentValue> ParseComponentValues(TokenReader tokenizer)
    {
        List<ComponentValue> retVal = new List<ComponentValue>();
        while (!tokenizer.AtEnd())
        {
            ComponentValue value = ParseComponentValue(tokenizer);
            if (value != null)
            {
                retVal.Add(value);
            }
        }

        return retVal;
    }

    /// <summary>
    /// Consume list of top-level rules
    /// </summary>
    /// <param name="tokenizer">Tokenizer</param>
    /// <returns>Returns list of rules</returns>
    internal static List<CssNode> ParseRuleList(TokenReader tokenizer)
    {
        return ConsumeRules(tokenizer, true);
    }

    /// <summary>
    /// Consume list of rules
    /// </summary>
    /// <param name="tokenizer">Tokenizer</param>
    /// <param name="isTopLevel">Whether CDO and CDC tokens are skipped</param>
    /// <returns>Returns list of rules</returns>
    private static List<CssNode> ConsumeRules(TokenReader tokenizer, bool isTopLevel)
    {
        List<CssNode> retVal = new List<CssNode>();
        while (!tokenizer.AtEnd())
        {
            Token token = tokenizer.Read();
            if (token is EofInput)
            {
                return retVal;
            }

            if (token is WhitespaceNode)
            {
                continue;
            }

            // At top level CDO and CDC tokens are skipped; in a nested list they start a qualified
            // rule instead.
            if (token.Kind == CssTokenKind.CdcToken || token.Kind == CssTokenKind.CdoToken)
            {
                if (!isTopLevel)
                {
                    tokenizer.Rewind(1);
                    DeclarationBlock2 rule = ConsumeQualifiedRule(tokenizer);
                    if (rule != null)
                    {
                        retVal.Add(rule);
                    }
                }
            }
            else if (token.Kind == CssTokenKind.AtKeywordToken)
            {
                tokenizer.Rewind(1);
                SelectorBlock rule = ConsumeAtRule(tokenizer);
                if (rule != null)
                {
                    retVal.Add(rule);
                }
            }
            else
            {
                tokenizer.Rewind(1);
                DeclarationBlock2 rule = ConsumeQualifiedRule(tokenizer);
                if (rule != null)
                {
                    retVal.Add(rule);
                }
            }
        }

        return retVal;
    }

    /// <summary>
    /// Consumes qualified rule
    /// </summary>
    /// <param name="tokenizer">Tokenizer</param>
    /// <returns>Returns qualified rule</returns>
    private static DeclarationBlock2 ConsumeQualifiedRule(TokenReader tokenizer)
    {
        DeclarationBlock2 rule = new DeclarationBlock2();
        while (true)
        {
            // Reaching end of input before an opening curly bracket discards the rule, so a
            // prelude without a block yields null.
            Token token = tokenizer.Read();
            if (token is EofInput)
            {
                return null;
            }

            if (token.Kind == CssTokenKind.OpeningCurlyBracketToken)
            {
                // ConsumeSimpleBlock expects the reader positioned on the opening bracket, which
                // Read has just consumed.
                ValueChain block = ConsumeSimpleBlock(tokenizer);
                rule.SetHeader(block);

                return rule;
            }

            // The token goes back so ParseComponentValue can turn a bracket or function into a
            // nested value.
            tokenizer.Rewind(1);
            ComponentValue value = ParseComponentValue(tokenizer);
            rule.Prelude.Add(value);
        }
    }

    /// <summary>
    /// Consumes qualified rule from already parsed component values
    /// </summary>
    /// <param name="tokenizer">Component value reader</param>
    /// <returns>Returns qualified rule</returns>
    private static DeclarationBlock2 ConsumeQualifiedRule(ComponentValueReader tokenizer)
    {
        // Unlike the token overload, running out of values here returns the rule with its prelude
        // and no block, not null.
        DeclarationBlock2 rule = new DeclarationBlock2();
        while (!tokenizer.IsAtEnd())
        {
            ComponentValue value = tokenizer.Consume();
            if (value == null)
            {
                return null;
            }

            if (value.GetKind() == ComponentValue.BlockKind.SimpleBlock
                && value.GetSimpleBlock().Start().Kind == CssTokenKind.OpeningCurlyBracketToken)
            {
                rule.SetHeader(value.GetSimpleBlock());
                return rule;
            }

            rule.Prelude.Add(value);
        }

        return rule;
    }

    /// <summary>
    /// Consume simple block
    /// </summary>
    /// <param name="tokenizer">Tokenizer</param>
    /// <returns>Simple block</returns>
    /// <exception cref="ArgumentException">Thrown if current token is not an opening bracket</exception>
    private static ValueChain ConsumeSimpleBlock(TokenReader tokenizer)
    {
        // The opening bracket must be the current token; the caller reads it before calling.
        Token current = tokenizer.Current();
        if (current.Kind != CssTokenKind.OpeningCurlyBracketToken
            && current.Kind != CssTokenKind.OpeningRoundBracketToken
            && current.Kind != CssTokenKind.OpeningSquareBracketToken)
        {
            throw new ArgumentException("Incorrect function");
        }

        CssTokenKind ending = ConvertToOppositeToken(current.Kind);

        ValueChain retVal = new ValueChain((PunctuatorToken)current);
        while (!tokenizer.AtEnd())
        {
            Token token = tokenizer.Read();
            // Only the bracket matching the opener closes the block; other closing brackets become
            // ordinary parts of it.
            if (token.Kind == ending)
            {
                retVal.SetEnd((PunctuatorToken)token);
                return retVal;
            }

            // An unclosed block at end of input is returned without an end token.
            if (token is EofInput)
            {
                return retVal;
            }

            tokenizer.Rewind(1);
            ComponentValue value = ParseComponentValue(tokenizer);
            retVal.Parts().Add(value);
        }

        return retVal;
    }

    /// <summary>
    /// Consume @-rule
    /// </summary>
    /// <param name="tokenizer">Tokenizer</param>
    /// <returns>@-rule</returns>
    /// <exception cref="ArgumentException">Thrown if current token is not an at-keyword</exception>
    private static SelectorBlock ConsumeAtRule(TokenReader tokenizer)
    {
        TokenSelector word = tokenizer.Read() as TokenSelector;
        if (word == null)
        {
            throw new ArgumentException(StringResolver.Resolve(-1069035189));
        }

        SelectorBlock retVal = new SelectorBlock(word);
        while (true)
        {
            Token token = tokenizer.Read();
            if (token is EofInput)
            {
                // An at-rule cut off by end of input is kept with whatever prelude it has.
                return retVal;
            }

            if (token.Kind == CssTokenKind.OpeningCurlyBracketToken)
            {
                ValueChain block = ConsumeSimpleBlock(tokenizer);
                retVal.Body(block);
                return retVal;
            }

            // A semicolon ends the at-rule without a block, so the next rule is parsed on its own.
            if (token.Kind == CssTokenKind.SemicolonToken)
            {
                return retVal;
            }

            tokenizer.Rewind(1);
            ComponentValue value = ParseComponentValue(tokenizer);
            retVal.Prelude.Add(value);
        }
    }

    /// <summary>
    /// Consume @-rule from already parsed component values
    /// </summary>
    /// <param name="tokenizer">Component value reader</param>
    /// <returns>@-rule</returns>
    /// <exception cref="ArgumentException">Thrown if current value is not an at-keyword</exception>
    private static SelectorBlock ConsumeAtRule(ComponentValueReader tokenizer)
    {
        // The first value must be an at-keyword token; a value that is not a token makes this
        // lookup fail.
        TokenSelector word = tokenizer.Consume().GetToken() as TokenSelector;
        if (word == null)
        {
            throw new ArgumentException(StringResolver.Resolve(-1069035225));
        }

        SelectorBlock retVal = new SelectorBlock(word);
        while (true)
        {
            ComponentValue value = tokenizer.Consume();
            if (value == null)
            {
                return retVal;
            }

            if (value.GetKind() == ComponentValue.BlockKind.SimpleBlock
                && value.GetSimpleBlock().Start().Kind == CssTokenKind.OpeningCurlyBracketToken)
            {
                retVal.Body(value.GetSimpleBlock());
                return retVal;
            }

            if (value.GetKind() == ComponentValue.BlockKind.Token
                && value.GetToken().Kind == CssTokenKind.SemicolonToken)
            {
                return retVal;
            }

            retVal.Prelude.Add(value);
        }
    }

    /// <summary>
    /// Consume component value
    /// </summary>
    /// <param name="tokenizer">Tokenizer</param>
    /// <returns>Component value</returns>
    internal static ComponentValue ParseComponentValue(TokenReader tokenizer)
    {
        Token token = tokenizer.Read();
        // Any opening bracket or function token starts a nested value that consumes up to its own
        // closing bracket.
        if (token.Kind == CssTokenKind.OpeningCurlyBracketToken
            || token.Kind == CssTokenKind.OpeningRoundBracketToken
            || token.Kind == CssTokenKind.OpeningSquareBracketToken)
        {
            return ComponentValue.FromSimpleBlock(ConsumeSimpleBlock(tokenizer));
        }

        if (token.Kind == CssTokenKind.FunctionToken)
        {
            return ComponentValue.FromFunctionBlock(ConsumeFunction(tokenizer));
        }

        return ComponentValue.FromToken(token);
    }

    /// <summary>
    /// Consumes function
    /// </summary>
    /// <param name="tokenizer">Tokenizer</param>
    /// <returns>CSS function</returns>
    /// <exception cref="ArgumentException">
    /// Thrown if 1) current token is not function token
    /// </exception>
    private static ArgumentList ConsumeFunction(TokenReader tokenizer)
    {
        // The function token is the current token, already read by ParseComponentValue.
        TokenFunction func = tokenizer.Current() as TokenFunction;
        if (func == null)
        {
            throw new ArgumentException("Incorrect function");
        }

        ArgumentList retVal = new ArgumentList(func);
        while (!tokenizer.AtEnd())
        {
            Token token = tokenizer.Read();
            // Only a closing round bracket ends a function; other brackets inside nest as blocks.
            if (token.Kind == CssTokenKind.ClosingRoundBracketToken)
            {
                retVal.SetClosingBracket((PunctuatorToken)token);
                return retVal;
            }

            if (token is EofInput)
            {
                return retVal;
            }

            tokenizer.Rewind(1);
            ComponentValue value = ParseComponentValue(tokenizer);
            retVal.GetArguments().Add(value);
        }

        return retVal;
    }

    /// <summary>
    /// Convert token to opposite token
    /// </summary>
    /// <param name="type">token type</param>
    /// <returns>Returns opposite token</returns>
    /// <exception cref="ArgumentOutOfRangeException">Thrown if bracket is unknown</exception>
    private static CssTokenKind ConvertToOppositeToken(CssTokenKind type)
    {
        // Only opening brackets are accepted; GetMatchingBracket also maps closing brackets back
        // to opening ones.
        switch (type)
        {
            case CssTokenKind.OpeningCurlyBracketToken:
                return CssTokenKind.ClosingCurlyBracketToken;
            case CssTokenKind.OpeningRoundBracketToken:
                return CssTokenKind.ClosingRoundBracketToken;
            case CssTokenKind.OpeningSquareBracketToken:
                return CssTokenKind.ClosingSquareBracketToken;
            default:
                throw new ArgumentOutOfRangeException(nameof(type));
        }
    }

    /// <summary>
    /// Returns the bracket matching the specified opening or closing bracket
    /// </summary>
    /// <param name="type">token type</param>
    /// <returns>Returns matching bracket</returns>
    /// <exception cref="ArgumentOutOfRangeException">Thrown if bracket is unknown</exception>
    internal static CssTokenKind GetMatchingBracket(CssTokenKind type)
    {
        switch (type)
        {
            case CssTokenKind.OpeningCurlyBracketToken:
                return CssTokenKind.ClosingCurlyBracketToken;
            case CssTokenKind.OpeningRoundBracketToken:
                return CssTokenKind.ClosingRoundBracketToken;
            case CssTokenKind.OpeningSquareBracketToken:
                return CssTokenKind.ClosingSquareBracketToken;
            case CssTokenKind.ClosingCurlyBracketToken:
                return CssTokenKind.OpeningCurlyBracketToken;
            case CssTokenKind.ClosingRoundBracketToken:
                return CssTokenKind.OpeningRoundBracketToken;
            case CssTokenKind.ClosingSquareBracketToken:
                return CssTokenKind.OpeningSquareBracketToken;
            default:
                throw new ArgumentOutOfRangeException(nameof(type));
        }
    }

    /// <summary>
    /// Checks that the token neither starts a function nor opens a block
    /// </summary>
    /// <param name="current">token type</param>
    /// <returns><c>true</c> if the token is neither a function nor an opening bracket</returns>
    internal static bool IsNotBlockOpener(CssTokenKind current)
    {
        return !(current == CssTokenKind.OpeningCurlyBracketToken
                 || current == CssTokenKind.OpeningRoundBracketToken
                 || current == CssTokenKind.OpeningSquareBracketToken
                 || current == CssTokenKind.FunctionToken);
    }
}
