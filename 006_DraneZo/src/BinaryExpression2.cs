/*
 * Represents a binary expression node that holds an operator and two operand nodes, and converts
 * operators between source text and BinaryOperator3 values. ParseOperator resolves single
 * characters through a switch and other text by comparing it with decoded strings. GetOperatorText
 * goes the other way. The constructor stores the operator and operands through private setters,
 * and inlined getters read them back. ReplaceOperands returns the same instance when neither
 * operand changed, and otherwise calls the virtual Rebuild.
 */
using System;
using System.Runtime.CompilerServices;
internal partial class BinaryExpression2 : ListBackedPropertyHost
{
    /// <summary>
    /// Chosen at construction and read through GetOperator; Rebuild copies it into every
    /// replacement node.
    /// </summary>
    private BinaryOperator3 operatorValue;
    /// <summary>
    /// Operand nodes; ReplaceOperands compares them by reference to decide whether a new node is
    /// needed.
    /// </summary>
    private ListBackedPropertyHost left;
    private ListBackedPropertyHost right;
    /// <summary>
    /// The node kind goes to the base class, and the operator and both operands are stored through
    /// the private setters; the operands are not checked for null here.
    /// </summary>
    protected BinaryExpression2(NodeKind5 kind, BinaryOperator3 op, ListBackedPropertyHost left, ListBackedPropertyHost right)
        : base(kind)
    {
        SetOperator(op);
        SetLeft(left);
        SetRight(right);
    }
    /// <summary>
    /// A one-character string goes only to the switch, so a character matching none of its cases
    /// skips the else-if chain and reaches the throw. Strings of any other length, and null, are
    /// compared in turn with the decoded texts, and the first match wins.
    /// </summary>
    public static BinaryOperator3 ParseOperator(string javaScriptSyntax)
    {
        if (javaScriptSyntax != null && javaScriptSyntax.Length == 1)
        {
            switch (javaScriptSyntax[0])
            {
                case '+':
                    return BinaryOperator3.Plus;
                case '-':
                    return BinaryOperator3.Minus;
                case '*':
                    return BinaryOperator3.Times;
                case '/':
                    return BinaryOperator3.Divide;
                case '%':
                    return BinaryOperator3.Modulo;
                case '>':
                    return BinaryOperator3.Greater;
                case '<':
                    return BinaryOperator3.Less;
                case '&':
                    return BinaryOperator3.BitwiseAnd;
                case '|':
                    return BinaryOperator3.BitwiseOr;
                case '^':
                    return BinaryOperator3.BitwiseXor;
            }
        }
        else if (javaScriptSyntax == StringDecoder2.GetString(1580580676))
        {
            return BinaryOperator3.Equal;
        }
        else if (javaScriptSyntax == StringDecoder2.GetString(1580708109))
        {
            return BinaryOperator3.NotEqual;
        }
        else if (javaScriptSyntax == StringDecoder2.GetString(1580385062))
        {
            return BinaryOperator3.GreaterOrEqual;
        }
        else if (javaScriptSyntax == StringDecoder2.GetString(1580385081))
        {
            return BinaryOperator3.LessOrEqual;
        }
        else if (javaScriptSyntax == StringDecoder2.GetString(1580580703))
        {
            return BinaryOperator3.StrictlyEqual;
        }
        else if (javaScriptSyntax == StringDecoder2.GetString(1580880611))
        {
            return BinaryOperator3.StrictlyNotEqual;
        }
        else if (javaScriptSyntax == StringDecoder2.GetString(1580250660))
        {
            return BinaryOperator3.LeftShift;
        }
        else if (javaScriptSyntax == StringDecoder2.GetString(1580290562))
        {
            return BinaryOperator3.RightShift;
        }
        else if (javaScriptSyntax == StringDecoder2.GetString(1580880554))
        {
            return BinaryOperator3.UnsignedRightShift;
        }
        else if (javaScriptSyntax == StringDecoder2.GetString(1580880424))
        {
            return BinaryOperator3.InstanceOf;
        }
        else if (javaScriptSyntax == StringDecoder2.GetString(1580723035))
        {
            return BinaryOperator3.In;
        }
        else if (javaScriptSyntax == StringDecoder2.GetString(1580880587))
        {
            return BinaryOperator3.LogicalAnd;
        }
        else if (javaScriptSyntax == StringDecoder2.GetString(1580880578))
        {
            return BinaryOperator3.LogicalOr;
        }
        else if (javaScriptSyntax == StringDecoder2.GetString(1580264560))
        {
            return BinaryOperator3.Exponentiation;
        }
        else if (javaScriptSyntax == StringDecoder2.GetString(1581071361))
        {
            return BinaryOperator3.NullishCoalescing;
        }
        // Reached for unrecognised text of any length, including a one-character string outside
        // the switch; the rejected text is passed as the exception's actual value.
        throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1579553157), javaScriptSyntax, StringDecoder2.GetString(1579553182));
    }
    /// <summary>
    /// Maps each named operator to one decoded string; any other value, such as an undefined
    /// integer cast to the enum, throws.
    /// </summary>
    public static string GetOperatorText(BinaryOperator3 op)
    {
        switch (op)
        {
            case BinaryOperator3.Plus:
                return StringDecoder2.GetString(1580665414);
            case BinaryOperator3.Minus:
                return StringDecoder2.GetString(1580698598);
            case BinaryOperator3.Times:
                return StringDecoder2.GetString(1580707054);
            case BinaryOperator3.Divide:
                return StringDecoder2.GetString(1580711127);
            case BinaryOperator3.Modulo:
                return StringDecoder2.GetString(1580711229);
            case BinaryOperator3.Equal:
                return StringDecoder2.GetString(1580580676);
            case BinaryOperator3.NotEqual:
                return StringDecoder2.GetString(1580708109);
            case BinaryOperator3.Greater:
                return StringDecoder2.GetString(1580706472);
            case BinaryOperator3.GreaterOrEqual:
                return StringDecoder2.GetString(1580385062);
            case BinaryOperator3.Less:
                return StringDecoder2.GetString(1580706448);
            case BinaryOperator3.LessOrEqual:
                return StringDecoder2.GetString(1580385081);
            case BinaryOperator3.StrictlyEqual:
                return StringDecoder2.GetString(1580580703);
            case BinaryOperator3.StrictlyNotEqual:
                return StringDecoder2.GetString(1580880611);
            case BinaryOperator3.BitwiseAnd:
                return StringDecoder2.GetString(1580707030);
            case BinaryOperator3.BitwiseOr:
                return StringDecoder2.GetString(1580589739);
            case BinaryOperator3.BitwiseXor:
                return StringDecoder2.GetString(1580711866);
            case BinaryOperator3.LeftShift:
                return StringDecoder2.GetString(1580250660);
            case BinaryOperator3.RightShift:
                return StringDecoder2.GetString(1580290562);
            case BinaryOperator3.UnsignedRightShift:
                return StringDecoder2.GetString(1580880554);
            case BinaryOperator3.InstanceOf:
                return StringDecoder2.GetString(1580880424);
            case BinaryOperator3.In:
                return StringDecoder2.GetString(1580723035);
            case BinaryOperator3.LogicalAnd:
                return StringDecoder2.GetString(1580880587);
            case BinaryOperator3.LogicalOr:
                return StringDecoder2.GetString(1580880578);
            case BinaryOperator3.Exponentiation:
                return StringDecoder2.GetString(1580264560);
            case BinaryOperator3.NullishCoalescing:
                return StringDecoder2.GetString(1581071361);
            default:
                throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1579553215), op, StringDecoder2.GetString(1579553182));
        }
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal BinaryOperator3 GetOperator()
    {
        return operatorValue;
    }
    private void SetOperator(BinaryOperator3 op)
    {
        operatorValue = op;
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal ListBackedPropertyHost GetLeft()
    {
        return left;
    }
    private void SetLeft(ListBackedPropertyHost value)
    {
        left = value;
    }
    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    internal ListBackedPropertyHost GetRight()
    {
        return right;
    }
    private void SetRight(ListBackedPropertyHost value)
    {
        right = value;
    }
    /// <summary>
    /// Being virtual, a subclass override decides what ReplaceOperands returns when an operand
    /// changes; this version keeps the current operator.
    /// </summary>
    protected virtual BinaryExpression2 Rebuild(ListBackedPropertyHost newLeft, ListBackedPropertyHost newRight)
    {
        return new BinaryExpression2(GetOperator(), newLeft, newRight);
    }
    /// <summary>
    /// Hands the two operands to the enumerator, left first, and returns whatever NextPair yields;
    /// because it is sealed, every derived expression uses this operand order.
    /// </summary>
    internal sealed override ElementBase Combine(ref ExpressionContext.NodeEnumerator enumerator)
    {
        return enumerator.NextPair(GetLeft(), GetRight());
    }
    /// <summary>
    /// Dispatches to the visitor's VisitLambda with this node; because it is sealed, subclasses
    /// cannot pick another visit method.
    /// </summary>
    protected internal sealed override object Accept(NodeVisitor visitor)
    {
        return visitor.VisitLambda(this);
    }
    /// <summary>
    /// Returns this instance when both arguments are the exact objects already held, so an
    /// unchanged subtree keeps its identity. The object casts force a reference comparison even if
    /// the operand type defines its own equality operator.
    /// </summary>
    public BinaryExpression2 ReplaceOperands(ListBackedPropertyHost newLeft, ListBackedPropertyHost newRight)
    {
        if ((object)newLeft == GetLeft() && (object)newRight == GetRight())
        {
            return this;
        }
        return Rebuild(newLeft, newRight);
    }
}
