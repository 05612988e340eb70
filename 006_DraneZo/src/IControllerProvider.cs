/// <summary>
/// Declares one getter that returns a vfa value.
/// </summary>
internal interface IControllerProvider
{
    vfa GetController();
}
