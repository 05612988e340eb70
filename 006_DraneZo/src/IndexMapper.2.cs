/// <summary>
/// Abstract base whose one member maps an int index to another int.
/// </summary>
internal abstract class IndexMapper
{
	public abstract int Transform(int index);
}
