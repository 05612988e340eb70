/*
 * Declares an abstract query with text getters, chainable edit methods and Execute, plus a
 * null-object subclass. Dispose runs the Dispose3 hook and then suppresses finalization.
 */
using System;

/// <summary>
/// Provides a base class for objects that support deterministic disposal and resource cleanup, following the dispose
/// pattern.
/// </summary>
internal abstract class Query : IDisposable
{
    /// <summary>
    /// Shared do-nothing query: edit calls on it can be chained without null checks, because each
    /// one returns the same object.
    /// </summary>
    public static readonly Query Empty = new EmptyQuery();
    public abstract String GetTitle();
    public abstract String GetSource();
    public abstract String GetFilter();
    public abstract String GetKey();
    public abstract Query AddPair(String name, String value);
    public abstract Query AddValue(String name, object value);
    public abstract Query Remove(String name);
    public abstract Query Reset();
    public abstract void Execute();
    /// <summary>
    /// Null object: every getter returns string.Empty, every edit method returns this unchanged,
    /// and Execute does nothing.
    /// </summary>
    private sealed class EmptyQuery : Query
    {
        internal static readonly EmptyQuery Instance = new EmptyQuery();

        public override String GetTitle()
        {
            return string.Empty;
        }

        public override String GetSource()
        {
            return string.Empty;
        }

        public override String GetFilter()
        {
            return string.Empty;
        }

        public override String GetKey()
        {
            return string.Empty;
        }

        public override Query AddPair(String name, String value)
        {
            return this;
        }

        public override Query AddValue(String name, object value)
        {
            return this;
        }

        public override Query Remove(String name)
        {
            return this;
        }

        public override Query Reset()
        {
            return this;
        }

        public override void Execute()
        {
        }
    }
    /// <summary>
    /// Cleanup hook for subclasses, empty by default; Dispose passes true.
    /// </summary>
    protected virtual void Dispose3(bool disposing)
    {
    }

    public void Dispose()
    {
        Dispose3(true);
        // Called after Dispose3 so the garbage collector will not run a finalizer for an object
        // already cleaned up.
        GC.SuppressFinalize(this);
    }
}
