/// <summary>
/// Holder with a generic Get that returns object and a HasValue presence check.
/// </summary>
internal interface IGenericHolder: gas, zhn
{
    object Get<T>();
    bool HasValue();
}
