/// <summary>
/// Extends indentation state with indexed and current item access, selection, previous memory,
/// looping, a string-returning comparison and a ranged copy.
/// </summary>
internal interface IDocumentCursor : IIndentationState
{
    object GetItem(int index);
    object GetCurrent();
    ISelectionProvider GetSelection();
    IMemory GetPrevious();
    void SetLooping(bool looping);
    object GetAt(int index);
    string Compare(object left, object right);
    void Copy(object source, int start, int count, object target);
}
