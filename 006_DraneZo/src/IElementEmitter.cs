/// <summary>
/// Writer contract that emits element objects through twelve methods spread across Emit, Emit2,
/// Emit3, Emit4 and Emit5. Every method takes the element object first and an IRangeInfo last, and
/// some variants add a name, an index, a value with an index, or a bool flag. Several names share
/// the same parameter list, so callers choose by method name rather than by argument types.
/// </summary>
interface IElementEmitter : IWriterBase
{
    void Emit(object element, IRangeInfo range);
    void Emit4(object element, IRangeInfo range);
    void Emit(object element, string name, IRangeInfo range);
    void Emit2(object element, string name, IRangeInfo range);
    void Emit3(object element, IRangeInfo range);
    void Emit2(object element, IRangeInfo range);
    void Emit2(object element, string name, int index, IRangeInfo range);
    void Emit5(object element, IRangeInfo range);
    void Emit3(object element, string name, IRangeInfo range);
    void Emit(object element, string name, int index, IRangeInfo range);
    void Emit(object element, string name, object value, int index, IRangeInfo range);
    void Emit(object element, string name, bool flag, IRangeInfo range);
}
