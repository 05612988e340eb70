/// <summary>
/// Initialize takes and returns nothing, so any failure can surface only as an exception.
/// </summary>
internal interface IInitializable2
{
    void Initialize();
}
