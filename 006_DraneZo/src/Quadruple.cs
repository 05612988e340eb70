using System;

/// <summary>
/// Mutable holder of four typed values, each with its own getter and setter; the constructor
/// assigns all four through the setters.
/// </summary>
internal sealed class Quadruple<T0, T1, T2, T3>
{
  private T0 first;
  private T1 second;
  private T2 third;
  private T3 fourth;

  public Quadruple(T0 first, T1 second, T2 third, T3 fourth)
  {
    this.SetFirst(first);
    this.SetSecond(second);
    this.SetThird(third);
    this.SetFourth(fourth);
  }

  internal T0 GetFirst() => this.first;

  internal void SetFirst(T0 value) => this.first = value;

  internal T1 GetSecond() => this.second;

  internal void SetSecond(T1 value) => this.second = value;

  internal T2 GetThird() => this.third;

  internal void SetThird(T2 value) => this.third = value;

  internal T3 GetFourth() => this.fourth;

  internal void SetFourth(T3 value) => this.fourth = value;

  /// <summary>
  /// The returned Tuple is a snapshot, so later Set calls on this holder do not change it.
  /// </summary>
  public Tuple<T0, T1, T2, T3> ToTuple()
  {
    T0 first = this.GetFirst();
    T1 second = this.GetSecond();
    return new Tuple<T0, T1, T2, T3>(first, second, this.GetThird(), this.GetFourth());
  }
}
