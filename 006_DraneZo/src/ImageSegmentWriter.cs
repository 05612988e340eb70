/// <summary>
/// Turns a graphics command with five parameter bindings into image parser work. ApplyAttribute
/// fills the fields, one per parameter. Accept reads the compression, start line and block height,
/// updates the context's shadow stream state, and hands it a ParserState built from the command's
/// bytes. WriteTo writes the bindings back out in a fixed order and ends with the same code 180
/// that GetKey formats as hex.
/// </summary>
internal sealed class ImageSegmentWriter : GraphicsObjectBase
{
	private NodeBinding2 startLine;

	private NodeBinding2 blockHeight;

	private NodeBinding2 compressMode;

	private NodeBinding2 padBytesMultiple;

	private NodeBinding2 blockByteLength;

	public override void Accept(IGraphicsContext3 context)
	{
		// Compression, start line and block height must all be present, or Accept does nothing;
		// the pad binding is optional.
		if (this.compressMode != null && this.startLine != null && this.blockHeight != null)
		{
			CompressionKind kind = CompressionMapper.FromCode(GraphicsObjectBase.GetIntScalar(this.compressMode));
			// The compression kind is stored on the shadow state as an integer before the byte
			// check, so it is set even when the command has no bytes.
			context.GetShadow().SetAlpha((int)kind);
			int startLineValue = GraphicsObjectBase.GetIntScalar(this.startLine);
			int blockHeightValue = GraphicsObjectBase.GetIntScalar(this.blockHeight);
			if (this.GetBytes() != null)
			{
				IStreamState state = context.GetShadow();
				if (kind != CompressionKind.JPEG && startLineValue != state.GetLimit())
				{
					context.GetShadow().GetTag(startLineValue - state.GetLimit());
				}
				ParserState parserState = new ParserState(this.GetBytes(), blockHeightValue, kind, startLineValue);
				if (this.padBytesMultiple != null)
				{
					int padValue = GraphicsObjectBase.GetIntScalar(this.padBytesMultiple);
					parserState.SetStateIndex(padValue);
					// A multiple other than 4 is still applied to the parser state, but it is also
					// printed to the console with its value.
					if (padValue != 4)
					{
						global::System.Console.Out.WriteLine(StringDecoder2.GetString(1581198685) + padValue);
					}
				}
				((IAcceptor2)state).Accept(parserState);
			}
		}
	}

	[global::System.Runtime.CompilerServices.SpecialName]
	public override string GetKey()
	{
		return GraphicsObjectBase.ToHexString(180);
	}

	public override void WriteTo(CompactBinaryWriter writer)
	{
		// Attributes go out in a fixed order, and the closing 180 matches the code that GetKey
		// turns into hex.
		GraphicsObjectBase.WriteAttribute(this.startLine, writer);
		GraphicsObjectBase.WriteAttribute(this.blockHeight, writer);
		GraphicsObjectBase.WriteAttribute(this.compressMode, writer);
		GraphicsObjectBase.WriteAttribute(this.padBytesMultiple, writer);
		GraphicsObjectBase.WriteAttribute(this.blockByteLength, writer);
		writer.WriteByte(180);
	}

	protected internal override void ApplyAttribute(NodeBinding2 binding)
	{
		// Each binding goes to the field whose parameter its link matches. A link that matches
		// none is ignored, and a later binding for the same parameter replaces the earlier one.
		if (binding.GetLink() == PclParameter.StartLine)
		{
			this.startLine = binding;
			return;
		}
		if (binding.GetLink() == PclParameter.BlockHeight)
		{
			this.blockHeight = binding;
			return;
		}
		if (binding.GetLink() == PclParameter.CompressMode)
		{
			this.compressMode = binding;
			return;
		}
		if (binding.GetLink() == PclParameter.PadBytesMultiple)
		{
			this.padBytesMultiple = binding;
			return;
		}
		if (binding.GetLink() == PclParameter.BlockByteLength)
		{
			this.blockByteLength = binding;
		}
	}

	public NodeBinding2 GetStartLine()
	{
		return this.startLine;
	}

	public void SetStartLine(NodeBinding2 value)
	{
		this.startLine = value;
	}

	public NodeBinding2 GetBlockHeight()
	{
		return this.blockHeight;
	}

	public void SetBlockHeight(NodeBinding2 value)
	{
		this.blockHeight = value;
	}

	public NodeBinding2 GetCompressMode()
	{
		return this.compressMode;
	}

	public void SetCompressMode(NodeBinding2 value)
	{
		this.compressMode = value;
	}

	public NodeBinding2 GetPadBytesMultiple()
	{
		return this.padBytesMultiple;
	}

	public void SetPadBytesMultiple(NodeBinding2 value)
	{
		this.padBytesMultiple = value;
	}

	public NodeBinding2 GetBlockByteLength()
	{
		return this.blockByteLength;
	}

	public void SetBlockByteLength(NodeBinding2 value)
	{
		this.blockByteLength = value;
	}
}
