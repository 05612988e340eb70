/// <summary>
/// Form-field collection and page descriptor that also exposes its DraneZo Resources object.
/// </summary>
internal interface IPdfResourcesHolder : IFormFieldCollection, IPageDescriptor
{
    global::DraneZo.Resources GetResources();
}
