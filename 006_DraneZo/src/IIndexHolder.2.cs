/// <summary>
/// Gets and sets a single integer index.
/// </summary>
internal interface IIndexHolder
{
    int GetIndex();
    void SetIndex(int index);
}
