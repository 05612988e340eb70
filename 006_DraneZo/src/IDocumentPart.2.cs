/// <summary>
/// Document part that is also a form-field collection and page descriptor, exposing its descriptor,
/// id, resources, contents, optional index and string metadata.
/// </summary>
internal interface IDocumentPart : IFormFieldCollection, IPageDescriptor
{
    PartDescriptor GetDescriptor();

    string GetId();

    INodeCollection GetResources();

    INamedValue GetContents();

    System.Nullable<int> GetIndex();

    string GetLabel();

    string GetTypeName();

    string GetOwner();

    string GetPath();

    IMetadataProvider GetAnnotations();

    string GetSubject();
}
