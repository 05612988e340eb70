/// <summary>
/// Holds an IReadyNotifier target that can be read and replaced.
/// </summary>
internal interface ITargetHolder
{
    IReadyNotifier Target();
    void SetTarget(IReadyNotifier target);
}
