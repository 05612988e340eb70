/// <summary>
/// Extends its base interface with a getter for a registration object.
/// </summary>
internal interface IRegistrationSource : reg
{
    aaoz GetRegistration();
}
