/// <summary>
/// Exposes name, email and phone as strings, with the address as ITable.
/// </summary>
interface IProfileInfo
{
    string GetName();
    string GetEmail();
    string GetPhone();
    ITable
        GetAddress();
}
