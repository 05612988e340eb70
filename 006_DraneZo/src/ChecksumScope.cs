/*
 * Builds a scope either from a creation context, walked up to its root, or from a plain owner, and
 * passes a presence flag to Initialize. Dispose runs the stored release action at most once and
 * then clears it. The nested state feeds a combined uint through a stream binding and calls the
 * scope's callback with its three values unless the bound result equals all of them.
 */
using System;

internal sealed partial class ChecksumScope : IDisposable
{
    private Action releaseAction;
    private Action<uint[]> callback;

    public ChecksumScope(CreationContext context)
    {
        // This is read before the loop, so it reflects the context passed in rather than the root.
        bool hasDocument = context.ActiveDocument != null;
        while (context.GetParent() != null)
        {
            context = context.GetParent();
        }

        Initialize(context, hasDocument);
    }

    public ChecksumScope(object owner)
    {
        Initialize(owner, owner != null);
    }

    internal Action<uint[]> GetCallback()
    {
        return callback;
    }

    internal void SetCallback(Action<uint[]> value)
    {
        callback = value;
    }

    private uint Mix(uint value, uint salt)
    {
        return value ^ (salt << 2);
    }

    public void Dispose()
    {
        if (releaseAction != null)
        {
            releaseAction();
            releaseAction = null;
        }
    }

    private sealed class ChecksumState
    {
        public uint[] values;
        public object owner;
        public ChecksumScope scope;

        internal void Evaluate()
        {
            // Values 1, 2 and 3 give ((1 + 2) << 1) + 3 × 5 = 21.
            Pair<uint, object> pair = new Pair<uint, object>(((values[0] + values[1]) << 1) + values[2] * 5u, owner);
            using (Subscriptions.StreamBindings.BindUintMapper(pair))
            {
                uint first = pair.GetFirst();
                if (first != values[0] || first != values[1] || first != values[2])
                {
                    if (scope.GetCallback() != null)
                    {
                        scope.GetCallback()(values);
                    }
                }
            }
        }
    }
}
