/// <summary>
/// Declares an empty class with no members or behavior of its own.
/// </summary>
internal sealed class EmptyRecord5
{
}
