/*
 * Pairs Clone with Equals(object). Any class meets the Equals member through its inherited
 * object.Equals, even without overriding it.
 */
#nullable disable
#pragma warning disable CS1591
internal interface IEquatableValue
{
  object Clone();

  bool Equals(object other);
}
