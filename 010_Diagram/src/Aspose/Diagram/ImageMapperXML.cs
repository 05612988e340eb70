namespace Aspose.Diagram
{
	/// <summary>
	/// Maps an image's adjustment quantities and its Del attribute between the model and the XML,
	/// on top of the shared array mapping in the base class.
	/// </summary>
	internal class ImageMapperXML:ArrayMapperXML
	{
		private Image m_Image;

		/// <summary>
		/// The base class is given the image's member store, while this mapper keeps the image
		/// itself so that each Load and Save method can reach the typed quantity fields.
		/// </summary>
		public ImageMapperXML(Image image,AsposeXmlHelper xmlHelper):base(image.Image_Mem, xmlHelper)
		{
			m_Image = image;
		}		

		/// <summary>
		/// Fills the key func.
		/// </summary>
		protected override void FillKeyFunc()
		{
			// Each key is registered with two key functions, one for the value tag and one for the
			// unit code tag, so a quantity keeps both its number and its unit.
			base.Key_Func_Add(QuantityType.Gamma.Name, new KeyFunc(this, XmlTagV11.GAMMA_VALUE), new KeyFunc(this, XmlTagV11.GAMMA_UNIT_CODE));
            base.Key_Func_Add(QuantityType.Contrast.Name, new KeyFunc(this, XmlTagV11.CONTRAST_VALUE), new KeyFunc(this, XmlTagV11.CONTRAST_UNIT_CODE));
            base.Key_Func_Add(QuantityType.Brightness.Name, new KeyFunc(this, XmlTagV11.BRIGHTNESS_VALUE), new KeyFunc(this, XmlTagV11.BRIGHTNESS_UNIT_CODE));
            base.Key_Func_Add(QuantityType.Sharpen.Name, new KeyFunc(this, XmlTagV11.SHARPEN_VALUE), new KeyFunc(this, XmlTagV11.SHARPEN_UNIT_CODE));
            base.Key_Func_Add(QuantityType.Blur.Name, new KeyFunc(this, XmlTagV11.BLUR_VALUE), new KeyFunc(this, XmlTagV11.BLUR_UNIT_CODE));
            base.Key_Func_Add(QuantityType.Denoise.Name, new KeyFunc(this, XmlTagV11.DENOISE_VALUE), new KeyFunc(this, XmlTagV11.DENOISE_UNIT_CODE));
            base.Key_Func_Add(QuantityType.Transparency.Name, new KeyFunc(this, XmlTagV11.TRANSPARENCY_VALUE), new KeyFunc(this, XmlTagV11.TRANSPARENCY_UNIT_CODE));
        }

		/// <summary>
		/// The current Del value is passed as the fallback, so an element without the attribute
		/// leaves the model unchanged.
		/// </summary>
		protected override void ReadAttributes()
		{
			m_Image.Del = m_XmlHelper.Read_Boolean(XmlTagV11.DEL, m_Image.Del);
		}

		protected override void SaveAttributes()
		{
			// The attribute is written only when a value is present, so an image that never had
			// Del does not gain one on save.
			m_XmlWriter.Write_Attr_If_Not_Null(XmlTagV11.DEL, m_Image.Del);
		}

		/// <summary>
		/// Loads the gamma.
		/// </summary>
		public void LoadGamma()
		{
			// The image adjustment Load methods all delegate to the base quantity reader and
			// differ only in the target field, which must match the key registered for it in
			// FillKeyFunc.
			base.LoadQuantity(m_Image.Gamma);
		}

		/// <summary>
		/// Loads the contrast.
		/// </summary>
		public void LoadContrast()
		{
			base.LoadQuantity(m_Image.Contrast);
		}

		/// <summary>
		/// Loads the brightness.
		/// </summary>
		public void LoadBrightness()
		{
			base.LoadQuantity(m_Image.Brightness);
		}

		/// <summary>
		/// Loads the sharpen.
		/// </summary>
		public void LoadSharpen()
		{
			base.LoadQuantity(m_Image.Sharpen);
		}

		/// <summary>
		/// Loads the blur.
		/// </summary>
		public void LoadBlur()
		{
			base.LoadQuantity(m_Image.Blur);
		}

		/// <summary>
		/// Loads the denoise.
		/// </summary>
		public void LoadDenoise()
		{
			base.LoadQuantity(m_Image.Denoise);
		}

		/// <summary>
		/// Loads the transparency.
		/// </summary>
		public void LoadTransparency()
		{
			base.LoadQuantity(m_Image.Transparency);
		}

		/// <summary>
		/// Saves the gamma.
		/// </summary>
		/// <param name="element">The element.</param>
		public void SaveGamma(string element)
		{
			// The element name is supplied by the caller, so the same method can write whichever
			// tag the caller chose for this quantity.
			base.SaveQuantity(element, m_Image.Gamma);
		}

		/// <summary>
		/// Saves the contrast.
		/// </summary>
		/// <param name="element">The element.</param>
		public void SaveContrast(string element)
		{
			base.SaveQuantity(element, m_Image.Contrast);
		}

		/// <summary>
		/// Saves the brightness.
		/// </summary>
		/// <param name="element">The element.</param>
		public void SaveBrightness(string element)
		{
			base.SaveQuantity(element, m_Image.Brightness);
		}

		/// <summary>
		/// Saves the sharpen.
		/// </summary>
		/// <param name="element">The element.</param>
		public void SaveSharpen(string element)
		{
			base.SaveQuantity(element, m_Image.Sharpen);
		}

		/// <summary>
		/// Saves the blur.
		/// </summary>
		/// <param name="element">The element.</param>
		public void SaveBlur(string element)
		{
            base.SaveQuantity(element, m_Image.Blur);
		}

		/// <summary>
		/// Saves the denoise.
		/// </summary>
		/// <param name="element">The element.</param>
        public void SaveDenoise(string element)
		{
			base.SaveQuantity(element, m_Image.Denoise);
		}

		/// <summary>
		/// Saves the transparency.
		/// </summary>
		/// <param name="element">The element.</param>
        public void SaveTransparency(string element)
		{
			base.SaveQuantity(element, m_Image.Transparency);
		}
	}
}
