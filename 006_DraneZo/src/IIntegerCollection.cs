/// <summary>
/// Integer collection contract over ICounterState: capacity and size getters and setters, IndexOf
/// for a value, and a range returned as a string.
/// </summary>
internal interface IIntegerCollection : ICounterState

{

	public abstract int GetCapacity();

	public abstract void SetCapacity(int capacity);

	public abstract int GetSize();

	public abstract void SetSize(int size);

	public abstract int IndexOf(int value);

	public abstract string GetRange(int start, int length);
}
