/// <summary>
/// Builder contract whose Build turns an mfb into an hqn.
/// </summary>
internal interface IHandlerBuilder
{
    hqn Build(mfb p0);
}
