/// <summary>
/// Resets state through a single method that takes no arguments.
/// </summary>
internal interface IResettable3
{
    void Reset();
}
