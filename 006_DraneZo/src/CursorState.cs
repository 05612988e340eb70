/// <summary>
/// Mutable holder with three public fields: a value, its owner, and an integer index.
/// </summary>
internal sealed class CursorState

{

	public object Value;

	public object Owner;

	public int Index;
}
