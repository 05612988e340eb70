/// <summary>
/// Contract for attaching and detaching an Attachment2, with delay, owner and policy accessors.
/// </summary>
internal interface IAnnotationSink
{
    void SetDelay(double delay);
    void Attach(Attachment2 attachment);
    PageSize GetOwner();
    void Detach();
    PolicyContext GetPolicy();
}
