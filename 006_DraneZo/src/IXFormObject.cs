/// <summary>
/// Content object that also exposes its XForm.
/// </summary>
internal interface IXFormObject : IContentObject, IOperatorNode, IResourceNode, IResourceHolder2, INodeTree
{
    DraneZo.XForm GetXForm();
}
