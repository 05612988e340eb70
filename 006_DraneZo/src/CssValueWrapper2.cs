/*
 * Represents the negation of one CSS value. The operand is kept in inner, exposed as a one-item
 * Values list, and written out as CSS text. Resolve resolves the operand first, then folds the
 * sign into a length, cancels a double negation, or wraps the resolved operand again.
 */
using System.IO;
using System.Runtime.CompilerServices;
using System;

internal sealed class CssValueWrapper2 : OperatorHolderBase
{
    private CssValue2 inner;

    public CssValueWrapper2(CssValue2 value) : base(CssRuleKind.Negate)
    {
        // The operand passes through CssValue2.fnif before it is stored, so GetInner returns that
        // result rather than the raw argument.
        SetInner(CssValue2.fnif(value));
    }

    internal CssValue2 GetInner()
    {
        return inner;
    }

    private void SetInner(CssValue2 value)
    {
        inner = value;
    }

    public override ReadOnlyItems Values
    {
        get
        {
            return new(new CssValue2[] { GetInner() });
        }
    }

    public override string CSSText
    {
        get
        {
            using var stringWriter = new StringWriter();
            stringWriter.Write(StringDecoder2.GetString(1580384012));
            // An IValueSource operand with more than one value is placed between two bracketing
            // strings so the sign covers the whole list. A single value follows the prefix
            // directly.
            if (GetInner() is IValueSource listOfExpressions && listOfExpressions.Values.Count > 1)
            {
            	stringWriter.Write(StringDecoder2.GetString(1580704169) + GetInner().CSSText + StringDecoder2.GetString(1580704161));
            }
            else
            {
            	stringWriter.Write(GetInner().CSSText);
            }
            var result = stringWriter.GetStringBuilder().ToString();
            return result;
        }
        set
        {
            throw new NotSupportedException();
        }
    }

    public override CssValue2 Resolve(EvaluationContext context, EvaluationOptions callback)
    {
        var evaluatedResult = GetInner().Resolve(context, callback);

        if (evaluatedResult is LengthValue3)
        {
            var unaryResult = (LengthValue3)evaluatedResult;
            // Negates the ComputeFontSize result and keeps the primitive type, so a resolved 12
            // becomes -12 in the same unit and no wrapper is left.
            return new LengthValue3(-unaryResult.ComputeFontSize(), unaryResult.GetPrimitiveType());
        }

        // When the result is itself a negation, the two cancel and the operand of that negation is
        // returned.
        if (evaluatedResult is CssValueWrapper2)
        {
            return ((CssValueWrapper2)evaluatedResult).GetInner();
        }

        return new CssValueWrapper2(evaluatedResult);
    }
}
