/// <summary>
/// Scale modes valued 0 to 2, where None is the default.
/// </summary>
internal enum ScaleMode
{
	None = 0,

	Small = 1,

	All = 2
}
