/// <summary>
/// Stack view that can check for a value, peek at it, or pop it without returning it.
/// </summary>
internal interface IStack2<T>
{
    bool HasValue();

    T Peek();

    void Pop();
}
