/// <summary>
/// Binds a document and its FragmentContext by passing both unchanged to the base constructor.
/// </summary>
internal sealed class DocumentTask : ContentFragmentBase<FragmentContext>
{
    public DocumentTask(DraneZo.Document document, FragmentContext context)
        : base(document, context)
    {
    }
}
