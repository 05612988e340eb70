/// <summary>
/// Creates Record objects from arguments and can clone itself; Create carries HostOnly(true).
/// </summary>
internal interface IRequestFactory
{
    [HostOnly(true)]
    Record Create(Argument argument);
    IRequestFactory Clone();
}
