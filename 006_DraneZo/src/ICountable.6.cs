/// <summary>
/// Minimal contract for any object that can report an integer count.
/// </summary>
internal interface ICountable
{
    int GetCount();
}
