/*
 * Groups several independent helpers that share only the StringDecoder2 lookup for fixed strings.
 * CssValueSequence holds the operands of a multiplication and resolves them to one length where
 * their types allow it. ContentWriter5 writes one fixed entry to a ContentWriter8. DeltaDecoder
 * expands a compact byte stream into big-endian 16-bit values. CharCursor3 walks a string one code
 * point at a time. ProfileTable reads and writes a big-endian record whose length depends on its
 * version, and RegexConverter rewrites a wildcard pattern character by character.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

/// <summary>
/// Holds the operands of a multiplication expression; the operator kind is fixed as
/// CssRuleKind.Multiply in the base constructor.
/// </summary>
internal sealed class CssValueSequence : OperatorHolderBase {
    private ReadOnlyItems items;

    public CssValueSequence(params CssValue2[] values) : base(CssRuleKind.Multiply) {
        // Every incoming value is passed through CssValue2.fnif before it is stored, so Values
        // holds the converted items rather than the arguments themselves.
        CssValue2[] converted = values.Select(CssValue2.fnif).ToArray();
        items = new ReadOnlyItems(converted);
    }

    public override ReadOnlyItems Values {
        get {
            return items;
        }
    }

    /// <summary>
    /// Serializes the operands in order, with the same separator string written before and after
    /// each '*'; an empty sequence gives an empty string.
    /// </summary>
    public override string CSSText {
        get {
            using (StringWriter writer = new StringWriter()) {
                StyleSerializer serializer = new StyleSerializer();
                if (Values.Count != 0) {
                    // Each item must be a CssValue3; any other item type fails this cast with an
                    // InvalidCastException.
                    serializer.WriteDeclaration((CssValue3)Values[0], writer);
                    for (int i = 1; i < Values.Count; i++) {
                        writer.Write(StringDecoder2.GetString(1580706615));
                        writer.Write('*');
                        writer.Write(StringDecoder2.GetString(1580706615));
                        serializer.WriteDeclaration((CssValue3)Values[i], writer);
                    }
                }
                return writer.GetStringBuilder().ToString();
            }
        }
    }

    /// <summary>
    /// Resolves every operand, then folds them into one LengthValue3 when the types allow it;
    /// otherwise it returns a new sequence of the resolved operands.
    /// </summary>
    public override CssValue2 Resolve(EvaluationContext context, EvaluationOptions options) {
        List<CssValue2> results = new List<CssValue2>();
        foreach (CssValue2 value in Values) {
            CssValue2 resolved;
            if (value is SinglePathSegList) {
                resolved = value.Resolve(context, options);
                // A nested operand that resolves to a sequence contributes only its first value,
                // so its remaining values are dropped.
                if (resolved is CssValueSequence) {
                    resolved = ((CssValueSequence)resolved).Values[0];
                }
            } else {
                resolved = value.Resolve(context, options);
            }
            results.Add(resolved);
        }
        // All is true on an empty list, but that case gives zero groups, matches neither branch
        // and returns an empty sequence.
        if (results.All(v => v is LengthValue3)) {
            List<IGrouping<ushort, LengthValue3>> groups = results.Cast<LengthValue3>().GroupBy(v => v.GetPrimitiveType()).ToList();
            float product = 1f;
            // With a single primitive type, the result keeps that type. For example, 2 and 3 of
            // the same type become 6 of that type.
            if (groups.Count == 1) {
                foreach (LengthValue3 length in results) {
                    product *= length.ComputeFontSize();
                }
                return new LengthValue3(product, groups.First().Key);
            }
            if (groups.Count == 2) {
                // Two types are combined only when one of them has key 1, and the result takes the
                // other key. For example, 2 (key 1) times 3 (key 5) gives 6 with key 5. Any other
                // mix of two types, or three or more types, stays a sequence.
                if (groups.Any(g => g.Key == 1)) {
                    foreach (LengthValue3 length in results) {
                        product *= length.ComputeFontSize();
                    }
                    ushort type = groups.Find(g => g.Key != 1).Key;
                    return new LengthValue3(product, type);
                }
            }
        }
        return new CssValueSequence(results.ToArray());
    }
}

internal sealed class ContentWriter5 : IFormatter3 {
    private readonly string name;

    public ContentWriter5(string name) {
        this.name = name;
    }

    /// <summary>
    /// Writes a raw prefix, opens an entry, writes three name/value pairs and closes it; only the
    /// last value varies, because it ends with this instance's name.
    /// </summary>
    public override void Format(ContentWriter8 writer) {
        writer.WriteRaw(StringDecoder2.GetString(1580290293));
        writer.WriteBeginEntry();
        writer.WriteNameValue(StringDecoder2.GetString(1580290188), StringDecoder2.GetString(1580290176));
        writer.WriteNameValue(StringDecoder2.GetString(1580290198), StringDecoder2.GetString(1580290210));
        writer.WriteNameValue(StringDecoder2.GetString(1580290225), StringDecoder2.GetString(1580711127) + name);
        writer.WriteEndArray();
    }

    /// <summary>
    /// These factories differ only in the fixed name passed to the constructor.
    /// </summary>
    internal static ContentWriter5 Header() {
        return new ContentWriter5(StringDecoder2.GetString(1580290888));
    }

    internal static ContentWriter5 Footer() {
        return new ContentWriter5(StringDecoder2.GetString(1580290905));
    }

    internal static ContentWriter5 Sidebar() {
        return new ContentWriter5(StringDecoder2.GetString(1580290926));
    }

    internal static ContentWriter5 Banner() {
        return new ContentWriter5(StringDecoder2.GetString(1580290942));
    }

    internal static ContentWriter5 Notice() {
        return new ContentWriter5(StringDecoder2.GetString(1580290831));
    }
}

internal sealed class DeltaDecoder {
    /// <summary>
    /// The first big-endian UInt16 gives the number of values, and each value becomes two output
    /// bytes. Each following code decodes to a delta that is added to the previous value.
    /// </summary>
    public static byte[] UnpackDeltas(byte[] data) {
        short value;
        byte code;
        BigEndianReader2 reader = new BigEndianReader2(data);
        byte[] result = new byte[reader.ReadUInt16() * 2];
        short previous = 0;
        for (int i = 0; i < result.Length; i += 2) {
            code = reader.ReadByte();
            // Codes 0–237 are the delta itself. For example, 5 after 100 gives 105.
            if (code < 238) {
                value = code;
            } else if (code >= 248 && code <= 255) {
                value = reader.ReadByte();
                value = (short)(value + (code - 248 + 1) * 238);
            } else if (code >= 239 && code <= 247) {
                value = reader.ReadByte();
                value = (short)(-(value + (code - 239) * 238));
            } else {
                // Only code 238 reaches this branch; a full signed 16-bit delta follows it.
                value = reader.ReadInt16();
            }
            // The running sum is held in a short, so it wraps on overflow before it is written
            // high byte first.
            value += previous;
            previous = value;
            result[i] = (byte)(value >> 8);
            result[i + 1] = (byte)value;
        }
        return result;
    }
}

/// <summary>
/// The cursor position counts code points, not UTF-16 chars. It starts at −1, before the first
/// unit, so Advance must be called before the current unit can be read.
/// </summary>
internal sealed class CharCursor3 {
    private int position;
    private readonly List<CharUnit> units;
    private readonly string text;
    private readonly int unitCount;

    internal CharCursor3(string text) {
        position = -1;
        this.text = text;
        units = new List<CharUnit>(text.Length);
        for (int i = 0; i < text.Length; i++) {
            CharUnit unit = new CharUnit { Offset = i };
            // A valid surrogate pair becomes one unit that records the pair's offset, and the loop
            // skips its low half. A lone surrogate stays a unit of its own.
            if (i + 1 < text.Length && char.IsSurrogatePair(text[i], text[i + 1])) {
                unit.IsPair = true;
                unit.CodePoint = char.ConvertToUtf32(text[i], text[i + 1]);
                i++;
            } else {
                unit.CodePoint = text[i];
            }
            units.Add(unit);
        }
        units.TrimExcess();
        unitCount = units.Count;
    }

    internal int CurrentCodePoint() {
        if (AtEnd()) {
            return -1;
        }
        return units[position].CodePoint;
    }

    internal bool AtEnd() {
        return position >= unitCount;
    }

    internal void Reset() {
        position = -1;
    }

    /// <summary>
    /// The position must be on a valid unit. Only a single char is lower-cased; a surrogate pair is
    /// copied as it stands.
    /// </summary>
    internal void AppendCurrent(StringBuilder builder, bool toLower) {
        CharUnit unit = units[position];
        if (unit.IsPair) {
            builder.Append(text[unit.Offset]);
            builder.Append(text[unit.Offset + 1]);
            return;
        }
        builder.Append(toLower ? char.ToLower(text[unit.Offset]) : text[unit.Offset]);
    }

    /// <summary>
    /// Counts the units after the current one. Before the first Advance this equals the total
    /// number of units.
    /// </summary>
    internal int Remaining() {
        return unitCount - position - 1;
    }

    /// <summary>
    /// The offset is relative to the current position, so Peek(1) is the next unit. Past the end
    /// the result is −1.
    /// </summary>
    internal int Peek(int offset) {
        if (position + offset < unitCount) {
            return units[position + offset].CodePoint;
        }
        return -1;
    }

    internal void Advance() {
        position++;
    }

    internal void Retreat() {
        position--;
    }

    /// <summary>
    /// The count is in UTF-16 chars, so a pair unit uses up two of it. For example, Rewind(2) onto
    /// a pair moves back one unit. The position never goes below −1.
    /// </summary>
    internal void Rewind(int count) {
        for (; count > 0; count--) {
            position--;
            if (position < 0) {
                position = -1;
                return;
            }
            if (units[position].IsPair) {
                count--;
            }
        }
    }

    /// <summary>
    /// Unlike Rewind, this count is in units, and the result is clamped to −1.
    /// </summary>
    internal void Back(int count) {
        position -= count;
        if (position < 0) {
            position = -1;
        }
    }

    internal bool MatchClass(int radix) {
        return MatchClass(radix, true);
    }

    /// <summary>
    /// By default the check runs from the start unit to the last unit.
    /// </summary>
    internal bool MatchClass(int radix, bool includeCurrent) {
        return MatchClass(radix, includeCurrent, unitCount - (includeCurrent ? position : position + 1));
    }

    /// <summary>
    /// Every unit in the range must pass the CharClass test tied to the radix. Only 10, 8 and 16
    /// are accepted; any other radix throws. A range that runs past the end is false, and a count
    /// of 0 is true.
    /// </summary>
    internal bool MatchClass(int radix, bool includeCurrent, int count) {
        int start = includeCurrent ? position : position + 1;
        int end = start + count;
        if (end > unitCount) {
            return false;
        }
        switch (radix) {
        case 10:
            for (int i = start; i < end; i++) {
                if (!CharClass.hakf(units[i].CodePoint)) {
                    return false;
                }
            }
            break;
        case 8:
            for (int i = start; i < end; i++) {
                if (!CharClass.hake(units[i].CodePoint)) {
                    return false;
                }
            }
            break;
        case 16:
            for (int i = start; i < end; i++) {
                if (!CharClass.hakp(units[i].CodePoint)) {
                    return false;
                }
            }
            break;
        default:
            throw new ArgumentException(StringDecoder2.GetString(1580254970), StringDecoder2.GetString(1580254854));
        }
        return true;
    }

    internal int Length() {
        return unitCount;
    }

    internal bool Matches(char value) {
        return Peek(1) == value;
    }

    internal bool Matches(string value) {
        return Matches(value, false);
    }

    /// <summary>
    /// Compares raw UTF-16 chars starting at the next unit's offset, so the value can span several
    /// units and surrogate halves. Case-insensitive matching compares the ToUpper forms.
    /// </summary>
    internal bool Matches(string value, bool ignoreCase) {
        CharComparison comparison;
        if (ignoreCase) {
            comparison = (x, y) => char.ToUpper(x) == char.ToUpper(y);
        } else {
            comparison = (x, y) => x == y;
        }
        int length = value.Length;
        // This needs a next unit to exist; at the last unit there is nothing to match.
        if (position + 1 >= unitCount) {
            return false;
        }
        int offset = units[position + 1].Offset;
        if (length > text.Length - offset) {
            return false;
        }
        for (int i = 0; i < length; i++) {
            if (!comparison(value[i], text[offset + i])) {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Uses a pooled builder and returns it once the string is built. The current unit is appended
    /// only while the cursor is on a unit.
    /// </summary>
    public override string ToString() {
        StringBuilder builder = StringBuilderPool.Rent();
        builder.Append(StringDecoder2.GetString(1580254875));
        if (!AtEnd()) {
            if (position != -1) {
                AppendCurrent(builder, false);
            }
        }
        string result = builder.ToString();
        StringBuilderPool.Return(builder);
        return result;
    }

    private struct CharUnit {
        internal int CodePoint;
        internal int Offset;
        internal bool IsPair;
    }

    private delegate bool CharComparison(char first, char second);
}

internal sealed class ProfileTable : SerializerBase {
    internal uint Version;
    internal ushort GlyphCount;
    internal ushort MaxPoints;
    internal ushort MaxContours;
    internal ushort MaxCompositePoints;
    internal ushort MaxCompositeContours;
    internal ushort MaxZones;
    internal ushort MaxTwilightPoints;
    internal ushort MaxStorage;
    internal ushort MaxFunctionDefs;
    internal ushort MaxInstructionDefs;
    internal ushort MaxStackElements;
    internal ushort MaxSizeOfInstructions;
    internal ushort MaxComponentElements;
    internal ushort MaxComponentDepth;

    /// <summary>
    /// Both layouts begin with a big-endian version and glyph count. Version 20480 stops there,
    /// 65536 goes on to thirteen more UInt16 fields, and any other version throws
    /// NotSupportedException.
    /// </summary>
    internal ProfileTable(ReaderAdapter reader) {
        Version = reader.ReadBigEndianUInt32();
        GlyphCount = reader.ReadBigEndianUInt16();
        if (Version == 20480u) {
            return;
        }
        if (Version != 65536u) {
            throw new NotSupportedException(StringDecoder2.GetString(1580364159));
        }
        MaxPoints = reader.ReadBigEndianUInt16();
        MaxContours = reader.ReadBigEndianUInt16();
        MaxCompositePoints = reader.ReadBigEndianUInt16();
        MaxCompositeContours = reader.ReadBigEndianUInt16();
        MaxZones = reader.ReadBigEndianUInt16();
        MaxTwilightPoints = reader.ReadBigEndianUInt16();
        MaxStorage = reader.ReadBigEndianUInt16();
        MaxFunctionDefs = reader.ReadBigEndianUInt16();
        MaxInstructionDefs = reader.ReadBigEndianUInt16();
        MaxStackElements = reader.ReadBigEndianUInt16();
        MaxSizeOfInstructions = reader.ReadBigEndianUInt16();
        MaxComponentElements = reader.ReadBigEndianUInt16();
        MaxComponentDepth = reader.ReadBigEndianUInt16();
    }

    /// <summary>
    /// Writes the fields in the same order as the constructor reads them and uses the same early
    /// return for version 20480, so a table read from a stream writes back with the same layout.
    /// </summary>
    internal override void __nc8fb41e595cffe61f801d7f9(BinaryPacker writer) {
        writer.WriteUInt32(Version);
        writer.WriteInt16(GlyphCount);
        if (Version == 20480u) {
            return;
        }
        writer.WriteInt16(MaxPoints);
        writer.WriteInt16(MaxContours);
        writer.WriteInt16(MaxCompositePoints);
        writer.WriteInt16(MaxCompositeContours);
        writer.WriteInt16(MaxZones);
        writer.WriteInt16(MaxTwilightPoints);
        writer.WriteInt16(MaxStorage);
        writer.WriteInt16(MaxFunctionDefs);
        writer.WriteInt16(MaxInstructionDefs);
        writer.WriteInt16(MaxStackElements);
        writer.WriteInt16(MaxSizeOfInstructions);
        writer.WriteInt16(MaxComponentElements);
        writer.WriteInt16(MaxComponentDepth);
    }
}

internal sealed class RegexConverter {
    public static string ToRegexPattern(string pattern) {
        // A fixed prefix is added only when the pattern lacks a given marker string, so a pattern
        // that already holds the marker is left unprefixed.
        bool addPrefix = pattern.IndexOf(StringDecoder2.GetString(1580711127), StringComparison.Ordinal) < 0;
        if (addPrefix) {
            pattern = StringDecoder2.GetString(1580257129) + pattern;
        }
        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < pattern.Length; i++) {
            char current = pattern[i];
            switch (current) {
            case '?':
                builder.Append('.');
                break;
            case '*':
                builder.Append(StringDecoder2.GetString(1581228924));
                break;
            // A backslash is copied together with the character after it, which is then skipped,
            // so that character is never translated.
            case '\\':
                builder.Append('\\');
                i++;
                builder.Append(pattern[i]);
                break;
            // Each of these characters is replaced by its own fixed string. Any character not
            // listed is copied unchanged.
            case '.':
                builder.Append(StringDecoder2.GetString(1580465928));
                break;
            case '^':
                builder.Append(StringDecoder2.GetString(1581234377));
                break;
            case '+':
                builder.Append(StringDecoder2.GetString(1581234368));
                break;
            case '$':
                builder.Append(StringDecoder2.GetString(1581234395));
                break;
            case '{':
                builder.Append(StringDecoder2.GetString(1581234386));
                break;
            case '(':
                builder.Append(StringDecoder2.GetString(1581234405));
                break;
            case '[':
                builder.Append(StringDecoder2.GetString(1580465923));
                break;
            case '|':
                builder.Append(StringDecoder2.GetString(1581234428));
                break;
            default:
                builder.Append(current);
                break;
            }
        }
        return builder.ToString();
    }
}
