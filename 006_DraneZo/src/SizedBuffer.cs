/// <summary>
/// A Shape built with base arguments (1, 1) that holds a fixed capacity.
/// </summary>
internal sealed class SizedBuffer : Shape
{
    private int _capacity;

    public SizedBuffer(int capacity) : base(1, 1) => _capacity = capacity;

    public int GetCapacity() => _capacity;
}
