using System;
using System.IO;
using System.Drawing;

/// <summary>
/// PrimitiveWriter
/// </summary>
internal class BinaryPropertyWriter
{
    /// <summary>
    /// The underlying binary writer.
    /// </summary>
    protected System.IO.BinaryWriter writer;

    /// <summary>
    /// Initializes a new instance of the <see cref="BinaryPropertyWriter"/> class.
    /// </summary>
    protected BinaryPropertyWriter() { }

    /// <summary>
    /// Initializes a new instance of the <see cref="BinaryPropertyWriter"/> class.
    /// </summary>
    /// <param name="stream">The stream.</param>
    internal BinaryPropertyWriter(Stream stream)
    {
        // The stream is not owned here; nothing in this class disposes the writer or closes the
        // stream, so the caller keeps that responsibility.
        this.writer = new System.IO.BinaryWriter(stream);
    }

    /// <summary>
    /// Writes the specified value.
    /// </summary>
    /// <param name="value">The value.</param>
    internal void WriteBytes(byte[] value)
    {
		// A null array throws here; an empty array writes nothing and adds no length prefix.
		this.writer.Write(value, 0, value.Length);
    }

    /// <summary>
    /// Writes the specified value.
    /// </summary>
    /// <param name="value">The value.</param>
    internal void WriteMarker(CommandKind value)
    {
		this.writer.Write((byte)value);
    }

    /// <summary>
    /// Writes the specified value.
    /// </summary>
    /// <param name="value">The value.</param>
    internal void WriteDataType(DataTypeCode value)
    {
		this.writer.Write((byte)value);
    }

    /// <summary>
    /// Writes the specified value.
    /// </summary>
    /// <param name="value">The value.</param>
    internal void WriteExtendedMarker(ArgumentKind value)
    {
		// An extended marker is always two bytes: the fixed escape byte followed by the argument
		// kind.
		this.writer.Write((byte)0xF8);
		this.writer.Write((byte)value);
    }

