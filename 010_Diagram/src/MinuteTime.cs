/// <summary>
/// Holds three int fields. GetMinutes and SetMinutes treat Milliseconds alone as the value, so
/// SetMinutes(1.5) stores 90000 and leaves Hours and Seconds untouched, and fractions of a
/// millisecond are truncated toward zero. CopyFrom copies all three fields and IsSameAs compares
/// them; both throw on null.
/// </summary>
internal sealed class MinuteTime
{
    internal int Hours;
    internal int Seconds;
    internal int Milliseconds;

    public MinuteTime() 
	{
    }

    internal double GetMinutes() 
	{
        return (this.Milliseconds / 60000d);
    }

    internal void SetMinutes(double angle) 
	{
        this.Milliseconds = (int)(angle * 60000);
    }

    internal void CopyFrom(MinuteTime p) 
	{
        this.Hours = p.Hours;
        this.Seconds = p.Seconds;
        this.Milliseconds = p.Milliseconds;
    }

    internal bool IsSameAs(MinuteTime test) 
	{
        if (this.Hours != test.Hours) {
            return false;
        }
        if (this.Seconds != test.Seconds) {
            return false;
        }
        if (this.Milliseconds != test.Milliseconds) {
            return false;
        }
        return true;
    }
}
