using System.IO;
using DraneZo;
using DraneZo.Devices;
using DraneZo.Drawing;
using DraneZo.Text;

namespace DraneZo.Devices
{
	/// <summary>
	/// Device class for creating PNG images
	/// </summary>
	public sealed class PngDevice : ImageDevice
	{
		/// <summary>
		/// Gets or sets the transparent background settings.  
		/// </summary>        
		private bool transparentBackground;
		public bool TransparentBackground 
		{ 
			get { return transparentBackground; }
			set { transparentBackground = value; }
		}

        public override void Process(Page page, Stream output)
		{
			using (RenderedPage surface = RenderPage(page))
			{
				// The snapshot is used only when transparency is requested and the surface
				// implements IPageBitmap; otherwise the plain page bitmap is saved.
				ImageSaver saver = new ImageSaver(transparentBackground && surface is IPageBitmap ? ((IPageBitmap)surface).CreateSnapshot() : surface.GetBitmap());
                saver.Save(output, new ImageSaveOptions(DraneZo.Drawing.ImageFormat.Png));
				surface.GetBitmap().Dispose();
			}
		}
	}
}
