/// <summary>
/// Resource node that hands out its Resources.
/// </summary>
internal interface IResourceHolder2 : INodeTree, IResourceNode
{
    DraneZo.Resources GetResources();
}
