/// <summary>
/// Carries no members of its own; all behaviour comes from the base handler over AnimatedNumber.
/// </summary>
internal sealed class ValueSourceSelector : TypedHandler<AnimatedNumber>
{
}
