/*
 * Serializes typed attribute values into a tagged binary stream and converts attributes between
 * numeric shapes. WriteAttribute reads an attribute's SampleFormat and sends its tag byte through
 * the Emitter4. It then writes the payload in the width that format names and ends with
 * WriteCompactValue's attribute-code record. WriteCount and WriteLength pick a one-byte or a wider
 * prefix in the same way. The Get helpers test the attribute's runtime type in a fixed order and
 * return plain arrays or scalars, throwing ArgumentException when no branch matches, while
 * GetClampedRectangle turns a corner array into a rectangle with a minimum scaled size.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Base for attribute values: subclasses must supply WriteTo and VisitNode, and the remaining
/// virtual members give defaults a subclass may override.
/// </summary>
abstract class AttributeValue2 : ValueBase3
{
    public abstract void WriteTo(Emitter4 p0);

    protected internal abstract void VisitNode(Attribute3 p0);

    /// <summary>
    /// Pops until the stack is empty, so the caller's stack is drained and nodes are visited
    /// last-pushed first; an empty stack visits nothing.
    /// </summary>
    public virtual void VisitAll(Stack<Attribute3> a)
    {
        while (a.Count != 0)
        {
            VisitNode(a.Pop());
        }
    }

    /// <summary>
    /// The default chain is a new one-element list holding this instance.
    /// </summary>
    public virtual IList<IByteBuffer> GetNodeChain()
    {
        IList<IByteBuffer> a = new List<IByteBuffer>();
        a.Add(this);
        return a;
    }

    /// <summary>
    /// Gives lowercase hexadecimal with no prefix, so 255 gives "ff"; negative numbers come out as
    /// their 32-bit two's complement, so -1 gives "ffffffff".
    /// </summary>
    public static string ToHexString(int number)
    {
        return Convert.ToString(number, 16);
    }

    /// <summary>
    /// Throws NotSupportedException unless a subclass overrides it.
    /// </summary>
    public override int LookupIndex(string a)
    {
        throw new NotSupportedException("Not supported by this subclass. Subclasses that should use this method, has to override it.");
    }

    /// <summary>
    /// Does nothing by default.
    /// </summary>
    public override void ApplyEntry(RenderContext2 a)
    {
    }

    /// <summary>
    /// Returns an empty string rather than the type name unless overridden.
    /// </summary>
    public override string ToString()
    {
        return string.Empty;
    }

    /// <summary>
    /// Writes one attribute as a type tag, then its payload, then the attribute-code record from
    /// WriteCompactValue; a null attribute writes nothing. The integer, integer-array, box and xy
    /// cases test the runtime type with is, and when that test fails, break leaves the switch with
    /// only the tag written. The blob and float cases cast directly, so a mismatched type throws
    /// InvalidCastException after the tag.
    /// </summary>
    protected internal static void WriteAttribute(Attribute3 a, Emitter4 b)
    {
        if (a == null)
        {
            return;
        }

        // The format read here drives both the tag byte and the width of every payload value
        // below.
        SampleFormat type = a.gfnh();

        // The tag is emitted before any payload, including in the cases that later find no
        // matching type.
        b.godk((byte)TextUtil.dimb(type));

        switch (type)
        {
            case SampleFormat.SINT16:
            case SampleFormat.SINT32:
            case SampleFormat.UBYTE:
            case SampleFormat.UINT16:
            case SampleFormat.UINT32:
            {
                if (a is CountSource n)
                {
                    int v = n.eavo();

                    // Width follows the format: 16-bit formats pass a short to godi, 32-bit
                    // formats pass an int to godh, and UBYTE passes a byte to godk. The casts keep
                    // only the low bits, so 300 sent as UBYTE becomes 44.
                    if ((type == SampleFormat.SINT16) || (type == SampleFormat.UINT16))
                    {
                        b.godi((short)v);
                    }
                    else if ((type == SampleFormat.SINT32) || (type == SampleFormat.UINT32))
                    {
                        b.godh(v);
                    }
                    else
                    {
                        b.godk((byte)v);
                    }

                    WriteCompactValue(a, b);
                    return;
                }

                break;
            }

            case SampleFormat.SINT16_ARRAY:
            case SampleFormat.SINT32_ARRAY:
            case SampleFormat.UINT16_ARRAY:
            case SampleFormat.UINT32_ARRAY:
            {
                if (a is IntArrayAttribute d)
                {
                    int[] x = d.GetValues();

                    // The element count comes before the values, in WriteCount's one-byte or
                    // 16-bit form.
                    WriteCount(x.Length, b);

                    // 16-bit arrays narrow each element to short, while the 32-bit array formats
                    // send full ints.
                    if ((type == SampleFormat.SINT16_ARRAY) || (type == SampleFormat.UINT16_ARRAY))
                    {
                        foreach (int e in x)
                        {
                            b.godi((short)e);
                        }
                    }
                    else
                    {
                        foreach (int e in x)
                        {
                            b.godh(e);
                        }
                    }

                    WriteCompactValue(a, b);
                    return;
                }

                break;
            }

            case SampleFormat.UBYTE_ARRAY:
            {
                // This format requires an AttributeBlob, since the cast throws for any other type.
                var bytes = ((AttributeBlob)a).GetBlob();
                WriteCount(bytes.Length, b);

                // Bytes go one at a time through godk rather than through WriteByteArray, so the
                // prefix is WriteCount's and not WriteLength's.
                foreach (byte e in bytes)
                {
                    b.godk(e);
                }

                WriteCompactValue(a, b);
                return;
            }

            case SampleFormat.SINT16_BOX:
            case SampleFormat.SINT32_BOX:
            case SampleFormat.UBYTE_BOX:
            case SampleFormat.UINT16_BOX:
            case SampleFormat.UINT32_BOX:
            {
                if (a is IntQuadAttribute f)
                {
                    // The four box values go out in the order dhgv, dhgx, dhgz, dhhb, each
                    // narrowed to the format's width.
                    if ((type == SampleFormat.SINT16_BOX) || (type == SampleFormat.UINT16_BOX))
                    {
                        b.godi((short)f.dhgv());
                        b.godi((short)f.dhgx());
                        b.godi((short)f.dhgz());
                        b.godi((short)f.dhhb());
                    }
                    else if ((type == SampleFormat.SINT32_BOX) || (type == SampleFormat.UINT32_BOX))
                    {
                        b.godh(f.dhgv());
                        b.godh(f.dhgx());
                        b.godh(f.dhgz());
                        b.godh(f.dhhb());
                    }
                    else
                    {
                        b.godk((byte)f.dhgv());
                        b.godk((byte)f.dhgx());
                        b.godk((byte)f.dhgz());
                        b.godk((byte)f.dhhb());
                    }

                    WriteCompactValue(a, b);
                    return;
                }

                break;
            }

            case SampleFormat.SINT16_XY:
            case SampleFormat.SINT32_XY:
            case SampleFormat.UBYTE_XY:
            case SampleFormat.UINT16_XY:
            case SampleFormat.UINT32_XY:
            {
                if (a is AttrRange g)
                {
                    // Row index is written before column index in every width.
                    if ((type == SampleFormat.SINT16_XY) || (type == SampleFormat.UINT16_XY))
                    {
                        b.godi((short)g.GetRowIndex());
                        b.godi((short)g.GetColumnIndex());
                    }
                    else if ((type == SampleFormat.SINT32_XY) || (type == SampleFormat.UINT32_XY))
                    {
                        b.godh(g.GetRowIndex());
                        b.godh(g.GetColumnIndex());
                    }
                    else
                    {
                        b.godk((byte)g.GetRowIndex());
                        b.godk((byte)g.GetColumnIndex());
                    }

                    WriteCompactValue(a, b);
                    return;
                }

                break;
            }

            case SampleFormat.REAL32:
            {
                // A single float goes through godj with no count prefix.
                b.godj(((FloatAttribute)a).fhiw());
                WriteCompactValue(a, b);
                return;
            }

            case SampleFormat.REAL32_ARRAY:
            {
                // A count prefix comes first, then each float in order.
                float[] x = ((FloatArrayAttribute)a).cwye();

                WriteCount(x.Length, b);

                foreach (float e in x)
                {
                    float v = e;
                    b.godj(v);
                }

                WriteCompactValue(a, b);
                return;
            }

            case SampleFormat.REAL32_BOX:
            {
                // Box order is axcx, axcz, axdb, axdd, the same order GetFloatQuad returns.
                var cc = (FloatQuadAttribute)a;
                b.godj(cc.axcx());
                b.godj(cc.axcz());
                b.godj(cc.axdb());
                b.godj(cc.axdd());
                WriteCompactValue(a, b);
                return;
            }

            case SampleFormat.REAL32_XY:
            {
                // Pair order is dthf then dthh, the same order GetFloatPair returns.
                var cc = (FloatPairAttribute)a;
                b.godj(cc.dthf());
                b.godj(cc.dthh());
                WriteCompactValue(a, b);
                return;
            }

            // SBYTE and any format not listed throw, and the message shows the tag value in hex.
            case SampleFormat.SBYTE:
            default:
            {
                throw new Exception("atomic type not handled " + Convert.ToString(TextUtil.dimb(a.gfnh()), 16));
            }
        }
    }


    /// <summary>
    /// Writes a length prefix from WriteLength, then the raw bytes through Write. For example, 10
    /// bytes give the EMBEDDED_DATA_BYTE tag, the byte 10, then the data.
    /// </summary>
    protected internal static void WriteByteArray(byte[] a, Emitter4 b)
    {
        WriteLength(a.Length, b);
        b.Write(a);
    }

    /// <summary>
    /// Appends the attribute's code from LookupTables2. Codes up to 255 get the ATTR_UBYTE tag and
    /// one byte, and larger codes get the ATTR_UINT16 tag and a short, so code 300 is written as
    /// ATTR_UINT16 followed by (short)300. The lookup is repeated for each write.
    /// </summary>
    protected internal static void WriteCompactValue(Attribute3 a, Emitter4 b)
    {
        if (LookupTables2.LookupAttrCode(a.gfnf()) <= 0xFF)
        {
            b.godk((byte)TextUtil.dimb(SampleFormat.ATTR_UBYTE));
            b.godk((byte)LookupTables2.LookupAttrCode(a.gfnf()));
        }
        else
        {
            b.godk((byte)TextUtil.dimb(SampleFormat.ATTR_UINT16));
            b.godi((short)LookupTables2.LookupAttrCode(a.gfnf()));
        }
    }

    /// <summary>
    /// A count up to 255 gets a UBYTE tag and one byte, and a larger count gets a UINT16 tag and a
    /// short; so 200 gives UBYTE then 200, and 300 gives UINT16 then 300. Counts above 65535 lose
    /// their high bits in the short cast, so 70000 becomes 4464.
    /// </summary>
    protected internal static void WriteCount(int a, Emitter4 b)
    {
        if (a <= 0xFF)
        {
            b.godk((byte)TextUtil.dimb(SampleFormat.UBYTE));
            b.godk((byte)a);
        }
        else
        {
            b.godk((byte)TextUtil.dimb(SampleFormat.UINT16));
            b.godi((short)a);
        }
    }

    /// <summary>
    /// Splits at 255 in the same way as WriteCount, using EMBEDDED_DATA_BYTE and one byte for small
    /// lengths. Larger lengths use EMBEDDED_DATA and a full int, so no 16-bit wrap occurs.
    /// </summary>
    protected internal static void WriteLength(int a, Emitter4 b)
    {
        if (a <= 0xFF)
        {
            b.godk((byte)TextUtil.dimb(SampleFormat.EMBEDDED_DATA_BYTE));
            b.godk((byte)a);
        }
        else
        {
            b.godk((byte)TextUtil.dimb(SampleFormat.EMBEDDED_DATA));
            b.godh(a);
        }
    }

    /// <summary>
    /// Converts a color to integer components from 0 to 255. Float arrays must have every element
    /// in [0, 1] and are scaled by 255 with truncation, so 0.5 gives 127 and 1.0 gives 255, and one
    /// out-of-range element throws for the whole call. UBYTE_ARRAY blobs pass through unchanged,
    /// and any other shape throws.
    /// </summary>
    protected internal static int[] GetColorComponents(Attribute3 a)
    {
        if (a is FloatArrayAttribute color)
        {
            var floats = color.cwye();
            var ints = new int[floats.Length];
            int i = 0;

            foreach (float t in floats)
            {
                if (t >= 0f && t <= 1f)
                {
                    ints[i++] = (int)(t * 255f);
                }
                else
                {
                    throw new ArgumentException("Color components is out of the permitted range: " + t);
                }
            }

            return ints;
        }

        if (a is AttributeBlob arr && a.gfnh() == SampleFormat.UBYTE_ARRAY)
        {
            var bytes = arr.GetBlob();
            var ints = new int[bytes.Length];
            int i = 0;

            foreach (byte b in bytes)
            {
                // Masking a byte with 0xFF keeps its value from 0 to 255 unchanged.
                ints[i++] = (b & 0xFF);
            }

            return ints;
        }

        throw new ArgumentException("Not a color: " + TextUtil.dimc(a.gfnh()));
    }

    /// <summary>
    /// For a single color component, a float in [0, 1] scales to 0–255 by truncation, so 0.25 gives
    /// 63; a UBYTE count is returned unscaled.
    /// </summary>
    protected internal static int GetByteValue(Attribute3 a)
    {
        if (a is FloatAttribute real)
        {
            float v = real.fhiw();

            if ((v >= 0f) && (v <= 1f))
            {
                return (int)(v * 255);
            }

            throw new ArgumentException("Color component is out of the permitted range: " + v);
        }

        if (a is CountSource num && a.gfnh() == SampleFormat.UBYTE)
        {
            int b = num.eavo();
            return b;
        }

        throw new ArgumentException("Not a colordimension: " + TextUtil.dimc(a.gfnh()));
    }

    /// <summary>
    /// A float is returned as is and a count is widened to float; any other shape throws with the
    /// attribute's label.
    /// </summary>
    protected internal static float GetFloatValue(Attribute3 a)
    {
        if (a is FloatAttribute floatAttribute)
        {
            return floatAttribute.fhiw();
        }

        if (a is CountSource countSource)
        {
            return countSource.eavo();
        }

        throw new ArgumentException("Not a real dimension [" + LookupTables2.AttrLabel(a.gfnf()) + "]: " + TextUtil.dimc(a.gfnh()));
    }

    /// <summary>
    /// Floats are truncated toward zero by the cast, so 2.9 gives 2 and -2.9 gives -2.
    /// </summary>
    protected internal static int GetIntValue(Attribute3 a)
    {
        if (a is FloatAttribute floatAttribute)
        {
            return (int)floatAttribute.fhiw();
        }

        if (a is CountSource countSource)
        {
            return countSource.eavo();
        }

        throw new ArgumentException("Not a real dimension [" + LookupTables2.AttrLabel(a.gfnf()) + "]: " + TextUtil.dimc(a.gfnh()));
    }

    /// <summary>
    /// Returns a new two-element array: dthf then dthh for float pairs, or row then column for
    /// AttrRange.
    /// </summary>
    protected internal static float[] GetFloatPair(Attribute3 a)
    {
        if (a is FloatPairAttribute pair)
        {
            float[] b =
            {
                pair.dthf(), pair.dthh()
            };
            return b;
        }

        if (a is AttrRange range)
        {
            float[] b =
            {
                range.GetRowIndex(), range.GetColumnIndex()
            };
            return b;
        }

        throw new ArgumentException("Not a point [" + LookupTables2.AttrLabel(a.gfnf()) + "]: " + TextUtil.dimc(a.gfnh()));
    }

    /// <summary>
    /// Works like GetFloatPair but with ints, so float coordinates are truncated toward zero.
    /// </summary>
    protected internal static int[] GetIntPair(Attribute3 a)
    {
        if (a is FloatPairAttribute pair)
        {
            int[] i =
            {
                (int)pair.dthf(), (int)pair.dthh()
            };
            return i;
        }

        if (a is AttrRange p)
        {
            int[] i =
            {
                p.GetRowIndex(), p.GetColumnIndex()
            };
            return i;
        }

        throw new ArgumentException("Not a point [" + LookupTables2.AttrLabel(a.gfnf()) + "]: " + TextUtil.dimc(a.gfnh()));
    }

    /// <summary>
    /// Returns the four values in the same order WriteAttribute emits them; integer boxes are
    /// widened to float.
    /// </summary>
    protected internal static float[] GetFloatQuad(Attribute3 a)
    {
        if (a is FloatQuadAttribute quad)
        {
            float[] b =
            {
                quad.axcx(), quad.axcz(), quad.axdb(), quad.axdd()
            };
            return b;
        }

        if (a is IntQuadAttribute intQuad)
        {
            float[] b =
            {
                intQuad.dhgv(), intQuad.dhgx(), intQuad.dhgz(), intQuad.dhhb()
            };
            return b;
        }

        throw new ArgumentException("Not a box [" + LookupTables2.AttrLabel(a.gfnf()) + "]: " + TextUtil.dimc(a.gfnh()));
    }

    /// <summary>
    /// Float boxes are truncated toward zero per element, so 3.7 gives 3.
    /// </summary>
    protected internal static int[] GetIntQuad(Attribute3 a)
    {
        if (a is FloatQuadAttribute quad)
        {
            int[] i =
            {
                (int)quad.axcx(), (int)quad.axcz(), (int)quad.axdb(), (int)quad.axdd()
            };
            return i;
        }

        if (a is IntQuadAttribute intQuad)
        {
            int[] i =
            {
                intQuad.dhgv(), intQuad.dhgx(), intQuad.dhgz(), intQuad.dhhb()
            };
            return i;
        }

        throw new ArgumentException("Not a box [" + LookupTables2.AttrLabel(a.gfnf()) + "]: " + TextUtil.dimc(a.gfnh()));
    }

    /// <summary>
    /// Checks float arrays, then int arrays, then blobs. Float arrays are returned as cwye gives
    /// them, and the other shapes are converted element by element into a new array, with blob
    /// bytes read as unsigned 0–255.
    /// </summary>
    protected internal static float[] GetFloatArray(Attribute3 a)
    {
        if (a is FloatArrayAttribute floats)
        {
            return floats.cwye();
        }

        if (a is IntArrayAttribute ints)
        {
            float[] decodedArray = new float[ints.GetValues().Length];

            for (var j = 0; j < decodedArray.Length; j++)
            {
                decodedArray[j] = ints.GetValues()[j];
            }

            return decodedArray;
        }

        if (a is AttributeBlob arr)
        {
            float[] b = new float[arr.GetBlob().Length];

            for (var j = 0; j < b.Length; j++)
            {
                b[j] = arr.GetBlob()[j] & 0xFF;
            }

            return b;
        }

        throw new ArgumentException("Not an array of numbers [" + LookupTables2.AttrLabel(a.gfnf()) + "]: " + TextUtil.dimc(a.gfnh()));
    }

    /// <summary>
    /// Mirrors GetFloatArray: float elements truncate toward zero, int arrays come back as
    /// GetValues returns them, and blob bytes become 0–255.
    /// </summary>
    protected internal static int[] GetIntArray(Attribute3 a)
    {
        if (a is FloatArrayAttribute floats)
        {
            int[] decodedArray = new int[floats.cwye().Length];

            for (var j = 0; j < decodedArray.Length; j++)
            {
                decodedArray[j] = (int)floats.cwye()[j];
            }

            return decodedArray;
        }

        if (a is IntArrayAttribute ints)
        {
            return ints.GetValues();
        }

        if (a is AttributeBlob arr)
        {
            int[] b = new int[arr.GetBlob().Length];

            for (var j = 0; j < b.Length; j++)
            {
                b[j] = arr.GetBlob()[j] & 0xFF;
            }

            return b;
        }

        throw new ArgumentException("Not an array of numbers [" + LookupTables2.AttrLabel(a.gfnf()) + "]: " + TextUtil.dimc(a.gfnh()));
    }

    /// <summary>
    /// Blob bytes are decoded with Encoding.Default, whose code page depends on the runtime and
    /// machine; a count becomes its decimal text, so 42 gives "42".
    /// </summary>
    protected internal static string GetStringValue(Attribute3 a)
    {
        if (a is AttributeBlob arr)
        {
            byte[] b = arr.GetBlob();
            return System.Text.Encoding.Default.GetString(b);
        }

        if (a is CountSource countSource)
        {
            int v = countSource.eavo();
            return "" + v;
        }

        throw new ArgumentException("Not a string [" + LookupTables2.AttrLabel(a.gfnf()) + "]: " + TextUtil.dimc(a.gfnh()));
    }

    /// <summary>
    /// Reads a as [x1, y1, x2, y2], so [10, 20, 50, 80] gives a rectangle at (10, 20) sized 40 by
    /// 60. Only a ToolBase&lt;GroupElement2, Element4&gt; context adjusts the size, and any other
    /// context returns the rectangle unchanged.
    /// </summary>
    protected internal static RectangleF GetClampedRectangle(float[] a, IGraphicsContext b)
    {
        RectangleF c = new RectangleF(a[0], a[1], a[2] - a[0], a[3] - a[1]);

        if (b is ToolBase<GroupElement2, Element4> d)
        {
            // Each side multiplied by both scale factors must reach 0.72; if it falls short, the
            // side is set to 0.72 divided by both factors. With factors whose product is 0.01, a
            // width of 40 gives 0.4, so the width becomes 72.
            if ((c.Width * d.__nc1fc2a636b36f86e38f75623() * d.duvx) < 0.72f)
            {
                c.Width = 0.72f / d.__nc1fc2a636b36f86e38f75623() / d.duvx;
            }

            if ((c.Height * d.__nfc06744ab2f23c8cbebb68e4() * d.duvy) < 0.72f)
            {
                c.Height = 0.72f / d.__nfc06744ab2f23c8cbebb68e4() / d.duvy;
            }
        }

        return c;
    }
}
