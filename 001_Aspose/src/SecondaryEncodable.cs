/*
 * Holds a required ObjectIdentifier and BodyBlock pair and encodes it through Open as a DER
 * sequence, left value first. The static factories return an existing SecondaryEncodable unchanged
 * and otherwise build one from an Asn1Collection made from an object, a CellRangeExpression or an
 * expression; FromObject maps null to null, while FromExpression throws on null and returns null
 * when Asn1Collection.FromItem gives null.
 */
using System;

internal sealed partial class SecondaryEncodable : WritableContent
{
    private readonly ObjectIdentifier leftValue;
    private readonly BodyBlock rightValue;
    public SecondaryEncodable(ObjectIdentifier builtInFunction, BodyBlock functionCountRule)
    {
        // Both parts are required; null for either throws ArgumentNullException with a message
        // from StringTable.
        leftValue = builtInFunction ?? throw new ArgumentNullException(StringTable.xjd(-301972423));
        rightValue = functionCountRule ?? throw new ArgumentNullException(StringTable.xjd(-301972426));
    }

    public static SecondaryEncodable FromObject(object objectToTest)
    {
        if (objectToTest == null)
        {
            return null;
        }

        var builtInFunctionCountRuleExpressionView = objectToTest as SecondaryEncodable;
        if (builtInFunctionCountRuleExpressionView != null)
        {
            return builtInFunctionCountRuleExpressionView;
        }

        return new SecondaryEncodable(Asn1Collection.FromObject(objectToTest));
    }

    public static SecondaryEncodable FromSource(CellRangeExpression xlsxBuiltInFunctionCountRuleElement, bool isAbsolute)
    {
        return new SecondaryEncodable(Asn1Collection.FromStream(xlsxBuiltInFunctionCountRuleElement, isAbsolute));
    }

    public static SecondaryEncodable FromExpression(WritableContent expressionToTest)
    {
        if (expressionToTest == null)
        {
            throw new ArgumentNullException(StringTable.xjd(-301972459));
        }

        if (expressionToTest is SecondaryEncodable builtInFunctionCountRuleExpressionView)
        {
            return builtInFunctionCountRuleExpressionView;
        }

        var builtInFunctionCountRuleExpression = Asn1Collection.FromItem(expressionToTest);
        if (builtInFunctionCountRuleExpression != null)
        {
            return new SecondaryEncodable(builtInFunctionCountRuleExpression);
        }

        return null;
    }

    public static SecondaryEncodable FromSourceValue(CellRangeExpression xlsxConditionalFormattingCfRuleElement, bool isBackwardsCompatible)
    {
        // Unlike FromSource this goes through Asn1Collection.FromStreamOptional, passing the flag
        // on.
        return new SecondaryEncodable(Asn1Collection.FromStreamOptional(xlsxConditionalFormattingCfRuleElement, isBackwardsCompatible));
    }

    public ObjectIdentifier GetLeftValue()
    {
        return leftValue;
    }

    public BodyBlock GetRightValue()
    {
        return rightValue;
    }

    /// <summary>
    /// A new DerSequence is built on each call, left value then right value.
    /// </summary>
    public override BinaryObject Open()
    {
        return new DerSequence(leftValue, rightValue);
    }
}
