/*
 * Turns literal tokens into script values. CreateFor caches the parsed value on the directive. It
 * wraps a fixed value in an OwnerValueHolder, and for other tokens returns a LiteralExpression
 * that computes the value on evaluation. At evaluation, regular expression tokens build a RegExp
 * object from a cached or freshly built Regex. All other tokens convert the directive's raw value.
 */
using System;
using System.Numerics;
using System.Text.RegularExpressions;

/// <summary>
/// Evaluates literal tokens.
/// </summary>
internal sealed partial class LiteralExpression : ExpressionBase
{
    // Keep an object which is only equal to itself.
    private static readonly object NoValue = new object();

    internal static ExpressionBase CreateFor(Directive directive)
    {
        // A cached value is reused. Tokens without a fixed value get the NoValue marker, which is
        // stored so parsing is not repeated and which fails the ScriptValue2 cast, selecting
        // LiteralExpression.
        object value = directive.GetCachedValue() ?? ParseLiteral(directive) ?? NoValue;
        directive.SetCachedValue(value);
        ScriptValue2 scriptValue = value as ScriptValue2;
        if (scriptValue != null)
        {
            return new OwnerValueHolder(directive, scriptValue);
        }
        return new LiteralExpression(directive);
    }

    internal static ScriptValue2 ParseLiteral(Directive directive)
    {
        switch (directive.Kind())
        {
            case TokenKind4.BooleanLiteral:
                {
                    return directive.AsBoolean().Value
                        ? CachedBoolean.True
                        : CachedBoolean.False;
                }
            case TokenKind4.NullLiteral:
                { return ScriptValue2.Null; }
            case TokenKind4.NumericLiteral:
                {
                    // Whole numbers are stored as int: 3.0 becomes int 3, while 3.5 stays double.
                    // -0.0 compares equal to 0, so the bit check keeps it as a double and
                    // preserves its sign.
                    var v = (double)directive.Value();
                    int vi = (int)v;
                    return v != vi || (vi == 0 && BitConverter.DoubleToInt64Bits(v) == CachedNumber.NegativeZeroBits)
                        ? CachedNumber.Create(v)
                        : CachedNumber.Create(vi);
                }
            case TokenKind4.StringLiteral:
                {
                    return InternedText.FromString((string)directive.Value());
                }
            case TokenKind4.BigIntLiteral:
                {
                    return BigIntValues.Create((BigInteger)directive.Value());
                }
            // These kinds have no value fixed at parse time, so null is returned.
            case TokenKind4.EOF:
            case TokenKind4.Identifier:
            case TokenKind4.Keyword:
            case TokenKind4.Punctuator:
            case TokenKind4.RegularExpression:
            case TokenKind4.Template:
            default:
                return null;
        }
    }

    public override ScriptValue2 Evaluate(EvaluationContext2 context)
    {
        // Evaluate records the current node before computing the value, and EvaluateCore skips
        // that step.
        context.SetCurrentNode(Node);
        return GetValue(context);
    }

    protected override object EvaluateCore(EvaluationContext2 context)
    {
        return GetValue(context);
    }

    private ScriptValue2 GetValue(EvaluationContext2 context)
    {
        var directive = (Directive)(object)Node;
        if (directive.Kind() == TokenKind4.RegularExpression)
        {
            var entry = (ResourceEntry7)(object)directive;
            SearchPattern pattern = entry.GetLayout();
            // A pattern that is not a regex is reported through ThrowHelper2, with the pattern
            // source in the message.
            if (pattern.IsRegex())
            {
                // A Regex cached on the entry is preferred over building one from the pattern.
                Regex regex = entry.GetCachedValue() as Regex ?? pattern.GetRegex();
                return context.Engine.GetRealm().GetIntrinsics().GetRegExp().Construct(
                    regex,
                    entry.GetOwner().GetPattern(),
                    entry.GetOwner().GetFlags(),
                    pattern);
            }
            ThrowHelper2.ThrowError(context.Engine.GetRealm(), string.Format(StringDecoder2.GetString(1579511325), pattern.GetSource().AsText()));
        }
        return ScriptValue2.FromObject(context.Engine, directive.Value());
    }
}
