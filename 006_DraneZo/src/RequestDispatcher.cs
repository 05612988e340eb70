/*
 * Runs compiled script programs against a Context6 and reports each element reached to subscribed
 * handlers, as a step, a breakpoint, a debugger statement or a normal notification. Process and
 * ProcessWithResult feed Dispatch, which records the location, looks up a breakpoint in the
 * registry, picks a route and calls RaiseOutcome. The handler chain for that route returns a
 * DispatchOutcome, and ApplyOutcome turns it into stopDepth. IsStopped compares the current
 * call-stack depth with stopDepth, so the outcome returned at one element decides whether later
 * elements arrive as steps. Handler lists change through lock-free compare-exchange loops, and the
 * dispatching flag keeps dispatch from re-entering itself.
 */
using System;
using System.Threading;

internal sealed class RequestDispatcher
{
    /// <summary>
    /// The registry is created before the initial outcome is applied. ApplyOutcome may read the
    /// call-stack depth, so the context must already hold a call stack.
    /// </summary>
    internal RequestDispatcher(Context6 a, DispatchOutcome b)
    {
        this.context = a;
        this.SetRegistry(new ListenerRegistry2());
        this.ApplyOutcome(new Nullable<DispatchOutcome>(b));
    }

    /// <summary>
    /// Lock-free subscribe: it combines the new handler with the value last read and swaps the
    /// result in only if the field still holds that value. If another thread changed the field
    /// first, the loop retries with the fresh value, so no concurrent add or remove is lost. The
    /// other Add and Remove methods use the same loop on their own fields.
    /// </summary>
    public void AddHandled(RequestDispatcher.ArgsHandler a)
    {
        RequestDispatcher.ArgsHandler current = this.handled;
        RequestDispatcher.ArgsHandler value;
        do
        {
            value = current;
            RequestDispatcher.ArgsHandler value2 = (RequestDispatcher.ArgsHandler)Delegate.Combine(value, a);
            current = Interlocked.CompareExchange<RequestDispatcher.ArgsHandler>(ref this.handled, value2, value);
        }
        while (current != value);
    }

    public void RemoveHandled(RequestDispatcher.ArgsHandler a)
    {
        RequestDispatcher.ArgsHandler current = this.handled;
        RequestDispatcher.ArgsHandler value;
        do
        {
            value = current;
            // Removing a handler that is not subscribed leaves the list as it was.
            RequestDispatcher.ArgsHandler value2 = (RequestDispatcher.ArgsHandler)Delegate.Remove(value, a);
            current = Interlocked.CompareExchange<RequestDispatcher.ArgsHandler>(ref this.handled, value2, value);
        }
        while (current != value);
    }

    public void AddStarted(RequestDispatcher.OutcomeHandler a)
    {
        RequestDispatcher.OutcomeHandler current = this.started;
        RequestDispatcher.OutcomeHandler value;
        do
        {
            value = current;
            RequestDispatcher.OutcomeHandler value2 = (RequestDispatcher.OutcomeHandler)Delegate.Combine(value, a);
            current = Interlocked.CompareExchange<RequestDispatcher.OutcomeHandler>(ref this.started, value2, value);
        }
        while (current != value);
    }

    public void RemoveStarted(RequestDispatcher.OutcomeHandler a)
    {
        RequestDispatcher.OutcomeHandler current = this.started;
        RequestDispatcher.OutcomeHandler value;
        do
        {
            value = current;
            RequestDispatcher.OutcomeHandler value2 = (RequestDispatcher.OutcomeHandler)Delegate.Remove(value, a);
            current = Interlocked.CompareExchange<RequestDispatcher.OutcomeHandler>(ref this.started, value2, value);
        }
        while (current != value);
    }

    public void AddBlocked(RequestDispatcher.OutcomeHandler a)
    {
        RequestDispatcher.OutcomeHandler current = this.blocked;
        RequestDispatcher.OutcomeHandler value;
        do
        {
            value = current;
            RequestDispatcher.OutcomeHandler value2 = (RequestDispatcher.OutcomeHandler)Delegate.Combine(value, a);
            current = Interlocked.CompareExchange<RequestDispatcher.OutcomeHandler>(ref this.blocked, value2, value);
        }
        while (current != value);
    }

    public void RemoveBlocked(RequestDispatcher.OutcomeHandler a)
    {
        RequestDispatcher.OutcomeHandler current = this.blocked;
        RequestDispatcher.OutcomeHandler value;
        do
        {
            value = current;
            RequestDispatcher.OutcomeHandler value2 = (RequestDispatcher.OutcomeHandler)Delegate.Remove(value, a);
            current = Interlocked.CompareExchange<RequestDispatcher.OutcomeHandler>(ref this.blocked, value2, value);
        }
        while (current != value);
    }

