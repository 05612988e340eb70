/*
 * Four font simulation states running from 0 to 3, with None as the default; the enum has no Flags
 * attribute, so BoldItalicSimulation is its own value.
 */
#nullable disable
#pragma warning disable CS1591
internal enum FontSimulation
{
  None,
  ItalicSimulation,
  BoldSimulation,
  BoldItalicSimulation,
}
