/*
 * Reads entries of an image resource node by key and turns them into typed values, filling in
 * defaults and caching the results that take work to compute. ColorSpace, GetBitDepth, SMask,
 * MaskData, AlternateData, IsDeviceGray and MaskDecoder keep their results in fields, and they
 * depend on one another: IsDeviceGray feeds ColorSpace and GetBitDepth, and those two feed the
 * default lists built by SMask and MaskData. The nested InterpolationTable reads these results to
 * precompute one linear mapping per component. RenderPage and RenderStream draw the resource
 * through XObjectImageOperator and retry after a garbage collection when memory runs out.
 */
using System;
using System.Collections.Generic;

internal abstract class ImageResourceBase : BaseItemResolver, IPdfPageRenderer, IBoundsProvider, IStreamObject
{
	/// <summary>
	/// Cached result of ColorSpace(); it stays null until the first call.
	/// </summary>
	private IImageProcessor colorSpace;

	private IMutableNodeList smask;

	private IMutableNodeList maskData;

	/// <summary>
	/// MaskDecoder can legitimately end up null, so maskDecoderResolved records that the lookup has
	/// already run; a null check could not tell the two cases apart.
	/// </summary>
	private IImageDecoder maskDecoder;

	private bool maskDecoderResolved;

	private bool isDeviceGray;

	/// <summary>
	/// A bool cannot signal "not computed yet", so this companion flag does that job for
	/// isDeviceGray.
	/// </summary>
	private bool isDeviceGrayResolved;

	private IMutableNodeList alternateData;

	/// <summary>
	/// Filled only for the filter whose depth is measured by decoding the image (see GetBitDepth).
	/// </summary>
	private INumericValue bitDepth;

	[System.Runtime.CompilerServices.SpecialName]
	public bool IsRgbJpeg()
	{
		// Uses an explicit cast, so a Source() of another type throws instead of returning false.
		if (!(((CachedResourceStream)GetAbma().Source()).GetProvider() is StreamCodec))
		{
			return false;
		}
		return ColorSpace().GetFilter() == ColorSpaceKind.DeviceRGB;
	}

	public System.Drawing.Bitmap ToBitmap()
	{
		return new System.Drawing.Bitmap(GetAbma().Source().GetBuffer());
	}