    public void AddFinished(RequestDispatcher.OutcomeHandler a)
    {
        RequestDispatcher.OutcomeHandler current = this.finished;
        RequestDispatcher.OutcomeHandler value;
        do
        {
            value = current;
            RequestDispatcher.OutcomeHandler value2 = (RequestDispatcher.OutcomeHandler)Delegate.Combine(value, a);
            current = Interlocked.CompareExchange<RequestDispatcher.OutcomeHandler>(ref this.finished, value2, value);
        }
        while (current != value);
    }

    public void RemoveFinished(RequestDispatcher.OutcomeHandler a)
    {
        RequestDispatcher.OutcomeHandler current = this.finished;
        RequestDispatcher.OutcomeHandler value;
        do
        {
            value = current;
            RequestDispatcher.OutcomeHandler value2 = (RequestDispatcher.OutcomeHandler)Delegate.Remove(value, a);
            current = Interlocked.CompareExchange<RequestDispatcher.OutcomeHandler>(ref this.finished, value2, value);
        }
        while (current != value);
    }

    /// <summary>
    /// With stopDepth 3, elements at depth 3 or less count as steps and deeper ones do not;
    /// int.MinValue makes this never true and int.MaxValue always true.
    /// </summary>
    private bool IsStopped()
    {
        return this.context.CallStack.GetDepth() <= this.stopDepth;
    }

    internal Nullable<SourceRange> GetLastKey()
    {
        return this.lastKey;
    }

    private void SetLastKey(Nullable<SourceRange> a)
    {
        this.lastKey = a;
    }

    internal ListenerRegistry2 GetRegistry()
    {
        return this.registry;
    }

    private void SetRegistry(ListenerRegistry2 a)
    {
        this.registry = a;
    }

    public ScriptValue2 Execute(ActiveFlag a)
    {
        EvaluationContext2 evaluationContext = this.context.EvaluationContext;
        if (evaluationContext == null)
        {
            throw new ExecutionException((StringDecoder2.GetString(1579515217)));
        }
        // The depth is recorded so the finally block can pop every frame the evaluation pushed,
        // whether it returned, threw or ended in a script-level throw. The stack is back at this
        // depth before the throw-mode check below runs.
        int depth = this.context.CallStack.GetDepth();
        EvalSequence sequence = new EvalSequence((FillableResource)null, a.GetItems());
        GraphicsState6 state;
        try
        {
            state = sequence.EvaluateNext(evaluationContext);
        }
        catch (Exception innerException)
        {
            // Every exception from evaluation is wrapped, so callers see ExecutionException with
            // the cause as its inner exception.
            throw new ExecutionException((StringDecoder2.GetString(1579515141)), innerException);
        }
        finally
        {
            while (this.context.CallStack.GetDepth() > depth)
            {
                this.context.CallStack.Pop();
            }
        }
        // An evaluation that completes in Throw mode is a script-level throw. Its value is wrapped
        // together with this context and the state's color and raised as ExecutionException.
        if (state.mode == ResultKind2.Throw)
        {
            throw new ExecutionException((StringDecoder2.GetString(1579515141)), new WrappedException2(state.GetRegion()).WithContext(this.context, state.GetColor(), false));
        }
        return state.GetRegion();
    }

    public ScriptValue2 Execute(string a, RenderSettings b)
    {
        ActiveFlag program = null;
        // Null settings are replaced by defaults. Only ErrorContextException from compilation is
        // wrapped, other exceptions pass through, and the compiled program then runs through the
        // overload above.
        RenderSettings settings = b ?? new RenderSettings();
        Compiler2 compiler = new Compiler2(settings);
        try
        {
            program = compiler.Compile(a, StringDecoder2.GetString(1579515190), false);
        }
        catch (ErrorContextException innerException)
        {
            throw new ExecutionException((StringDecoder2.GetString(1579515329)), innerException);
        }
        return this.Execute(program);
    }

    internal void RaiseHandled(NodeBase4 a)
    {
        if (a != null)
        {
            // The delegate is copied to a local so that a handler removed on another thread
            // between the check and the call cannot leave a null delegate to invoke. A null
            // argument raises nothing.
            RequestDispatcher.ArgsHandler handler = this.handled;
            if (handler != null)
            {
                handler(this.context, a);
            }
        }
    }

    internal void Process(ElementBase a)
    {
        // Re-entrancy guard: a Process or ProcessWithResult call made while a dispatch is running,
        // such as one from inside a handler, is ignored.
        if (this.dispatching)
        {
            return;
        }
        this.dispatching = true;
        this.Dispatch(a, a.Range, null);
    }

    internal void ProcessWithResult(ElementBase a, ScriptValue2 b)
    {
        if (this.dispatching)
        {
            return;
        }
        this.dispatching = true;
        // Dispatches at a zero-length range at the element's end with no element, so the Statement
        // route cannot be chosen here. Example: an element spanning S to E is reported at E to E
        // under the same label.
        SourceRange range = a.Range;
        IntRange4 end = range.End;
        SourceRange location = SourceRange.Create(end, end, range.Label);
        this.Dispatch(null, location, b);
    }

