/// <summary>
/// Holds an index value.
/// </summary>
internal sealed class IndexHolder : HostedBase
{
    /// <summary>
    /// The stored index.
    /// </summary>
    private int index;

    /// <summary>
    /// Gets the stored index.
    /// </summary>
    public int GetIndex()
    {
        return index;
    }

    /// <summary>
    /// Sets the stored index.
    /// </summary>
    public void SetIndex(int value)
    {
        index = value;
    }
}
