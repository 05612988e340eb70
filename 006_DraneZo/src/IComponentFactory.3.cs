/// <summary>
/// COM-visible factory whose three generic methods each need a type with a parameterless
/// constructor and return the factory itself, so calls can be chained.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[jcd(oad.Item)]
internal interface IComponentFactory
{
    IComponentFactory CreateProvider<T>()
                where T : twj, new();

    IComponentFactory CreateHandler<T>()
                where T : ValueResolverBase, new();

    IComponentFactory CreateConverter<T>()
                where T : vrc, new();
}
