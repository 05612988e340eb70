/// <summary>
/// Checks each request before passing it to the next acceptor. It sets the request to Suppressed
/// mode when the type name starts with one of two writer interface names and a boolean parameter is
/// set.
/// </summary>
internal sealed class TypeNameFilter : ISinkAcceptor
{
    private ISinkAcceptor next;
    private FilterPolicy policy;
    public TypeNameFilter(ISinkAcceptor next,FilterPolicy policy)
    {
        this.next=next;
        this.policy=policy;
    }
    private static string markupWriterTypeName=typeof(IMarkupWriter3).FullName;
    private static string recordWriterTypeName=typeof(IRecordWriter).FullName;
    public void Accept(IRequest request)
    {
        // Markup writer requests are suppressed only if the policy also disallows breaks, while
        // record writer requests need only the flag. In either case the parameter must be a boxed
        // bool, or the cast throws.
        if(request.GetTypeName().StartsWith(markupWriterTypeName))
        {
            if((bool)request.GetParameter(StringTable.Get(-1037771471))&&!policy.AllowsBreaks())
            {
                request.SetMode(RequestMode.Suppressed);
            }
        }
        else if(request.GetTypeName().StartsWith(recordWriterTypeName)&&(bool)request.GetParameter(StringTable.Get(-1037771471)))
        {
            request.SetMode(RequestMode.Suppressed);
        }
        // Suppressed or not, every request still reaches the next acceptor.
        next.Accept(request);
    }
}
