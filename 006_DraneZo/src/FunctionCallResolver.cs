/*
 * Turns function-call tokens into FunctionCall values and hands every other token to the base
 * ExpressionParserBase. Two function names, both taken from StringTable5, are recognised; each
 * validates its arguments and throws an invalid-function error when they do not fit.
 */
using System.Collections.Generic;

internal class FunctionCallResolver : ExpressionParserBase
{
    /// <summary>
    /// The three helper parsers are created once per resolver and reused on every Resolve call.
    /// </summary>
    private UnimplementedSourceStub _stubParser = new UnimplementedSourceStub();
    private ExpressionParserBase _defaultParser = new ExpressionParserBase();
    private KeywordValueParser _keywordParser = new KeywordValueParser();

    public override CssValue Resolve(Token4 token, ParseContext context)
    {
        // Token type 41 is the only type handled here. The function name is lower-cased, so
        // matching ignores case, and FunctionCall receives the lower-cased name.
        if (token.GetTokenType() == 41)
        {
            var functionName = token.GetText().ToLowerInvariant();
            var argument = token.GetFirstChild();
            var values = new List<CssValue>();

            // For this name, the argument tokens must be first, then a type-0 token, then a second
            // value. The first is parsed as a keyword, the type-0 token is skipped, and the token
            // after it goes to the default parser. Both results must be non-null, or the call
            // throws.
            if (functionName == StringTable5.Lookup(-844953268))
            {
                if (argument.GetNext() == null)
                {
                    throw ErrorFactory.CreateInvalidFunctionError(token.GetText());
                }

                if (argument.GetNext().GetTokenType() != 0)
                {
                    throw ErrorFactory.CreateInvalidFunctionError(token.GetText());
                }

                var first = _keywordParser.ParseValue(argument, context);
                if (first != null)
                {
                    values.Add(first);
                }

                argument = argument.GetNext();

                var second = _defaultParser.Resolve(argument.GetNext(), context);
                if (second != null)
                {
                    values.Add(second);
                }

                if (values.Count != 2)
                {
                    throw ErrorFactory.CreateInvalidFunctionError(token.GetText());
                }
            }
            else if (functionName == StringTable5.Lookup(-844953204))
            {
                var value = _stubParser.Resolve(argument, context);
                if (value == null)
                {
                    throw ErrorFactory.CreateInvalidFunctionError(token.GetText());
                }

                values.Add(value);
            }

            // A type-41 token whose name matches neither branch leaves values empty, so null is
            // returned rather than falling back to base.Resolve.
            return values != null && values.Count > 0
                ? new FunctionCall(functionName, values.ToArray())
                : null;
        }
        return base.Resolve(token, context);
    }
}
