/// <summary>
/// Looks up the joining type for a Unicode code point.
/// </summary>
internal interface IHkbProvider {
    JoiningType GetJoiningType(int codePoint);
}
