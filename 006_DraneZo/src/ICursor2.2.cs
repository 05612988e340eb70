/// <summary>
/// Pairs a jxs handle with an int index that can be read and set.
/// </summary>
internal interface ICursor2
{
    jxs GetHandle();

    int GetIndex();

    void SetIndex(int index);
}
