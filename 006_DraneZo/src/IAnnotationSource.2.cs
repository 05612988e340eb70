/// <summary>
/// Joins IRenderHost and IContentHost, and adds access to a DraneZo.Resources object.
/// </summary>
internal interface IAnnotationSource : IRenderHost, IContentHost
{
    DraneZo.Resources GetResources();
}
