/// <summary>
/// Wraps one mutable int index, which GetValue returns boxed as object.
/// </summary>
internal sealed class IndexedItem3 : ExceptionWrapper
{
	public IndexedItem3(int value) => index = value;
	public override object GetValue() => index;

	public int GetIndex() => index;
	public void SetIndex(int value) => index = value;

	private int index;
}
