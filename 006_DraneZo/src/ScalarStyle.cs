/*
 * Scalar styles with Any first, so a default value is Any.
 */
#nullable disable
internal enum ScalarStyle
{
  Any,
  Plain,
  SingleQuoted,
  DoubleQuoted,
  Literal,
  Folded,
}
