/// <summary>
/// Reports a count, and advances by an integer step that returns an integer.
/// </summary>
internal interface ICounter
{
    global::System.Int32 GetCount();
    global::System.Int32 Advance(global::System.Int32 p0);
}
