/*
 * Runs a try statement. The try block is generated first, a thrown result passes control to the
 * catch body, and an optional finally block runs last. The finally operation is built once in
 * Initialize, and only when the node has a finally block. The catch operation is built on the
 * first throw and then reused. The catch body runs under its own binding registry, and the
 * previous bindings are put back afterwards. Every result leaves Emit with an empty region value.
 */
using System.Collections.Generic;

internal sealed class BindingResolver : WrapperBase<TryStatementNode>
{
    private RenderOperation tryOperation;

    private RenderOperation catchOperation;

    private RenderOperation finallyOperation;

    /// <summary>
    /// Инициализация.
    /// </summary>
    /// <param name="context">Данные.</param>
    protected override void Initialize(EvaluationContext2 context)
    {
        this.tryOperation = new RenderOperation(this.Node.GetTryBlock());

        if (this.Node.GetFinallyBlock() != null)
        {
            this.finallyOperation = new RenderOperation(this.Node.GetFinallyBlock());
        }
    }

    protected override GraphicsState6 Emit(EvaluationContext2 context)
    {
        Context6 painter = context.Context;
        GraphicsState6 result = this.tryOperation.Generate(context);
        if (result.mode == ResultKind2.Throw)
        {
            result = this.HandleCatch(context, result, painter);
        }

        if (this.finallyOperation != null)
        {
            GraphicsState6 result2 = this.finallyOperation.Generate(context);
            // A finally block that completes normally keeps the try or catch result, including a
            // pending throw. Any other finally mode replaces that result.
            return (result2.mode == ResultKind2.Normal) ? result.WithRegion(ScriptValue2.Empty) : result2.WithRegion(ScriptValue2.Empty);
        }

        return result.WithRegion(ScriptValue2.Empty);
    }

    private GraphicsState6 HandleCatch(EvaluationContext2 context, GraphicsState6 state, Context6 painter)
    {
        if (this.Node.GetCatchClauses() != null)
        {
            if (this.catchOperation == null)
            {
                this.catchOperation = new RenderOperation(this.Node.GetCatchClauses().GetBody());
            }

            // Saved so that the outer bindings can be restored once the catch body has run.
            DataValueBase left = painter.GetCurrentScope().Bindings;
            ScriptValue2 value = state.Value;
            KeyedRegistry2 registry = BinderFactory.CreateRegistry(painter, left, true);
            List<CachedString> list = new List<CachedString>();
            ConverterHelper.CollectNames(this.Node.GetCatchClauses().GetDeclaration(), list);
            int i = 0;
            while (i < list.Count)
            {
                // Each name from the catch declaration is declared in the new registry before
                // BindValue assigns the thrown value.
                registry.AssignName(list[i], false);
                i++;
            }

            painter.SetBindings(registry);
            ConverterHelper.BindValue((this.Node.GetCatchClauses() != null) ? this.Node.GetCatchClauses().GetDeclaration() : null, context, value, registry);
            state = this.catchOperation.Generate(context);
            painter.SetBindings(left);
        }

        // With no catch clauses, the throw state comes back unchanged. The throw then stands
        // unless the finally block ends abnormally.
        return state;
    }
}
