/// <summary>
/// Reports whether it is running, and starts or stops for a source at a given time.
/// </summary>
internal interface IRateTimer
{
    bool IsRunning();
    wgj Start(pkl source, double time);
    wgj Stop(pkl source, double time);
}
