/*
 * Builds the byte image of an XF extension record. SetProperties sizes the buffer with Size,
 * writes a 20-byte header holding the XF index and the property count, and then calls Write to
 * serialize each property after it. Size and Write must agree entry by entry, because the buffer
 * is allocated from Size while Write advances its offset by the same amounts. Each color entry
 * takes 20 bytes, a font scheme 5 and an indent 6. A gradient takes 52 bytes plus 22 per stop;
 * Write hands it to WriteGradient, which returns the offset past what it wrote.
 */
using System;
using System.IO;
using Aspose.Cells.Drawing;

namespace Aspose.Cells.Record
{
	/// <summary>
	/// Represents the XFEXT record, that contains extension of XF.
	/// </summary>
	internal class XFExtensionRecord : BIFFRecord
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		internal XFExtensionRecord()
		{
			// Only the identifier is set here; Length and data are assigned in SetProperties.
			Identifier=0x87D;			
		}

        internal void SetProperties(int xfIndex, XFExternsionPropertyCollection properties)
        {
            // The size is the fixed 20-byte header plus the properties, so one color and one
            // indent give 20 + 20 + 6 = 46 bytes.
            Length = 20;
            Length += (short)Size(properties);
            data = new byte[Length];
            // The first two bytes repeat the identifier 0x087D in little-endian order.
            data[0] = 0x7D;
            data[1] = 0x08;
            // The XF index goes at offset 14 and the property count at 18, both as 16-bit values,
            // so anything above 65535 is truncated by the casts.
            Array.Copy(BitConverter.GetBytes((ushort)xfIndex), 0, data, 14, 2);

            Array.Copy(BitConverter.GetBytes((ushort)properties.Count), 0, data, 18, 2);
            // Properties start right after the header, in a zero-filled buffer sized from Size.
            Write(properties, data, 20);
        }

        /// <summary>
        /// Adds up the byte size of each property, using the same per-type sizes that Write
        /// advances by. A type not listed in the switch adds nothing, and an empty collection gives
        /// 0.
        /// </summary>
        internal static int Size(XFExternsionPropertyCollection properties)
        {
            int length = 0;
            for (int i = 0; i < properties.Count; i++)
            {
                switch (properties[i].Type)
                {
                    case XFExtensionType.ForeColor:
                    case XFExtensionType.BackColor:
                    case XFExtensionType.BorderColorTop:
                    case XFExtensionType.BorderColorBottom:
                    case XFExtensionType.BorderColorLeft:
                    case XFExtensionType.BorderColorRight:
                    case XFExtensionType.BorderColorDiag:
                    case XFExtensionType.TextColor:
                        length += 20;
                        break;
                    case XFExtensionType.FontScheme:
                        length += 5;
                        break;
                    case XFExtensionType.Indent:
                        length += 6;
                        break;
                    case XFExtensionType.GradientTint:
                        // A gradient is a 52-byte fixed part plus 22 bytes per stop, so two stops
                        // give 52 + 44 = 96.
                        length += (short)(52 + 22 * ((GradientFill)properties[i].Value).GradientStops.Count);
                        break;
                }
            }
            return length;
        }

        /// <summary>
        /// Writes each property at offset as a small header, with the type in the first byte and
        /// the entry size at offset+2, followed by the value. Returns the offset just past the last
        /// entry. A type not handled by the switch gets its type byte written but does not move
        /// offset.
        /// </summary>
        internal static int Write(XFExternsionPropertyCollection properties, byte[] buffer, int offset)
        {
            for (int i = 0; i < properties.Count; i++)
            {
                XFExtension property = properties[i];
                buffer[offset] = (byte)((int)property.Type);
                switch (properties[i].Type)
                {
                    case XFExtensionType.ForeColor:
                    case XFExtensionType.BackColor:
                    case XFExtensionType.BorderColorTop:
                    case XFExtensionType.BorderColorBottom:
                    case XFExtensionType.BorderColorLeft:
                    case XFExtensionType.BorderColorRight:
                    case XFExtensionType.BorderColorDiag:
                    case XFExtensionType.TextColor:
                        {
                            // Color entries are 20 bytes: a color-kind code at +4, a 16-bit tint
                            // at +6 for theme colors, and the color value at +8.
                            buffer[offset + 2] = 20;

                            InternalColor ic = (InternalColor)property.Value;
                            switch (ic.ColorType)
                            {
                                case ColorType.Automatic:
                                case ColorType.AutomaticIndex:
                                    // Automatic colors write only the kind code 0, and the rest of
                                    // the entry keeps the zeros SetProperties allocated.
                                    buffer[offset + 4] = 0;
                                    break;
                                case ColorType.IndexedColor:
                                    buffer[offset + 4] = 1;
                                    Array.Copy(BitConverter.GetBytes(ic.ColorValue), 0, buffer, offset + 8, 4);
                                    break;
                                case ColorType.Theme:
                                    buffer[offset + 4] = 3;
                                    // The tint fraction is scaled to a signed 16-bit value and
                                    // truncated, so 0.5 gives 16383 and -0.25 gives -8191.
                                    Array.Copy(BitConverter.GetBytes((short)(ic.Tint * 32767)), 0, buffer, offset + 6, 2);
                                    Array.Copy(BitConverter.GetBytes(ic.ColorValue), 0, buffer, offset + 8, 4);
                                    break;
                                case ColorType.RGB:
                                    buffer[offset + 4] = 2;
                                    // The color is written as red, green and blue bytes followed
                                    // by 0xFF, so ColorValue 0x112233 gives the bytes 11 22 33 FF.
                                    int color = ic.ColorValue;
                                    buffer[offset + 8] = (byte)((color >> 16) & 0xFF);
                                    buffer[offset + 9] = (byte)((color >> 8) & 0xFF);
                                    buffer[offset + 10] = (byte)(color & 0xFF);
                                    buffer[offset + 11] = 0xFF;
                                    break;
                            }
                            offset += 20;
                        }
                        break;
                    case XFExtensionType.FontScheme:
                        {
                            buffer[offset + 2] = 5;
                            // The unboxing cast requires Value to hold a boxed byte, or it throws
                            // InvalidCastException.
                            buffer[offset + 4] = (byte)property.Value;
                            offset += 5;
                        }
                        break;
                    case XFExtensionType.Indent:
                        {
                            buffer[offset + 2] = 6;
                            // The unboxing cast requires a boxed short; XFRecord.SetStyle adds the
                            // indent as a short.
                            Array.Copy(BitConverter.GetBytes((short)property.Value), 0, buffer, offset + 4, 2);
                        }
                        offset += 6;
                        break;
                    case XFExtensionType.GradientTint:
                        // WriteGradient writes its own header and returns the offset after the
                        // whole entry.
                        offset = WriteGradient(buffer, offset, (GradientFill)property.Value);
                        break;
                }
            }
            return offset;
        }

