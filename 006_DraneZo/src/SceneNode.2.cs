/// <summary>
/// Abstract scene node that every concrete subclass must make visitable and cloneable.
/// </summary>
internal abstract class SceneNode
{
	public abstract void Accept(ISceneVisitor visitor);

	public abstract SceneNode Clone();
}
