/// <summary>
/// Exposes an IDateParts container together with a string key.
/// </summary>
internal interface IContainerHolder
{
    IDateParts GetContainer();
    string GetKey();
}
