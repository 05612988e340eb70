/// <summary>
/// Content operator node that also holds resources and returns an XImage.
/// </summary>
internal interface IImageOperator : IContentObject, IOperatorNode, aahm, IResourceHolder2, INodeTree
{
    DraneZo.XImage GetXImage();
}
