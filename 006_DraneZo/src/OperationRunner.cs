/*
 * Decides, for each expression the interpreter reaches, whether to pause and which subscribers to
 * notify, and evaluates expressions on demand against the current page context. Begin and
 * BeginWith record a span and pass it to OnStep, which looks up a breakpoint, picks a pause reason
 * and raises it through RaiseEvent. The status the handlers return goes to ApplyStatus, which sets
 * the stepping depth that the next OnStep compares with the call stack. Handler lists change
 * through compare-and-swap loops, so handlers can be added or removed from several threads without
 * a lock.
 */
using System;
using System.Threading;

internal sealed class OperationRunner
{
	internal delegate OplValue OperationHandler(object p0, RenderContextArgs p1);

	internal delegate void NotificationHandler(object p0, ParagraphStyleBase p1);

	private readonly ExecutionContext context;

	/// <summary>
	/// Re-entrancy guard: Begin and BeginWith set it and OnStep clears it when it finishes, so a
	/// step reached while handlers are running is ignored.
	/// </summary>
	private bool handling;

	/// <summary>
	/// Call stack depth at or below which every step pauses; int.MinValue turns stepping off and
	/// int.MaxValue pauses on each step.
	/// </summary>
	private int stepDepth;

	private NotificationHandler completedHandlers;

	private OperationHandler runningHandlers;

	private OperationHandler suspendedHandlers;

	private OperationHandler stoppedHandlers;

	private CallSite? lastSpan;

	private BreakpointSet queue;

	internal CallSite? GetLastSpan()
	{
		return lastSpan;
	}

	private void SetLastSpan(CallSite? value)
	{
		lastSpan = value;
	}

	internal BreakpointSet GetQueue()
	{
		return queue;
	}

	private void SetQueue(BreakpointSet value)
	{
		queue = value;
	}

	/// <summary>
	/// The initial status sets the stepping depth the same way a handler's answer would.
	/// </summary>
	internal OperationRunner(ExecutionContext env, OplValue executiveControlStatus)
	{
		context = env;
		SetQueue(new BreakpointSet());
		ApplyStatus(executiveControlStatus);
	}

	public void AddCompleted(NotificationHandler handler)
	{
		// Compare-and-swap loop: if another thread changed the list between the read and the swap,
		// the returned value differs and the combine is retried on it, so no concurrent add or
		// remove is lost.
		NotificationHandler current = completedHandlers;
		while (true)
		{
			NotificationHandler previous = current;
			current = Interlocked.CompareExchange(ref completedHandlers, (NotificationHandler)Delegate.Combine((Delegate)previous, (Delegate)handler), previous);
			if (current != previous)
			{
				continue;
			}
			break;
		}
	}

	public void RemoveCompleted(NotificationHandler handler)
	{
		NotificationHandler current = completedHandlers;
		while (true)
		{
			NotificationHandler previous = current;
			// Removing a handler that is not in the list leaves the list unchanged.
			current = Interlocked.CompareExchange(ref completedHandlers, (NotificationHandler)Delegate.Remove((Delegate)previous, (Delegate)handler), previous);
			if (current != previous)
			{
				continue;
			}
			break;
		}
	}

	public void AddRunning(OperationHandler handler)
	{
		OperationHandler current = runningHandlers;
		while (true)
		{
			OperationHandler previous = current;
			current = Interlocked.CompareExchange(ref runningHandlers, (OperationHandler)Delegate.Combine((Delegate)previous, (Delegate)handler), previous);
			if (current != previous)
			{
				continue;
			}
			break;
		}
	}

	public void RemoveRunning(OperationHandler handler)
	{
		OperationHandler current = runningHandlers;
		while (true)
		{
			OperationHandler previous = current;
			current = Interlocked.CompareExchange(ref runningHandlers, (OperationHandler)Delegate.Remove((Delegate)previous, (Delegate)handler), previous);
			if (current != previous)
			{
				continue;
			}
			break;
		}
	}

