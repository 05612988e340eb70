/*
 * Resolves a switch node: Initialize builds the condition table from the node's items and parses
 * its selector, and Emit evaluates that selector and resolves it through the table, so Initialize
 * must run first.
 */
using System;

internal sealed class SessionRequestHandler : WrapperBase<SwitchNode>
{
    private ConditionTable conditionTable;
    private ExpressionBase selectorExpression;
    protected override void Initialize(EvaluationContext2 context)
    {
        conditionTable = new ConditionTable(Node.GetItems());
        selectorExpression = ExpressionBase.Parse(Node.GetSelector());
    }
    protected override GraphicsState6 Emit(EvaluationContext2 context)
    {
        ScriptValue2 selector = selectorExpression.Evaluate(context);
        GraphicsState6 state = conditionTable.Resolve(context, selector);
        if (state.mode == ResultKind2.Unmatched)
        {
            // An unmatched result becomes Matched when the identifier equals the fill's name by
            // ordinal comparison; with no fill, a null identifier also matches.
            if (String.Equals(context.Identifier, (Node.GetFill() != null) ? Node.GetFill().GetName() : null, StringComparison.Ordinal))
            {
                return new GraphicsState6(ResultKind2.Matched, state.payload, (PropertyBagBase)properties);
            }
        }
        return state;
    }
}
