/// <summary>
/// Generic over a reference type, with one member, Reset.
/// </summary>
internal interface IRecyclable<T> where T : class
{
    void Reset();
}