	[System.Runtime.CompilerServices.SpecialName]
	public INumericValue GetPageCount()
	{
		return GetChild(StringDecoder2.GetString(1580725513)).GetSm();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public INumericValue DecodeParamsAlt()
	{
		return GetChild(StringDecoder2.GetString(1580722793)).GetSm();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IImageProcessor ColorSpace()
	{
		// Resolution order: a true gray flag wins over an explicit entry, and when neither applies
		// the default is DeviceRGB. The choice is made once and then cached.
		if (colorSpace == null)
		{
			if (IsDeviceGray())
			{
				colorSpace = PdfObjectFactory.CreateColorSpaceByKind(ColorSpaceKind.DeviceGray);
			}
			else if (ContainsKey(StringDecoder2.GetString(1580231921)))
			{
				IStreamObject array = GetChild(StringDecoder2.GetString(1580231921));
				colorSpace = CachedLookup.Resolve(GetResolvedSettings(), array);
			}
			else
			{
				colorSpace = PdfObjectFactory.CreateColorSpaceByKind(ColorSpaceKind.DeviceRGB);
			}
		}
		return colorSpace;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public INumericValue GetBitDepth()
	{
		// An explicit entry always wins. Failing that, gray images report 1 and the measured
		// filter is handled below; any other image gets null.
		IStreamObject obj = GetChild(StringDecoder2.GetString(1580231550));
		if (obj != null)
		{
			return obj.GetSm();
		}
		if (IsDeviceGray())
		{
			return PdfObjectFactory.CreateNumber(1);
		}
		// For this filter the depth is measured by loading the whole buffer with SelneNo,
		// so the result is cached. Example: 24 bits per pixel over 3 channels gives 8.
		if (HasFilter(StringDecoder2.GetString(1581160553)))
		{
			if (bitDepth == null)
			{
				using (SelneNo.FileFormats.Jpeg2000.Jpeg2000Image image = (SelneNo.FileFormats.Jpeg2000.Jpeg2000Image)SelneNo.Image.Load(Source().GetBuffer()))
				{
					int num = ((SelneNo.Image)image).BitsPerPixel / ((SelneNo.RasterImage)image).RawDataFormat.ChannelsCount;
					// The integer division truncates, so 32 bits over 3 channels would give 10.
					this.bitDepth = new NumericValue4((double)num);
				}
			}
			return bitDepth;
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public INamedValue NamedEntry()
	{
		// Returns null rather than throwing when the key is absent; the accessors below follow the
		// same pattern.
		if (ContainsKey(StringDecoder2.GetString(1581160569)))
		{
			return GetChild(StringDecoder2.GetString(1581160569)).GetYuv();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IFlagValue BitsPerComponent()
	{
		if (ContainsKey(StringDecoder2.GetString(1580231431)))
		{
			return GetChild(StringDecoder2.GetString(1580231431)).GetFwk();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IStreamObject Filter()
	{
		if (ContainsKey(StringDecoder2.GetString(1580228765)))
		{
			return GetChild(StringDecoder2.GetString(1580228765));
		}
		return null;
	}

	public InterpolationTable CreateSampler()
	{
		return new InterpolationTable(this);
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IMutableNodeList SMask()
	{
		// A cached list is returned at once. Otherwise the explicit entry is preferred over a
		// default built from the bit depth and color space.
		if (smask != null)
		{
			return smask;
		}
		if (ContainsKey(StringDecoder2.GetString(1580232604)))
		{
			smask = GetChild(StringDecoder2.GetString(1580232604)).GetSdl();
		}
		else if (ColorSpace() != null)
		{
			// If neither branch sets smask, it stays null and the lookup runs again on the next
			// call.
			smask = PdfObjectFactory.CreateDefaultDecode(this, GetBitDepth(), ColorSpace());
		}
		return smask;
	}

	/// <summary>
	/// Unlike SMask, this ignores any stored entry and always builds the default list, caching it
	/// once it is non-null.
	/// </summary>
	public IMutableNodeList MaskData()
	{
		if (maskData != null)
		{
			return maskData;
		}
		if (ColorSpace() != null)
		{
			maskData = PdfObjectFactory.CreateDefaultDecode(this, GetBitDepth(), ColorSpace());
		}
		return maskData;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IFlagValue RenderingIntent()
	{
		if (ContainsKey(StringDecoder2.GetString(1580223422)))
		{
			return GetChild(StringDecoder2.GetString(1580223422)).GetFwk();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IMutableNodeList DecodeArray()
	{
		if (ContainsKey(StringDecoder2.GetString(1581160460)))
		{
			return GetChild(StringDecoder2.GetString(1581160460)).GetSdl();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public PdfStream ColorSpaceObject()
	{
		if (ContainsKey(StringDecoder2.GetString(1580228758)))
		{
			return GetChild(StringDecoder2.GetString(1580228758)).GetAbma();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IMutableNodeList AlternateData()
	{
		// The result is cached only once found; while the key is missing, each call returns null
		// and checks again.
		if (alternateData == null && ContainsKey(StringDecoder2.GetString(1581251224)))
		{
			IStreamObject array = GetChild(StringDecoder2.GetString(1581251224));
			// An entry with a Wav part is followed to its target first, the same step MaskDecoder
			// takes before reading a stream.
			if (array.HasWav())
			{
				alternateData = array.GetWav().GetTarget()
					.GetSdl();
			}
			else
			{
				alternateData = array.GetSdl();
			}
		}
		return alternateData;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public INumericValue SoftMaskType()
	{
		if (ContainsKey(StringDecoder2.GetString(1581160479)))
		{
			return GetChild(StringDecoder2.GetString(1581160479)).GetSm();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public INamedValue Palette()
	{
		if (ContainsKey(StringDecoder2.GetString(1580722739)))
		{
			return GetChild(StringDecoder2.GetString(1580722739)).GetYuv();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public INumericValue SMaskObject()
	{
		if (ContainsKey(StringDecoder2.GetString(1581216574)))
		{
			return GetChild(StringDecoder2.GetString(1581216574)).GetSm();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public ITextCursor Pattern()
	{
		if (ContainsKey(StringDecoder2.GetString(1580231791)))
		{
			return GetChild(StringDecoder2.GetString(1580231791)).GetEpg();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public INamedValueMap ArrayValue()
	{
		if (ContainsKey(StringDecoder2.GetString(1581160866)))
		{
			return GetChild(StringDecoder2.GetString(1581160866)).GetDictionary();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public INamedValueMap ValuesArray()
	{
		if (ContainsKey(StringDecoder2.GetString(1581209693)))
		{
			return GetChild(StringDecoder2.GetString(1581209693)).GetDictionary();
		}
		return null;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public bool IsDeviceGray()
	{
		if (!isDeviceGrayResolved)
		{
			// True only when the flag entry exists and is set. It is computed once because
			// ColorSpace and GetBitDepth both consult it.
			this.isDeviceGray = this.BitsPerComponent() != null && this.BitsPerComponent().GetFlag();
			isDeviceGrayResolved = true;
		}
		return isDeviceGray;
	}

	public int ComputeMaxValue()
	{
		// For the filter checked in GetBitDepth, when SoftMaskType has precision 1 or 2, one is
		// added to the color space value; for example, 3 becomes 4. This reads the colorSpace
		// field directly, so ColorSpace() must have run first.
		if (HasFilter(StringDecoder2.GetString(1581160553)) && SoftMaskType() != null && (SoftMaskType().Precision() == 1.0 || SoftMaskType().Precision() == 2.0))
		{
			return colorSpace.GetBitsPerComponent() + 1;
		}
		return colorSpace.GetBitsPerComponent();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IImageDecoder MaskDecoder()
	{
		// Tries ColorSpaceObject first, then Filter. If neither yields a decoder, null is cached
		// and the flag prevents later attempts.
		if (!maskDecoderResolved)
		{
			IPdfPageRenderer renderer = null;
			if (ColorSpaceObject() != null)
			{
				IStreamObject array = ColorSpaceObject();
				if (ColorSpaceObject().HasWav())
				{
					array = ColorSpaceObject().GetWav()
						.GetTarget();
				}
				if (array.HasAbma())
				{
					renderer = PdfObjectFactory.CreateImageResource(array.GetAbma());
				}
				// The adapter is created even when the entry holds no stream, in which case it
				// wraps a null renderer.
				maskDecoder = new DoubleSeriesAdapter(renderer);
			}
			else if (Filter() != null)
			{
				IStreamObject obj = Filter();
				if (Filter().HasWav())
				{
					obj = Filter().GetWav().GetTarget();
				}
				if (obj.HasAbma())
				{
					renderer = PdfObjectFactory.CreateImageResource(obj.GetAbma());
					// A missing bit depth counts as 1. Depth 1 selects ServiceWrapper; any other
					// depth selects DoubleSeriesAdapter.
					int num = 1;
					if (renderer.GetBitDepth() != null)
					{
						num = renderer.GetBitDepth().IntValue();
					}
					if (num == 1)
					{
						maskDecoder = new ServiceWrapper(renderer);
					}
					else
					{
						maskDecoder = new DoubleSeriesAdapter(renderer);
					}
				}
				else if (obj.HasSdl())
				{
					// Non-numeric items are skipped. The list is used only if it holds exactly two
					// values per component, e.g. 6 numbers when GetBitsPerComponent gives 3;
					// otherwise no decoder is set.
					List<int> list = new List<int>();
					if (GetBitDepth() != null)
					{
						GetBitDepth().IntValue();
					}
					foreach (IStreamObject item in obj.GetSdl())
					{
						if (item is INumericValue)
						{
							list.Add(item.GetSm().IntValue());
						}
					}
					if (ColorSpace() != null && list.Count == ColorSpace().GetBitsPerComponent() * 2)
					{
						maskDecoder = new IntArrayWrapper(list.ToArray());
					}
				}
			}
			maskDecoderResolved = true;
		}
		return maskDecoder;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public IStreamObject FilterEntry()
	{
		// Returns null when this node has no dictionary; otherwise returns the indexer result, and
		// HasFilter treats null as no filter.
		INamedValueMap map = GetDictionary();
		if (map == null)
		{
			return null;
		}
		return map[StringDecoder2.GetString(1580232699)];
	}

	public System.Drawing.Bitmap RenderPage(DraneZo.Document document, int pageIndex, bool renderFlag)
	{
		System.Drawing.Bitmap result = null;
		// The downscaler scope brackets every attempt and is closed in finally even when rendering
		// throws.
		ImageDownscaler downscaler = ImageDownscaler.FromContext(GetResolvedSettings());
		downscaler.BeginScope();
		ImageDownscaler.GcResult state = default(ImageDownscaler.GcResult);
		try
		{
			do
			{
				// Each pass assumes success. After a memory error, the loop repeats while
				// CollectGarbage returns a state other than Completed or Failed; if it returns
				// Completed, the loop ends with result still null.
				state = ImageDownscaler.GcResult.Completed;
				try
				{
					ColorResolver2 resolver = new ColorResolver2();
					double scale;
					// Renders with a zero ColorValue5 and a factor of 1f and receives the scale
					// through the out parameter, which is then passed on to the image wrapper.
					System.Drawing.Bitmap bitmap = XObjectImageOperator.Render(RenderFlags2.None, resolver, new ColorValue5((byte)0, (byte)0, (byte)0), 1f, this, pageIndex, renderFlag, false, false, false, out scale);
					result = ((BitmapWrapper)ObjectFactory6.CreateImageSimpleWithScale(RenderFlags2.None, bitmap, false, scale)).GetBitmap();
				}
				catch (Exception ex)
				{
					// Non-memory errors propagate at once, and a Failed collection rethrows the
					// original memory error.
					if (!ImageDownscaler.IsMemoryError(ex))
					{
						throw;
					}
					state = downscaler.CollectGarbage();
					if (state == ImageDownscaler.GcResult.Failed)
					{
						throw;
					}
				}
			}
			while (state != ImageDownscaler.GcResult.Completed);
		}
		finally
		{
			downscaler.EndScope();
		}
		return result;
	}

	public System.Drawing.Bitmap RenderStream(int pageIndex, System.IO.Stream stream)
	{
		ImageDownscaler downscaler = ImageDownscaler.FromContext(GetResolvedSettings());
		downscaler.BeginScope();
		ImageDownscaler.GcResult state = default(ImageDownscaler.GcResult);
		System.Drawing.Bitmap result = null;
		try
		{
			do
			{
				state = ImageDownscaler.GcResult.Completed;
				try
				{
					ColorResolver2 resolver = new ColorResolver2();
					double scale;
					// Unlike RenderPage, the render flag is fixed to true, the wrapper gets a
					// GrayscaleConverter over the caller's stream, and the scale is set on the
					// wrapper afterwards.
					System.Drawing.Bitmap bitmap = XObjectImageOperator.Render(RenderFlags2.None, resolver, new ColorValue5((byte)0, (byte)0, (byte)0), 1f, this, pageIndex, true, false, false, false, out scale);
					BitmapWrapper wrapper = (BitmapWrapper)ObjectFactory6.CreateImage(RenderFlags2.None, bitmap, new GrayscaleConverter(null, stream), true);
					wrapper.SetScale(scale);
					float width = wrapper.GetBitmap().Width;
					float height = wrapper.GetBitmap().Height;
					// The output is a new 32bpp RGB canvas the size of the wrapper's bitmap,
					// filled white first so that uncovered or transparent areas of the drawn image
					// come out white.
					System.Drawing.Bitmap canvas = ImageDownscaler.CreateBitmap((int)width, (int)height, System.Drawing.Imaging.PixelFormat.Format32bppRgb);
					using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(canvas))
					{
					graphics.FillRectangle(System.Drawing.Brushes.White, 0f, 0f, width, height);
					graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
					graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
					graphics.DrawImage(wrapper.GetBitmap(), 0, 0, canvas.Width, canvas.Height);
					}
					result = canvas;
				}
				catch (Exception ex)
				{
					if (!ImageDownscaler.IsMemoryError(ex))
					{
						throw;
					}
					state = downscaler.CollectGarbage();
					if (state == ImageDownscaler.GcResult.Failed)
					{
						throw;
					}
				}
			}
			while (state != ImageDownscaler.GcResult.Completed);
		}
		finally
		{
			downscaler.EndScope();
		}
		return result;
	}

	public bool HasFilter(string name)
	{
		// The filter entry may be a single name or a list. For a list, any matching name item
		// counts and other items are ignored. The == comparison is ordinal and case-sensitive.
		IStreamObject array = FilterEntry();
		if (array == null)
		{
			return false;
		}
		if (array.HasYuv())
		{
			return array.GetYuv().GetKey() == name;
		}
		if (array.HasSdl())
		{
			foreach (IStreamObject item in array.GetSdl())
			{
				if (item.HasYuv() && item.GetYuv().GetKey() == name)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Precomputes, per component, a straight line from the sample range 0 to 2^bitDepth−1 onto a
	/// low/high pair taken from SMask(), so each Interpolate call costs one multiply-add.
	/// </summary>
	public sealed class InterpolationTable
	{
		private readonly object syncLock = new object();

		private ImageResourceBase owner;

		private double maxValue;

		private double[] samples;

		private double[] slopes;

		private double[] intercepts;

		private int tableSize;

		private int bitDepth;

		private bool isBuilt;

		private double domainMin;

		private double domainMax;

		private bool isReady;

		public InterpolationTable(ImageResourceBase resource)
		{
			owner = resource;
			// Build runs inside the constructor, so the owner's color space and bit depth must
			// already be resolvable at this point.
			Build();
			// isReady is set only when the owner lacks the entry that SMask() reads first; when
			// that entry is present, the table is still built but reports not ready.
			if (!resource.ContainsKey(StringDecoder2.GetString(1580232604)))
			{
				isReady = true;
			}
		}

		public bool IsReady()
		{
			return isReady;
		}

		public double Interpolate(int sample, int component)
		{
			// Example: low 0 and high 1 at 8 bits give slope 1/255, so sample 255 maps to 1.0 and
			// sample 0 to 0.0. The arrays exist only if SMask() was non-null during Build.
			return intercepts[component] + (double)sample * slopes[component];
		}

		private void Build()
		{
			if (!isBuilt)
			{
				// The check is repeated inside the lock so that a thread which waited does not
				// rebuild the arrays, and isBuilt is set only after everything is filled.
				lock (syncLock)
				{
					if (!isBuilt)
					{
						this.tableSize = owner.ColorSpace().GetBitsPerComponent();
						// Depth is capped at 8, so a 16-bit image still uses the domain 0 to 255.
						this.bitDepth = Math.Min(owner.GetBitDepth().IntValue(), 8);
						this.maxValue = Math.Pow(2.0, this.bitDepth);
						this.domainMin = 0.0;
						this.domainMax = maxValue - 1.0;
						if (owner.SMask() != null)
						{
							samples = new double[tableSize * 2];
							slopes = new double[tableSize];
							intercepts = new double[tableSize];
							for (int i = 0; i < tableSize; i++)
							{
								// SMask() must hold at least two numeric items per component; they
								// are read in pairs as low and high.
								samples[2 * i] = owner.SMask()[2 * i].GetSm()
									.DoubleValue();
								samples[2 * i + 1] = owner.SMask()[2 * i + 1].GetSm()
									.DoubleValue();
								double low = samples[2 * i];
								double high = samples[2 * i + 1];
								this.intercepts[i] = low;
								slopes[i] = (high - low) / (domainMax - domainMin);
							}
						}
						isBuilt = true;
					}
				}
			}
		}
	}
}
