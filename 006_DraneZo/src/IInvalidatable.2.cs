/// <summary>
/// Exposes one parameterless Invalidate call that returns nothing.
/// </summary>
internal interface IInvalidatable
{
    void Invalidate();
}
