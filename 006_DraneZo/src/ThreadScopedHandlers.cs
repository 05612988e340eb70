/*
 * Action whose handler array is built separately for each thread on first access, through a
 * ThreadLocal fed by the static HandlerFactory. Each thread gets its own four handler objects.
 * ThrowUnsupported always throws an exception naming the runtime type.
 */
using System;
using System.Threading;

[Serializable]
internal class ThreadScopedHandlers : ActionBase2
{
    /// <summary>
    /// The same array comes back on later calls from one thread, so changes to it stay visible only
    /// to that thread.
    /// </summary>
    private static ThreadLocal<ActionBase2[]> handlers = new ThreadLocal<ActionBase2[]>(HandlerFactory.instance.CreateHandlers);

    public override ActionBase2[] GetHandlers()
    {
        return handlers.Value;
    }

    public override bool ThrowUnsupported(EvalStack stack)
    {
        throw new Exception(StringTable5.Lookup(-845034711) + GetType());
    }

    [Serializable]
    private sealed class HandlerFactory
    {
        public static readonly HandlerFactory instance = new HandlerFactory();

        internal ActionBase2[] CreateHandlers()
        {
            return new ActionBase2[]
            {
                new DefaultTypesCommand(),
                new PushEmptyOperator(),
                new ArrayRecordFormatter(),
                new StackReverseOperator()
            };
        }
    }
}
