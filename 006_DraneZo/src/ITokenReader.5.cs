/*
 * Try-style read taking a koq and an integer passed by reference.
 */
#nullable disable
internal interface ITokenReader
{
  bool TryRead(koq p0, ref int p1);
}
