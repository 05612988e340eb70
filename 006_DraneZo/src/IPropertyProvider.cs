/// <summary>
/// Supplies an ITypedResource.
/// </summary>
internal interface IPropertyProvider
{
    ITypedResource GetProperties();
}
