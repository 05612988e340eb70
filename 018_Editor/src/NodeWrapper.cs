/// <summary>
/// ContentBase of FieldItem, built only through a private constructor taking a MailSourceBase.
/// </summary>
internal sealed class NodeWrapper : ContentBase<FieldItem>
{
    private NodeWrapper(MailSourceBase source) : base(source)
    {
    }
}
