/// <summary>
/// Loads a list of ges resources with a wom context, and adds, clears and releases resources.
/// </summary>
internal interface IResourceLoader2
{
    void LoadResources(System.Collections.Generic.List<ges> resources, wom context);
    void AddResource(dgv resource);
    void ClearResources();
    void ReleaseResources();
}
