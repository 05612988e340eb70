/// <summary>
/// Clock contract: reset it, read its ticks as a long, or get an IClockTimer.
/// </summary>
internal interface IClockSource
{
    void Reset();
    long GetTicks();
    IClockTimer GetTimer();
}
