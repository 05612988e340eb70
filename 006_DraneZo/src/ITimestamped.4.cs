/// <summary>
/// Disposable record of a DateTime, a TimeSpan duration and an ITextNode source, all settable.
/// </summary>
internal interface ITimestamped: System.IDisposable
{
    System.DateTime GetTime();
		void SetTime(System.DateTime value);
    System.TimeSpan GetDuration();
		void SetDuration(System.TimeSpan value);
    ITextNode GetSource();
		void SetSource(ITextNode value);
}
