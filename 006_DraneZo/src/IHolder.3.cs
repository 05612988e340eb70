/*
 * Single-getter contract exposing one hqk value to callers.
 */
#nullable disable

internal interface IHolder
{
  hqk GetValue();
}
