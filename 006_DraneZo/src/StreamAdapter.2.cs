/// <summary>
/// Abstract Stream that also accepts an int length through ApplyLength.
/// </summary>
internal abstract class StreamAdapter : System.IO.Stream {
  public abstract void ApplyLength(int length);
}
