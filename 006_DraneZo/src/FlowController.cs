/// <summary>
/// Runs a suspendable body in the manner of a generator, tracking SuspendedStart, Executing and
/// Completed in state. Start saves the current module and the renderer; Continue and Resume check
/// the caller's token, re-enter that module and run the body, and RunBody turns the body's
/// completion into a result holding a value and a done flag.
/// </summary>
internal sealed class FlowController : ArgumentNode
{
    internal GeneratorState state;
    private ModuleInfo savedModule;
    private readonly Value2 generatorToken;
    private ViewRenderer renderer;
    public Value2 yieldValue;
    public Value2 returnValue;

    public Value2 Start(ViewRenderer renderer)
    {
        ModuleInfo module = Runtime.SaveModule(this);
        this.renderer = renderer;
        savedModule = module;
        state = GeneratorState.SuspendedStart;
        return Value2.Undefined;
    }

    public ArgumentNode Continue(Value2 value, Value2 token)
    {
        if (CheckState(token) == GeneratorState.Completed)
        {
            // Once completed, Continue only reports an undefined value marked done.
            return new CursorFactory(Runtime, Value2.Undefined, BoolTerm.True);
        }
        ModuleInfo module = savedModule;
        Runtime.LeaveFrame();
        yieldValue = value;
        PageContext2 page = Runtime.CurrentPage;
        return RunBody(module, page);
    }

    public Value2 Resume(ValueBinding2 completion, Value2 token)
    {
        GeneratorState current = CheckState(token);
        // Resuming before the body ever ran completes it without running it.
        if (current == GeneratorState.SuspendedStart)
        {
            state = GeneratorState.Completed;
            current = GeneratorState.Completed;
        }
        if (current == GeneratorState.Completed)
        {
            // A Return completion is reported as done with its value; any other kind is raised as
            // an error.
            if (completion.Flags == CellFlags.Return)
            {
                return new CursorFactory(Runtime, completion.Kind, BoolTerm.True);
            }
            Diagnostics2.ThrowValue(Runtime, completion.Kind, default(CallSite));
        }
        ModuleInfo module = savedModule;
        Runtime.LeaveFrame();
        // Return sets yieldValue; Throw sets returnValue and is raised before the body runs.
        yieldValue = completion.Flags == CellFlags.Return ? completion.Kind : null;
        returnValue = completion.Flags == CellFlags.Throw ? completion.Kind : null;
        if (returnValue != null)
        {
            Diagnostics2.ThrowValue(Runtime, returnValue, default(CallSite));
        }
        return RunBody(module, new PageContext2(Runtime));
    }

    private ArgumentNode RunBody(ModuleInfo module, PageContext2 page)
    {
        // Set before running, so a nested Continue or Resume on this object fails in CheckState.
        state = GeneratorState.Executing;
        Runtime.EnterModule(module);
        ValueBinding2 completion = renderer.Run(page);
        Runtime.ExitModule();
        ArgumentNode result = null;
        if (completion.Flags == CellFlags.Normal)
        {
            state = GeneratorState.Completed;
            result = CursorFactory.Create(Runtime, completion.Kind, BoolTerm.True);
        }
        else if (completion.Flags == CellFlags.Return)
        {
            // If state reads SuspendedYield after the run, the result is a pause with done clear
            // and the state kept.
            if (state == GeneratorState.SuspendedYield)
            {
                result = CursorFactory.Create(Runtime, completion.Kind, BoolTerm.False);
            }
            else
            {
                state = GeneratorState.Completed;
                result = CursorFactory.Create(Runtime, completion.Kind, BoolTerm.True);
            }
        }
        // Throw marks completion before raising, so later calls see Completed; any flag other than
        // Normal, Return or Throw returns null.
        if (completion.Flags == CellFlags.Throw)
        {
            state = GeneratorState.Completed;
            Diagnostics2.ThrowValue(Runtime, completion.Kind, completion);
        }
        return result;
    }

    private GeneratorState CheckState(Value2 token)
    {
        if ((object)token != (object)generatorToken)
        {
            Diagnostics2.ThrowTypeError(Runtime.GetRealm(), StringTable5.Lookup(-843807552));
        }
        if (state == GeneratorState.Executing)
        {
            Diagnostics2.ThrowTypeError(Runtime.GetRealm(), StringTable5.Lookup(-843807490));
        }
        return state;
    }
}
