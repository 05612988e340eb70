using System.IO;
using jr = DraneZo.Drawing;

namespace DraneZo.Devices
{
	/// <summary>
	/// Provides Ability To Render Each Page Of The PDF File To Separate Image File In PNG Format.
	/// </summary>
	public sealed class PngDevice : ImageDevice
	{
		// Fields
		private bool transparentBackground;

		// Properties
		/// <summary>
		/// Transparent Background (the PDF Background Will Be Shown).
		/// </summary>
		public bool TransparentBackground
		{
			get { return transparentBackground; }
			set { transparentBackground = value; }
		}

		/// <summary>
		/// Processes the specified page renders it to the specified output stream.
		/// </summary>
		/// <param name="page" Page Is The Object For Rendering.></param>
		/// <param name="output" >Is The Stream To Which Page Will Be Rendered.</param>
		/// ///
		public override void Process(Page page, Stream output)
		{
			using (IRenderContext renderContext = this.RenderPage(page))
			{
				// The transparent brush is used only when TransparentBackground is set and the
				// context is a TransparentPageRender. Otherwise the opaque brush is saved without
				// error.
				ImageSaver saver = new ImageSaver(
					TransparentBackground && (renderContext is TransparentPageRender)
						? ((TransparentPageRender) renderContext).GetTransparentBrush()
						: renderContext.GetBrush());
				saver.Save(output, new ImageSaveOptions(jr.ImageFormat.Png));
				// The brush from GetBrush is disposed after the save, inside the using block.
				renderContext.GetBrush().Dispose();
			}
		}
	}
}
