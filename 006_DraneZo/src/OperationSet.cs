/*
 * Gives each thread its own array of operation objects. The ThreadLocal runs
 * OperationFactory.CreateOperations on a thread's first read of Value, so objects are never shared
 * across threads. The class cannot be executed directly, and ApplyViewportSize forwards a size to
 * the object returned by the sender before repainting its background.
 */
using System;
using System.Drawing;
using System.Threading;

/// <summary>
/// Provides a per-thread set of operations.
/// </summary>
[Serializable]
internal class OperationSet : ActionBase2
{
    private bool prepared = false;

    /// <summary>
    /// The factory delegate is bound to the single OperationFactory.Instance. Each thread's first
    /// call to GetOperations builds a fresh array of seven new operations, and later calls on that
    /// thread return the same array.
    /// </summary>
    private static ThreadLocal<ActionBase2[]> operations = new ThreadLocal<ActionBase2[]>(new Func<ActionBase2[]>(OperationSet.OperationFactory.Instance.CreateOperations));

    public override string GetOperationName()
    {
        return StringTable5.Lookup(-844232404);
    }

    public override ActionBase2[] GetOperations()
    {
        return operations.Value;
    }

    /// <inheritdoc />
    public override bool Execute(EvalStack sender)
    {
        // Execute always throws, and the message ends with the runtime type name.
        throw new Exception(StringTable5.Lookup(-845034711) + GetType().ToString());
    }

    protected internal void ApplyViewportSize(EvalStack sender, Size size)
    {
        // The size is handed over first and PaintBackground runs second, so the repaint happens
        // after the new size is applied.
        sender.__n9ceaa4ac80af10b144b7e2f3().__ndecf41e88e42365aedaaa364(size);
        sender.__n9ceaa4ac80af10b144b7e2f3().PaintBackground();
    }

    [Serializable]
    private sealed class OperationFactory
    {
        public static readonly OperationSet.OperationFactory Instance = new OperationSet.OperationFactory();

        internal ActionBase2[] CreateOperations()
        {
            return new ActionBase2[]
            {
                new PageLayout5(),
                new PowerOperation(),
                new PageSizeCommand(),
                new PageSizeSerializer(),
                new ShiftOperation2(),
                new LetterPageFormat(),
                new CastOperation()
            };
        }
    }
}
