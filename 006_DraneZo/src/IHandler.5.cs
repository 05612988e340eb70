/// <summary>
/// Handles an mso input and returns a chained builder; an Async-named variant has the same
/// signature.
/// </summary>
internal interface IHandler
{
    IChainedBuilder Handle(mso p0);
    IChainedBuilder HandleAsync(mso p0);
}
