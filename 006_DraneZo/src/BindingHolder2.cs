/// <summary>
/// Holds a request's options and its response wrapper in two mutable fields; the setters store
/// whatever reference they get, with no checks.
/// </summary>
internal sealed class BindingHolder2 : RequestContext2
{
    private HttpRequestOptions source;
    private ResponseWrapper target;

    public HttpRequestOptions GetSource()
    {
        return this.source;
    }
    public void SetSource(HttpRequestOptions value)
    {
        source = value;
    }

    public ResponseWrapper GetTarget()
    {
        return this.target;
    }
    public void SetTarget(ResponseWrapper value)
    {
        target = value;
    }
}
