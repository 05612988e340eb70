/// <summary>
/// Offers separate Reset and Initialize steps on an object.
/// </summary>
internal interface IResettable2
{
    void Reset();
    void Initialize();
}
