/// <summary>
/// Holds three long tick counts.
/// </summary>
internal sealed class TimingInfo
{
    public long FirstTicks;
    public long SecondTicks;
    public long ThirdTicks;
}
