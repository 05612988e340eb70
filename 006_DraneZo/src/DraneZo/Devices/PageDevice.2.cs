using System.IO;

namespace DraneZo.Devices
{
	/// <summary>
	/// Base class of all the device that work with single page. This page may be specified either as Page object or as a number.
	/// </summary>
	public abstract class PageDevice : Device
	{
		/// <summary>
		/// Process the page with the device
		/// </summary>
		/// <param name="page">The page object to process</param>
		/// <param name="output">Result will be written to this stream</param>
		public abstract void Process(Page page, Stream output);

		/// <summary>
		/// Process the page with the device
		/// </summary>
		/// <param name="page">The page object to process</param>
		/// <param name="outputFileName">Name of the file to write the result</param>
		public void Process(Page page, string outputFileName)
		{
			// FileMode.Create replaces any existing file, and the using block closes it even when
			// Process throws.
			using (FileStream outputFile = new FileStream(outputFileName, FileMode.Create))
			{
				Process(page,outputFile);
			}
		}

        /// <summary>
        /// The base class does nothing after a page is rendered; subclasses may override this hook.
        /// </summary>
        internal virtual void OnPageRendered(Page page, System.Drawing.Graphics graphics)
        {
        }
	}
}
