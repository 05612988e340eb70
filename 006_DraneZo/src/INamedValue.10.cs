/// <summary>
/// Anything that reports its name as a string.
/// </summary>
internal interface INamedValue {
    string GetName();
}
