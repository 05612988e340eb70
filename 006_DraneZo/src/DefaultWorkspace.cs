/// <summary>
/// An Emitter2 whose constructor sets the inherited particles field to a new LayoutGroup.
/// </summary>
internal sealed class DefaultWorkspace : Emitter2
{
	public DefaultWorkspace()
	{
		particles = new LayoutGroup();
	}
}
