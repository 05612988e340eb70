internal abstract partial class ImageSource4 : SourceDescriptorBase, PdfImage, ISizedCollection, PdfObject
{
	private IBufferOperations colorSpace;

	private IItemList3 decode;

	private IItemList3 defaultDecode;

	private IBufferStream2 dataStream;

	private IArrayHolder maskData;

	private bool maskDataLoaded;

	private bool isImageMask;

	private bool isImageMaskLoaded;

	private IItemList3 alternates;

	private INumericValue bitsPerComponent;

	/// <summary>
	/// Returns true only when the stream's content item is JpegContent and the colour space is
	/// DeviceRGB. The cast throws InvalidCastException if the stream source is not a
	/// FileStreamSource.
	/// </summary>
	public bool IsRgbJpeg()
	{
		if (((FileStreamSource)this.ToStream().GetStreamSource()).GetContentItem() is JpegContent)
		{
			return this.GetColorSpace().GetKind() == ColorSpaceKind4.DeviceRGB;
		}
		return false;
	}

	/// <summary>
	/// Hands the raw opened data straight to System.Drawing.Bitmap, so the data must already be in
	/// a format that constructor can read, or it throws.
	/// </summary>
	public System.Drawing.Bitmap LoadBitmap()
	{
		return new System.Drawing.Bitmap(this.ToStream().GetStreamSource().OpenDataStream());
	}

	public INumericValue GetWidth()
	{
		return this.Get(StringTable5.Lookup(-844737428)).ToNumber();
	}

	public INumericValue GetHeight()
	{
		return this.Get(StringTable5.Lookup(-844739764)).ToNumber();
	}

	/// <summary>
	/// Resolves the colour space once and caches it, so later dictionary changes are not seen. An
	/// image mask always gets DeviceGray, then an explicit entry is loaded through
	/// ColorSpaceLoader, and otherwise DeviceRGB is used.
	/// </summary>
	public IBufferOperations GetColorSpace()
	{
		if (this.colorSpace == null)
		{
			if (this.IsImageMask())
			{
				this.colorSpace = PdfObjectFactory.CreateColorSpace(ColorSpaceKind4.DeviceGray);
			}
			else if (this.Contains(StringTable5.Lookup(-845037446)))
			{
				PdfObject pdfObject = this.Get(StringTable5.Lookup(-845037446));
				this.colorSpace = ColorSpaceLoader.Load(this.GetOwner(), pdfObject);
			}
			else
			{
				this.colorSpace = PdfObjectFactory.CreateColorSpace(ColorSpaceKind4.DeviceRGB);
			}
		}
		return this.colorSpace;
	}

	/// <summary>
	/// An explicit entry always wins and is read fresh on each call. Without one, image masks get
	/// 1. For images with the filter named by that key, the value comes from decoding the embedded
	/// JPEG 2000 data. Any other image gets null.
	/// </summary>
	public INumericValue GetBitsPerComponent()
	{
		PdfObject pdfObject = this.Get(StringTable5.Lookup(-845034253));
		if (pdfObject != null)
		{
			return pdfObject.ToNumber();
		}
		if (this.IsImageMask())
		{
			return PdfObjectFactory.CreateNumber(1);
		}
		if (this.HasFilter(StringTable5.Lookup(-844164227)))
		{
			if (this.bitsPerComponent == null)
			{
				// Decodes the data only on the first call and disposes it at the end of the using
				// block. Bits per pixel is divided by the channel count, so for example 24 bits
				// over 3 channels gives 8.
				using (SelneNo.FileFormats.Jpeg2000.Jpeg2000Image jpeg2000Image = (SelneNo.FileFormats.Jpeg2000.Jpeg2000Image)SelneNo.Image.Load(this.GetStreamSource().OpenDataStream()))
				{
					int num = ((SelneNo.Image)jpeg2000Image).BitsPerPixel / ((SelneNo.RasterImage)jpeg2000Image).RawDataFormat.ChannelsCount;
					this.bitsPerComponent = new PdfNumber((double)num);
				}
			}
			return this.bitsPerComponent;
		}
		return null;
	}

	public INamedValue GetSubtype()
	{
		if (this.Contains(StringTable5.Lookup(-844164339)))
		{
			return this.Get(StringTable5.Lookup(-844164339)).ToName();
		}
		return null;
	}

	public IToggleable2 GetImageMask()
	{
		if (this.Contains(StringTable5.Lookup(-845034356)))
		{
			return this.Get(StringTable5.Lookup(-845034356)).ToBoolean();
		}
		return null;
	}

	public PdfObject GetMask()
	{
		if (this.Contains(StringTable5.Lookup(-845036522)))
		{
			return this.Get(StringTable5.Lookup(-845036522));
		}
		return null;
	}

	public ImageSource4.Decoder CreateDecoder()
	{
		return new ImageSource4.Decoder(this);
	}

	/// <summary>
	/// Caches the first non-null result. An explicit array is preferred; otherwise a default is
	/// built from the bit depth and the colour space. A null result is not cached, so the lookup is
	/// retried on the next call.
	/// </summary>
	public IItemList3 GetDecode()
	{
		if (this.decode != null)
		{
			return this.decode;
		}
		if (this.Contains(StringTable5.Lookup(-845037291)))
		{
			this.decode = this.Get(StringTable5.Lookup(-845037291)).ToArray();
		}
		else if (this.GetColorSpace() != null)
		{
			this.decode = PdfObjectFactory.CreateDefaultDecode(this, this.GetBitsPerComponent(), this.GetColorSpace());
		}
		return this.decode;
	}

	/// <summary>
	/// Unlike GetDecode, this ignores any explicit array and always builds from the bit depth and
	/// the colour space.
	/// </summary>
	public IItemList3 GetDefaultDecode()
	{
		if (this.defaultDecode != null)
		{
			return this.defaultDecode;
		}
		if (this.GetColorSpace() != null)
		{
			this.defaultDecode = PdfObjectFactory.CreateDefaultDecode(this, this.GetBitsPerComponent(), this.GetColorSpace());
		}
		return this.defaultDecode;
	}

	public IToggleable2 GetInterpolate()
	{
		if (this.Contains(StringTable5.Lookup(-845025997)))
		{
			return this.Get(StringTable5.Lookup(-845025997)).ToBoolean();
		}
		return null;
	}

	public IItemList3 GetMaskArray()
	{
		if (this.Contains(StringTable5.Lookup(-844164336)))
		{
			return this.Get(StringTable5.Lookup(-844164336)).ToArray();
		}
		return null;
	}

	public Appearance GetSoftMask()
	{
		if (this.Contains(StringTable5.Lookup(-845036517)))
		{
			return this.Get(StringTable5.Lookup(-845036517)).ToStream();
		}
		return null;
	}

	/// <summary>
	/// Follows an indirect reference to its target array. The result is cached once found.
	/// </summary>
	public IItemList3 GetAlternates()
	{
		if (this.alternates == null && this.Contains(StringTable5.Lookup(-844210658)))
		{
			PdfObject pdfObject = this.Get(StringTable5.Lookup(-844210658));
			if (pdfObject.IsReference())
			{
				this.alternates = pdfObject.ToReference().Resolve().ToArray();
			}
			else
			{
				this.alternates = pdfObject.ToArray();
			}
		}
		return this.alternates;
	}

	public INumericValue GetSMaskInData()
	{
		if (this.Contains(StringTable5.Lookup(-844164305)))
		{
			return this.Get(StringTable5.Lookup(-844164305)).ToNumber();
		}
		return null;
	}

	public INamedValue GetName()
	{
		if (this.Contains(StringTable5.Lookup(-844739806)))
		{
			return this.Get(StringTable5.Lookup(-844739806)).ToName();
		}
		return null;
	}

	public INumericValue GetStructParent()
	{
		if (this.Contains(StringTable5.Lookup(-844188207)))
		{
			return this.Get(StringTable5.Lookup(-844188207)).ToNumber();
		}
		return null;
	}

	public ITextRange GetMatte()
	{
		if (this.Contains(StringTable5.Lookup(-845035548)))
		{
			return this.Get(StringTable5.Lookup(-845035548)).ToTextRange();
		}
		return null;
	}

	public INamedNodeCollection GetDecodeParms()
	{
		if (this.Contains(StringTable5.Lookup(-844164286)))
		{
			return this.Get(StringTable5.Lookup(-844164286)).ToDictionary();
		}
		return null;
	}

	public INamedNodeCollection GetExtraEntries()
	{
		if (this.Contains(StringTable5.Lookup(-844180741)))
		{
			return this.Get(StringTable5.Lookup(-844180741)).ToDictionary();
		}
		return null;
	}

	/// <summary>
	/// Caches the flag after the first call. It is true only when the entry exists and is enabled.
	/// GetColorSpace and GetBitsPerComponent branch on it.
	/// </summary>
	public bool IsImageMask()
	{
		if (!this.isImageMaskLoaded)
		{
			this.isImageMask = (this.GetImageMask() != null && this.GetImageMask().IsEnabled());
			this.isImageMaskLoaded = true;
		}
		return this.isImageMask;
	}

	/// <summary>
	/// Reads the colorSpace field directly, so GetColorSpace must have run first or this throws
	/// NullReferenceException. One extra component is added when the image has the filter and the
	/// number from GetSMaskInData is exactly 1 or 2.
	/// </summary>
	public int GetComponentCount()
	{
		if (this.HasFilter(StringTable5.Lookup(-844164227)) && this.GetSMaskInData() != null && (this.GetSMaskInData().GetPrecision() == 1.0 || this.GetSMaskInData().GetPrecision() == 2.0))
		{
			return this.colorSpace.GetDepth() + 1;
		}
		return this.colorSpace.GetDepth();
	}

	/// <summary>
	/// Resolves the mask once and caches it, including a null result. A soft mask takes priority
	/// over a mask entry.
	/// </summary>
	public IArrayHolder GetMaskData()
	{
		if (!this.maskDataLoaded)
		{
			PdfImage pdfImage = null;
			if (this.GetSoftMask() != null)
			{
				PdfObject pdfObject = this.GetSoftMask();
				if (this.GetSoftMask().IsReference())
				{
					pdfObject = this.GetSoftMask().ToReference().Resolve();
				}
				if (pdfObject.IsStream())
				{
					pdfImage = PdfObjectFactory.CreateImage(pdfObject.ToStream());
				}
				// The soft mask is wrapped in cyl even when the resolved object is not a stream,
				// in which case pdfImage stays null.
				this.maskData = new cyl(pdfImage);
			}
			else if (this.GetMask() != null)
			{
				PdfObject pdfObject2 = this.GetMask();
				if (this.GetMask().IsReference())
				{
					pdfObject2 = this.GetMask().ToReference().Resolve();
				}
				if (pdfObject2.IsStream())
				{
					pdfImage = PdfObjectFactory.CreateImage(pdfObject2.ToStream());
					// A mask image that declares no bits per component is treated as 1-bit, which
					// selects lxf. Any other depth selects cyl.
					int num = 1;
					if (pdfImage.GetBitsPerComponent() != null)
					{
						num = pdfImage.GetBitsPerComponent().GetInt();
					}
					if (num == 1)
					{
						this.maskData = new lxf(pdfImage);
					}
					else
					{
						this.maskData = new cyl(pdfImage);
					}
				}
				else if (pdfObject2.IsArray())
				{
					System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
					if (this.GetBitsPerComponent() != null)
					{
						this.GetBitsPerComponent().GetInt();
					}
					// Only numeric entries are kept, as integers. The list is accepted only when
					// it holds two numbers per colour component, so RGB needs 6. Otherwise
					// maskData stays null.
					foreach (PdfObject current in pdfObject2.ToArray())
					{
						if (current is INumericValue)
						{
							list.Add(current.ToNumber().GetInt());
						}
					}
					if (this.GetColorSpace() != null && list.Count == this.GetColorSpace().GetDepth() * 2)
					{
						this.maskData = new IntArrayWrapper(list.ToArray());
					}
				}
			}
			this.maskDataLoaded = true;
		}
		return this.maskData;
	}

	/// <summary>
	/// Returns null when the object has no dictionary. Otherwise the result is whatever the indexer
	/// yields for that key.
	/// </summary>
	public PdfObject GetFilter()
	{
		INamedNodeCollection namedNodeCollection = this.ToDictionary();
		if (namedNodeCollection == null)
		{
			return null;
		}
		return namedNodeCollection[StringTable5.Lookup(-845037200)];
	}

	/// <summary>
	/// Renders inside a BeginScope/EndScope bracket, and EndScope runs even when an exception
	/// escapes. Each attempt starts with action set to Done. A non-recoverable exception is
	/// rethrown at once. A recoverable one asks HandleFailure what to do: Throw rethrows, and any
	/// other value except Done repeats the render. Otherwise the loop ends after one pass.
	/// </summary>
	public System.Drawing.Bitmap ToBitmap(DraneZo.Document document, int resolution, bool transparent)
	{
		System.Drawing.Bitmap bitmap = null;
		BitmapFactory bitmapFactory = BitmapFactory.ForOwner(this.GetOwner());
		bitmapFactory.BeginScope();
		BitmapFactory.RetryAction action;
		try
		{
			do
			{
				action = BitmapFactory.RetryAction.Done;
				try
				{
					ResourceFactory3 resourceFactory = new ResourceFactory3();
					double num;
					// The out value is the scale the renderer used, which BoundsFactory.Create
					// needs to size the result.
					System.Drawing.Bitmap image = XObjectOperation.RenderBitmap(default(BoundsOptions), resourceFactory, new ColorValue7(0, 0, 0), 1f, this, resolution, transparent, false, false, false, out num);
					bitmap = BoundsFactory.Create(default(BoundsOptions), image, false, num).GetBitmap();
				}
				catch (System.Exception exception)
				{
					if (!BitmapFactory.IsRecoverable(exception))
					{
						throw;
					}
					action = bitmapFactory.HandleFailure();
					if (action == BitmapFactory.RetryAction.Throw)
					{
						throw;
					}
				}
			}
			while (action != BitmapFactory.RetryAction.Done);
		}
		finally
		{
			bitmapFactory.EndScope();
		}
		return bitmap;
	}

	/// <summary>
	/// Uses the same retry loop as ToBitmap. It renders with transparency, converts the result
	/// through an RgbProfile built from profileStream, and then draws it onto a white 32bpp canvas
	/// of the same size, so transparent areas come out white.
	/// </summary>
	public System.Drawing.Bitmap ToRgbBitmap(int resolution, System.IO.Stream profileStream)
	{
		System.Drawing.Bitmap result = null;
		BitmapFactory bitmapFactory = BitmapFactory.ForOwner(this.GetOwner());
		bitmapFactory.BeginScope();
		BitmapFactory.RetryAction action;
		try
		{
			do
			{
				action = BitmapFactory.RetryAction.Done;
				try
				{
					ResourceFactory3 resourceFactory = new ResourceFactory3();
					System.Drawing.Bitmap image = XObjectOperation.RenderBitmap(default(BoundsOptions), resourceFactory, new ColorValue7(0, 0, 0), 1f, this, resolution, true, false, false, false, out double scale);
					RenderedImage renderedImage = BoundsFactory.Create(default(BoundsOptions), image, new RgbProfile(null, profileStream), true);
					// The scale must be set before GetBitmap is read, because the canvas width and
					// height are taken from that bitmap.
					renderedImage.SetScale(scale);
					float num = renderedImage.GetBitmap().Width;
					float num2 = renderedImage.GetBitmap().Height;
					System.Drawing.Bitmap bitmap = BitmapFactory.CreateBitmap((int)num, (int)num2, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
					using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(bitmap))
					{
						// Filling with white first is what flattens transparency. DrawImage then
						// scales the converted bitmap to the full canvas.
						graphics.FillRectangle(System.Drawing.Brushes.White, 0f, 0f, num, num2);
						graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
						graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
						graphics.DrawImage(renderedImage.GetBitmap(), 0, 0, bitmap.Width, bitmap.Height);
					}
					result = bitmap;
				}
				catch (System.Exception exception)
				{
					if (!BitmapFactory.IsRecoverable(exception))
					{
						throw;
					}
					action = bitmapFactory.HandleFailure();
					if (action == BitmapFactory.RetryAction.Throw)
					{
						throw;
					}
				}
			}
			while (action != BitmapFactory.RetryAction.Done);
		}
		finally
		{
			bitmapFactory.EndScope();
		}
		return result;
	}

	/// <summary>
	/// Matches a single name, or any name entry in a filter array. The comparison is an exact,
	/// case-sensitive string equality, and non-name array items are skipped. For example, an array
	/// [A, B] with filterName "B" returns true, while a missing filter returns false.
	/// </summary>
	public bool HasFilter(string filterName)
	{
		PdfObject pdfObject = this.GetFilter();
		if (pdfObject == null)
		{
			return false;
		}
		if (pdfObject.IsName())
		{
			return pdfObject.ToName().GetText() == filterName;
		}
		if (pdfObject.IsArray())
		{
			foreach (PdfObject current in pdfObject.ToArray())
			{
				if (current.IsName() && current.ToName().GetText() == filterName)
				{
					return true;
				}
			}
		}
		return false;
	}
}
