/*
 * Serializes a chunk as a record followed by data and optional extension and trailer bytes, built
 * through setters or copied from a BlockSegment. ByteSize and ToBytes walk the same parts in the
 * same order, so ToBytes fills its buffer exactly.
 */
using System;

internal sealed class BinaryChunk2
{
	private BinaryRecord8 record;
	private byte[] data;
	private byte[] trailer;
	private byte[] extension;

	public BinaryChunk2() 
	{ 
		; 
	}

	public byte[] GetData() 
	{ 
		return this.data; 
	}
	
	public void SetData(byte[] innA) 
	{ 
		this.data = innA; 
	}

	public BinaryRecord8 GetRecord() 
	{ 
		return record; 
	}

	public void SetRecord(BinaryRecord8 innA) 
	{ 
		record = innA; 
	}

	/// <summary>
	/// Reinterprets the record identifier directly as a section type.
	/// </summary>
	internal VisioSectionType GetSectionType()
	{
		return (VisioSectionType)(record.Identifier());
	}

	public byte[] GetTrailer() 
	{ 
		return trailer; 
	}

	public void SetTrailer(byte[] innA) 
	{ 
		this.trailer = innA; 
	}

	public byte[] GetExtension() 
	{ 
		return this.extension; 
	}

	public void SetExtension(byte[] innA) 
	{
		this.extension = innA; 
	}

	/// <summary>
	/// Record and data must be set; a null extension or trailer adds nothing, so a 20-byte record,
	/// 10 data bytes and a 4-byte trailer give 34.
	/// </summary>
	public int ByteSize()
	{
		int _len = record.ByteSize() + data.Length;

		if (extension != null)
			_len += extension.Length;

		if (trailer != null)
			_len += trailer.Length;

		return _len;
	}

	public byte[] ToBytes()
	{
		byte[] result = new byte[this.ByteSize()];
		byte[] loc = this.GetRecord().ToBytes();

		int pos = 0;
		Array.Copy(loc, 0, result, pos, loc.Length);
		pos += loc.Length;

		Array.Copy(this.GetData(), 0, result, pos, this.GetData().Length);
		pos += this.GetData().Length;

		if (extension != null)
		{
			Array.Copy(extension, 0, result, pos, extension.Length);
			pos += extension.Length;
		}

		if (trailer != null)
		{
			Array.Copy(trailer, 0, result, pos, trailer.Length);
			pos += trailer.Length;
		}

		return result;
	}

	public static BinaryChunk2 FromSegment(BlockSegment acIssuer)
	{
		BinaryChunk2 obRes = new BinaryChunk2();
		// The cast throws if the segment holds another header type; its six fields go to the
		// record in order.
		SegmentHeader urP = (SegmentHeader)(acIssuer.GetHeader());

		obRes.SetRecord(new BinaryRecord8(
			urP.GetField1(), urP.GetField2(), urP.GetField3(), urP.GetField4(), urP.GetField5(), urP.GetField6()));

		obRes.SetData(acIssuer.GetData());

		if (acIssuer.GetExtension() != null)
			obRes.SetExtension(acIssuer.GetExtension().GetBytes());

		if (acIssuer.GetTrailer() != null)
			obRes.SetTrailer(acIssuer.GetTrailer().ToBytes());

		return obRes;
	}

}
