/*
 * Returns a T; the out variance lets an IValueSource of string be used as one of object.
 */
#nullable disable
#pragma warning disable CS1591
internal interface IValueSource<out T>
{
  T GetValue();
}
