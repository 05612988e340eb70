/*
 * Wrapper over an OperandPair, auzy, that repeatedly resolves its left side while Checks.gaon on
 * its right-side expression returns true, in do-while fashion. Initialize builds the resolver, the
 * condition expression and the expected name from the fill. Emit runs the loop, keeps the last
 * resolved value whose dpxc() is false, and either returns early on some result kinds or ends with
 * a geph result carrying the kept value.
 */
using System;

internal sealed class RetryingAuthenticator : WrapperBase<OperandPair>
{
    private ResourceResolver6 resolver;

    private string expectedName;

    private ExpressionBase expression;

    protected override void Initialize(EvaluationContext2 context)
    {
        resolver = new ResourceResolver6(auzy.GetLeft());
        expression =
            ExpressionBase.gsjs(auzy.GetRight());
        // With no fill, expectedName is null, and the checks below then pass only when
        // context.efco is also null.
        expectedName = auzy.GetFill() != null
            ? auzy.GetFill().blsm()
            : null;
    }

    protected override GraphicsState6 Emit(EvaluationContext2 context)
    {
        // Starts as ScriptValue2.dpwy, so the result still has a value when no resolved value is
        // kept.
        ScriptValue2 lastValue = ScriptValue2.dpwy;
        GraphicsState6 state;
        bool repeat;
        do
        {
            state = resolver.Resolve(context);
            if (!state.ggur.dpxc())
            {
                lastValue = state.ggur;
            }

            // A result of kind eabh with no current name or the expected name falls through to
            // the loop test instead of returning.
            if (state.mode != ResultKind2.eabh
                || context.efco != null && !string.Equals(context.efco, expectedName,
                    System.StringComparison.Ordinal))
            {
                // An ezbh result with an absent or expected name ends the loop as a geph carrying
                // the last kept value; other ezbh results are returned as they are.
                if (state.mode
                    == ResultKind2.ezbh)
                {
                    if (context.efco == null
                        || string.Equals(context.efco, expectedName
                                , System.StringComparison.Ordinal))
                    {
                        return new GraphicsState6(ResultKind2.geph, lastValue, auzy
                                );
                    }
                }

                // A geph result from the resolver continues the loop instead of being returned.
                if (state.mode != ResultKind2.geph)
                {
                    return state;
                }
            }

            if (context.efcq())
            {
                context.efcm.fiul()
                    .gnuk(expression.gsjn);
            }

            repeat = Checks.gaon(expression.__nae9f593968630850d909212d(context));
        }
        while (repeat);
        // The normal exit passes esof as the third argument, where the early ezbh exit passes
        // auzy.
        return new GraphicsState6(ResultKind2.geph, lastValue, esof
        );
    }
}
