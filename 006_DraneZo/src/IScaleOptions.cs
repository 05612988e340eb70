/// <summary>
/// Scaling settings with a ratio and a priority, each also readable for an iuh, plus count, enabled
/// flag, mode and a priority setter.
/// </summary>
internal interface IScaleOptions
{
    double GetRatio();
    double GetRatioFor(iuh p0);
    int GetCount();
    bool IsEnabled();
    int GetPriority();
    int GetPriorityFor(iuh p0);
    void SetPriority(int p0);
    int GetMode();
}
