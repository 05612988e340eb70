using System.Collections.Generic;

internal interface IServiceHub
{
    /// <summary>
    /// GetStorage has three overloads, chosen by argument: none, a bool, or a node list.
    /// </summary>
    IHierarchyNode GetStorage();

    abrs GetRenderer();

    IPathBuilder GetReader();

    IPathBuilder3 GetWriter();

    IPathBuilder4 GetFilter();

    ITextBuilder GetCache();

    IPixelWriter GetTransform();

    INodeSelector GetSelector();

    IHierarchyNode GetStorage(bool create);

    IHierarchyNode GetStorage(List<IContentNode> nodes);
}
