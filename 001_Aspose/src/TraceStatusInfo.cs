/// <summary>
/// Represents a request trace ID and a status.
/// </summary>
sealed class TraceStatusInfo
{
    /// <summary>
    /// Request trace Id 
    /// </summary>
    private string requestTraceId;
    /// <summary>
    /// Status. 
    /// </summary>
    private string status;

    /// <summary>
    /// Both values start as null and are stored exactly as given, with no checks.
    /// </summary>
    public TraceStatusInfo()
    { }

    /// <summary>
    /// Gets or sets request trace Id.
    /// </summary>
    public string RequestTraceId
    {
        get
        {
            return requestTraceId;
        }
        set
        {
            requestTraceId = value;
        }
    }

    /// <summary>
    /// Gets or sets status.
    /// </summary>
    public string Status
    {
        get
        {
            return status;
        }
        set
        {
            status = value;
        }
    }
}
