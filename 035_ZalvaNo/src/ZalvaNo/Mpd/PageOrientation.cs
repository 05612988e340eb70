/*
 * Page orientation choices; Portrait is the default value.
 */
namespace ZalvaNo.Mpd
{
	public enum PageOrientation
	{
		Portrait,
		Landscape
	}
}
