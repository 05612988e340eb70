/*
 * Graphics object with opcode 177 that collects five parameter bindings and, when accepted, pushes
 * a block of bytes into the context's shadow stream state. ApplyAttribute files each incoming
 * binding under its parameter. Accept reads the bindings as integers to configure and feed a
 * ParserState. WriteTo serializes the bindings back, followed by the opcode.
 */
using System;
internal sealed class CcittFaxFilter : GraphicsObjectBase
{
	private NodeBinding2 startLine;

	private NodeBinding2 blockHeight;

	private NodeBinding2 compressMode;

	private NodeBinding2 padBytesMultiple;

	private NodeBinding2 blockByteLength;

	public override void Accept(IGraphicsContext3 context)
	{
		// Needs the mode, start line and height bindings; if any of them is missing, nothing
		// happens.
		if (compressMode != null && startLine != null && blockHeight != null)
		{
			CompressionKind kind = CompressionMapper.FromCode(GraphicsObjectBase.GetIntScalar(compressMode));
			context.GetShadow().SetAlpha((int) kind);
			int line = GraphicsObjectBase.GetIntScalar(startLine);
			int height = GraphicsObjectBase.GetIntScalar(blockHeight);
			// Without bytes, only the compression kind set on the shadow above takes effect.
			if (GetBytes() != null)
			{
				IStreamState state = context.GetShadow();
				if (kind != CompressionKind.JPEG && line != state.GetLimit())
				{
					context.GetShadow().GetTag(line - state.GetLimit());
				}
				ParserState parserState = new ParserState(GetBytes(), height, kind, line);
				// Padding is optional; any value other than 4 is still applied and is also printed
				// to standard output.
				if (padBytesMultiple != null)
				{
					int padding = GraphicsObjectBase.GetIntScalar(padBytesMultiple);
					parserState.SetStateIndex(padding);
					if (padding != 4)
					{
						Console.Out.WriteLine(StringDecoder2.GetString(1581198685) + padding);
					}
				}
				((IAcceptor2) context.GetShadow()).Accept(parserState);
			}
		}
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override string GetKey()
	{
		return ToHexString(177);
	}

	/// <summary>
	/// Writes the bindings in a fixed order with the opcode last; a binding that was never set is
	/// passed to WriteAttribute as null.
	/// </summary>
	public override void WriteTo(CompactBinaryWriter writer)
	{
		WriteAttribute(startLine, writer);
		WriteAttribute(blockHeight, writer);
		WriteAttribute(compressMode, writer);
		WriteAttribute(padBytesMultiple, writer);
		WriteAttribute(blockByteLength, writer);
		writer.WriteByte(177);
	}

	/// <summary>
	/// Bindings for other parameters are ignored, and a later binding for the same parameter
	/// replaces the earlier one.
	/// </summary>
	protected internal override void ApplyAttribute(NodeBinding2 binding)
	{
		if (binding.GetLink() == PclParameter.StartLine)
		{
			startLine = binding;
			return;
		}
		if (binding.GetLink() == PclParameter.BlockHeight)
		{
			blockHeight = binding;
			return;
		}
		if (binding.GetLink() == PclParameter.CompressMode)
		{
			compressMode = binding;
			return;
		}
		if (binding.GetLink() == PclParameter.PadBytesMultiple)
		{
			padBytesMultiple = binding;
			return;
		}
		if (binding.GetLink() == PclParameter.BlockByteLength)
		{
			blockByteLength = binding;
			return;
		}
	}

	public NodeBinding2 GetStartLine()
	{
		return this.startLine;
	}

	public void SetStartLine(NodeBinding2 binding)
	{
		startLine = binding;
	}

	public NodeBinding2 GetBlockHeight()
	{
		return this.blockHeight;
	}

	public void SetBlockHeight(NodeBinding2 binding)
	{
		blockHeight = binding;
	}

	public NodeBinding2 GetCompressMode()
	{
		return this.compressMode;
	}

	public void SetCompressMode(NodeBinding2 binding)
	{
		compressMode = binding;
	}

	public NodeBinding2 GetPadBytesMultiple()
	{
		return this.padBytesMultiple;
	}

	public void SetPadBytesMultiple(NodeBinding2 binding)
	{
		padBytesMultiple = binding;
	}

	public NodeBinding2 GetBlockByteLength()
	{
		return this.blockByteLength;
	}

	public void SetBlockByteLength(NodeBinding2 binding)
	{
		blockByteLength = binding;
	}
}
