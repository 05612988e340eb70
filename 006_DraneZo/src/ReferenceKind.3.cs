/// <summary>
/// Three reference kinds; Error is zero, so it is the default of an unset field.
/// </summary>
internal enum ReferenceKind : int
{
	Error = 0,

	RelativeOrAbsolute = 1,

	Bare = 2,
}
