/// <summary>
/// A range that reports whether it is closed and whether it is complete, gives its left
/// IAttributeMap4, and returns a nullable int length.
/// </summary>
internal interface IRange
{
    bool IsClosed();
    bool IsComplete();
    IAttributeMap4 GetLeft();
    System.Nullable<int> GetLength();
}
