/// <summary>
/// Gets and sets a single integer count.
/// </summary>
internal interface ICounter3
{
    int GetCount();

    void SetCount(int arg0);
}
