/// <summary>
/// Reports one boolean through IsEnabled, the same shape as IHasFlag.
/// </summary>
internal interface ISelectable
{
    bool IsEnabled();
}
