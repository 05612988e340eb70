/// <summary>
/// Gives access to child von nodes as a list and to the owning fog.
/// </summary>
internal interface IContainerNode
{
    System.Collections.Generic.IList<von> GetChildren();
    fog GetDocument();
}
