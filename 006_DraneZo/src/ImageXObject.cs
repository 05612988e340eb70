internal sealed partial class ImageXObject : FactoryBase
{
	/// <summary>
	/// Creates an empty Flate-filtered image stream whose five numeric entries all start at 1.
	/// </summary>
	public ImageXObject(FormContext context)
		: base(context)
	{
		PdfDictionary dictionary = CurveFactory.CreateDictionary(context);
		dictionary.Set(StringTable.GetString(-319905397), CurveFactory.CreateName(StringTable.GetString(-319942955)));
		dictionary.Set(StringTable.GetString(-319945773), CurveFactory.CreateNumber(1));
		dictionary.Set(StringTable.GetString(-319945922), CurveFactory.CreateNumber(1));
		dictionary.Set(StringTable.GetString(-319945522), CurveFactory.CreateNumber(1));
		dictionary.Set(StringTable.GetString(-319945502), CurveFactory.CreateNumber(1));
		dictionary.Set(StringTable.GetString(-319945482), CurveFactory.CreateNumber(1));
		StreamHandle stream = CurveFactory.CreateStream(FilterFactory.Create(StreamFilterKind.Flate), dictionary, new byte[0]);
		ITagSet obj = CurveFactory.CreateStreamObject(context, stream);
		SetObject(obj);
	}

	public FilterKind GetFilterKind()
	{
		// The stored number is cast to the enum without a range check.
		int value = GetDictionary().Get(StringTable.GetString(-319945922)).Resolve().AsInt();
		return (FilterKind)value;
	}

	public CompressionKind GetCompressionKind()
	{
		int value = GetDictionary().Get(StringTable.GetString(-319945522)).Resolve().AsInt();
		return (CompressionKind)value;
	}

	public IExpiry GetResourceMap()
	{
		// Built once and cached; later changes to the dictionary entry are not seen.
		if (resourceMap == null)
		{
			EntryList entries = GetDictionary().Get(StringTable.GetString(-319945507)).AsEntryList();
			resourceMap = CurveFactory.CreateResourceMap(entries);
		}
		return resourceMap;
	}

	public IContentValue GetEncodingObject()
	{
		IContentValue result = GetDictionary().Get(StringTable.GetString(-319945502)).Resolve();
		return result;
	}

	public IContentValue GetWidthArray()
	{
		IContentValue result = GetDictionary().Get(StringTable.GetString(-319945482)).Resolve();
		return result;
	}

	public ContentStream GetColorSpace()
	{
		// Cached after the first call, whether or not the entry was present.
		if (colorSpace != null)
		{
			return colorSpace;
		}
		PdfDictionary dictionary = GetDictionary().Get(StringTable.GetString(-319943944)).AsDictionary();
		if (dictionary != null)
		{
			colorSpace = CurveFactory.CreateContentStream(dictionary);
		}
		else
		{
			// With no colour-space dictionary, an empty one is used instead.
			FormContext context = this;
			colorSpace = CurveFactory.CreateContentStream(CurveFactory.CreateDictionary(context));
		}
		return colorSpace;
	}

	public ITagSet GetImageStream()
	{
		ITagSet result = (ITagSet)GetObject();
		return result;
	}

	public PageContent2 GetImageData()
	{
		// Built once from the stream, colour space and inversion flag; changes made later to those
		// are not reflected.
		if (imageData == null)
		{
			imageData = CurveFactory.CreateImageData(GetImageStream(), GetColorSpace(), GetFilterKind() == FilterKind.Inverted);
		}
		return imageData;
	}
}
