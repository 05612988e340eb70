/*
 * Declares an empty sealed class with no fields or methods.
 */
#nullable disable
internal sealed class Placeholder4
{
}