	public void AddSuspended(OperationHandler handler)
	{
		OperationHandler current = suspendedHandlers;
		while (true)
		{
			OperationHandler previous = current;
			current = Interlocked.CompareExchange(ref suspendedHandlers, (OperationHandler)Delegate.Combine((Delegate)previous, (Delegate)handler), previous);
			if (current != previous)
			{
				continue;
			}
			break;
		}
	}

	public void RemoveSuspended(OperationHandler handler)
	{
		OperationHandler current = suspendedHandlers;
		while (true)
		{
			OperationHandler previous = current;
			current = Interlocked.CompareExchange(ref suspendedHandlers, (OperationHandler)Delegate.Remove((Delegate)previous, (Delegate)handler), previous);
			if (current != previous)
			{
				continue;
			}
			break;
		}
	}

	public void AddStopped(OperationHandler handler)
	{
		OperationHandler current = stoppedHandlers;
		while (true)
		{
			OperationHandler previous = current;
			current = Interlocked.CompareExchange(ref stoppedHandlers, (OperationHandler)Delegate.Combine((Delegate)previous, (Delegate)handler), previous);
			if (current != previous)
			{
				continue;
			}
			break;
		}
	}

	public void RemoveStopped(OperationHandler handler)
	{
		OperationHandler current = stoppedHandlers;
		while (true)
		{
			OperationHandler previous = current;
			current = Interlocked.CompareExchange(ref stoppedHandlers, (OperationHandler)Delegate.Remove((Delegate)previous, (Delegate)handler), previous);
			if (current != previous)
			{
				continue;
			}
			break;
		}
	}

	private bool IsStepping()
	{
		// Stepping is on when the call stack is no deeper than stepDepth. After StepOut at depth 3
		// the limit is 2, so steps at depth 3 and deeper run on, and the first step back at depth
		// 2 pauses.
		return context.CallStack.GetCount() <= stepDepth;
	}

	public Value2 Evaluate(DeclarationNode2 element)
	{
		PageContext2 pageContext = context.PageContext;
		// Evaluation needs an active page context and fails at once without one.
		if (pageContext == null)
		{
			throw new EvaluationException(StringTable5.Lookup(-843798266));
		}
		// Saved so that any frames pushed during execution can be popped again afterwards.
		int depth = context.CallStack.GetCount();
		ViewRenderer renderer = new ViewRenderer((PropertyValue2)null, element.GetPropertyBag());
		ValueBinding2 result;
		try
		{
			result = renderer.Execute(pageContext);
		}
		catch (Exception exception)
		{
			throw new EvaluationException(StringTable5.Lookup(-843798230), exception);
		}
		finally
		{
			// Runs on success and on failure, so the call stack returns to its saved depth before
			// the result is checked or an exception leaves.
			while (context.CallStack.GetCount() > depth)
			{
				context.CallStack.Pop();
			}
		}
		// A result flagged as Throw is turned into an error object and thrown wrapped in an
		// EvaluationException, the same type used for other failures.
		if (result.Flags == CellFlags.Throw)
		{
			IHandlerResult error = new IHandlerResult(result.GetKind()).Build(context, result.ResolveFallback(), false);
			throw new EvaluationException(StringTable5.Lookup(-843798230), (Exception)error);
		}
		return result.GetKind();
	}

	public Value2 Evaluate(string expression, ParseOptions2 scope)
	{
		// A null scope falls back to default parse options.
		if (scope == null)
		{
			scope = new ParseOptions2();
		}
		ParseSession session = new ParseSession(scope);
		try
		{
			DeclarationNode2 result = session.Parse(expression, StringTable5.Lookup(-843798041), false);
			return Evaluate(result);
		}
		catch (ParseException exception)
		{
			throw new EvaluationException(StringTable5.Lookup(-843798026), (Exception)exception);
		}
	}

	internal void OnCompleted(ParagraphStyleBase args)
	{
		// Nothing is raised for null arguments or when no handler is subscribed.
		if (args != null && completedHandlers != null)
		{
			completedHandlers(context, args);
		}
	}

	internal void Begin(Expression4 expression)
	{
		// A call made while a step is being handled returns without effect.
		if (handling)
		{
			return;
		}
		handling = true;
		OnStep(expression, expression.Location, null);
	}

