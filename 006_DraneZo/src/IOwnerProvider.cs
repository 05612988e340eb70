/// <summary>
/// Supplies an IAccessControl.
/// </summary>
internal interface IOwnerProvider
{
    IAccessControl GetAccessControl();
}
