/// <summary>
/// An empty sealed class with no members, fields or behavior.
/// </summary>
internal sealed class Placeholder {
}
