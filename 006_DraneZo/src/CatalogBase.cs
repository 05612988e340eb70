/// <summary>
/// Declares a lookup that turns a string into an Optional2 result.
/// </summary>
internal interface CatalogBase<T> {
    Optional2<T> ParseNonNegative(string typeName);
}
