/*
 * Single factory method producing an OpenTypeFont.
 */
#nullable disable
internal interface IMediaSource
{
  OpenTypeFont CreateFont();
}
