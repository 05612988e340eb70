/*
 * Timeline state: double time and duration, a running switch, a text alignment setter, an ifa
 * handler and an IVector3 curve.
 */
using System.Drawing.Drawing2D;

internal interface ITimelineState
{
    void SetAlignment(TextAlignment2 alignment);

    ifa GetHandler();

    double GetTime();

    void SetTime(double time);

    double GetDuration();

    void SetDuration(double duration);

    IVector3 GetCurve();

    bool IsRunning();

    void SetRunning(bool running);
}
