/// <summary>
/// Visits a clip to get a scene visitor, and links to the next scene node.
/// </summary>
internal interface ISceneNode
{
    [ScriptMethod(true)]
    ISceneVisitor Visit(Clip clip);
    ISceneNode Next();
}
