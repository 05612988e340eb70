/// <summary>
/// Returns an mdp handle through its single GetHandle method.
/// </summary>
internal interface IHandleProvider
{
    mdp GetHandle();
}
