/// <summary>
/// Abstract base that stores a TextBlock2 owner, which subclasses expose through GetOwner.
/// </summary>
internal abstract class ElementHolder
{
	protected TextBlock2 owner;

	internal abstract TextBlock2 GetOwner();

	protected ElementHolder(TextBlock2 owner)
	{
		this.owner = owner;
	}
}
