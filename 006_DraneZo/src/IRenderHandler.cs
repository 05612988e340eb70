/// <summary>
/// Receives a wqg context and aaaj arguments in a single Handle call.
/// </summary>
internal interface IRenderHandler
{
    void Handle(wqg context, aaaj args);
}
