namespace DraneZo.Annotations
{
	/// <summary>
	/// Class that represents fixed print item.
	/// </summary>
	public class FixedPrint
	{
		private Matrix matrix;
		private double horizontalTranslation;
		private double verticalTranslation;

		private IPropertyDictionary pdfDictionary;
		private WatermarkAnnotation watermark;

		internal FixedPrint(WatermarkAnnotation watermark)
		{
			this.watermark = watermark;
		}

		/// <summary>
		/// Gets fixed print dictionary if it is exists, otherwise generates new.
		/// </summary>
		/// <returns>Returns fixed print dictionary.</returns>
		internal IPropertyDictionary GetAppearance()
		{
			// The FixedPrint dictionary is created only when the annotation has none; after that
			// it is cached for this instance.
			if (pdfDictionary == null)
			{
				if (!watermark.GetDictionary().ContainsKey("FixedPrint"))
				{
					IPropertyDictionary annotationDict = watermark.GetDictionary();
					CosDictionaryObject dict = new CosDictionaryObject(annotationDict);
					dict.Set("Type", new PdfName("FixedPrint"));
					// The new dictionary is stored as an indirect object with the next free object
					// number and generation 0, and the annotation refers to it.
					IShapeNode indirect = new JavaScriptAction(annotationDict, annotationDict.GetOwner().NextObjectNumber(), 0, dict);
					watermark.GetDictionary().Set("FixedPrint", indirect);
				}

				// The cached dictionary comes from the FixedPrint entry whether it was just
				// created or already present.
				pdfDictionary = watermark.GetDictionary()["FixedPrint"].GetDocument();
			}

			return pdfDictionary;
		}

		private WatermarkAnnotation Watermark
		{
			get { return watermark; }
		}

		/// <summary>
		/// Gets or sets the transformation matrix mapping the underlying watermark annotation to a target rectangle in the print context.
		/// </summary>
		public Matrix Matrix
		{
			get
			{
				// The matrix is read lazily, only when a Matrix entry exists and resolves;
				// otherwise the getter returns null.
				if ((matrix == null) && GetAppearance().ContainsKey("Matrix") && (GetAppearance()["Matrix"].GetParentNode() != null))
					matrix = new Matrix(GetAppearance()["Matrix"].GetParentNode());

				return matrix;
			}

			set
			{
				// The value must not be null, because Appr is called on it to build the Matrix
				// entry.
				matrix = value;
				GetAppearance().Set("Matrix", matrix.Appr(GetAppearance()));
			}
		}

		/// <summary>
		/// Gets or sets the horizontal translation component of the fixed print item.
		/// </summary>
		public double HorizontalTranslation
		{
			get { return horizontalTranslation; }

			set
			{
				// The field and the H entry are updated together.
				horizontalTranslation = value;
				GetAppearance().Set("H", new PdfNumber(horizontalTranslation));
			}
		}

		/// <summary>
		/// Gets or sets the vertical translation component of the fixed print item.
		/// </summary>
		public double VerticalTranslation
		{
			get { return verticalTranslation; }

			set
			{
				// The field and the V entry are updated together.
				verticalTranslation = value;
				GetAppearance().Set("V", new PdfNumber(verticalTranslation));
			}
		}
	}
}