    private void Dispatch(ElementBase a, SourceRange b, ScriptValue2 c)
    {
        // The location is recorded before routing, so GetLastKey reflects it even if a handler
        // throws.
        this.SetLastKey(new Nullable<SourceRange>(b));
        ResourceKey key = new ResourceKey(b.Label, b.Start);
        FontRequest2 breakpoint = this.GetRegistry().Find(this, key);
        DispatchRoute route;
        // Routes are tried in this order: step, then breakpoint, then a debugger statement (only
        // in Debug execution mode), then normal. The breakpoint found is passed along even when
        // the route is Step.
        if (this.IsStopped())
        {
            route = DispatchRoute.Step;
        }
        else if (breakpoint != null)
        {
            route = DispatchRoute.Breakpoint;
        }
        else if (a != null && a.GetNodeKind() == NodeKind5.DebuggerStatement && this.context.GetEngine().GetOptions().GetExecutionMode() == ExecutionMode2.Debug)
        {
            route = DispatchRoute.Statement;
        }
        else
        {
            route = DispatchRoute.Normal;
        }
        try
        {
            this.RaiseOutcome(route, a, b, c, breakpoint);
        }
        finally
        {
            // Cleared on every exit, including when a handler throws.
            this.dispatching = false;
        }
    }

    /// <summary>
    /// Normal goes to finished, Step to started, and Breakpoint and Statement both to blocked. With
    /// several handlers on a chain, the delegate call returns the last handler's outcome. With no
    /// subscriber the outcome is null, and stopDepth stays as it was.
    /// </summary>
    private void RaiseOutcome(DispatchRoute a, ElementBase b, SourceRange c, ScriptValue2 d, FontRequest2 e)
    {
        LayoutEventArgs args = new LayoutEventArgs(this.context, b, c, d, this.context.GetScope(), a, e);
        Nullable<DispatchOutcome> nullable;
        switch (a)
        {
            case DispatchRoute.Normal:
                {
                    Nullable<DispatchOutcome> nullable2;
                    if (this.finished == null)
                    {
                        nullable = default(Nullable<DispatchOutcome>);
                        nullable2 = nullable;
                    }
                    else
                    {
                        nullable2 = new Nullable<DispatchOutcome>(this.finished(this.context, args));
                    }
                    nullable = nullable2;
                    break;
                }
            case DispatchRoute.Step:
                {
                    Nullable<DispatchOutcome> nullable3;
                    if (this.started == null)
                    {
                        nullable = default(Nullable<DispatchOutcome>);
                        nullable3 = nullable;
                    }
                    else
                    {
                        nullable3 = new Nullable<DispatchOutcome>(this.started(this.context, args));
                    }
                    nullable = nullable3;
                    break;
                }
            case DispatchRoute.Breakpoint:
            case DispatchRoute.Statement:
                {
                    Nullable<DispatchOutcome> nullable4;
                    if (this.blocked == null)
                    {
                        nullable = default(Nullable<DispatchOutcome>);
                        nullable4 = nullable;
                    }
                    else
                    {
                        nullable4 = new Nullable<DispatchOutcome>(this.blocked(this.context, args));
                    }
                    nullable = nullable4;
                    break;
                }
            default:
                throw new ArgumentException(StringDecoder2.GetString(1579515274), (StringDecoder2.GetString(1579515309)));
        }
        this.ApplyOutcome(nullable);
    }

    /// <summary>
    /// StepOver stops at the current depth or shallower, StepOut only after returning one frame,
    /// and Continue never stops by depth. Any other non-null outcome sets int.MaxValue, so the next
    /// element stops. Example: StepOut at depth 3 gives stopDepth 2.
    /// </summary>
    private void ApplyOutcome(Nullable<DispatchOutcome> a)
    {
        if (a != null)
        {
            switch (a.GetValueOrDefault())
            {
                case DispatchOutcome.StepOver:
                    {
                        this.stopDepth = this.context.CallStack.GetDepth();
                        return;
                    }
                case DispatchOutcome.StepOut:
                    {
                        this.stopDepth = this.context.CallStack.GetDepth() - 1;
                        return;
                    }
                case DispatchOutcome.Continue:
                    {
                        this.stopDepth = int.MinValue;
                        return;
                    }
                default:
                    {
                        break;
                    }
            }
            this.stopDepth = int.MaxValue;
        }
    }

    private readonly Context6 context;

    private bool dispatching;

    /// <summary>
    /// Call-stack depth at or below which the next element is routed as a step; only ApplyOutcome
    /// sets it.
    /// </summary>
    private int stopDepth;

    private RequestDispatcher.ArgsHandler handled;

    private RequestDispatcher.OutcomeHandler started;

    private RequestDispatcher.OutcomeHandler blocked;

    private RequestDispatcher.OutcomeHandler finished;

    /// <summary>
    /// Location of the most recent dispatch, or null before the first one.
    /// </summary>
    private Nullable<SourceRange> lastKey;

    private ListenerRegistry2 registry;

    internal delegate void ArgsHandler(object p0, NodeBase4 p1);

    internal delegate DispatchOutcome OutcomeHandler(object p0, LayoutEventArgs p1);
}
