/*
 * Single-method contract turning one string into an encoded string.
 */
#nullable disable
internal interface INameEncoder
{
  string Encode(string p0);
}
