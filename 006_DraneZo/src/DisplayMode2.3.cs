/// <summary>
/// Three options numbered in order: Option1 is 0, Option2 is 1 and Option3 is 2.
/// </summary>
internal enum DisplayMode2
{
	Option1 = 0,
	Option2 = 1,
	Option3 = 2
}
