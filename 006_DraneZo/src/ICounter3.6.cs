/// <summary>
/// Reports a count as an int through its single method.
/// </summary>
internal interface ICounter3
{
    int GetCount();
}
