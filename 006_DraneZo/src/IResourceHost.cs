/// <summary>
/// Gives access to the DraneZo Resources of the hosting object.
/// </summary>
internal interface IResourceHost : ITtjBase, IUtpBase {
    DraneZo.Resources GetResources();
}
