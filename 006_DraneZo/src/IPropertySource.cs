/// <summary>
/// Returns an array of properties.
/// </summary>
internal interface IPropertySource {
    ljz[] GetProperties();
}
