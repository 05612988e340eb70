/// <summary>
/// Holds an index value.
/// </summary>
internal sealed class IndexHolder
{
    /// <summary>
    /// Defines the index.
    /// </summary>
    private int index;

    /// <summary>
    /// Gets the index.
    /// </summary>
    /// <returns>The index<see cref="int"/>.</returns>
    public int Index()
    {
        return index;
    }

    /// <summary>
    /// Sets the index.
    /// </summary>
    /// <param name="value">The <see cref="int"/>.</param>
    public void Index(int value)
    {
        // Any integer is stored as given, with no range check.
        index = value;
    }
}
