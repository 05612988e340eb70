/// <summary>
/// Finds one zkw by name and value, or lists all of them.
/// </summary>
internal interface IElementFinder {
    zkw FindOne(string name, string value);
    System.Collections.Generic.IList<zkw> FindAll();
}
