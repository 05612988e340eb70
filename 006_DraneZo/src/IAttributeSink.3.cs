/// <summary>
/// Receives IRegistration instances through one Accept method.
/// </summary>
internal interface IAttributeSink
{
    void 
		Accept(
		IRegistration p0);
}
