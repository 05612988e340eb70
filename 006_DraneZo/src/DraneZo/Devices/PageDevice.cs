/*
 * Base for devices that write a page to a stream; the path overload creates or overwrites the file
 * and passes its stream on.
 */
namespace DraneZo.Devices;

using System.Drawing;
using System.IO;

public abstract class PageDevice : Device
{
	public abstract void Process(Page page, Stream output);

	public void Process(Page page, string outputFileName)
	{
		using var output = new FileStream(outputFileName, FileMode.Create);
		Process(page, output);
	}

	internal virtual void DrawOverlay(Page p, Graphics g)
	{
	}
}
