/// <summary>
/// Index and Length each have a read overload and a write overload as Int32. CharAt maps an Int32
/// position to an Int32, and Substring takes two Int32 arguments.
/// </summary>
internal interface IRangeProvider : IIndexedState
{
    global::System.Int32 Index();

    void Index(global::System.Int32 p0);

    global::System.Int32 Length();

    void Length(global::System.Int32 p0);

    global::System.Int32 CharAt(global::System.Int32 p0);

    global::System.String Substring(
        global::System.Int32 p0,
        global::System.Int32 p1);
}
