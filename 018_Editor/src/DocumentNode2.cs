/// <summary>
/// Sealed element node whose only member is an empty public constructor.
/// </summary>
internal sealed class DocumentNode2 : ElementNodeBase
{
    public DocumentNode2()
    {
    }
}
