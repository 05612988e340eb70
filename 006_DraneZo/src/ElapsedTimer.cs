/*
 * Measures wall time from construction, since the stopwatch starts in the constructor, and carries
 * a text label. Stop freezes the reading.
 */
using System.Diagnostics;

internal sealed class ElapsedTimer
{
    private Stopwatch sAsyncProvideressStopwatch;
    private string sText;
    public ElapsedTimer(string text)
    {
        sText = text;
        sAsyncProvideressStopwatch = new Stopwatch();
        sAsyncProvideressStopwatch.Start();
    }

    /// <summary>
    /// Can be read while running, giving the time so far.
    /// </summary>
    public long GetElapsedMilliseconds()
    {
        return sAsyncProvideressStopwatch.ElapsedMilliseconds;
    }

    public void Stop()
    {
        sAsyncProvideressStopwatch.Stop();
    }

    public string GetLabel()
    {
        return sText;
    }
}
