/// <summary>
/// Collects five raster-data attributes through VisitNode and, when applied to a render context,
/// turns them into a ByteBufferState event for the context's image data. ApplyEntry runs only when
/// the compress mode, start line and block height are all present. It sets the image encoding from
/// the compress mode. For non-JPEG data it pads with blank rows up to the start line, then hands
/// over the payload with the block height and any pad size. Write emits all five attributes in a
/// fixed order, then opcode 177, whose hex form GetName returns.
/// </summary>
internal sealed class FilterParameters : AttributeValue2
{
	private Attribute3 startLine;

	private Attribute3 blockHeight;

	private Attribute3 compressMode;

	private Attribute3 padBytesMultiple;

	private Attribute3 blockByteLength;

	public override void ApplyEntry(RenderContext2 context)
	{
		// If any of the three required attributes is missing, nothing happens, not even the
		// encoding change. padBytesMultiple is optional, and blockByteLength is not read here.
		if (compressMode != null && startLine != null && blockHeight != null)
		{
			int num = AttributeValue2.GetIntValue(compressMode);
			RasterEncoding encoding = RasterEncodingConverter.FromCompressMode(num);
			// The encoding is set on the image data even when GetData below returns null and no
			// buffer is sent.
			context.GetImageData().set_Encoding((int)encoding);
			int num2 = AttributeValue2.GetIntValue(startLine);
			int num3 = AttributeValue2.GetIntValue(blockHeight);
			if (GetData() != null)
			{
				IImageData imageData = context.GetImageData();
				// Blank rows fill the gap between the rows already written and startLine. For
				// example, with 10 lines written and startLine 14, four blank rows are written
				// first. JPEG data skips this step.
				if (encoding != RasterEncoding.JPEG && num2 != imageData.GetLineCount())
				{
					context.GetImageData().WriteBlankRowsAndCount(num2 - imageData.GetLineCount());
				}
				ByteBufferState bufferState = new ByteBufferState(GetData(), num3, encoding, num2);
				if (padBytesMultiple != null)
				{
					int num4 = AttributeValue2.GetIntValue(padBytesMultiple);
					bufferState.SetBlockSize(num4);
					// Any pad multiple is applied, but a value other than 4 also prints a console
					// message ending with that value.
					if (num4 != 4)
					{
						System.Console.Out.WriteLine(StringTable5.Lookup(-844200243) + num4);
					}
				}
				((IEventSink2)context.GetImageData()).HandleEvent(bufferState);
			}
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetName()
	{
		// Returns the hex form of 177, the same opcode that Write emits after the attributes.
		return AttributeValue2.ToHexString(177);
	}

	public override void Write(Emitter4 chunk)
	{
		// Attributes are written in this fixed order, followed by the opcode.
		AttributeValue2.WriteAttribute(startLine, chunk);
		AttributeValue2.WriteAttribute(blockHeight, chunk);
		AttributeValue2.WriteAttribute(compressMode, chunk);
		AttributeValue2.WriteAttribute(padBytesMultiple, chunk);
		AttributeValue2.WriteAttribute(blockByteLength, chunk);
		chunk.WriteOpcode(177);
	}

	protected internal override void VisitNode(Attribute3 newAttr)
	{
		// An attribute with any other name is ignored. A second attribute with the same name
		// replaces the first.
		if (newAttr.GetAttrName() == Aspose.Pcl.Creader.Attr.AttrName.StartLine)
		{
			startLine = newAttr;
		}
		else if (newAttr.GetAttrName() == Aspose.Pcl.Creader.Attr.AttrName.BlockHeight)
		{
			blockHeight = newAttr;
		}
		else if (newAttr.GetAttrName() == Aspose.Pcl.Creader.Attr.AttrName.CompressMode)
		{
			compressMode = newAttr;
		}
		else if (newAttr.GetAttrName() == Aspose.Pcl.Creader.Attr.AttrName.PadBytesMultiple)
		{
			padBytesMultiple = newAttr;
		}
		else if (newAttr.GetAttrName() == Aspose.Pcl.Creader.Attr.AttrName.BlockByteLength)
		{
			blockByteLength = newAttr;
		}
	}

	public Attribute3 StartLine()
	{
		return startLine;
	}

	/// <summary>
	/// Each setter has the same effect as VisitNode receiving an attribute of that name.
	/// </summary>
	public void SetStartLine(Attribute3 startLineAttr)
	{
		startLine = startLineAttr;
	}

	public Attribute3 BlockHeight()
	{
		return blockHeight;
	}

	public void SetBlockHeight(Attribute3 blockHeightAttr)
	{
		blockHeight = blockHeightAttr;
	}

	public Attribute3 CompressMode()
	{
		return compressMode;
	}

	public void SetCompressMode(Attribute3 compressModeAttr)
	{
		compressMode = compressModeAttr;
	}

	public Attribute3 PadBytesMultiple()
	{
		return padBytesMultiple;
	}

	public void SetPadBytesMultiple(Attribute3 padBytesMultipleAttr)
	{
		padBytesMultiple = padBytesMultipleAttr;
	}

	public Attribute3 BlockByteLength()
	{
		return blockByteLength;
	}

	public void SetBlockByteLength(Attribute3 blockByteLengthAttr)
	{
		blockByteLength = blockByteLengthAttr;
	}
}
