/// <summary>
/// Three display choices, Default, Primary and Secondary, numbered 0 to 2, so Default is the zero
/// value.
/// </summary>
internal enum DisplayMode
{
	Default = 0,
	Primary = 1,
	Secondary = 2
}
