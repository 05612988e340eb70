/// <summary>
/// Indexed set of AnnotationHost items, with lookup by index, a membership test, the first item and
/// the size.
/// </summary>
internal interface IIndexedSet
{
    AnnotationHost GetAt(int index);
    AnnotationHost SetAt(int index);
    bool Contains(int index);
    AnnotationHost GetFirst();
    INumberValue GetSize();
}
