/*
 * Maps the image adjustment cells of an XML element onto an existing Image. The constructor stores
 * the target and then registers one handler per ImageNames key in the inherited m_FuncFill table.
 * Each handler passes the matching Image property to FillVisAttr.
 */
namespace Aspose.Diagram
{
	internal class ImageMapperVsdx : XmlMapper
	{
		private Image m_Image;

		public ImageMapperVsdx(Image image, XmlHelper xmlHelper)
			: base(image.GetIndex(), xmlHelper)
		{
			// Assigned before FillKeyFunc, because every registered handler reads m_Image when it
			// runs.
			this.m_Image = image;
			this.FillKeyFunc();
		}

		protected void FillKeyFunc()
		{
			this.m_FuncFill.Add(ImageNames.GAMMA, new Function(this.LoadGamma));
			this.m_FuncFill.Add(ImageNames.CONTRAST, new Function(this.LoadContrast));
			this.m_FuncFill.Add(ImageNames.BRIGHTNESS, new Function(this.LoadBrightness));
			this.m_FuncFill.Add(ImageNames.SHARPEN, new Function(this.LoadSharpen));
			this.m_FuncFill.Add(ImageNames.BLUR, new Function(this.LoadBlur));
			this.m_FuncFill.Add(ImageNames.DENOISE, new Function(this.LoadDenoise));
			this.m_FuncFill.Add(ImageNames.TRANSPARENCY, new Function(this.LoadTransparency));
		}

		public void LoadGamma()
		{
			this.FillVisAttr(this.m_Image.Gamma);
		}

		public void LoadContrast()
		{
			this.FillVisAttr(this.m_Image.Contrast);
		}

		public void LoadBrightness()
		{
			this.FillVisAttr(this.m_Image.Brightness);
		}

		public void LoadSharpen()
		{
			this.FillVisAttr(this.m_Image.Sharpen);
		}

		public void LoadBlur()
		{
			this.FillVisAttr(this.m_Image.Blur);
		}

		public void LoadDenoise()
		{
			this.FillVisAttr(this.m_Image.Denoise);
		}

		public void LoadTransparency()
		{
			this.FillVisAttr(this.m_Image.Transparency);
		}
	}
}
