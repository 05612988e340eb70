/*
 * Base for devices that write one page to a stream. The file overload creates or truncates the
 * file and closes it afterwards.
 */
using System.IO;

namespace DraneZo.Devices
{
	public abstract class PageDevice : Device
	{
		public abstract void Process(Page page, Stream output);

		public void Process(Page page, string outputFileName)
		{
			using (FileStream output = new FileStream(outputFileName, FileMode.Create))
			{
				Process(page, output);
			}
		}

		internal virtual void DrawPage(Page page, System.Drawing.Graphics graphics)
		{
		}
	}
}
