/// <summary>
/// Two pairs of a count and a long tick total, kept as plain mutable fields.
/// </summary>
internal class TimingPair {
  public int FirstCount;
  public long FirstTicks;
  public int SecondCount;
  public long SecondTicks;
}
