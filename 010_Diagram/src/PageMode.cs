/// <summary>
/// Five page modes, UseNone through UseOC, with implicit values 0 to 4.
/// </summary>
internal enum PageMode
{
	UseNone,
	UseOutlines,
	UseThumbs,
	FullScreen,
	UseOC
}
