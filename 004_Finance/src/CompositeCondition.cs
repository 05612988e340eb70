/// <summary>
/// Combines two selectors under a logical operator so that a string value or a file entry can be
/// tested against both. AND and OR evaluate the right side only when the left result leaves the
/// answer open. SetRightOperand keeps the operator and the right operand consistent, and ToString
/// renders the pair in parentheses.
/// </summary>
internal sealed class CompositeCondition : SelectorBase
{

    internal LogicalOperator logicalOperator = LogicalOperator.NONE;

    internal SelectorBase leftOperand = null;

    private SelectorBase rightOperand = null;

    internal SelectorBase GetRightOperand()
    {
        return rightOperand;
    }

    /// <summary>
    /// Null resets the operator to NONE. A non-null value while the operator is NONE sets it to
    /// AND, and an operator already chosen is kept.
    /// </summary>
    internal void SetRightOperand(SelectorBase value)
    {
        rightOperand = value;
        if (value == null) this.logicalOperator = LogicalOperator.NONE;
        else if (this.logicalOperator == LogicalOperator.NONE) this.logicalOperator = LogicalOperator.AND;
    }

    internal override bool Matches(string value)
    {
        // The left operand is evaluated first and must be set. AND skips the right side when this
        // is false, OR skips it when true, and XOR always evaluates both.
        bool result = leftOperand.Matches(value);
        switch (logicalOperator)
        {
            case LogicalOperator.AND:
            {
                if (result)
                {
                    result = GetRightOperand().Matches(value);
                }
                break;
            }

            case LogicalOperator.OR:
            {
                if (!result)
                {
                    result = GetRightOperand().Matches(value);
                }
                break;
            }

            case LogicalOperator.XOR:
            {
                result = result ^ GetRightOperand().Matches(value);
                break;
            }

            default:
            {
                throw new System.ArgumentException(StringTable2.fmp(1901452262));
            }

        }
        return result;
    }

    public override string ToString()
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        // For operands whose text is x and y under AND this gives (x AND y), and a null operand is
        // replaced by a string-table placeholder.
        builder.Append('(').Append(leftOperand != null ? leftOperand.ToString() : StringTable2.fmp(1901452184)).Append(' ').Append(logicalOperator.ToString()).Append(' ').Append(GetRightOperand() != 
            null ? GetRightOperand().ToString() : StringTable2.fmp(1901452184)).Append(')');
        return builder.ToString();
    }

    /// <summary>
    /// Same evaluation applied to a file entry, except that with no default branch an operator of
    /// NONE returns the left result instead of throwing.
    /// </summary>
    internal override bool Matches(FileEntry entry)
    {
        bool result = leftOperand.Matches(entry);
        switch (logicalOperator)
        {
            case LogicalOperator.AND:
            {
                if (result)
                {
                    result = GetRightOperand().Matches(entry);
                }
                break;
            }

            case LogicalOperator.OR:
            {
                if (!result)
                {
                    result = GetRightOperand().Matches(entry);
                }
                break;
            }

            case LogicalOperator.XOR:
            {
                result = result ^ GetRightOperand().Matches(entry);
                break;
            }

        }
        return result;
    }

}
