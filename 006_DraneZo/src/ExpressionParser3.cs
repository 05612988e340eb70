/*
 * Parses a chain of measurement tokens by recursive descent, moving `current` forward with Floor
 * and reading each token's kind with GetInt16. ParseList splits on separators, and ParseSum
 * handles + and - between products. ParseProduct handles * and / between factors, and ParseFactor
 * strips leading signs. A nested token is parsed by a fresh parser on token.Invert().
 */
using System;
using System.Collections.Generic;

internal sealed partial class ExpressionParser3
{
    private const short SeparatorToken = 0;
    private const short PlusToken = 1;
    private const short MinusToken = 2;
    private const short MultiplyToken = 3;
    private const short DivideToken = 4;

    private IMeasurement current;

    public ExpressionParser3(IMeasurement token)
    {
        current = token;
    }

    /// <summary>
    /// Always returns a CssValueList3, even when there is one term. Each subtracted product is
    /// wrapped in CssValueWrapper2. Example: a - b * c yields CssValueList3[a,
    /// CssValueWrapper2(CssValueSequence[b, c])].
    /// </summary>
    private CssValue2 ParseSum()
    {
        var terms = new List<CssValue2> { ParseProduct() };
        while (current != null)
        {
            short kind = current.GetInt16();
            if (kind == PlusToken)
            {
                current = current.Floor();
                terms.Add(ParseProduct());
            }
            else if (kind == MinusToken)
            {
                current = current.Floor();
                terms.Add(new CssValueWrapper2(ParseProduct()));
            }
            else
            {
                break;
            }
        }

        return new CssValueList3(terms.ToArray());
    }

    /// <summary>
    /// A single item is returned bare. Otherwise CommaSeparated produces a CssValueList2, and every
    /// other kind produces a CssValueList.
    /// </summary>
    private CssValue2 ParseList(CssRuleKind kind)
    {
        var items = new List<CssValue2>();
        while (current != null)
        {
            items.Add(ParseSum());
            // Stops on the end of input or on any token other than a separator; the separator
            // itself is consumed before the next item.
            if (current == null || current.GetInt16() != SeparatorToken)
            {
                break;
            }

            current = current.Floor();
        }

        if (items.Count == 1)
        {
            return items[0];
        }

        if (kind == CssRuleKind.CommaSeparated)
        {
            return new CssValueList2(items.ToArray());
        }

        return new CssValueList(items.ToArray());
    }

    /// <summary>
    /// Wraps each divisor in SinglePathSegList. The factors are combined into a CssValueSequence
    /// only when there are at least two.
    /// </summary>
    private CssValue2 ParseProduct()
    {
        var factors = new List<CssValue2> { ParseFactor() };
        while (current != null)
        {
            short kind = current.GetInt16();
            if (kind == MultiplyToken)
            {
                current = current.Floor();
                factors.Add(ParseFactor());
            }
            else if (kind == DivideToken)
            {
                current = current.Floor();
                factors.Add(new SinglePathSegList(ParseFactor()));
            }
            else
            {
                break;
            }
        }

        if (factors.Count != 1)
        {
            return new CssValueSequence(factors.ToArray());
        }

        return factors[0];
    }

    /// <summary>
    /// Reaching the end of input here throws InvalidOperationException. A leading + is skipped and
    /// a leading - wraps the rest in CssValueWrapper2, so repeated signs such as "- - x" nest
    /// recursively.
    /// </summary>
    private CssValue2 ParseFactor()
    {
        if (current == null)
        {
            throw new InvalidOperationException();
        }

        short kind = current.GetInt16();
        if (kind == PlusToken)
        {
            current = current.Floor();
            return ParseFactor();
        }

        if (kind == MinusToken)
        {
            current = current.Floor();
            return new CssValueWrapper2(ParseFactor());
        }

        CssValue2 term = ParseTerm();
        // After a term the parser moves on by one token, so a product or sum loop sees the
        // following operator.
        current = current.Floor();
        return term;
    }

    private CssValue2 ParseValue(IMeasurement token)
    {
        // Each numeric kind becomes a LengthValue3 with a fixed unit code. Kind 13 reads an
        // integer and converts it to float, while the others read GetSingle. Any unlisted kind
        // throws through CharUtils.InvalidValue.
        switch (token.GetInt16())
        {
            case 13:
                return new LengthValue3((float)token.GetInt32(), 1);
            case 14:
                return new LengthValue3(token.GetSingle(), 1);
            case 15:
                return new LengthValue3(token.GetSingle(), 3);
            case 16:
                return new LengthValue3(token.GetSingle(), 4);
            case 17:
                return new LengthValue3(token.GetSingle(), 5);
            case 18:
                return new LengthValue3(token.GetSingle(), 8);
            case 19:
                return new LengthValue3(token.GetSingle(), 6);
            case 20:
                return new LengthValue3(token.GetSingle(), 7);
            case 21:
                return new LengthValue3(token.GetSingle(), 9);
            case 22:
                return new LengthValue3(token.GetSingle(), 10);
            case 23:
                return new LengthValue3(token.GetSingle(), 2);
            case 35:
                // The name is lowercased first, so the match against MathConstant.Constants
                // ignores case; an unknown name throws.
                string name = token.GetLabel().ToLowerInvariant();
                if (MathConstant.Constants.ContainsKey(name))
                {
                    return new MathConstant(name);
                }

                throw CharUtils.InvalidValue(token.GetInt16());
            case 48:
                return new LengthValue3(token.GetSingle(), 19);
            case 49:
                return new LengthValue3(token.GetSingle(), 20);
            case 52:
                return new LengthValue3(token.GetSingle(), 31);
            case 53:
                return new LengthValue3(token.GetSingle(), 32);
            case 54:
                return new LengthValue3(token.GetSingle(), 33);
            case 55:
                return new LengthValue3(token.GetSingle(), 34);
            case 65:
                // The nested sequence is parsed starting from ParseSum, so separators inside it
                // are not accepted as list separators.
                var inner = new ExpressionParser3(token.Invert());
                return inner.ParseSum();
            default:
                throw CharUtils.InvalidValue(token.GetInt16());
        }
    }
}
