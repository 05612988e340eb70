/*
 * Encodes cell values as record bytes. WriteValue chooses an encoding from the value's unit,
 * writing a type tag at offset - 1 and the payload from offset onward. ToBytes builds separate
 * records only for GUID values and plain strings. The two literal parsers turn comma-separated
 * text, wrapped in a fixed prefix and a closing string, into packed byte arrays.
 * CreateDefaultShape lazily builds one shared zeroed shape.
 */
using Aspose.Diagram;

using System;
using System.Text;

internal sealed partial class DiagramRecordBuilder {

    /// <summary>
    /// The caller must pass offset &gt;= 1 because the tag goes one byte before the payload. The
    /// COLOR, CY, PNT, POLYLINE and NURBS branches are empty and write nothing, not even a tag. Any
    /// other unit goes to WriteMeasure as a parsed double.
    /// </summary>
    internal static void WriteValue(byte[] buffer, int offset, Value value) {
        if (value.Ufev.Unit == MeasureConst.BOOL) {
            buffer[offset - 1] = 97;
            // The parsed int is cut to one byte, so in the default unchecked context 257 is stored
            // as 1.
            buffer[offset] = (byte) ValueFormatter.ParseIntStrict(value.Val);
        } else if (value.Ufev.Unit == MeasureConst.STR) {
            buffer[offset - 1] = 232;
            // For strings, a 4-byte code follows tag 232. A position other than -1 always wins.
            // Otherwise a plain string gives -3, the first string-table formula text gives -2, and
            // the second formula text or a null or empty value gives -4. Anything else gives -3.
            if (value.position != -1) {
                global::System.Array.Copy(global::System.BitConverter.GetBytes(value.position), 0, buffer, offset, 4);
            } else if (IsPlainString(value)) {
                global::System.Array.Copy(global::System.BitConverter.GetBytes(-3), 0, buffer, offset, 4);
            } else if (string.Equals(value.Ufev.F, StringTable.GetString2(-231420791))) {
                global::System.Array.Copy(global::System.BitConverter.GetBytes(-2), 0, buffer, offset, 4);
            } else if (string.Equals(value.Ufev.F, StringTable.GetString2(-231421910)) || value.Val == null || value.Val.Length == 0) {
                global::System.Array.Copy(global::System.BitConverter.GetBytes(-4), 0, buffer, offset, 4);
            } else {
                global::System.Array.Copy(global::System.BitConverter.GetBytes(-3), 0, buffer, offset, 4);
            }
        } else if (value.Ufev.Unit == MeasureConst.GUID) {
            buffer[offset - 1] = 233;
            buffer[offset] = 95;
            buffer[offset + 1] = 1;
        } else if (value.Ufev.Unit == MeasureConst.COLOR) {
        } else if (value.Ufev.Unit == MeasureConst.DATE) {
            buffer[offset - 1] = 40;
            // Date text that fails to parse falls back to DateTime.MinValue, whose OLE Automation
            // date is then written as the payload.
            WriteDouble(buffer, offset, DiagramValueConverter.ParseDateOrFallback(value.Val, global::System.DateTime.MinValue).ToOADate());
        } else if (value.Ufev.Unit == MeasureConst.CY) {
        } else if (value.Ufev.Unit == MeasureConst.PNT || value.Ufev.Unit == MeasureConst.POLYLINE) {
        } else if (value.Ufev.Unit == MeasureConst.NURBS) {
        } else {
            WriteMeasure(buffer, offset, value.Ufev.Unit, ValueFormatter.ParseDoubleOrZero(value.Val), MeasureConst.Undefined);
        }
    }

    /// <summary>
    /// Returns null unless the value is a GUID or a plain string, so a string with formula text
    /// yields null here.
    /// </summary>
    internal static byte[] ToBytes(Value value, int index) {
        byte[] result = null;
        if (value.Ufev.Unit == MeasureConst.GUID) {
            result = CreateGuidRecord(value.Val, index);
        } else if (IsPlainString(value)) {
            result = EncodeStringField(value.Val, index);
        }
        return result;
    }

    /// <summary>
    /// Has no unit check, unlike the Value overload, so any non-empty text without formula text is
    /// encoded.
    /// </summary>
    internal static byte[] ToBytes(Str2Value value, int index) {
        byte[] result = null;
        if (IsPlainString(value)) {
            result = EncodeStringField(value.Value, index);
        }
        return result;
    }

    /// <summary>
    /// True for one to three characters starting with a digit whose parsed code is at most 24 or
    /// exactly 255. For example, "7" and "255" pass, "25" fails on range and "1234" fails on
    /// length.
    /// </summary>
    private static bool IsNumericCode(string type) {
        bool result = false;
        if (type != null && type.Length > 0 && type.Length <= 3 && type[0] >= '0' && type[0] <= '9') {
            int code = ValueFormatter.ParseIntStrict(type);
            if (code <= 24 || code == 255) {
                result = true;
            }
        }
        return result;
    }

    public static ShapeRecord6 CreateDefaultBounds() {
        return new ShapeRecord6(0, 0, 0, 0, 0);
    }

    /// <summary>
    /// HasStringFormula and IsPlainString both need non-empty text with a string unit, and they
    /// differ only in whether formula text is present. For text that qualifies, exactly one of them
    /// holds; with null or empty text, neither does.
    /// </summary>
    public static bool HasStringFormula(Value value) {
        bool result = false;
        if (value.Ufev.Unit == MeasureConst.STR && value.Val != null && value.Val.Length > 0 && value.Ufev.F != null && value.Ufev.F.Length > 0) {
            result = true;
        }
        return result;
    }

