/// <summary>
/// Any item that can report its full name as a string.
/// </summary>
internal interface INamedItem3 {
    string GetFullName();
}
