/*
 * Base for graphics operators that are filled from attribute nodes, applied to a graphics context,
 * and written to a compact binary stream. ApplyAttributes drains a stack into the subclass's
 * ApplyAttribute, and the subclass keeps the nodes it wants. Accept then reads those nodes through
 * the static getters, which accept several node kinds, convert them to floats, ints, bytes or
 * strings, and throw ArgumentException for any other kind. Subclass Write methods call
 * WriteAttribute once per node. Each node goes out as a size-tag byte, the payload, and then an
 * index written by WriteIndexValue.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

internal abstract class GraphicsObjectBase : NumberFormatterBase
{
    /// <summary>
    /// BoundingEllipseObject and CharScaleObject write their attribute nodes first and their
    /// operator byte last.
    /// </summary>
    public abstract void Write(CompactBinaryWriter writer);

    /// <summary>
    /// Called once for each node popped by ApplyAttributes.
    /// </summary>
    protected internal abstract void ApplyAttribute(NodeBinding2 attribute);

    /// <summary>
    /// Pop order is the reverse of push order. If A and then B are pushed with the same link, B is
    /// applied first and A second, so A is the one a subclass keeps.
    /// </summary>
    public virtual void ApplyAttributes(Stack<NodeBinding2> attributes)
    {
        while (attributes.Count != 0)
        {
            ApplyAttribute(attributes.Pop());
        }
    }

    /// <summary>
    /// The list holds only this object, and the cast throws InvalidCastException unless the
    /// concrete class implements IBinaryData.
    /// </summary>
    public virtual IList<IBinaryData> CollectObjects()
    {
        List<IBinaryData> objects = new List<IBinaryData>();
        objects.Add((IBinaryData)this);
        return objects;
    }

    /// <summary>
    /// Produces lowercase base 16 with no padding: 163 gives "a3" and 10 gives "a".
    /// </summary>
    public static string ToHexString(int value)
    {
        return Convert.ToString(value, 16);
    }

    /// <summary>
    /// Any call throws NotSupportedException.
    /// </summary>
    public override int ParseValue(string value)
    {
        throw new NotSupportedException(StringDecoder2.GetString(1581196810));
    }

    /// <summary>
    /// A no-op unless a subclass overrides it.
    /// </summary>
    public override void Accept(IGraphicsContext3 context)
    {
    }

    public override string ToString()
    {
        return string.Empty;
    }

    /// <summary>
    /// Writes one node as a size tag taken from its host type, then the payload, then its attribute
    /// index. Every array kind carries a length prefix from WriteLength.
    /// </summary>
    protected internal static void WriteAttribute(NodeBinding2 attribute, CompactBinaryWriter writer)
    {
        // A null node writes nothing, so an unset attribute leaves no bytes in the stream.
        if (attribute == null)
        {
            return;
        }

        AttributeType type = attribute.GetHost();
        // This tag is written before the switch. A type that reaches the throw below has therefore
        // already put one byte in the stream.
        writer.WriteByte((byte)DataTypeNames.GetDataSize(type));

        switch (type)
        {
            case AttributeType.REAL32:
                // One float, followed directly by the index.
                writer.WriteFloat(((FloatOperand2)attribute).GetFloatValue());
                WriteIndexValue(attribute, writer);
                return;

            case AttributeType.REAL32_ARRAY:
                {
                    float[] values = ((FloatArrayNode)attribute).GetValues();
                    // Count before elements: a three-float array writes the UBYTE tag, the byte 3,
                    // three floats, and then the index.
                    WriteLength(values.Length, writer);
                    foreach (float value in values)
                    {
                        writer.WriteFloat(value);
                    }
                    WriteIndexValue(attribute, writer);
                    return;
                }

            case AttributeType.REAL32_BOX:
                {
                    // The order is left, top, right, bottom, the same order GetRectValues reads
                    // back.
                    Padding2 box = (Padding2)attribute;
                    writer.WriteFloat(box.GetLeft());
                    writer.WriteFloat(box.GetTop());
                    writer.WriteFloat(box.GetRight());
                    writer.WriteFloat(box.GetBottom());
                    WriteIndexValue(attribute, writer);
                    return;
                }

            case AttributeType.REAL32_XY:
                {
                    Point2Node point = (Point2Node)attribute;
                    writer.WriteFloat(point.GetX());
                    writer.WriteFloat(point.GetY());
                    WriteIndexValue(attribute, writer);
                    return;
                }

            case AttributeType.SINT16:
            case AttributeType.SINT32:
            case AttributeType.UBYTE:
            case AttributeType.UINT16:
            case AttributeType.UINT32:
                {
                    IntegerNode integerNode = attribute as IntegerNode;
                    if (integerNode != null)
                    {
                        int value = integerNode.GetValue();
                        // 16-bit types are written as a short and 32-bit types as an int, while
                        // UBYTE is written as one byte. The casts keep only the low bits, so 300
                        // written as UBYTE becomes 44.
                        if (type == AttributeType.SINT16 || type == AttributeType.UINT16)
                        {
                            writer.WriteShort((short)value);
                        }
                        else if (type == AttributeType.SINT32 || type == AttributeType.UINT32)
                        {
                            writer.WriteInt(value);
                        }
                        else
                        {
                            writer.WriteByte((byte)value);
                        }
                        WriteIndexValue(attribute, writer);
                        return;
                    }
                    break;
                }

            case AttributeType.SINT16_ARRAY:
            case AttributeType.SINT32_ARRAY:
            case AttributeType.UINT16_ARRAY:
            case AttributeType.UINT32_ARRAY:
                {
                    IntArrayNode arrayNode = attribute as IntArrayNode;
                    if (arrayNode != null)
                    {
                        int[] values = arrayNode.GetValues();
                        WriteLength(values.Length, writer);
                        // 16-bit arrays are cast element by element to short, and 32-bit arrays
                        // are written as full ints.
                        if (type == AttributeType.SINT16_ARRAY || type == AttributeType.UINT16_ARRAY)
                        {
                            foreach (int value in values)
                            {
                                writer.WriteShort((short)value);
                            }
                        }
                        else
                        {
                            foreach (int value in values)
                            {
                                writer.WriteInt(value);
                            }
                        }
                        WriteIndexValue(attribute, writer);
                        return;
                    }
                    break;
                }

            case AttributeType.UBYTE_ARRAY:
                {
                    // The bytes go out one by one after the length prefix, with no conversion.
                    byte[] data = ((BinaryNode2)attribute).GetData();
                    WriteLength(data.Length, writer);
                    foreach (byte value in data)
                    {
                        writer.WriteByte(value);
                    }
                    WriteIndexValue(attribute, writer);
                    return;
                }

            case AttributeType.SINT16_BOX:
            case AttributeType.SINT32_BOX:
            case AttributeType.UBYTE_BOX:
            case AttributeType.UINT16_BOX:
            case AttributeType.UINT32_BOX:
                {
                    Margins margins = attribute as Margins;
                    if (margins != null)
                    {
                        // The four box edges use the same width rule as the integer scalars above.
                        if (type == AttributeType.SINT16_BOX || type == AttributeType.UINT16_BOX)
                        {
                            writer.WriteShort((short)margins.Left());
                            writer.WriteShort((short)margins.Top());
                            writer.WriteShort((short)margins.Right());
                            writer.WriteShort((short)margins.Bottom());
                        }
                        else if (type == AttributeType.SINT32_BOX || type == AttributeType.UINT32_BOX)
                        {
                            writer.WriteInt(margins.Left());
                            writer.WriteInt(margins.Top());
                            writer.WriteInt(margins.Right());
                            writer.WriteInt(margins.Bottom());
                        }
                        else
                        {
                            writer.WriteByte((byte)margins.Left());
                            writer.WriteByte((byte)margins.Top());
                            writer.WriteByte((byte)margins.Right());
                            writer.WriteByte((byte)margins.Bottom());
                        }
                        WriteIndexValue(attribute, writer);
                        return;
                    }
                    break;
                }

            case AttributeType.SINT16_XY:
            case AttributeType.SINT32_XY:
            case AttributeType.UBYTE_XY:
            case AttributeType.UINT16_XY:
            case AttributeType.UINT32_XY:
                {
                    SliceNode slice = attribute as SliceNode;
                    if (slice != null)
                    {
                        // The pair is the slice's start and end, sized the same way as the boxes.
                        if (type == AttributeType.SINT16_XY || type == AttributeType.UINT16_XY)
                        {
                            writer.WriteShort((short)slice.GetStart());
                            writer.WriteShort((short)slice.GetEnd());
                        }
                        else if (type == AttributeType.SINT32_XY || type == AttributeType.UINT32_XY)
                        {
                            writer.WriteInt(slice.GetStart());
                            writer.WriteInt(slice.GetEnd());
                        }
                        else
                        {
                            writer.WriteByte((byte)slice.GetStart());
                            writer.WriteByte((byte)slice.GetEnd());
                        }
                        WriteIndexValue(attribute, writer);
                        return;
                    }
                    break;
                }

            // SBYTE and any unlisted type throw, and the message ends with the size tag in hex.
            case AttributeType.SBYTE:
            default:
                throw new Exception(StringDecoder2.GetString(1581196853) + Convert.ToString(DataTypeNames.GetDataSize(attribute.GetHost()), 16));
        }
    }

    protected internal static void WriteByteArray(byte[] data, CompactBinaryWriter writer)
    {
        // The length prefix comes first and the raw bytes follow; a null array throws
        // NullReferenceException when its Length is read.
        WriteEmbeddedLength(data.Length, writer);
        writer.Write(data);
    }

    protected internal static void WriteIndexValue(NodeBinding2 attribute, CompactBinaryWriter writer)
    {
        // Indices up to 255 take a tag plus one byte, and larger ones take a tag plus a short. For
        // example, index 200 uses one byte and index 300 uses two.
        if (AttributeNames.GetIndex(attribute.GetLink()) > 255)
        {
            writer.WriteByte((byte)DataTypeNames.GetDataSize(AttributeType.ATTR_UINT16));
            writer.WriteShort((short)AttributeNames.GetIndex(attribute.GetLink()));
        }
        else
        {
            writer.WriteByte((byte)DataTypeNames.GetDataSize(AttributeType.ATTR_UBYTE));
            writer.WriteByte((byte)AttributeNames.GetIndex(attribute.GetLink()));
        }
    }

    protected internal static void WriteLength(int length, CompactBinaryWriter writer)
    {
        // The boundary is the same as for indices: a length of 255 uses one byte, while 256 uses
        // the UINT16 tag and a short.
        if (length > 255)
        {
            writer.WriteByte((byte)DataTypeNames.GetDataSize(AttributeType.UINT16));
            writer.WriteShort((short)length);
        }
        else
        {
            writer.WriteByte((byte)DataTypeNames.GetDataSize(AttributeType.UBYTE));
            writer.WriteByte((byte)length);
        }
    }

    protected internal static void WriteEmbeddedLength(int length, CompactBinaryWriter writer)
    {
        // Above 255 the length is stored as a 4-byte int instead of a short, under its own pair of
        // tags.
        if (length > 255)
        {
            writer.WriteByte((byte)DataTypeNames.GetDataSize(AttributeType.EMBEDDED_DATA));
            writer.WriteInt(length);
        }
        else
        {
            writer.WriteByte((byte)DataTypeNames.GetDataSize(AttributeType.EMBEDDED_DATA_BYTE));
            writer.WriteByte((byte)length);
        }
    }

    protected internal static int[] GetByteValues(NodeBinding2 attribute)
    {
        // Each float from 0 to 1 is scaled by 255 and truncated. For example, 0.5 gives 127.5,
        // which becomes 127, and 1 gives 255.
        FloatArrayNode floatArray = attribute as FloatArrayNode;
        if (floatArray != null)
        {
            float[] values = floatArray.GetValues();
            int[] result = new int[values.Length];
            int index = 0;
            foreach (float value in values)
            {
                // NaN fails both comparisons and throws, and the first value out of range aborts
                // the whole conversion.
                if (value >= 0f && value <= 1f)
                {
                    result[index++] = (int)(value * 255f);
                }
                else
                {
                    throw new ArgumentException(StringDecoder2.GetString(1581197008) + value.ToString());
                }
            }
            return result;
        }

        BinaryNode2 binary = attribute as BinaryNode2;
        // A binary node is accepted only with the UBYTE_ARRAY host type, and masking with 255
        // yields values from 0 to 255.
        if (binary != null && attribute.GetHost() == AttributeType.UBYTE_ARRAY)
        {
            byte[] data = binary.GetData();
            int[] result = new int[data.Length];
            int index = 0;
            foreach (byte value in data)
            {
                result[index++] = value & 255;
            }
            return result;
        }

        throw new ArgumentException(StringDecoder2.GetString(1581196961) + DataTypeNames.GetTypeName(attribute.GetHost()));
    }

    protected internal static int GetByteValue(NodeBinding2 attribute)
    {
        // A single float follows the same 0-to-1 rule and the same truncation as GetByteValues.
        FloatOperand2 operand = attribute as FloatOperand2;
        if (operand != null)
        {
            float value = operand.GetFloatValue();
            if (value >= 0f && value <= 1f)
            {
                return (int)(value * 255f);
            }
            throw new ArgumentException(StringDecoder2.GetString(1581197008) + value.ToString());
        }

        IntegerNode integerNode = attribute as IntegerNode;
        // An integer node counts only when its host type is UBYTE, and its value is returned
        // without any range check.
        if (integerNode != null && attribute.GetHost() == AttributeType.UBYTE)
        {
            return integerNode.GetValue();
        }

        throw new ArgumentException(StringDecoder2.GetString(1581195635) + DataTypeNames.GetTypeName(attribute.GetHost()));
    }

    protected internal static float GetScalar(NodeBinding2 attribute)
    {
        // The float form is tried first, then the integer form, and any other node kind throws.
        FloatOperand2 operand = attribute as FloatOperand2;
        if (operand != null)
        {
            return operand.GetFloatValue();
        }

        IntegerNode integerNode = attribute as IntegerNode;
        if (integerNode != null)
        {
            return integerNode.GetValue();
        }

        throw new ArgumentException(AttributeNames.GetName(attribute.GetLink()) + StringDecoder2.GetString(1581195726) + DataTypeNames.GetTypeName(attribute.GetHost()));
    }

    protected internal static int GetIntScalar(NodeBinding2 attribute)
    {
        FloatOperand2 operand = attribute as FloatOperand2;
        if (operand != null)
        {
            // Truncates toward zero, so 2.7 gives 2 and -2.7 gives -2.
            return (int)operand.GetFloatValue();
        }

        IntegerNode integerNode = attribute as IntegerNode;
        if (integerNode != null)
        {
            return integerNode.GetValue();
        }

        throw new ArgumentException(AttributeNames.GetName(attribute.GetLink()) + StringDecoder2.GetString(1581195726) + DataTypeNames.GetTypeName(attribute.GetHost()));
    }

    protected internal static float[] GetPointValues(NodeBinding2 attribute)
    {
        // The result is either x and y or start and end, always as a two-element array.
        Point2Node point = attribute as Point2Node;
        if (point != null)
        {
            return new float[] { point.GetX(), point.GetY() };
        }

        SliceNode slice = attribute as SliceNode;
        if (slice != null)
        {
            return new float[] { slice.GetStart(), slice.GetEnd() };
        }

        throw new ArgumentException(AttributeNames.GetName(attribute.GetLink()) + StringDecoder2.GetString(1581195656) + DataTypeNames.GetTypeName(attribute.GetHost()));
    }

    protected internal static int[] GetPointIntValues(NodeBinding2 attribute)
    {
        Point2Node point = attribute as Point2Node;
        if (point != null)
        {
            // Point coordinates are truncated toward zero, as in GetIntScalar.
            return new int[] { (int)point.GetX(), (int)point.GetY() };
        }

        SliceNode slice = attribute as SliceNode;
        if (slice != null)
        {
            return new int[] { slice.GetStart(), slice.GetEnd() };
        }

        throw new ArgumentException(AttributeNames.GetName(attribute.GetLink()) + StringDecoder2.GetString(1581195656) + DataTypeNames.GetTypeName(attribute.GetHost()));
    }

    protected internal static float[] GetRectValues(NodeBinding2 attribute)
    {
        // The result is always left, top, right, bottom, the order ClampRectangle expects.
        Padding2 box = attribute as Padding2;
        if (box != null)
        {
            return new float[] { box.GetLeft(), box.GetTop(), box.GetRight(), box.GetBottom() };
        }

        Margins margins = attribute as Margins;
        if (margins != null)
        {
            return new float[] { margins.Left(), margins.Top(), margins.Right(), margins.Bottom() };
        }

        throw new ArgumentException(AttributeNames.GetName(attribute.GetLink()) + StringDecoder2.GetString(1581195335) + DataTypeNames.GetTypeName(attribute.GetHost()));
    }

    protected internal static int[] GetRectIntValues(NodeBinding2 attribute)
    {
        Padding2 box = attribute as Padding2;
        if (box != null)
        {
            return new int[] { (int)box.GetLeft(), (int)box.GetTop(), (int)box.GetRight(), (int)box.GetBottom() };
        }

        Margins margins = attribute as Margins;
        if (margins != null)
        {
            return new int[] { margins.Left(), margins.Top(), margins.Right(), margins.Bottom() };
        }

        throw new ArgumentException(AttributeNames.GetName(attribute.GetLink()) + StringDecoder2.GetString(1581195335) + DataTypeNames.GetTypeName(attribute.GetHost()));
    }

    protected internal static float[] GetFloatValues(NodeBinding2 attribute)
    {
        // The float array comes back exactly as GetValues returns it.
        FloatArrayNode floatArray = attribute as FloatArrayNode;
        if (floatArray != null)
        {
            return floatArray.GetValues();
        }

        IntArrayNode intArray = attribute as IntArrayNode;
        if (intArray != null)
        {
            // Integers are widened to float one element at a time.
            float[] result = new float[intArray.GetValues().Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = intArray.GetValues()[i];
            }
            return result;
        }

        BinaryNode2 binary = attribute as BinaryNode2;
        if (binary != null)
        {
            float[] result = new float[binary.GetData().Length];
            for (int i = 0; i < result.Length; i++)
            {
                // Bytes are read as unsigned, so 0xFF becomes 255 and not -1.
                result[i] = binary.GetData()[i] & 255;
            }
            return result;
        }

        throw new ArgumentException(AttributeNames.GetName(attribute.GetLink()) + StringDecoder2.GetString(1581195293) + DataTypeNames.GetTypeName(attribute.GetHost()));
    }

    protected internal static int[] GetIntValues(NodeBinding2 attribute)
    {
        // Floats are truncated toward zero.
        FloatArrayNode floatArray = attribute as FloatArrayNode;
        if (floatArray != null)
        {
            int[] result = new int[floatArray.GetValues().Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = (int)floatArray.GetValues()[i];
            }
            return result;
        }

        IntArrayNode intArray = attribute as IntArrayNode;
        if (intArray != null)
        {
            // The int array comes back exactly as GetValues returns it.
            return intArray.GetValues();
        }

        BinaryNode2 binary = attribute as BinaryNode2;
        if (binary != null)
        {
            int[] result = new int[binary.GetData().Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = binary.GetData()[i] & 255;
            }
            return result;
        }

        throw new ArgumentException(AttributeNames.GetName(attribute.GetLink()) + StringDecoder2.GetString(1581195293) + DataTypeNames.GetTypeName(attribute.GetHost()));
    }

    protected internal static string GetStringValue(NodeBinding2 attribute)
    {
        // Encoding.Default depends on the runtime: the system ANSI code page on .NET Framework and
        // UTF-8 on .NET Core and later.
        BinaryNode2 binary = attribute as BinaryNode2;
        if (binary != null)
        {
            byte[] data = binary.GetData();
            return Encoding.Default.GetString(data);
        }

        IntegerNode integerNode = attribute as IntegerNode;
        if (integerNode != null)
        {
            int value = integerNode.GetValue();
            // An integer becomes a fixed prefix followed by its decimal text, so 12 gives the
            // prefix plus "12".
            return StringDecoder2.GetString(1580727635) + value.ToString();
        }

        throw new ArgumentException(AttributeNames.GetName(attribute.GetLink()) + StringDecoder2.GetString(1581195477) + DataTypeNames.GetTypeName(attribute.GetHost()));
    }

    /// <summary>
    /// Expects {left, top, right, bottom} and builds a rectangle from them. Under a scaled state, a
    /// width or height that would render below 0.72 is raised to exactly 0.72 after scale and zoom.
    /// Each of the two is checked and adjusted on its own.
    /// </summary>
    protected internal static RectangleF ClampRectangle(float[] values, IGraphicsState4 state)
    {
        // Width is right minus left and height is bottom minus top. For example, {10, 20, 10.5,
        // 30} gives a width of 0.5 and a height of 10. Fewer than four values throws
        // IndexOutOfRangeException.
        RectangleF rect = new RectangleF(values[0], values[1], values[2] - values[0], values[3] - values[1]);
        ChartSeriesBase<StyledElement3, Node5> series = state as ChartSeriesBase<StyledElement3, Node5>;
        // Any other state type gets the rectangle back with no adjustment.
        if (series != null)
        {
            if (rect.Width * series.GetScaleX() * series.ZoomX < 0.72f)
            {
                // Example: width 0.5 with scale 2 and zoom 0.25 renders as 0.25, which is below
                // 0.72, so the width becomes 0.72 / 2 / 0.25 = 1.44.
                rect.Width = 0.72f / series.GetScaleX() / series.ZoomX;
            }
            if (rect.Height * series.GetScaleY() * series.ZoomY < 0.72f)
            {
                rect.Height = 0.72f / series.GetScaleY() / series.ZoomY;
            }
        }
        return rect;
    }
}
