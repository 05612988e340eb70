/// <summary>
/// Generic enumerable stack interface with only Push and Pop.
/// </summary>
internal interface IStack<T> : System.Collections.Generic.IEnumerable<T>, System.Collections.IEnumerable
{
    void Push(T item);
    T Pop();
}
