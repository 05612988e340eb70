/// <summary>
/// Writes IValueFormatter values through four methods, and Format turns two ints into a string.
/// </summary>
internal interface ILogSink
{
    void Write(IValueFormatter p0);
    void WriteLine(IValueFormatter p0);
    void Append(IValueFormatter p0);
    void Trace(IValueFormatter p0);
    string Format(int p0, int p1);
}
