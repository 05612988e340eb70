/// <summary>
/// Stream base class that adds an abstract SetCapacity method taking an int.
/// </summary>
internal abstract class ManagedStream : global::System.IO.Stream
{
    public abstract void SetCapacity(int capacity);
}
