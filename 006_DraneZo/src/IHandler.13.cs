/// <summary>
/// A single Handle method that accepts any object and returns nothing.
/// </summary>
internal interface IHandler
{
    void Handle(object p0);
}
