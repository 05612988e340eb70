/// <summary>
/// Produces a CompositeFont through a parameterless CreateFont call.
/// </summary>
internal interface IFactoryHost
{
    CompositeFont CreateFont();
}
