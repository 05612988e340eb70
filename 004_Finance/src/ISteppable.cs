/// <summary>
/// Exposes a single method, GetStepper, that returns an IStepper.
/// </summary>
internal interface ISteppable
{
    IStepper GetStepper();
}
