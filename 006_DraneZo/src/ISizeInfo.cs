/*
 * Integer width and height getters, with nullable annotations enabled.
 */
#nullable enable
#nullable enable
internal interface ISizeInfo
{
  int GetWidth();

  int GetHeight();
}
