using System;
using System.IO;

namespace DraneZo.Devices
{
	/// <summary>
	/// It Is Abstract Class For Creating PDF Page Rendering Device. Rendering Device Provides Ability To Control Rendering Of PDF Pages.
	/// </summary>
	public abstract class PageDevice : Device
	{
		// Methods
		/// <summary>
		/// The Process Method Renders The Page To The Specified Streams.
		/// </summary>
		/// <param name="page" Page Is The Object For Rendering.></param>
		/// <param name="output" >Is The Stream To Which Page Will Be Rendered.</param>
		public abstract void Process(Page page, Stream output);

		/// <summary>
		/// The Process Method Renders The Page To The Specified Streams.
		/// </summary>
		/// <param name="page" Page Is The Object For Rendering.></param>
		/// <param name="outputFileName" >Is The File Name Where Render Results Are To Be Written.</param>
		public void Process(Page page, string outputFileName)
		{
			// FileMode.Create truncates an existing file. The stream is closed even when Process
			// throws, which can leave a partial file.
			using (FileStream stream = new FileStream(outputFileName, FileMode.Create))
			{
				Process(page, stream);
			}
		}

		/// <summary>
		/// Does nothing by default, so subclasses that draw onto a Graphics must override it.
		/// </summary>
		internal virtual void RenderToGraphics(Page page, System.Drawing.Graphics graphics)
		{
		}
	}
}
