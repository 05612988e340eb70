/// <summary>
/// Supplies one reference object on request.
/// </summary>
internal interface IRefProvider
{
    mpo GetReference();
}
