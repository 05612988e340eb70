/*
 * Three URI kinds; Error is first, so default(UriKind2) is Error.
 */
#nullable disable
internal enum UriKind2
{
  Error,
  RelativeOrAbsolute,
  Bare,
}
