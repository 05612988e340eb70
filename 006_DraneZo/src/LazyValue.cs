/*
 * Creates a value on first request and returns the same value on later requests. The flag is
 * checked before the lock and again inside it, so concurrent first callers run the factory only
 * once.
 */
using System;

internal sealed class LazyValue<T>
{
    private T value;
    private bool valueInitialized;
    private readonly object lastEntrySyncLock = new object();
    public LazyValue()
    {
    }
    internal bool IsCreated()
    {
        return this.valueInitialized;
    }
    private void SetValueInitialized(bool value)
    {
        this.valueInitialized = value;
    }
    public T GetOrCreate(Func<T> factory)
    {
        if (factory == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580288594));
        }
        if (!this.IsCreated())
        {
            lock (this.lastEntrySyncLock)
            {
                if (!this.IsCreated())
                {
                    // If the factory throws, the flag stays false and the next call runs the
                    // factory again.
                    this.value = factory();
                    this.SetValueInitialized(true);
                }
            }
        }
        return this.value;
    }
    internal T GetCreatedValue()
    {
        if (!this.IsCreated())
        {
            // Reading before creation throws FieldAccessException instead of returning default(T).
            throw new FieldAccessException(StringDecoder2.GetString(1580288615));
        }
        return this.value;
    }
}
