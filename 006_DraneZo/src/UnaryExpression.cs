internal partial class UnaryExpression : Expression
{
    private UnaryOperator operatorKind;

    private Expression operand;

    private bool isPrefix;

    /// <summary>
    /// The setters are private, so code outside the class cannot change the operator, operand or
    /// prefix flag after construction.
    /// </summary>
    protected UnaryExpression(NodeType nodeType, UnaryOperator unaryOperator, Expression operandExpression, bool prefix)
      : base(nodeType)
    {
        SetOperator(unaryOperator);
        SetOperand(operandExpression);
        SetIsPrefix(prefix);
    }

    /// <summary>
    /// Dispatches on length and then on the first character before any full comparison.
    /// Single-character text maps straight to Plus, Minus, BitwiseNot or LogicalNot; for example,
    /// "~" gives BitwiseNot.
    /// </summary>
    public static UnaryOperator ParseUnaryOperator(string text)
    {
        if (text != null)
        {
            switch (text.Length)
            {
                case 1:
                    switch (text[0])
                    {
                        case '+':
                            return UnaryOperator.Plus;
                        case '-':
                            return UnaryOperator.Minus;
                        case '~':
                            return UnaryOperator.BitwiseNot;
                        case '!':
                            return UnaryOperator.LogicalNot;
                    }

                    break;
                // Six-character text is compared with the Delete symbol if it starts with 'd' and
                // with the TypeOf symbol if it starts with 't'. These are the same strings
                // ToSymbol returns for those operators.
                case 6:
                    {
                        char c = text[0];
                        if (c != 'd')
                        {
                            if (c == 't' && (text == StringDecoder.cnxq(-1297608294)))
                            {
                                return UnaryOperator.TypeOf;
                            }
                        }
                        else if (text == StringDecoder.cnxq(-1298029363))
                        {
                            return UnaryOperator.Delete;
                        }

                        break;
                    }
                // Two-character text starting with '+' or '-' is compared with the strings
                // ToSymbol gives for Increment and Decrement.
                case 2:
                    switch (text[0])
                    {
                        case '+':
                            if (text == StringDecoder.cnxq(-1297608597))
                            {
                                return UnaryOperator.Increment;
                            }

                            break;
                        case '-':
                            if (text == StringDecoder.cnxq(-1298039450))
                            {
                                return UnaryOperator.Decrement;
                            }

                            break;
                    }

                    break;
                case 4:
                    // Four-character text is compared with the string ToSymbol gives for Void.
                    if (text == StringDecoder.cnxq(-1297608345))
                    {
                        return UnaryOperator.Void;
                    }

                    break;
            }
        }

        // Null and every unmatched text, such as "+++" or "x", reach this throw, and the message
        // ends with the text.
        throw new System.ArgumentOutOfRangeException(StringDecoder.cnxq(-1296770170), StringDecoder.cnxq(-1296770163) + text);
    }

    public static string ToSymbol(UnaryOperator unaryOperator)
    {
        // This is the reverse mapping. An operator with no case, such as a value cast from an
        // undefined integer, throws ArgumentOutOfRangeException.
        switch (unaryOperator)
        {
            case UnaryOperator.Plus:
                return StringDecoder.cnxq(-1297800620);
            case UnaryOperator.Minus:
                return StringDecoder.cnxq(-1297767789);
            case UnaryOperator.BitwiseNot:
                return StringDecoder.cnxq(-1297953047);
            case UnaryOperator.LogicalNot:
                return StringDecoder.cnxq(-1298039532);
            case UnaryOperator.Delete:
                return StringDecoder.cnxq(-1298029363);
            case UnaryOperator.Void:
                return StringDecoder.cnxq(-1297608345);
            case UnaryOperator.TypeOf:
                return StringDecoder.cnxq(-1297608294);
            case UnaryOperator.Increment:
                return StringDecoder.cnxq(-1297608597);
            case UnaryOperator.Decrement:
                return StringDecoder.cnxq(-1298039450);
            default:
                throw new System.ArgumentOutOfRangeException(StringDecoder.cnxq(-1296770196), StringDecoder.cnxq(-1296770163) + unaryOperator.ToString());
        }
    }

    public UnaryOperator GetOperator()
    {
        return operatorKind;
    }

    private void SetOperator(UnaryOperator value)
    {
        operatorKind = value;
    }

    public Expression GetOperand()
    {
        return operand;
    }

    private void SetOperand(Expression value)
    {
        operand = value;
    }

    public bool GetIsPrefix()
    {
        return isPrefix;
    }

    private void SetIsPrefix(bool value)
    {
        isPrefix = value;
    }

    internal override sealed NodeBase __nafa357dae7f8ed63fb095a08(ref lxg.lxh rewriter)
    {
        // Only the operand is given to the rewriter; the operator and prefix flag are not passed.
        return rewriter.dfno((NodeBase)GetOperand());
    }

    protected internal override sealed object __nf27d947b682f64b3a132efbe(kbg visitor)
    {
        // Double dispatch: the visitor's __n4d447aa8aae4bff6df4ecedd receives this node.
        return visitor.__n4d447aa8aae4bff6df4ecedd(this);
    }

    protected virtual UnaryExpression Clone(Expression newOperand)
    {
        // Only the operator and the new operand are passed. Because the method is virtual, derived
        // types can override it to rebuild themselves.
        return new UnaryExpression(GetOperator(), newOperand);
    }

    public UnaryExpression WithOperand(Expression newOperand)
    {
        // When != reports the same operand, this node is returned unchanged, so a rewrite that
        // changes nothing keeps node identity.
        if (newOperand != GetOperand())
        {
            return Clone(newOperand);
        }

        return this;
    }
}
