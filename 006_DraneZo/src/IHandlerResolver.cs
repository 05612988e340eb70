/// <summary>
/// Resolves the handler for a sender within a given context.
/// </summary>
internal interface IHandlerResolver
{
    ggm Resolve(object sender, ygw context);
}
