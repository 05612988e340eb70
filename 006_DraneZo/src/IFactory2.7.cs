/// <summary>
/// Creates an IHandlerRegistry from an sfh value.
/// </summary>
internal interface IFactory2
{
    IHandlerRegistry Create(sfh p0);
}
