/// <summary>
/// Abstract upv subclass that re-abstracts Title, Merge, FindIndex and ToString, so every concrete
/// subclass must override all four.
/// </summary>
internal abstract class TextNodeBase : upv
{
	[System.Runtime.CompilerServices.SpecialName]
	public abstract override string Title();

	public abstract override void Merge(IGraphicsState3 p0);

	public abstract override int FindIndex(string p0);

	public abstract override string ToString();
}
