/// <summary>
/// Immutable holder for one int, fixed in the constructor.
/// </summary>
[ValueMarker]
internal struct IntHolder
{
  public readonly int Value;

  public IntHolder (int value)
  {
    this.Value = value;
  }
}
