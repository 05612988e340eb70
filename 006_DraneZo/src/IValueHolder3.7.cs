/*
 * Exposes one value as an untyped object.
 */
#nullable disable
internal interface IValueHolder3
{
  object GetValue();
}
