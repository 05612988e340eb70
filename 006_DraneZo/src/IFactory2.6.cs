/*
 * Creates a ProductObject from any source object and a set of CreationOptions.
 */
#pragma warning disable 1591

internal interface IFactory2
{
    ProductObject Create(object source, CreationOptions options);
}
