/// <summary>
/// Returns a single string value.
/// </summary>
internal interface IStringProvider {
    string GetString();
}
