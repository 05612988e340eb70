/// <summary>
/// Creates an IHandlerRegistry2 from a uxn value.
/// </summary>
internal interface IHandlerFactory
{
    IHandlerRegistry2 Create(uxn p0);
}
