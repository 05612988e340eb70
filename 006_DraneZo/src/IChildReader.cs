/// <summary>
/// Declares reading children from an AttributeReader into a ServiceLocator7.
/// </summary>
internal interface IChildReader {
    ServiceLocator7 ReadChildren(AttributeReader cnPart);
}
