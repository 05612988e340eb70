internal interface IIdentifierProvider
{
/// <summary>
/// Returns the identifier as text. This contract fixes no format for it.
/// </summary>
string GetIdentifier();
} // END interface
