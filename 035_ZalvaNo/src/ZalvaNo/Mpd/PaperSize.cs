/*
 * Paper sizes with explicit values; ToPdfPageSize maps them by name.
 */
namespace ZalvaNo.Mpd
{
	public enum PaperSize
	{
		Letter = 2,
		Legal = 4,
		Executive = 5,
		A3 = 6,
		A4 = 7,
		B4 = 10,
		B5 = 11,
		Tabloid = 23
	}
}
