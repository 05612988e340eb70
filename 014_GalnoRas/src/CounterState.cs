/// <summary>
/// Holds one integer and one flag behind method accessors; the flag is written through the
/// Value(bool) overload, not a Flag setter.
/// </summary>
internal sealed class CounterState {
  int currentValue;
  bool currentFlag;
  public int Value(  ) {
    return currentValue;
  }
  public void Value( int value ) {
    currentValue = value;
  }
  public bool Flag(  ) {
    return currentFlag;
  }
  public void Value( bool value ) {
    currentFlag = value;
  }
}
