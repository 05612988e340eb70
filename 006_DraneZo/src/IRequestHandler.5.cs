/// <summary>
/// Declares a handler invoked once per RequestContext.
/// </summary>
internal interface IRequestHandler
{
    void Handle(RequestContext context);
}
