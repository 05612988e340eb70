internal interface IShapeFactory
{
    /// <summary>
    /// Single factory method taking one data argument and returning an attachment host.
    /// </summary>
    IAttachmentHost Create(iai data);
}
