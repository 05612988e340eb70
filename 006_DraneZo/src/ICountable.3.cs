/// <summary>
/// Defines one method that returns an integer count.
/// </summary>
internal interface ICountable
{
    int GetCount();
}
