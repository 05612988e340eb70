/*
 * Evaluates one expression node, using a direct evaluator when the node has exactly one argument
 * and a view renderer otherwise. Execute sets this up lazily on first use. When the node carries
 * declarations, Execute makes a writer holding them the current scope for the call and then puts
 * the previous scope back. Direct evaluation turns evaluation errors into rendered error values
 * and offers other exceptions to the registered handler.
 */
using System;
using System.Collections.Generic;

internal sealed class ExpressionAction : WrapperBase2<ExpressionNode>
{
    private ViewRenderer renderer;
    private ValueEvaluator evaluator;
    private List<DeclarationNode3> declarations;

    protected override void Initialize(PageContext2 context)
    {
        // Collected before the branch so declarations apply in both modes; Execute opens a scope
        // only when this is non-null.
        declarations = ContentBlock.CollectDeclarations(Inner);
        if (Inner.GetArguments().GetCount() == 1)
        {
            evaluator = ValueEvaluator.Create(Inner.GetArguments()[0]);
            return;
        }
        // Reached with zero or two or more arguments; Inner must be a PropertyValue2 or the cast
        // throws InvalidCastException.
        renderer = new ViewRenderer((PropertyValue2)Inner, Inner.GetArguments());
    }

    public ValueBinding2 Execute(PageContext2 context)
    {
        // Neither field is set until Initialize runs, so only the first call initializes and later
        // calls reuse the chosen mode.
        if (renderer == null && evaluator == null)
        {
            Initialize(context);
        }
        ValueBase2 previous = null;
        ExecutionContext executionContext = context.document;
        if (declarations != null)
        {
            previous = executionContext.GetScope().Current;
            Writer2 writer = TypeResolver.CreateWriter(executionContext, executionContext.GetScope().Current, false);
            ViewRenderer.Declare(writer, declarations);
            executionContext.SetCurrent(writer);
        }
        ValueBinding2 result = new ValueBinding2();
        if (evaluator != null)
        {
            result = EvaluateDirect(context);
        }
        else if (renderer != null)
        {
            result = renderer.Render(context);
        }
        if (previous != null)
        {
            executionContext.SetCurrent(previous);
        }
        return result;
    }

    private ValueBinding2 EvaluateDirect(PageContext2 context)
    {
        ValueBinding2 result = new ValueBinding2();
        try
        {
            if (evaluator != null)
            {
                result = evaluator.Evaluate(context);
                if (context.document.Trace != null)
                {
                    // With tracing on, the binding from Rebind replaces the evaluator's plain
                    // result.
                    result = ViewRenderer.Rebind(context.document, evaluator);
                }
            }
        }
        catch (Exception exception)
        {
            if (exception is EvaluationException)
            {
                result = ViewRenderer.RenderError(context, exception, evaluator);
            }
            else
            {
                ExecutionContext executionContext = context.document;
                IExceptionHandler handler = executionContext.GetServices().GetExceptionHandler();
                IHandlerResult handled;
                if (handler == null || !handler.TryHandle(executionContext, exception, out handled))
                {
                    // Rethrows with the original stack trace when no handler exists or it
                    // declines.
                    throw;
                }
                if (result != null)
                {
                    // The Source of the binding held in result is carried into a binding flagged
                    // as handled, with the handler's value.
                    return new ValueBinding2(CellFlags.Handled, handled.GetValue(), result.Source);
                }
            }
        }
        return result;
    }

    protected override ValueBinding2 Evaluate(PageContext2 context)
    {
        return Execute(context);
    }
}
