/// <summary>
/// Holds a handle.
/// </summary>
internal abstract class HandleHolder2
{
    /// <summary>
    /// The handle
    /// </summary>
    private Handle2 handle = 0;

    /// <summary>
    /// Initializes a new instance of the <see cref="HandleHolder2"/> class.
    /// </summary>
    /// <param name="target">The handle.</param>
    internal HandleHolder2(Handle2 target)
    {
        // The handle is set once here, and no setter exists.
        this.handle = target;
    }

    /// <summary>
    /// Gets the handle.
    /// </summary>
    /// <returns>Handle2.</returns>
    internal Handle2 GetHandle()
    {
        return this.handle;
    }
}
