/// <summary>
/// Abstract resource host whose subclasses must supply a DraneZo.Resources instance through
/// GetResources.
/// </summary>
internal abstract class PdfResourceHost : ResourceHostBase, IResourceHost, IFieldCollection, XmlNode2 {
    public abstract DraneZo.Resources GetResources();
}
