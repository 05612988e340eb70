/// <summary>
/// Chainable node: SetText and both DrawText overloads, int or float boxes, return INextNode.
/// </summary>
internal interface INextNode : INodeTree
{
    INextNode SetText(string text);
    INextNode DrawText(string text, int x, int y, int width, int height);
    INextNode DrawText(string text, float x, float y, float width, float height);
}
