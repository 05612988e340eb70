/// <summary>
/// Contract for a counter that can be stepped up or down by a given step and reset. It reports a
/// length and value, and reads or writes named properties on a target.
/// </summary>
internal interface ICounter
{
    long GetLength();
    object GetValue();
    void Increment();
    void Increment(int step);
    void Decrement();
    void Reset();
    void SetProperty(object target, string name);
    void SetProperty(object target, string name, string value);
    void GetProperty(object target, string name);
    void GetProperty(object target, string name, string value);
}
