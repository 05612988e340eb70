/// <summary>
/// Contract that returns a StateKind value.
/// </summary>
interface IHolder
{
    StateKind GetValue();
}
