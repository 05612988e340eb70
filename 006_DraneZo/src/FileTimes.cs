/// <summary>
/// Holds three long timestamps in public mutable fields, each zero until assigned.
/// </summary>
internal sealed class FileTimes {
  public long CreatedTicks;
  public long ModifiedTicks;
  public long AccessedTicks;
}
