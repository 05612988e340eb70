/*
 * Subscript is 0, so a default value is Subscript, not Regular.
 */
#nullable disable
internal enum TextPosition
{
  Subscript = 0,
  Superscript = 1,
  Regular = 2,
}
