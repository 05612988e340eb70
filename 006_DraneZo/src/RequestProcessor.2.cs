/// <summary>
/// Process gets the request's RequestPart and calls As&lt;RequestContent&gt; on it.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComVisible(CompatibilityLevel.Standard)]
internal sealed class RequestProcessor : RequestProcessorBase
{
    public override void Process(ProcessingRequest request)
    {
        request.GetPart<RequestPart>().As<RequestContent>();
    }
}
