/// <summary>
/// Anything that reports a name through its single method, GetName.
/// </summary>
internal interface INamedItem {
    string GetName();
}
