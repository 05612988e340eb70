/// <summary>
/// Buffer of reference-type elements with a capacity that can be read and set, plus Clear.
/// </summary>
internal interface IElementBuffer<T> where T : class
{
    int GetCapacity();

    void SetCapacity(int capacity);

    void Clear();
}
