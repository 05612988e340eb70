/// <summary>
/// Exposes a single property store as its content.
/// </summary>
internal interface IHasContent {
    IPropertyStore GetContent();
}
