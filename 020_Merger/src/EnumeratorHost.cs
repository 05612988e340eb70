/// <summary>
/// Declares an empty internal static class with no members.
/// </summary>
internal static class EnumeratorHost
{
}
