/*
 * Runs a stored action once on Dispose and holds an optional callback that the nested
 * ChecksumVerifier calls with its hash inputs. The session constructor reads the active-document
 * flag from the session it was given, then walks up to the root session and initializes with that
 * root.
 */
using System;

internal sealed partial class DisposableScope : IDisposable
{
    private Action disposeAction;

    private Action<uint[]> hashCallback;

    public DisposableScope(DocumentSession2 session)
    {
        bool hasDocument = session.ActiveDocument != null;

        while (session.GetParentSession() != null)
        {
            session = session.GetParentSession();
        }

        Initialize(session, hasDocument);
    }

    public DisposableScope(object owner)
    {
        Initialize(owner, owner != null);
    }

    internal Action<uint[]> GetHashCallback()
    {
        return hashCallback;
    }

    internal void SetHashCallback(Action<uint[]> callback)
    {
        hashCallback = callback;
    }

    private uint MixHash(uint value, uint salt)
    {
        return value ^ (salt << 2);
    }

    public void Dispose()
    {
        if (disposeAction != null)
        {
            disposeAction();
            // Cleared after running so a second Dispose does nothing.
            disposeAction = null;
        }
    }

    private sealed class ChecksumVerifier
    {
        public uint[] hashInputs;

        public object payload;

        public DisposableScope owner;

        internal void ComputeAndReport()
        {
            // For inputs 1, 2 and 3 the first value is ((1 + 2) << 1) + 3 * 5 = 21, using unsigned
            // arithmetic that wraps on overflow.
            Pair2<uint, object> pair = new Pair2<uint, object>(((hashInputs[0] + hashInputs[1]) << 1) + (hashInputs[2] * 5u), payload);
            using (Registrations.StreamRegistrations.BindDictionary(pair))
            {
                uint value = pair.GetFirst();
                // The callback runs when the value read back differs from any one of the three
                // inputs.
                if (value != hashInputs[0] || value != hashInputs[1] || value != hashInputs[2])
                {
                    if (owner.GetHashCallback() != null)
                    {
                        owner.GetHashCallback()(hashInputs);
                    }
                }
            }
        }
    }
}
