/*
 * Schedules promise reactions. Then builds a fulfil and a reject continuation for a promise,
 * stores both on a pending promise, or queues the matching one at once for a settled promise.
 * SettleAll queues every stored continuation with the settlement value and flushes the context.
 * CreateStep runs an executor with fresh resolving functions, and ContinuationRunner calls the
 * handler, or passes the value through, and settles the dependent responder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Linq;
using System.Web.UI.WebControls;

internal static class PromiseChain
{
    /// <summary>
    /// Captures the continuation and value in a runner, so the queued action settles later with
    /// exactly this value.
    /// </summary>
    private static Action CreateDispatch(Continuation continuation, Value2 value)
    {
        PromiseChain.ContinuationRunner runner = new PromiseChain.ContinuationRunner();
        runner.continuation = continuation;
        runner.value = value;
        return new Action(runner.Dispatch);
    }
    /// <summary>
    /// The returned action calls the handler with the context as receiver and the promise's resolve
    /// and reject functions as arguments.
    /// </summary>
    internal static Action CreateStep(Promise promise, ArgumentNode context, IPathMerger handler)
    {
        PromiseChain.StepBinding binding = new PromiseChain.StepBinding();
        binding.promise = promise;
        binding.handler = handler;
        binding.context = context;
        return new Action(binding.RunStep);
    }
    /// <summary>
    /// Queues one dispatch per continuation, all carrying the same value, in list order, then calls
    /// Flush; the result is always Undefined.
    /// </summary>
    internal static Value2 SettleAll(ExecutionContext context, List<Continuation> continuations, Value2 value)
    {
        foreach (Continuation continuation in continuations)
        {
            context.Enqueue(CreateDispatch(continuation, value));
        }
        context.Flush();
        return Value2.Undefined;
    }
    /// <summary>
    /// Both continuations share the responder, and exactly one of them is used, depending on how
    /// the promise settles.
    /// </summary>
    internal static Value2 Then(ExecutionContext context, Promise promise, Value2 onFulfilled, Value2 onRejected, IResponder responder)
    {
        Continuation fulfilled = new Continuation(Outcome.Fulfilled, responder, onFulfilled);
        Continuation rejected = new Continuation(Outcome.Rejected, responder, onRejected);
        switch (promise.GetState())
        {
            case PromiseState.Pending:
                promise.fulfillReactions.Add(fulfilled);
                promise.rejectReactions.Add(rejected);
                break;
            case PromiseState.Fulfilled:
                context.Enqueue(CreateDispatch(fulfilled, promise.GetResult()));
                break;
            case PromiseState.Rejected:
                context.Enqueue(CreateDispatch(rejected, promise.GetResult()));
                break;
            default:
                // Any other state is reported through ThrowInvalidState.
                Diagnostics2.ThrowInvalidState();
                break;
        }
        // Without a responder there is no derived promise, so Undefined is returned.
        if (responder == null)
        {
            return Value2.Undefined;
        }
        return responder.GetPromise();
    }
    private sealed class StepBinding
    {
        public Promise promise;
        public IPathMerger handler;
        public ArgumentNode context;
        internal void RunStep()
        {
            ArgumentPair functions = this.promise.CreateResolvingFunctions();
            try
            {
                this.handler.Call(this.context, new Value2[]
                {
                    functions.GetResolve(),
                    functions.GetReject()
                });
            }
            catch (IHandlerResult exception)
            {
                // A thrown handler result rejects the promise with the carried value, in place of
                // letting the exception escape.
                functions.GetReject().Call(Value2.Undefined, new Value2[]
                {
                    exception.GetValue()
                });
            }
        }
    }
    private sealed class ContinuationRunner
    {
        public Continuation continuation;
        public Value2 value;
        internal void Dispatch()
        {
            IResponder responder = this.continuation.GetResponder();
            // A handler that is not an IPathMerger is treated as absent, so the value passes
            // through unchanged.
            IPathMerger handler = this.continuation.GetHandler() as IPathMerger;
            if (handler != null)
            {
                try
                {
                    Value2 result = handler.Call(Value2.Undefined, new Value2[]
                    {
                        this.value
                    });
                    // The handler's return value resolves the derived promise even when this is a
                    // reject continuation; the calls are skipped when there is no responder.
                    responder?.GetResolve().Call(Value2.Undefined, new Value2[]
                    {
                        result
                    });
                    return;
                }
                catch (IHandlerResult exception)
                {
                    // A thrown handler result rejects the derived promise with its carried value.
                    responder?.GetReject().Call(Value2.Undefined, new Value2[]
                    {
                        exception.GetValue()
                    });
                    return;
                }
            }
            // Pass-through case: a fulfilled value resolves and a rejection reason rejects, and
            // any other outcome throws ArgumentOutOfRangeException.
            switch (this.continuation.GetOutcome())
            {
            case Outcome.Fulfilled:
                responder?.GetResolve().Call(Value2.Undefined, new Value2[]
                {
                    this.value
                });
                return;
            case Outcome.Rejected:
                responder?.GetReject().Call(Value2.Undefined, new Value2[]
                {
                    this.value
                });
                return;
            default:
                throw new ArgumentOutOfRangeException(StringTable5.Lookup(-843802344), StringTable5.Lookup(-843802327));
            }
        }
    }
}
