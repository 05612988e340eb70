/// <summary>
/// Error is zero, so a default-initialised value reads as Error.
/// </summary>
internal enum PathKind
{
Error,
RelativeOrAbsolute,
Bare
} // END enum
