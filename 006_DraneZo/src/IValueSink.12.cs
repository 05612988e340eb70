/*
 * Single-method sink that takes one object per Write call.
 */
#nullable disable
#pragma warning disable CS1591
internal interface IValueSink
{
  void Write(object value);
}
