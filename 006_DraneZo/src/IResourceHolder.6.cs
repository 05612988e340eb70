using DraneZo;
using System.Runtime.ExceptionServices;

/// <summary>
/// Page-tree node that exposes an DraneZo Resources collection.
/// </summary>
internal interface IResourceHolder : IPageTreeNode, IPageNode
{
	Resources GetResources();
}
