/// <summary>
/// Single-callback contract that receives an IRegistrar.
/// </summary>
internal interface IEdlSink
{
    void Handle(IRegistrar registrar);
}
