/// <summary>
/// Creates an object from any source object together with a FactoryContext.
/// </summary>
internal interface IFactory
{
    CreatedObject Create(object source, FactoryContext context);
}
