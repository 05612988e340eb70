/// <summary>
/// Tracks a named counter with a current value, a limit and a step, plus a reset.
/// </summary>
internal interface IDepthTracker
{
    void Reset();

    int Advance(int count);

    int GetValue();

    int GetLimit();

    void SetValue(int value);

    void SetValue();

    void SetLimit(int limit);

    void SetStep(int step);

    int GetStep();

    string GetName();
}
