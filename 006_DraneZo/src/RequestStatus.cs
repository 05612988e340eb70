/// <summary>
/// Mutable holder pairing a request trace id with a status text; both start null and the setters
/// accept any value unchecked.
/// </summary>
internal sealed class RequestStatus
{
    private string requestTraceId;
    private string status;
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
