/// <summary>
/// Pairs a rectangle-settings resource with its name.
/// </summary>
interface IResourceRef {
    IRectangleSettings GetResource();

    string GetResourceName();
}
