/// <summary>
/// Represents a service exception for stream sources.
/// </summary>
internal sealed class StreamSource : ServiceException
{
    /// <summary>
    /// Initializes a new instance of the <see cref="StreamSource"/> class.
    /// </summary>
    public StreamSource()
    {
    }
}
