/*
 * Fills a ForeignData object from the element being read. OnProcess copies scalar attributes,
 * using each field's current value as the default, so missing attributes leave fields unchanged.
 * OnEnd then walks the following tokens and calls LoadImage for each one with a particular name.
 * LoadImage resolves the referenced foreign data and copies its image, object bytes and source
 * name. For Ink objects, it also parses the object bytes into paths.
 */
using System;
using Aspose.Diagram;

internal sealed class ForeignDataElement : ProcessorBase
{
	private ForeignData foreignData;

	/// <summary>
	/// data must be non-null, since its context is read before the field is set.
	/// </summary>
	public ForeignDataElement(ForeignData data, DisposableBase owner) : base(data.GetContext(), owner)
	{
		this.foreignData = data;
	}

	protected override void OnEnd()
	{
		TokenReader tokenReader = new TokenReader();
		tokenReader.CurrentName(string.Empty);
		// Reads until ReaderHelper.ReadNext returns false. Only tokens matching the one name
		// trigger LoadImage.
		while (ReaderHelper.ReadNext(tokenReader, this.GetOwner().GetReader()))
		{
			if (tokenReader.CurrentName() == StringTable.GetString2(-231434598))
			{
				this.LoadImage();
			}
		}
	}

	protected override void OnProcess()
	{
		this.foreignData.ForeignType = DiagramValueConverter.ParseForeignType(this.GetSource().ReadAttribute(StringTable.GetString2(-231446748), DiagramValueConverter.FormatForeignType(this.foreignData.ForeignType)));
		this.foreignData.ObjectType = (ObjectType)this.GetSource().ReadAttribute(StringTable.GetString2(-231446730), (int)this.foreignData.ObjectType);
		this.foreignData.ShowAsIcon = this.GetSource().ReadAttribute(StringTable.GetString2(-231446777), this.foreignData.ShowAsIcon);
		this.foreignData.ObjectWidth = this.GetSource().ReadAttribute(StringTable.GetString2(-231446768), this.foreignData.ObjectWidth);
		this.foreignData.ObjectHeight = this.GetSource().ReadAttribute(StringTable.GetString2(-231446558), this.foreignData.ObjectHeight);
		this.foreignData.MappingMode = this.GetSource().ReadAttribute(StringTable.GetString2(-231446579), this.foreignData.MappingMode);
		this.foreignData.ExtentX = this.GetSource().ReadAttribute(StringTable.GetString2(-231446561), this.foreignData.ExtentX);
		this.foreignData.ExtentY = this.GetSource().ReadAttribute(StringTable.GetString2(-231446611), this.foreignData.ExtentY);
		this.foreignData.CompressionType = DiagramValueConverter.ParseCompressionType(this.GetSource().ReadAttribute(StringTable.GetString2(-231446621), DiagramValueConverter.FormatCompressionType(this.foreignData.CompressionType)));
		this.foreignData.CompressionLevel = this.GetSource().ReadAttribute(StringTable.GetString2(-231446647), this.foreignData.CompressionLevel);
	}

	/// <summary>
	/// Maps the same token name checked in OnEnd to a method invoker on this instance.
	/// </summary>
	protected void RegisterHandler()
	{
		this.GetOptions().Register(StringTable.GetString2(-231434598), new MethodInvoker[]
		{
			new MethodInvoker(this, StringTable.GetString2(-231446640))
		});
	}

	public void LoadImage()
	{
		string text = this.GetSource().ReadAttribute(StringTable.GetString2(-231435010), string.Empty);
		// The raw reference text is stored first, so it remains when resolution returns null.
		this.foreignData.SetData(text);
		ForeignData foreignData = this.GetSource().ResolveForeignData(text);
		if (foreignData == null)
		{
			return;
		}
		this.foreignData.ImageData = foreignData.ImageData;
		this.foreignData.SetData(foreignData.GetImageInfo());
		this.foreignData.SetObjectDataRaw(foreignData.ObjectData);
		this.foreignData.ObjectSourceFullName = foreignData.ObjectSourceFullName;
		this.foreignData.Value = foreignData.ImageData;
		this.foreignData.SetData(foreignData.GetDataInfo());
		if (foreignData.ObjectData != null)
		{
			this.foreignData.SetData(foreignData.ObjectData);
			// The patch is applied only for a matching source name and data longer than 4096
			// bytes, which keeps its fixed indexes, up to 1119, in range.
			if (foreignData.ObjectSourceFullName != null && foreignData.ObjectSourceFullName.IndexOf(StringTable.GetString2(-231442809)) != -1 && foreignData.ObjectData.Length > 4096)
			{
				this.PatchObjectData(foreignData.ObjectData);
			}
			this.foreignData.SetEmbeddedData(foreignData.ObjectData);
		}
		// Any failure while parsing ink paths is ignored, leaving the data set earlier in place.
		if (this.foreignData.ForeignType == ForeignType.Ink)
		{
			try
			{
				InkParser parser = new InkParser(new System.IO.MemoryStream(this.foreignData.ObjectData));
				PathGroup paths = parser.ParsePaths();
				this.foreignData.SetData(paths);
			}
			catch (Exception)
			{
			}
		}
	}

	/// <summary>
	/// Overwrites four fixed bytes of the array in place.
	/// </summary>
	private void PatchObjectData(byte[] data)
	{
		data[1105] = 9;
		data[1106] = 2;
		data[1112] = 192;
		data[1119] = 70;
	}
}