        /// <summary>
        /// Writes a gradient entry in this order: a 4-byte header, a 4-byte fill-type code, an
        /// 8-byte angle, four 8-byte doubles for a rectangle, a 4-byte stop count and 22 bytes per
        /// stop. The total matches the 52 + 22n that Size counts.
        /// </summary>
        private static int WriteGradient(byte[] buffer, int offset, GradientFill gradient)
        {
            buffer[offset] = 6;
            Array.Copy(BitConverter.GetBytes((ushort)(52 + 22 * gradient.GradientStops.Count)), 0, buffer, offset + 2, 2);
            offset += 4;
            switch (gradient.FillType)
            {
                case GradientFillType.Rectangle:
                    buffer[offset] = 1;
                    offset += 12;
                    // Rectangle fills store the path edges divided by 100000 as doubles in left,
                    // right, top, bottom order, so a Left of 50000 becomes 0.5; the angle slot
                    // stays unwritten.
                    Array.Copy(BitConverter.GetBytes(gradient.Path.Left/100000d), 0, buffer, offset, 8);
                    Array.Copy(BitConverter.GetBytes(gradient.Path.Right / 100000d), 0, buffer, offset + 8, 8);
                    Array.Copy(BitConverter.GetBytes(gradient.Path.Top / 100000d), 0, buffer, offset + 16, 8);
                    Array.Copy(BitConverter.GetBytes(gradient.Path.Bottom / 100000d), 0, buffer, offset + 24, 8);
                    break;
                default:
                    buffer[offset] = 0;
                    double angle = gradient.Angle;
                    // Other fill types write the angle as a double four bytes after the type code.
                    Array.Copy(BitConverter.GetBytes(angle), 0, buffer, offset + 4, 8);

                    offset += 12;
                    // Without a TilePath the four rectangle doubles stay zero, and offset still
                    // moves past them below, so the entry keeps its fixed size.
                    if (gradient.TilePath != null)
                    {
                        Array.Copy(BitConverter.GetBytes(gradient.TilePath.Left / 100000d), 0, buffer, offset, 8);
                        Array.Copy(BitConverter.GetBytes(gradient.TilePath.Right / 100000d), 0, buffer, offset + 8, 8);
                        Array.Copy(BitConverter.GetBytes(gradient.TilePath.Top / 100000d), 0, buffer, offset + 16, 8);
                        Array.Copy(BitConverter.GetBytes(gradient.TilePath.Bottom / 100000d), 0, buffer, offset + 24, 8);
                    }
                    break;
            }
            // Skips the 32-byte rectangle block in both branches.
            offset += 32;
            Array.Copy(BitConverter.GetBytes(gradient.GradientStops.Count), 0, buffer, offset, 4);
            offset += 4;
            for (int i = 0; i < gradient.GradientStops.Count; i++)
            {
                GradientStop stop = gradient.GradientStops[i];
                // Each stop is 22 bytes: a kind code, the 4-byte color at +2, the position at +6
                // as a fraction of 100 (50 becomes 0.5), and the tint at +14 as a double.
                int color = stop.InternalColor.ColorValue;
                switch (stop.InternalColor.ColorType)
                {
                    case ColorType.Automatic:
                    case ColorType.AutomaticIndex:
                        buffer[offset] = 0;
                        break;
                    case ColorType.IndexedColor:
                        buffer[offset] = 1;
                        break;
                    case ColorType.RGB:
                        // RGB values have their low and high bytes swapped before being written
                        // little-endian. ColorValue 0x112233 becomes 0x332211 and lands as the
                        // bytes 11 22 33 00, the same red-green-blue order used by plain color
                        // entries.
                        int r = color & 0xFF;
                        int g = (color & 0xFF00) >> 8;
                        int b = (color & 0xFF0000) >> 16;
                        color = (r << 16) + (g << 8) + b;
                        buffer[offset] = 2;
                        break;
                    case ColorType.Theme:
                        buffer[offset] = 3;
                        break;
                }
                Array.Copy(BitConverter.GetBytes(color), 0, buffer, offset + 2, 4);
                Array.Copy(BitConverter.GetBytes(stop.Position/100d), 0, buffer, offset + 6, 8);
                Array.Copy(BitConverter.GetBytes(stop.InternalColor.Tint), 0, buffer, offset + 14, 8);
                offset += 22;
            }
            return offset;
        }
	}
}
