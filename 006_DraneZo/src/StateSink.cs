/// <summary>
/// Abstract receiver for typed values: longs, doubles, text and booleans, plus labels. It has Start
/// and Stop, with Reset, Flush and Finish for control.
/// </summary>
internal abstract class StateSink {
  public abstract void Reset();
  public abstract void SetValue(global::System.Int64 value);
  public abstract void SetValue(global::System.Double value);
  public abstract void SetText(global::System.String text);
  public abstract void SetFlag(global::System.Boolean flag);
  public abstract void Start();
  public abstract void Stop();
  public abstract void Flush();
  public abstract void SetLabel(global::System.String label);
  public abstract void Finish();
}
