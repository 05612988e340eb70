/// <summary>
/// Disposable holder of a DateTime value, a TimeSpan interval and an ITextBuffer label, each with a
/// getter and setter.
/// </summary>
internal interface ITimeSource : System.IDisposable
{
    System.DateTime GetValue();
    void SetValue(System.DateTime value);
    System.TimeSpan GetInterval();
    void SetInterval(System.TimeSpan value);
    ITextBuffer GetLabel();
    void SetLabel(ITextBuffer value);
}