    /// <summary>
    /// Writes the specified value.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="type">The type.</param>
    /// <exception cref="System.NotSupportedException"></exception>
    internal void WriteValue(object value, DataTypeCode type)
    {
        // The type code byte always precedes the payload, even for the embedded-data types that
        // then throw, so a failed call can leave one stray byte in the stream.
        this.WriteDataType(type);

        // Each case casts the boxed value to one exact type; passing a mismatched type (a long for
        // Uint32, a float[] for Sint16Array) throws InvalidCastException after the type byte is
        // written.
        switch (type)
        {
            case DataTypeCode.EmbeddedData:
            case DataTypeCode.EmbeddedDataByte:
                throw new NotSupportedException("Cannot write embedded data");

            case DataTypeCode.Real32:
                this.WriteSingle((float)value);
                break;

            case DataTypeCode.Real32Array:
                float[] i4 = (float[]) value;
                // The array length goes out as a full typed Uint16 (type byte plus two bytes), so
                // lengths above 65535 wrap silently; 70000 is written as 4464.
                this.WriteTypedUInt16(i4.Length);
                for (int j = 0; j < i4.Length; j++)
                {
                    this.WriteSingle(i4[j]);
                }
                break;

            case DataTypeCode.Real32Box:
                // Boxes are stored as two corners, not as origin and size: a rectangle at (10, 20)
                // sized 30 by 40 writes 10, 20, 40, 60.
                RectangleF i5 = (RectangleF) value;
                this.WriteSingle(i5.X);
                this.WriteSingle(i5.Y);
                this.WriteSingle(i5.Right);
                this.WriteSingle(i5.Bottom);
                break;

            case DataTypeCode.Real32Xy:
                PointF i6 = (PointF) value;
                this.WriteSingle(i6.X);
                this.WriteSingle(i6.Y);
                break;

            case DataTypeCode.Uint16:
            case DataTypeCode.Sint16:
            case DataTypeCode.AttrUint16:
                // Only the low 16 bits are kept, so signed and unsigned codes share one encoding:
                // -1 and 65535 both write FF FF.
                this.WriteUInt16((int) value);
                break;

            case DataTypeCode.Uint16Array:
            case DataTypeCode.Sint16Array:
                int[] i1 = (int[]) value;
                this.WriteTypedUInt16(i1.Length);
                for (int k = 0; k < i1.Length; k++)
                {
                    this.WriteUInt16(i1[k]);
                }
                break;

            case DataTypeCode.Uint16Box:
            case DataTypeCode.Sint16Box:
                Rectangle i2 = (Rectangle) value;
                this.WriteUInt16(i2.X);
                this.WriteUInt16(i2.Y);
                this.WriteUInt16(i2.Right);
                this.WriteUInt16(i2.Bottom);
                break;

            case DataTypeCode.Uint16Xy:
            case DataTypeCode.Sint16Xy:
                Point i3 = (Point) value;
                this.WriteUInt16(i3.X);
                this.WriteUInt16(i3.Y);
                break;

            case DataTypeCode.Uint32:
            case DataTypeCode.Sint32:
                // BinaryWriter writes Int32 little-endian regardless of platform byte order.
                this.writer.Write((int) value);
                break;

            case DataTypeCode.Uint32Array:
            case DataTypeCode.Sint32Array:
                int[] i7 = (int[]) value;
                this.WriteTypedUInt16(i7.Length);
                for (int l = 0; l < i7.Length; l++)
                {
                    this.writer.Write((int) i7[l]);
                }
                break;

            case DataTypeCode.Uint32Box:
            case DataTypeCode.Sint32Box:
                Rectangle i8 = (Rectangle) value;
                this.writer.Write((int) i8.X);
                this.writer.Write((int) i8.Y);
                this.writer.Write((int) i8.Right);
                this.writer.Write((int) i8.Bottom);
                break;

            case DataTypeCode.Uint32Xy:
            case DataTypeCode.Sint32Xy:
                Point i9 = (Point) value;
                this.writer.Write((int) i9.X);
                this.writer.Write((int) i9.Y);
                break;

            case DataTypeCode.Ubyte:
            case DataTypeCode.AttrUbyte:
                int i0 = (int) value;
				// Values outside 0..255 are truncated to the low byte; 300 is written as 44.
				this.writer.Write((byte)i0);
                break;

            case DataTypeCode.UbyteArray:
                byte[] ia = (byte[]) value;
                this.WriteTypedUInt16(ia.Length);
				// Unlike the other arrays, the bytes follow the length prefix as one block; a null
				// array throws after the prefix is written.
				this.writer.Write(ia);
                break;

            case DataTypeCode.UbyteBox:
                Rectangle ib = (Rectangle) value;
                // Each corner coordinate is truncated to a byte, so Right or Bottom above 255
                // wraps.
                this.WriteByte(ib.X);
                this.WriteByte(ib.Y);
                this.WriteByte(ib.Right);
                this.WriteByte(ib.Bottom);
                break;

            case DataTypeCode.UbyteXy:
                Point ic = (Point) value;
                this.WriteByte(ic.X);
                this.WriteByte(ic.Y);
                break;

            default:
                throw new NotSupportedException("Unexpected type write attempt: " + type.ToString());
        }
    }

    /// <summary>
    /// Writes the specified value as a typed 16-bit unsigned value.
    /// </summary>
    /// <param name="value">The value.</param>
    private void WriteTypedUInt16(int value)
    {
        // Recursing through WriteValue is what adds the Uint16 type byte before the two length
        // bytes.
        this.WriteValue((object)value, DataTypeCode.Uint16);
    }

    /// <summary>
    /// Writes the low 16 bits of the specified value, little-endian.
    /// </summary>
    /// <param name="value">The value.</param>
    private void WriteUInt16(int value)
    {
		// Low byte first, then high byte: 0x1234 is written as 34 12.
		this.writer.Write((byte)value);
		this.writer.Write((byte)(value >> 8));
    }

    /// <summary>
    /// Writes the specified value.
    /// </summary>
    /// <param name="value">The value.</param>
    internal void WriteInt32(int value)
    {
		this.writer.Write(value);
    }
    
    /// <summary>
    /// Writes the specified value.
    /// </summary>
    /// <param name="value">The value.</param>
    internal void WriteByte(int value)
    {
		this.writer.Write((byte)value);
    }

    /// <summary>
    /// Writes the specified value.
    /// </summary>
    /// <param name="value">The value.</param>
    private void WriteSingle(float value)
    {
		this.writer.Write(value);
    }
}
