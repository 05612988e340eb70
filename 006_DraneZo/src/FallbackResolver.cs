/// <summary>
/// Evaluates a binary expression as a fallback. The left operand is evaluated first, and when
/// BigNumberHelper reports its value empty, the right side supplies the result instead. The right
/// side is prepared once, in the constructor: a Directive becomes a parsed literal, and anything
/// else becomes a child expression.
/// </summary>
internal sealed class FallbackResolver : ExpressionBase
{
    private readonly ExpressionBase left;
    private readonly ExpressionBase rightExpression;
    private readonly ScriptValue2 rightLiteral;

    public FallbackResolver (BinaryExpression2 content) : base(content)
    {
        left = ExpressionBase.Create(content.GetLeft());

        var attr = content.GetRight() as Directive;
        if (attr != null)
        {
            rightLiteral = LiteralExpression.ParseLiteral(attr);
        }
        else
        {
            rightExpression = ExpressionBase.Create(content.GetRight());
        }
    }

    public override ScriptValue2 Evaluate(EvaluationContext2 a)
    {
        // Evaluate marks this node as current in the context before resolving; EvaluateCore
        // resolves without that step.
        a.SetCurrent(node);
        return Resolve(a);
    }

    protected override object EvaluateCore(EvaluationContext2 a)
    {
        return Resolve(a);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
    private ScriptValue2 Resolve(EvaluationContext2 element)
    {
        ScriptValue2 obj = this.left.Evaluate(element);
        if (BigNumberHelper.IsEmpty(obj))
        {
            // The right expression is evaluated only when the left value is empty, so it costs
            // nothing otherwise. A literal is returned as is.
            return rightLiteral != null ? rightLiteral : this.rightExpression.Evaluate(element);
        }

        return obj;
    }
}
