/*
 * Turns a function token's subtree into a flat ValueList of FunctionCall values. BuildList walks
 * each sibling chain recursively, one call per token, so stack depth grows with chain length. It
 * turns known token types into percentage or length values and appends them to the current
 * function's arguments. A nested function token starts its own argument list, and that call is
 * flushed into the list when its child chain ends. For F(a, G(b), c) the list becomes [G(b), F(a,
 * c)]: the nested call is added first and is not one of F's arguments.
 */
using System.Collections.Generic;

internal sealed class ExpressionTreeBuilder : ErrorFactory
{
    public override string GetLabel()
    {
        return StringTable5.Lookup(-844755432);
    }

    public override ValueKind3 GetCategory()
    {
        return ValueKind3.Expression;
    }

    public override bool IsLeaf()
    {
        return false;
    }

    public override CssValue Parse(Token4 token, ParseContext context)
    {
        // Only a top-level function token produces calls; any other token yields the default list
        // holding None.
        if (token.GetTokenType() == 41)
        {
            ValueList list = new ValueList();
            BuildList(token, list, null, null);
            return list;
        }

        return GetEmptyValue();
    }

    public override CssValue GetEmptyValue()
    {
        return new ValueList(new CssValue[] { Registry6.Defaults.None });
    }

    private void BuildList(Token4 token, ValueList list, Token4 function, List<CssValue> args)
    {
        // The end of a sibling chain is the point where the function owning that chain is emitted.
        if (token == null)
        {
            FlushFunction(list, function, args);
            return;
        }

        CssValue value = null;
        switch (token.GetTokenType())
        {
            // Type 0 tokens add nothing but still advance to the next sibling.
            case 0:
                break;
            case 13:
                // Type 13 is the only one built as a percentage; the other listed types become
                // LengthValue3 with the unit code paired in each case.
                value = new PercentageValue2(token.GetNumber(), 1);
                break;
            case 14:
                value = new LengthValue3(token.GetDimension(), 1);
                break;
            case 15:
                value = new LengthValue3(token.GetDimension(), 3);
                break;
            case 16:
                value = new LengthValue3(token.GetDimension(), 4);
                break;
            case 17:
                value = new LengthValue3(token.GetDimension(), 5);
                break;
            case 18:
                value = new LengthValue3(token.GetDimension(), 8);
                break;
            case 19:
                value = new LengthValue3(token.GetDimension(), 6);
                break;
            case 20:
                value = new LengthValue3(token.GetDimension(), 7);
                break;
            case 21:
                value = new LengthValue3(token.GetDimension(), 9);
                break;
            case 22:
                value = new LengthValue3(token.GetDimension(), 10);
                break;
            case 23:
                value = new LengthValue3(token.GetDimension(), 2);
                break;
            case 28:
                value = new LengthValue3(token.GetDimension(), 11);
                break;
            case 41:
                // The children collect into their own argument list tied to this function token,
                // so later siblings keep collecting into the enclosing function's arguments.
                BuildList(token.GetFirstChild(), list, token, new List<CssValue>());
                break;
            case 48:
                value = new LengthValue3(token.GetDimension(), 19);
                break;
            case 49:
                value = new LengthValue3(token.GetDimension(), 20);
                break;
            default:
                // Any token type not listed aborts the whole parse with an exception.
                throw ParseErrors.UnexpectedToken(token.GetTokenType());
        }

        // Values seen outside any function token are kept in args but discarded, because no call
        // is emitted without a function.
        if (value != null)
        {
            if (args == null)
            {
                args = new List<CssValue>();
            }

            args.Add(value);
        }

        // The function and its argument list are carried along, so every sibling in the chain
        // collects into the same call.
        BuildList(token.GetNextSibling(), list, function, args);
    }

    private void FlushFunction(ValueList list, Token4 function, List<CssValue> args)
    {
        if (function == null)
        {
            return;
        }

        // A function with no collected values, such as one with only nested calls or type 0
        // children, is dropped rather than emitted as an empty call.
        if (args == null || args.Count == 0)
        {
            return;
        }

        FunctionCall call = new FunctionCall(function.GetFunctionName(), args.ToArray());
        if (list == null)
        {
            list = new ValueList();
        }

        list.Add(call);
        // Clearing the arguments after copying them into the call keeps a repeated flush of the
        // same list from adding them again.
        args.Clear();
    }
}