	internal void BeginWith(Expression4 expression, Value2 returnValue)
	{
		if (handling)
		{
			return;
		}
		handling = true;
		// Builds a zero-width span at the end of the expression and passes no expression, so this
		// step can report a return value but can never match a debugger statement.
		CallSite location = expression.Location;
		IntRange end = location.End;
		CallSite range = CallSite.Create(end, end, location.Source);
		OnStep(null, range, returnValue);
	}

	private void OnStep(Expression4 expression, CallSite expressionRange, Value2 returnValue)
	{
		// The span is stored before the handlers run, so GetLastSpan reflects the current step
		// while they execute.
		SetLastSpan(expressionRange);
		SourceLocation location = new SourceLocation(expressionRange.Source, expressionRange.Start);
		Breakpoint breakpoint = GetQueue().Find(this, location);
		PauseReason argsTrigger;
		// Reasons are checked in priority order: stepping first, then a breakpoint at the start of
		// the span, then a debugger statement when the options say to break on it. A breakpoint
		// that was found is still passed along when stepping wins.
		if (IsStepping())
		{
			argsTrigger = PauseReason.Step;
		}
		else if (breakpoint != null)
		{
			argsTrigger = PauseReason.Breakpoint;
		}
		else if (expression != null && expression.GetNodeKind() == NodeKind2.DebuggerStatement && context.GetOptions().GetDebugger().GetStatementHandling() == JvlValue.Break)
		{
			argsTrigger = PauseReason.DebuggerStatement;
		}
		else
		{
			argsTrigger = PauseReason.None;
		}
		try
		{
			RaiseEvent(argsTrigger, expression, expressionRange, returnValue, breakpoint);
		}
		finally
		{
			// The guard is released even if a handler throws, so later steps are not blocked.
			handling = false;
		}
	}

	private void RaiseEvent(PauseReason argsTrigger, Expression4 expression, CallSite range, Value2 returnValue, Breakpoint conditionalBreakpoint)
	{
		RenderContextArgs arg = new RenderContextArgs(context, expression, range, returnValue, context.GetStackTrace(), argsTrigger, conditionalBreakpoint);
		OplValue? executiveControlStatus;
		// Each reason goes to one handler list: None to stoppedHandlers, Step to runningHandlers,
		// and Breakpoint and DebuggerStatement to suspendedHandlers. With several subscribers, the
		// status from the last one invoked is used; with none, the status is null.
		switch (argsTrigger)
		{
		default:
			throw new ArgumentException(StringTable5.Lookup(-843798101), StringTable5.Lookup(-843797950));
		case PauseReason.None:
			if (stoppedHandlers == null)
			{
				executiveControlStatus = null;
			}
			else
			{
				executiveControlStatus = stoppedHandlers(context, arg);
			}
			break;
		case PauseReason.Step:
			if (runningHandlers == null)
			{
				executiveControlStatus = null;
			}
			else
			{
				executiveControlStatus = runningHandlers(context, arg);
			}
			break;
		case PauseReason.Breakpoint:
		case PauseReason.DebuggerStatement:
			if (suspendedHandlers == null)
			{
				executiveControlStatus = null;
			}
			else
			{
				executiveControlStatus = suspendedHandlers(context, arg);
			}
			break;
		}
		ApplyStatus(executiveControlStatus);
	}

	private void ApplyStatus(OplValue? executiveControlStatus)
	{
		// A null status keeps the current stepping depth.
		if (!executiveControlStatus.HasValue)
		{
			return;
		}
		switch (executiveControlStatus.GetValueOrDefault())
		{
		case OplValue.StepOver:
			// StepOver pauses at the next step at the current depth or shallower.
			stepDepth = context.CallStack.GetCount();
			return;
		case OplValue.StepOut:
			stepDepth = context.CallStack.GetCount() - 1;
			return;
		case OplValue.Continue:
			stepDepth = int.MinValue;
			return;
		}
		// Any other status pauses on every step.
		stepDepth = int.MaxValue;
	}
}
