/*
 * Formats a T0 value to a string under the given SerializerSettings.
 */
#nullable disable
internal interface IDelegateFormatter<T0> : IFormatterBase
{
  string Format(T0 p0, SerializerSettings p1);
}