    public static bool IsPlainString(Value value) {
        bool result = false;
        if (value.Ufev.Unit == MeasureConst.STR && value.Val != null && value.Val.Length > 0 && (value.Ufev.F == null || value.Ufev.F.Length == 0)) {
            result = true;
        }
        return result;
    }

    public static bool HasStringFormula(Str2Value value) {
        bool result = false;
        if (value.Value != null && value.Value.Length > 0 && value.Ufev.F != null && value.Ufev.F.Length > 0) {
            result = true;
        }
        return result;
    }

    public static bool IsPlainString(Str2Value value) {
        bool result = false;
        if (value.Value != null && value.Value.Length > 0 && (value.Ufev.F == null || value.Ufev.F.Length == 0)) {
            result = true;
        }
        return result;
    }

    /// <summary>
    /// The prefix is tested on the upper-cased text and the suffix on the text as given, and
    /// Substring drops six leading and one trailing character. The part count must exceed 4 by a
    /// multiple of 4, or the result is null. With 8 parts the size is 16 + 4*8 = 48 bytes: a
    /// double, a short, two bytes, a count of (8-4)/4 = 1, then four doubles.
    /// </summary>
    public static byte[] ParseGuidLiteral(string text) {
        byte[] result = null;
        if (text.ToUpper().StartsWith(StringTable.GetString2(-231421921)) && text.EndsWith(StringTable.GetString2(-231417482))) {
            string[] parts = text.Substring(6, text.Length - 7).Split(new char[] {
                ','
            });
            if (parts.Length > 4 && (parts.Length - 4) % 4 == 0) {
                int size = 16 + (parts.Length - 4) * 8;
                result = new byte[size];
                int offset = 0;
                global::System.Array.Copy(BinaryConverter.CreateDoubleBytes(ValueFormatter.ParseDoubleOrZero(parts[0])), 0, result, offset, 8);
                offset += 8;
                global::System.Array.Copy(global::System.BitConverter.GetBytes((short) ValueFormatter.ParseIntStrict(parts[1])), 0, result, offset, 2);
                offset += 2;
                result[offset++] = (byte) ValueFormatter.ParseIntStrict(parts[2]);
                result[offset++] = (byte) ValueFormatter.ParseIntStrict(parts[3]);
                global::System.Array.Copy(global::System.BitConverter.GetBytes((parts.Length - 4) / 4), 0, result, offset, 4);
                offset += 4;
                for (int i = 4; i < parts.Length; i++) {
                    global::System.Array.Copy(BinaryConverter.CreateDoubleBytes(ValueFormatter.ParseDoubleOrZero(parts[i])), 0, result, offset, 8);
                    offset += 8;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Drops nine leading and one trailing character, and needs more than two parts with an even
    /// number after the first two, or it returns null. With 6 parts the result is 6 + 4*8 = 38
    /// bytes: two bytes, a count of 2, then four doubles.
    /// </summary>
    public static byte[] ParseCustomTypeLiteral(string text) {
        byte[] result = null;
        if (text.ToUpper().StartsWith(StringTable.GetString2(-231395671)) && text.EndsWith(StringTable.GetString2(-231417482))) {
            string[] parts = text.Substring(9, text.Length - 10).Split(new char[] {
                ','
            });
            if (parts.Length > 2 && (parts.Length - 2) % 2 == 0) {
                int size = 6 + (parts.Length - 2) * 8;
                result = new byte[size];
                int offset = 0;
                result[offset++] = (byte) ValueFormatter.ParseIntStrict(parts[0]);
                result[offset++] = (byte) ValueFormatter.ParseIntStrict(parts[1]);
                global::System.Array.Copy(global::System.BitConverter.GetBytes((parts.Length - 2) / 2), 0, result, offset, 4);
                offset += 4;
                for (int i = 2; i < parts.Length; i++) {
                    global::System.Array.Copy(BinaryConverter.CreateDoubleBytes(ValueFormatter.ParseDoubleOrZero(parts[i])), 0, result, offset, 8);
                    offset += 8;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Builds DefaultShape on the first call and returns that same instance afterwards. Any caller
    /// that changes the returned shape therefore changes it for every later caller.
    /// </summary>
    public static Shape CreateDefaultShape() {
        if (DefaultShape == null) {
            DefaultShape = new Shape();
            DefaultShape.Type = TypeValue.Shape;
            DefaultShape.Name = StringTable.GetString2(-231292855);
            DefaultShape.NameU = StringTable.GetString2(-231292855);
            DefaultShape.ID = 2L;
            DefaultShape.XForm.PinX.Value = 0.0;
            DefaultShape.XForm.PinX.Ufe.Unit = default(MeasureConst);
            DefaultShape.XForm.PinY.Value = 0.0;
            DefaultShape.XForm.PinY.Ufe.Unit = default(MeasureConst);
            DefaultShape.XForm.Width.Value = 0.0;
            DefaultShape.XForm.Width.Ufe.Unit = default(MeasureConst);
            DefaultShape.XForm.Height.Value = 0.0;
            DefaultShape.XForm.Height.Ufe.Unit = default(MeasureConst);
            DefaultShape.XForm.LocPinX.Value = 0.0;
            DefaultShape.XForm.LocPinX.Ufe.Unit = default(MeasureConst);
            DefaultShape.XForm.LocPinY.Value = 0.0;
            DefaultShape.XForm.LocPinY.Ufe.Unit = default(MeasureConst);
            DefaultShape.XForm.Angle.Value = 0.0;
            DefaultShape.XForm.Angle.Ufe.Unit = default(MeasureConst);
            DefaultShape.XForm.FlipX.Value = BOOL.Undefined;
            DefaultShape.XForm.FlipY.Value = BOOL.Undefined;
            DefaultShape.XForm.ResizeMode.Value = ResizeModeValue.UseGroupSetting;
        }
        return DefaultShape;
    }
}
