/*
 * Runs a while loop over the wrapped node. Initialize caches the loop label, a resolver for the
 * body and the parsed condition. Emit relies on those fields and re-evaluates the condition before
 * each pass.
 */
using System;

/// <summary>
/// For internal use only.
/// </summary>
internal sealed class ContentStreamReader2 : WrapperBase<WhileStatementNode>
{
    private string label;
    private ResourceResolver6 body;
    private ExpressionBase condition;

    protected override void Initialize(EvaluationContext2 context)
    {
        label = auzy.GetFill() != null ? auzy.GetFill().blsm() : null;
        body = new ResourceResolver6(auzy.Body());
        condition = ExpressionBase.gsjs(auzy.Condition());
    }

    protected override GraphicsState6 Emit(EvaluationContext2 context)
    {
        // This value is returned with Normal mode if the condition fails on the first check, so a
        // loop whose body never runs yields it.
        ScriptValue2 lastValue = ScriptValue2.dpwy;
        GraphicsState6 result;
        while (true)
        {
            if (context.efcq())
                context.efcm.fiul().gnuk(condition.gsjn);

            if (!Checks.gaon(condition.__nae9f593968630850d909212d(context)))
                return new GraphicsState6(ResultKind2.Normal, lastValue, (PropertyBagBase)auzy);

            result = body.Resolve(context);

            if (!result.ggur.dpxc())
                lastValue = result.ggur;

            // Continue starts the next pass when it has no label or names this loop.
            if (result.mode == ResultKind2.Continue &&
                (context.efco == null || string.Equals(context.efco, label, StringComparison.Ordinal)))
                continue;

            if (result.mode == ResultKind2.Break &&
                (context.efco == null || string.Equals(context.efco, label, StringComparison.Ordinal)))
                return new GraphicsState6(ResultKind2.Normal, lastValue, (PropertyBagBase)auzy);

            // Any other non-Normal result leaves the loop and is handed up unchanged. This
            // includes a Continue or Break that names a different label.
            if (result.mode != ResultKind2.Normal)
                break;
        }

        return result;
    }
}
