/// <summary>
/// Three ranked scan orders, numbered 0 to 2.
/// </summary>
internal enum ScanOrder
{
	Primary = 0,
	Secondary = 1,
	Tertiary = 2
}
