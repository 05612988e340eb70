/// <summary>
/// Reports a count as an int.
/// </summary>
internal interface ICountable
{
    int GetCount();
}
