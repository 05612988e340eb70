/// <summary>
/// Field collection and XML node that also returns its Resources.
/// </summary>
internal interface IResourceHost : IFieldCollection, XmlNode2
{
    DraneZo.Resources GetResources();
}
