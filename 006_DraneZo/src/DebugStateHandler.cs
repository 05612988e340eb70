/*
 * Handles a debugger statement: when the engine's statement handling is set to Clr it launches the
 * CLR debugger if needed and breaks, and in every mode it completes normally with a null value
 * tied to the statement.
 */
using System.Diagnostics;

internal sealed class DebugStateHandler : WrapperBase<PassThroughVisitor>
{
    protected override GraphicsState6 Emit(EvaluationContext2 context)
    {
        switch (context.Engine.GetOptions().GetDebugger().GetStatementHandling())
        {
        case ExecutionMode2.Clr:
            // Launch is requested only when no debugger is attached, so Break has one to stop in.
            if (!Debugger.IsAttached)
            {
                Debugger.Launch();
            }
            Debugger.Break();
            break;
        case ExecutionMode2.Ignore:
            break;
        case ExecutionMode2.Script:
            break;
        }
        return new GraphicsState6(ResultKind2.Normal, NullValue3.Instance, (PropertyBagBase)Statement);
    }
}
