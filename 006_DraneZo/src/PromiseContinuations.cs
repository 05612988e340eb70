using System;
using System.Collections.Generic;

using Action = System.Action;

/// <summary>
/// Provides static methods relating to promise continuations.
/// </summary>
internal static class PromiseContinuations
{
    /// <summary>
    /// Creates an action that applies a fulfillment or rejection handler to a value.
    /// </summary>
    /// <param name="handler">The handler entry to be applied.</param>
    /// <param name="outcome">The outcome to which the handler will be applied.</param>
    /// <returns>The action applying the handler.</returns>
    private static Action CreateContinuation(StyleContext handler, ScriptValue2 outcome)
    {
        // Each call gets its own state object, so continuations queued in a loop do not share an
        // entry or value.
        return new ContinuationState()
        {
            entry = handler,
            value = outcome,
        }.Execute;
    }

    /// <summary>
    /// Helper class holding the state of a continuation.
    /// </summary>
    private sealed class ContinuationState
    {
        /// <summary>
        /// The handler entry to be applied to the value.
        /// </summary>
        public StyleContext entry;

        /// <summary>
        /// The value to which the handler will be applied.
        /// </summary>
        public ScriptValue2 value;

        /// <summary>
        /// Applies the handler to the value and passes the result on.
        /// </summary>
        internal void Execute()
        {
            var responsibleAgent = this.entry.Secondary();
            var handlerValue = this.entry.Tertiary();
            // A handler that is not callable, such as an absent handler, lets the value pass
            // straight through to the resulting promise.
            var responsibleFunction = (object)handlerValue as IColorMixer;
            if (responsibleFunction != null)
            {
                try
                {
                    var shippedValue = responsibleFunction.Mix(ScriptValue2.dpwy, new ScriptValue2[] { value });
                    // The handler's result resolves the resulting promise through its second part.
                    responsibleAgent.GetSecond().Mix(ScriptValue2.dpwy, new ScriptValue2[] { shippedValue });
                }
                catch (WrappedException2 exception)
                {
                    // Only WrappedException2 turns into a rejection; any other exception escapes
                    // from the continuation.
                    responsibleAgent.GetThird().Mix(ScriptValue2.dpwy, new ScriptValue2[] { exception.GetRecord() });
                }
            }
            else
            {
                // Without a handler, a fulfilled value goes to the second part and a rejection
                // reason to the third.
                switch (this.entry.Primary())
                {
                    case ResolutionKind.Fulfilled:
                        {
                            responsibleAgent.GetSecond().Mix(ScriptValue2.dpwy, new ScriptValue2[] { value });
                            break;
                        }
                    case ResolutionKind.Rejected:
                        {
                            responsibleAgent.GetThird().Mix(ScriptValue2.dpwy, new ScriptValue2[] { value });
                            break;
                        }
                    default:
                        {
                            throw new ArgumentOutOfRangeException(StringDecoder2.GetString(1579511159), StringDecoder2.GetString(1579511044));
                        }
                }
            }
        }
    }

    /// <summary>
    /// Creates an action that calls a handler with the resolving functions of a promise.
    /// </summary>
    /// <param name="promise">The promise whose resolving functions are passed.</param>
    /// <param name="argument">The value on which the handler is called.</param>
    /// <param name="handler">The handler to call.</param>
    /// <returns>The action calling the handler.</returns>
    internal static Action BindInvocation(PendingPromise promise, ArrayObject argument, IColorMixer handler)
    {
        return new InvocationState()
        {
            promise = promise,
            handler = handler,
            argument = argument,
        }.Run;
    }

    /// <summary>
    /// Helper class holding the state of an invocation.
    /// </summary>
    private sealed class InvocationState
    {
        /// <summary>
        /// The promise whose resolving functions are passed.
        /// </summary>
        public PendingPromise promise;

        /// <summary>
        /// The handler to call.
        /// </summary>
        public IColorMixer handler;

        /// <summary>
        /// The value on which the handler is called.
        /// </summary>
        public ArrayObject argument;

        /// <summary>
        /// Calls the handler and rejects the promise if the handler fails.
        /// </summary>
        internal void Run()
        {
            // New resolving functions are made for each run and passed to the handler as its two
            // arguments.
            var handlers = this.promise.CreateHandlers();
            try
            {
                this.handler.Mix(this.argument, new ScriptValue2[] { handlers.GetFirst(), handlers.GetSecond() });
            }
            catch (WrappedException2 violation)
            {
                // A throw from the handler rejects the promise through the second resolving
                // function.
                handlers.GetSecond().Invoke(ScriptValue2.dpwy, new ScriptValue2[] { violation.GetRecord() });
            }
        }
    }

    /// <summary>
    /// Schedules a list of handler entries with a value.
    /// </summary>
    /// <param name="session">The session on which to schedule the continuations.</param>
    /// <param name="callbacks">The handler entries to schedule.</param>
    /// <param name="defaultValue">The value passed to each handler.</param>
    /// <returns>
    /// A <see cref="ScriptValue2"/> that is always equal to <see cref="ScriptValue2.dpwy"/>.
    /// </returns>
    internal static ScriptValue2 SettleAll(Context6 session, List<StyleContext> callbacks, ScriptValue2 defaultValue)
    {
        StyleContext callback = null;
        // Each entry is queued separately with the same value, in list order.
        foreach (var function in callbacks)
        {
            callback = function;
            session.fiuy(PromiseContinuations.CreateContinuation(callback, defaultValue));
        }

        // This runs after every continuation has been queued.
        session.fiva();
        return ScriptValue2.dpwy;
    }

    /// <summary>
    /// Attaches fulfillment and rejection handlers to a promise.
    /// </summary>
    /// <param name="session">The session on which to schedule the continuation.</param>
    /// <param name="response">The promise to attach to.</param>
    /// <param name="resultValue">The fulfillment handler.</param>
    /// <param name="exceptionValue">The rejection handler.</param>
    /// <param name="deferred">The parts of the resulting promise.</param>
    /// <returns>
    /// A <see cref="ScriptValue2"/> that is equal to <see cref="ScriptValue2.dpwy"/> if <paramref name="deferred"/> is <see langword="null"/>;
    /// otherwise, the first part of <paramref name="deferred"/>.
    /// </returns>
    internal static ScriptValue2 Await(Context6 session, PendingPromise response, ScriptValue2 resultValue, ScriptValue2 exceptionValue, LayoutParts deferred)
    {
        var callback1 = new StyleContext(ResolutionKind.Fulfilled, deferred, resultValue);
        var callback2 = new StyleContext(ResolutionKind.Rejected, deferred, exceptionValue);

        // A pending promise keeps both entries for later, while a settled one queues only the
        // entry that matches its state right away.
        switch (response.GetState())
        {
            default:
                ThrowHelper2.ThrowOutOfRangeDefault();
                break;
            case PromiseState.Pending:
                response.clle.Add(callback1);
                response.rejectQueue.Add(callback2);
                break;
            case PromiseState.Fulfilled:
                session.fiuy(PromiseContinuations.CreateContinuation(callback1, response.GetOutcome()));
                break;
            case PromiseState.Rejected:
                session.fiuy(PromiseContinuations.CreateContinuation(callback2, response.GetOutcome()));
                break;
        }

        // With no deferred parts the caller gets dpwy rather than a new promise.
        return deferred == null ? ScriptValue2.dpwy : deferred.GetFirst();
    }
}
