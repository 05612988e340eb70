/// <summary>
/// One shared instance holds a megabyte threshold, 210 after static initialization. IsOverThreshold
/// divides bytes by 1024 twice and returns true when the result is below that threshold.
/// </summary>
internal sealed class MemoryLimit
{
  private static MemoryLimit instance;
  private int threshold;

  static MemoryLimit()
  {
    MemoryLimit limit = new MemoryLimit();
    limit.SetThreshold(210);
    instance = limit;
  }

  public static MemoryLimit GetInstance()
  {
    return instance;
  }

  internal int GetThreshold()
  {
    return this.threshold;
  }

  internal void SetThreshold(int value)
  {
    this.threshold = value;
  }

  internal bool IsOverThreshold(long bytes)
  {
    float megabytes = bytes / 1024f / 1024f;
    return megabytes < GetThreshold();
  }
}
