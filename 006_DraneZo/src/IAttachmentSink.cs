/// <summary>
/// Single-method contract that accepts an eha value through Attach.
/// </summary>
internal interface IAttachmentSink
{
    void Attach(eha arg0);
}
