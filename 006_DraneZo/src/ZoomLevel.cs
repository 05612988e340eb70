/*
 * Three zoom choices, with Fit as the zero default.
 */
#nullable disable
#pragma warning disable CS1591
internal enum ZoomLevel
{
  Fit,
  Wide,
  Actual,
}
