/// <summary>
/// A single private instance holds one-element arrays for counters and last-seen values, guarded by
/// five lock objects. The constructor is private, so that instance is the only one. LastValues and
/// LastIds start at -1, and IntCounters starts at 0.
/// </summary>
internal sealed class SharedCounters
{
  private decimal[] decimalValues = new decimal[1];

  private long[] longValuesA = new long[1];

  private readonly object lockA = new object();

  private readonly object lockB = new object();

  private long[] longValuesB = new long[1];

  private readonly object lockC = new object();

  private const decimal Hundred = 100M;

  internal long[] LastValues = new long[1];

  internal int[] IntCounters = new int[1];

  internal readonly object LockD = new object();

  internal long[] LastIds = new long[1];

  internal readonly object LockE = new object();

  private static readonly SharedCounters instance = new SharedCounters();

  private SharedCounters()
  {
    LastValues[0] = -1L;
    IntCounters[0] = 0;
    LastIds[0] = -1L;
  }
}
