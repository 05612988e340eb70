/*
 * A protobuf field whose value is either a byte array, written length-delimited, or a 64-bit
 * integer, written as a varint. GetSize and Write branch the same way on the tag's wire type, and
 * any other wire type raises a CellsException.
 */
using Aspose.Cells.Numbers;
using Aspose.Cells.Protobufs;

namespace Aspose.Cells.Numbers13
{
	internal class ExtensionsFieldInfo : AbstractFieldInfo
	{
		internal ExtensionsFieldInfo()
		{
			// Starts as a varint with field index 0; callers set the real tag and value before
			// sizing or writing.
			this.tag = new ProtobufTag(0, WireType.Varint);
		}

		internal override int GetSize()
		{
			int size = 0;
			if (this.tag.WireType == WireType.LengthDelimited)
			{
				size = ProBufOutputStream.ComputeBytesSize(this.tag.FieldIndex, ByteString.CreateBytes((byte[])this.value));
			}
			else
			{
				if (this.tag.WireType != WireType.Varint)
				{
					throw new CellsException(ExceptionType.DataType, "Extensions type is invalid!");
				}
				// value must be a boxed long here; unboxing a boxed int or any other type throws
				// InvalidCastException.
				size = ProBufOutputStream.ComputeInt64Size(this.tag.FieldIndex, (long)this.value);
			}
			return size;
		}

		internal override void Write(ProBufOutputStream probufStream)
		{
			if (this.tag.WireType == WireType.LengthDelimited)
			{
				// The byte array is wrapped the same way as in GetSize, so the written length
				// matches the computed size.
				probufStream.WriteBytes(this.tag.FieldIndex, null, ByteString.CreateBytes((byte[])this.value));
				return;
			}
			if (this.tag.WireType == WireType.Varint)
			{
				probufStream.WriteInt64(this.tag.FieldIndex, null, (long)this.value);
				return;
			}
			throw new CellsException(ExceptionType.DataType, "Extensions type is invalid!");
		}
	}
}
