/*
 * Holds six independent integer counters that callers read and write by number, with one call to
 * zero them all and another to take a snapshot.
 */
#nullable disable

internal sealed class CounterSet
{
  private int counter1;
  private int counter2;
  private int counter3;
  private int counter4;
  private int counter5;
  private int counter6;

  /// <summary>
  /// Sets all six counters back to zero, which is also their state on a new instance.
  /// </summary>
  internal void Reset()
  {
    this.counter1 = 0;
    this.counter2 = 0;
    this.counter3 = 0;
    this.counter4 = 0;
    this.counter5 = 0;
    this.counter6 = 0;
  }

  internal int GetCounter1() => this.counter1;

  internal void SetCounter1(int value) => this.counter1 = value;

  internal int GetCounter2() => this.counter2;

  internal void SetCounter2(int value) => this.counter2 = value;

  internal int GetCounter3() => this.counter3;

  internal void SetCounter3(int value) => this.counter3 = value;

  internal int GetCounter4() => this.counter4;

  internal void SetCounter4(int value) => this.counter4 = value;

  internal int GetCounter5() => this.counter5;

  internal void SetCounter5(int value) => this.counter5 = value;

  internal int GetCounter6() => this.counter6;

  internal void SetCounter6(int value) => this.counter6 = value;

  /// <summary>
  /// Builds a new instance holding the same six values, so later changes to either object do not
  /// affect the other.
  /// </summary>
  internal CounterSet Copy()
  {
    CounterSet copy = new CounterSet();
    copy.SetCounter1(this.counter1);
    copy.SetCounter2(this.counter2);
    copy.SetCounter3(this.counter3);
    copy.SetCounter4(this.counter4);
    copy.SetCounter5(this.counter5);
    copy.SetCounter6(this.counter6);
    return copy;
  }
}
