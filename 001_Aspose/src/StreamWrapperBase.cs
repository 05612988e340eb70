/*
 * Writes blocks made of a type byte, a variable-length size and the contents to the wrapped
 * stream, optionally under a tag number chosen at construction.
 */
using System.Diagnostics;
using System.IO;

internal abstract class StreamWrapperBase : StreamBase2
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool isTagged;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private bool isExplicit;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private int tagNo;

	protected StreamWrapperBase(Stream stream) : base(stream)
	{
	}

	protected StreamWrapperBase(Stream stream, int tagNo, bool isExplicit) : base(stream)
	{
		this.isTagged = true;
		this.isExplicit = isExplicit;
		this.tagNo = tagNo;
	}

	internal void WriteBlock(int type, byte[] contents)
	{
		if (!this.isTagged)
		{
			WriteBlockTo(this.GetStream(), type, contents);
			return;
		}
		// Explicit tagging first encodes the whole plain block, then writes it as the contents of
		// a tag block with flags 160. Implicit tagging instead replaces the type byte with a
		// tagged header built from SetFlag(128, type) and tagNo.
		if (this.isExplicit)
		{
			MemoryStream nested = new MemoryStream();
			WriteBlockTo(nested, type, contents);
			this.WriteTaggedBlockTo(this.GetStream(), 160, this.tagNo, nested.ToArray());
			return;
		}
		this.WriteTaggedBlockTo(this.GetStream(), StreamBase2.SetFlag(128, type), this.tagNo, contents);
	}

	internal static void WriteBlockTo(Stream output, int type, byte[] contents)
	{
		output.WriteByte((byte)type);
		// The written length counts only the contents, not the type byte or the length field
		// itself.
		ArrayConverter.WriteVarInt(output, contents.Length);
		output.Write(contents, 0, contents.Length);
	}

	private void WriteTaggedBlockTo(Stream output, int flags, int tag, byte[] contents)
	{
		ArrayConverter.WriteTaggedVarInt(output, flags, tag);
		ArrayConverter.WriteVarInt(output, contents.Length);
		output.Write(contents, 0, contents.Length);
	}
}
