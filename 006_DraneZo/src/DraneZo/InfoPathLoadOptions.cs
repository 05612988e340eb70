/*
 * Load options for the InfoPath format: every constructor sets the format, the page size defaults
 * to A4 and can be replaced through a constructor, and the margins stay at their fixed defaults.
 */
using System.Drawing;

namespace DraneZo
{
	public sealed class InfoPathLoadOptions : LoadOptions
	{
		private SizeF pageSize = new SizeF(DraneZo.PageSize.A4.Width, DraneZo.PageSize.A4.Height);

		private MarginInfo margin = new MarginInfo(90.0, 72.0, 90.0, 72.0);

		public SizeF PageSize => pageSize;

		public MarginInfo Margin => margin;

		public InfoPathLoadOptions()
		{
			_loadFormat = LoadFormat.InfoPath;
		}

		public InfoPathLoadOptions(SizeF pageSize)
		{
			_loadFormat = LoadFormat.InfoPath;
			this.pageSize = pageSize;
		}
	}
}
