/// <summary>
/// Creates a sanitization result from an attribute map source.
/// </summary>
interface IShapeFactory {
    SanitizationResult Create(IAttributeMap3 source);
}
