/*
 * Supplies two kinds of chart-writing support. The first is a table of hierarchical
 * ObjectIdentifier keys, each built by appending one string-table segment to a parent key. The
 * second is ChartLabelRecord, a tagged block that lays out small binary records linking series
 * names, data labels and series parts either to literal content or to formula tokens. Most of its
 * methods only fill the inherited size and Data buffer and leave serialization to the caller;
 * WriteSeriesRecord serializes itself, and WriteTextRecord skips Data entirely and streams bytes
 * straight to a BinaryStreamWriter. WriteSeriesAndLabels is the series entry point: it writes the
 * name records first and then one text record for each of ids 1, 2 and 3, in that order. In most
 * layouts the first six bytes form a header whose byte 1 is 1 for literal or empty content and 2
 * when a token payload follows at offset 6.
 */
using System;

/// <summary>
/// Holds only static keys, and the class is abstract, so it is never instantiated directly. Static
/// initializers run top to bottom, so each parent key must stay declared above every key that calls
/// Append on it. Moving a child above its parent would call Append on a still-null field and fail
/// during type initialization.
/// </summary>
internal abstract class ChartRecordKeys {
    protected ChartRecordKeys() {
    }
    /// <summary>
    /// Root of the first family; ChartKey002 through ChartKey017 each append one segment to it. The
    /// same segment ids recur under other roots (-301362082 appears under ChartKey001, ChartKey018,
    /// ChartKey020 and more), so a key is told apart by its parent chain, not by its last segment
    /// alone.
    /// </summary>
    public static readonly ObjectIdentifier ChartKey001 = new ObjectIdentifier(StringTable.GetString(-301965680));
    public static readonly ObjectIdentifier ChartKey002 = ChartKey001.Append(StringTable.GetString(-301362082));
    public static readonly ObjectIdentifier ChartKey003 = ChartKey001.Append(StringTable.GetString(-301377800));
    public static readonly ObjectIdentifier ChartKey004 = ChartKey001.Append(StringTable.GetString(-301262335));
    public static readonly ObjectIdentifier ChartKey005 = ChartKey001.Append(StringTable.GetString(-301293011));
    public static readonly ObjectIdentifier ChartKey006 = ChartKey001.Append(StringTable.GetString(-301075442));
    public static readonly ObjectIdentifier ChartKey007 = ChartKey001.Append(StringTable.GetString(-300957604));
    public static readonly ObjectIdentifier ChartKey008 = ChartKey001.Append(StringTable.GetString(-300956103));
    public static readonly ObjectIdentifier ChartKey009 = ChartKey001.Append(StringTable.GetString(-300955727));
    public static readonly ObjectIdentifier ChartKey010 = ChartKey001.Append(StringTable.GetString(-300956589));
    public static readonly ObjectIdentifier ChartKey011 = ChartKey001.Append(StringTable.GetString(-301111621));
    public static readonly ObjectIdentifier ChartKey012 = ChartKey001.Append(StringTable.GetString(-300942414));
    public static readonly ObjectIdentifier ChartKey013 = ChartKey001.Append(StringTable.GetString(-301973530));
    public static readonly ObjectIdentifier ChartKey014 = ChartKey001.Append(StringTable.GetString(-301319801));
    public static readonly ObjectIdentifier ChartKey015 = ChartKey001.Append(StringTable.GetString(-301973539));
    public static readonly ObjectIdentifier ChartKey016 = ChartKey001.Append(StringTable.GetString(-301973548));
    public static readonly ObjectIdentifier ChartKey017 = ChartKey001.Append(StringTable.GetString(-301973565));
    /// <summary>
    /// Second root; ChartKey019 is the only key derived from it.
    /// </summary>
    public static readonly ObjectIdentifier ChartKey018 = new ObjectIdentifier(StringTable.GetString(-301965569));
    public static readonly ObjectIdentifier ChartKey019 = ChartKey018.Append(StringTable.GetString(-301362082));
    /// <summary>
    /// Root whose nine children, ChartKey021 to ChartKey029, reuse segment ids also found under
    /// ChartKey001.
    /// </summary>
    public static readonly ObjectIdentifier ChartKey020 = new ObjectIdentifier(StringTable.GetString(-301965594));
    public static readonly ObjectIdentifier ChartKey021 = ChartKey020.Append(StringTable.GetString(-301362082));
    public static readonly ObjectIdentifier ChartKey022 = ChartKey020.Append(StringTable.GetString(-301293011));
    public static readonly ObjectIdentifier ChartKey023 = ChartKey020.Append(StringTable.GetString(-301262335));
    public static readonly ObjectIdentifier ChartKey024 = ChartKey020.Append(StringTable.GetString(-300957604));
    public static readonly ObjectIdentifier ChartKey025 = ChartKey020.Append(StringTable.GetString(-301111621));
    public static readonly ObjectIdentifier ChartKey026 = ChartKey020.Append(StringTable.GetString(-300942414));
    public static readonly ObjectIdentifier ChartKey027 = ChartKey020.Append(StringTable.GetString(-301973530));
    public static readonly ObjectIdentifier ChartKey028 = ChartKey020.Append(StringTable.GetString(-301319801));
    public static readonly ObjectIdentifier ChartKey029 = ChartKey020.Append(StringTable.GetString(-301973539));
    /// <summary>
    /// Private roots such as this one are reachable from outside only through their public
    /// children, here ChartKey031 to ChartKey033.
    /// </summary>
    private static readonly ObjectIdentifier ChartKey030 = new ObjectIdentifier(StringTable.GetString(-301965619));
    public static readonly ObjectIdentifier ChartKey031 = ChartKey030.Append(StringTable.GetString(-300956103));
    public static readonly ObjectIdentifier ChartKey032 = ChartKey030.Append(StringTable.GetString(-301377800));
    public static readonly ObjectIdentifier ChartKey033 = ChartKey030.Append(StringTable.GetString(-301293011));
    /// <summary>
    /// Private root with ten public children, ChartKey035 to ChartKey044.
    /// </summary>
    private static readonly ObjectIdentifier ChartKey034 = new ObjectIdentifier(StringTable.GetString(-301965770));
    public static readonly ObjectIdentifier ChartKey035 = ChartKey034.Append(StringTable.GetString(-301377800));
    public static readonly ObjectIdentifier ChartKey036 = ChartKey034.Append(StringTable.GetString(-301293011));
    public static readonly ObjectIdentifier ChartKey037 = ChartKey034.Append(StringTable.GetString(-301075442));
    public static readonly ObjectIdentifier ChartKey038 = ChartKey034.Append(StringTable.GetString(-300956103));
    public static readonly ObjectIdentifier ChartKey039 = ChartKey034.Append(StringTable.GetString(-300955727));
    public static readonly ObjectIdentifier ChartKey040 = ChartKey034.Append(StringTable.GetString(-300956589));
    public static readonly ObjectIdentifier ChartKey041 = ChartKey034.Append(StringTable.GetString(-301111621));
    public static readonly ObjectIdentifier ChartKey042 = ChartKey034.Append(StringTable.GetString(-300942414));
    public static readonly ObjectIdentifier ChartKey043 = ChartKey034.Append(StringTable.GetString(-301973530));
    public static readonly ObjectIdentifier ChartKey044 = ChartKey034.Append(StringTable.GetString(-301319801));
    /// <summary>
    /// Root for ChartKey046 to ChartKey051.
    /// </summary>
    public static readonly ObjectIdentifier ChartKey045 = new ObjectIdentifier(StringTable.GetString(-301965793));
    public static readonly ObjectIdentifier ChartKey046 = ChartKey045.Append(StringTable.GetString(-301362082));
    public static readonly ObjectIdentifier ChartKey047 = ChartKey045.Append(StringTable.GetString(-301377800));
    public static readonly ObjectIdentifier ChartKey048 = ChartKey045.Append(StringTable.GetString(-301262335));
    public static readonly ObjectIdentifier ChartKey049 = ChartKey045.Append(StringTable.GetString(-301293011));
    public static readonly ObjectIdentifier ChartKey050 = ChartKey045.Append(StringTable.GetString(-301075442));
    public static readonly ObjectIdentifier ChartKey051 = ChartKey045.Append(StringTable.GetString(-300957604));
    /// <summary>
    /// Root of the largest family: besides its direct children, several of those children
    /// (ChartKey064, ChartKey065, ChartKey068, ChartKey071) serve in turn as parents, giving keys
    /// three and four segments deep.
    /// </summary>
    public static readonly ObjectIdentifier ChartKey052 = new ObjectIdentifier(StringTable.GetString(-301965818));
    public static readonly ObjectIdentifier ChartKey053 = ChartKey052.Append(StringTable.GetString(-301362082));
    public static readonly ObjectIdentifier ChartKey054 = ChartKey052.Append(StringTable.GetString(-301377800));
    public static readonly ObjectIdentifier ChartKey055 = ChartKey052.Append(StringTable.GetString(-301262335));
    public static readonly ObjectIdentifier ChartKey056 = ChartKey052.Append(StringTable.GetString(-301293011));
    public static readonly ObjectIdentifier ChartKey057 = ChartKey052.Append(StringTable.GetString(-301075442));
    public static readonly ObjectIdentifier ChartKey058 = ChartKey052.Append(StringTable.GetString(-300957604));
    public static readonly ObjectIdentifier ChartKey059 = ChartKey052.Append(StringTable.GetString(-300956103));
    public static readonly ObjectIdentifier ChartKey060 = ChartKey052.Append(StringTable.GetString(-300955727));
    public static readonly ObjectIdentifier ChartKey061 = ChartKey052.Append(StringTable.GetString(-300956589));
    public static readonly ObjectIdentifier ChartKey062 = ChartKey052.Append(StringTable.GetString(-301319801));
    public static readonly ObjectIdentifier ChartKey063 = ChartKey052.Append(StringTable.GetString(-301973539));
    public static readonly ObjectIdentifier ChartKey064 = ChartKey052.Append(StringTable.GetString(-301973548));
    public static readonly ObjectIdentifier ChartKey065 = ChartKey052.Append(StringTable.GetString(-301973565));
    public static readonly ObjectIdentifier ChartKey066 = ChartKey052.Append(StringTable.GetString(-301243701));
    public static readonly ObjectIdentifier ChartKey067 = ChartKey052.Append(StringTable.GetString(-301973721));
    /// <summary>
    /// Private intermediate key, used only as the parent of ChartKey069 and ChartKey070.
    /// </summary>
    private static readonly ObjectIdentifier ChartKey068 = ChartKey052.Append(StringTable.GetString(-301973730));
    public static readonly ObjectIdentifier ChartKey069 = ChartKey068.Append(StringTable.GetString(-301362082));
    public static readonly ObjectIdentifier ChartKey070 = ChartKey068.Append(StringTable.GetString(-301377800));
    /// <summary>
    /// Private intermediate key, used only as the parent of ChartKey072.
    /// </summary>
    private static readonly ObjectIdentifier ChartKey071 = ChartKey052.Append(StringTable.GetString(-301973739));
    public static readonly ObjectIdentifier ChartKey072 = ChartKey071.Append(StringTable.GetString(-301362082));
    /// <summary>
    /// Three segments deep (ChartKey052, then ChartKey065, then this); most of the keys that follow
    /// up to ChartKey091 append to it.
    /// </summary>
    public static readonly ObjectIdentifier ChartKey073 = ChartKey065.Append(StringTable.GetString(-301262335));
    /// <summary>
    /// ChartKey074 and ChartKey075 hold the same instance as ChartKey073 rather than new
    /// identifiers, so a reference comparison among the three matches.
    /// </summary>
    public static readonly ObjectIdentifier ChartKey074 = ChartKey073;
    public static readonly ObjectIdentifier ChartKey075 = ChartKey074;
    public static readonly ObjectIdentifier ChartKey076 = ChartKey073.Append(StringTable.GetString(-301075442));
    public static readonly ObjectIdentifier ChartKey077 = ChartKey073.Append(StringTable.GetString(-300957604));
    public static readonly ObjectIdentifier ChartKey078 = ChartKey073.Append(StringTable.GetString(-300956103));
    public static readonly ObjectIdentifier ChartKey079 = ChartKey073.Append(StringTable.GetString(-300955727));
    public static readonly ObjectIdentifier ChartKey080 = ChartKey073.Append(StringTable.GetString(-300956589));
    public static readonly ObjectIdentifier ChartKey081 = ChartKey073.Append(StringTable.GetString(-301111621));
    public static readonly ObjectIdentifier ChartKey082 = ChartKey052.Append(StringTable.GetString(-301971082));
    public static readonly ObjectIdentifier ChartKey083 = ChartKey073.Append(StringTable.GetString(-301973539));
    public static readonly ObjectIdentifier ChartKey084 = ChartKey073.Append(StringTable.GetString(-301973702));
    public static readonly ObjectIdentifier ChartKey085 = ChartKey073.Append(StringTable.GetString(-301973711));
    public static readonly ObjectIdentifier ChartKey086 = ChartKey073.Append(StringTable.GetString(-301973720));
    public static readonly ObjectIdentifier ChartKey087 = ChartKey073.Append(StringTable.GetString(-301243701));
    public static readonly ObjectIdentifier ChartKey088 = ChartKey073.Append(StringTable.GetString(-301973721));
    public static readonly ObjectIdentifier ChartKey089 = ChartKey073.Append(StringTable.GetString(-301182798));
    public static readonly ObjectIdentifier ChartKey090 = ChartKey073.Append(StringTable.GetString(-301182807));
    public static readonly ObjectIdentifier ChartKey091 = ChartKey073.Append(StringTable.GetString(-301973664));
    /// <summary>
    /// Children of ChartKey064, itself a child of ChartKey052.
    /// </summary>
    public static readonly ObjectIdentifier ChartKey092 = ChartKey064.Append(StringTable.GetString(-301362082));
    public static readonly ObjectIdentifier ChartKey093 = ChartKey064.Append(StringTable.GetString(-301377800));
    public static readonly ObjectIdentifier ChartKey094 = ChartKey064.Append(StringTable.GetString(-301262335));
    /// <summary>
    /// ChartKey095 is a child of ChartKey065 and the parent of ChartKey096 to ChartKey100, so those
    /// keys are four segments deep.
    /// </summary>
    public static readonly ObjectIdentifier ChartKey095 = ChartKey065.Append(StringTable.GetString(-301362082));
    public static readonly ObjectIdentifier ChartKey096 = ChartKey095.Append(StringTable.GetString(-301377800));
    public static readonly ObjectIdentifier ChartKey097 = ChartKey095.Append(StringTable.GetString(-301293011));
    public static readonly ObjectIdentifier ChartKey098 = ChartKey095.Append(StringTable.GetString(-300956589));
    public static readonly ObjectIdentifier ChartKey099 = ChartKey095.Append(StringTable.GetString(-301973739));
    public static readonly ObjectIdentifier ChartKey100 = ChartKey095.Append(StringTable.GetString(-301973665));
    /// <summary>
    /// Another ChartKey065 child that acts as parent, here for ChartKey102 to ChartKey107.
    /// </summary>
    public static readonly ObjectIdentifier ChartKey101 = ChartKey065.Append(StringTable.GetString(-300957604));
    public static readonly ObjectIdentifier ChartKey102 = ChartKey101.Append(StringTable.GetString(-301362082));
    public static readonly ObjectIdentifier ChartKey103 = ChartKey101.Append(StringTable.GetString(-301377800));
    public static readonly ObjectIdentifier ChartKey104 = ChartKey101.Append(StringTable.GetString(-301262335));
    public static readonly ObjectIdentifier ChartKey105 = ChartKey101.Append(StringTable.GetString(-301293011));
    public static readonly ObjectIdentifier ChartKey106 = ChartKey101.Append(StringTable.GetString(-301075442));
    public static readonly ObjectIdentifier ChartKey107 = ChartKey101.Append(StringTable.GetString(-300957604));
    /// <summary>
    /// ChartKey108 is the parent of ChartKey110 to ChartKey139, and ChartKey109 is the same
    /// instance as ChartKey108.
    /// </summary>
    public static readonly ObjectIdentifier ChartKey108 = ChartKey065.Append(StringTable.GetString(-301377800));
    public static readonly ObjectIdentifier ChartKey109 = ChartKey108;
    public static readonly ObjectIdentifier ChartKey110 = ChartKey108.Append(StringTable.GetString(-301971156));
    public static readonly ObjectIdentifier ChartKey111 = ChartKey108.Append(StringTable.GetString(-301362082));
    public static readonly ObjectIdentifier ChartKey112 = ChartKey108.Append(StringTable.GetString(-301293011));
    public static readonly ObjectIdentifier ChartKey113 = ChartKey108.Append(StringTable.GetString(-301075442));
    public static readonly ObjectIdentifier ChartKey114 = ChartKey108.Append(StringTable.GetString(-301111621));
    public static readonly ObjectIdentifier ChartKey115 = ChartKey108.Append(StringTable.GetString(-300942414));
    public static readonly ObjectIdentifier ChartKey116 = ChartKey108.Append(StringTable.GetString(-301973530));
    public static readonly ObjectIdentifier ChartKey117 = ChartKey108.Append(StringTable.GetString(-301971173));
    public static readonly ObjectIdentifier ChartKey118 = ChartKey108.Append(StringTable.GetString(-300956103));
    public static readonly ObjectIdentifier ChartKey119 = ChartKey108.Append(StringTable.GetString(-301973539));
    public static readonly ObjectIdentifier ChartKey120 = ChartKey108.Append(StringTable.GetString(-301973548));
    public static readonly ObjectIdentifier ChartKey121 = ChartKey108.Append(StringTable.GetString(-301973565));
    public static readonly ObjectIdentifier ChartKey122 = ChartKey108.Append(StringTable.GetString(-301973702));
    public static readonly ObjectIdentifier ChartKey123 = ChartKey108.Append(StringTable.GetString(-301973711));
    public static readonly ObjectIdentifier ChartKey124 = ChartKey108.Append(StringTable.GetString(-301973720));
    public static readonly ObjectIdentifier ChartKey125 = ChartKey108.Append(StringTable.GetString(-301243701));
    public static readonly ObjectIdentifier ChartKey126 = ChartKey108.Append(StringTable.GetString(-301973721));
    public static readonly ObjectIdentifier ChartKey127 = ChartKey108.Append(StringTable.GetString(-301973730));
    public static readonly ObjectIdentifier ChartKey128 = ChartKey108.Append(StringTable.GetString(-301973739));
    public static readonly ObjectIdentifier ChartKey129 = ChartKey108.Append(StringTable.GetString(-301973748));
    public static readonly ObjectIdentifier ChartKey130 = ChartKey108.Append(StringTable.GetString(-301973637));
    public static readonly ObjectIdentifier ChartKey131 = ChartKey108.Append(StringTable.GetString(-301973646));
    public static readonly ObjectIdentifier ChartKey132 = ChartKey108.Append(StringTable.GetString(-301973655));
    public static readonly ObjectIdentifier ChartKey133 = ChartKey108.Append(StringTable.GetString(-301977110));
    public static readonly ObjectIdentifier ChartKey134 = ChartKey108.Append(StringTable.GetString(-301977119));
    public static readonly ObjectIdentifier ChartKey135 = ChartKey108.Append(StringTable.GetString(-301971100));
    public static readonly ObjectIdentifier ChartKey136 = ChartKey108.Append(StringTable.GetString(-301977284));
    public static readonly ObjectIdentifier ChartKey137 = ChartKey108.Append(StringTable.GetString(-301977129));
    public static readonly ObjectIdentifier ChartKey138 = ChartKey108.Append(StringTable.GetString(-301969746));
    public static readonly ObjectIdentifier ChartKey139 = ChartKey108.Append(StringTable.GetString(-301971182));
    /// <summary>
    /// ChartKey140 is the parent of ChartKey141 and ChartKey142.
    /// </summary>
    public static readonly ObjectIdentifier ChartKey140 = ChartKey065.Append(StringTable.GetString(-301075442));
    public static readonly ObjectIdentifier ChartKey141 = ChartKey140.Append(StringTable.GetString(-301362082));
    public static readonly ObjectIdentifier ChartKey142 = ChartKey140.Append(StringTable.GetString(-301377800));
    /// <summary>
    /// Private root for ChartKey144 to ChartKey149.
    /// </summary>
    private static readonly ObjectIdentifier ChartKey143 = new ObjectIdentifier(StringTable.GetString(-301965715));
    public static readonly ObjectIdentifier ChartKey144 = ChartKey143.Append(StringTable.GetString(-301362082));
    public static readonly ObjectIdentifier ChartKey145 = ChartKey143.Append(StringTable.GetString(-301377800));
    public static readonly ObjectIdentifier ChartKey146 = ChartKey143.Append(StringTable.GetString(-301262335));
    public static readonly ObjectIdentifier ChartKey147 = ChartKey143.Append(StringTable.GetString(-301293011));
    public static readonly ObjectIdentifier ChartKey148 = ChartKey143.Append(StringTable.GetString(-301075442));
    public static readonly ObjectIdentifier ChartKey149 = ChartKey143.Append(StringTable.GetString(-300957604));
    /// <summary>
    /// Private root for ChartKey151 to ChartKey156.
    /// </summary>
    private static readonly ObjectIdentifier ChartKey150 = new ObjectIdentifier(StringTable.GetString(-301965746));
    public static readonly ObjectIdentifier ChartKey151 = ChartKey150.Append(StringTable.GetString(-301362082));
    public static readonly ObjectIdentifier ChartKey152 = ChartKey150.Append(StringTable.GetString(-301377800));
    public static readonly ObjectIdentifier ChartKey153 = ChartKey150.Append(StringTable.GetString(-301262335));
    public static readonly ObjectIdentifier ChartKey154 = ChartKey150.Append(StringTable.GetString(-301293011));
    public static readonly ObjectIdentifier ChartKey155 = ChartKey150.Append(StringTable.GetString(-301075442));
    public static readonly ObjectIdentifier ChartKey156 = ChartKey150.Append(StringTable.GetString(-300957604));
}
/// <summary>
/// Every instance carries tag 4177 from its constructor. Each Write method fills the inherited size
/// and Data pair, except WriteTextRecord, which emits its own tag, size and body directly.
/// </summary>
internal sealed class ChartLabelRecord : TaggedBlock {
    internal ChartLabelRecord() {
        // WriteTextRecord writes the literal 4177 by hand, so the two values must change together.
        SetTag(4177);
    }
    /// <summary>
    /// Produces the fixed 8-byte body 0,1,1,0,0,0,0,0. It differs from WriteBlankRecord only in
    /// byte 2, the byte WriteDataLabels sets when it records a number format.
    /// </summary>
    internal void WriteDefaultRecord() {
        // SetSize always comes before Data is allocated, so the stored size and the buffer length
        // agree; every method here keeps that pairing.
        SetSize(8);
        Data = new byte[8];
        Data[1] = 1;
        Data[2] = 1;
    }
    /// <summary>
    /// Outside a checked context the byte cast keeps only the low 8 bits of code, so 258 writes 2
    /// and -1 writes 255; bytes 2 to 7 stay zero.
    /// </summary>
    internal void WriteRecordWithCode(int code) {
        SetSize(8);
        Data = new byte[8];
        Data[0] = (byte) code;
        Data[1] = 1;
    }
    /// <summary>
    /// Same 8 bytes as the null branch of WriteRawBytes and the empty-source branch of
    /// WriteSeriesRecord: only byte 1 is set.
    /// </summary>
    internal void WriteBlankRecord() {
        SetSize(8);
        Data = new byte[8];
        Data[1] = 1;
    }
    /// <summary>
    /// Places the payload after a 6-byte header and sets byte 1 to 1 for literal content or 2
    /// otherwise. For example, 10 bytes give size 16 with the payload in Data[6] to Data[15]; a
    /// null array falls back to the 8-byte blank layout.
    /// </summary>
    internal void WriteRawBytes(byte[] bytes, bool isLiteral) {
        if (bytes == null) {
            SetSize(8);
            Data = new byte[8];
            Data[1] = 1;
            return;
        }
        // Size is a short, so payloads must stay at or below 32761 bytes for Length + 6 to fit.
        SetSize((short) (bytes.Length + 6));
        Data = new byte[(int) GetSize()];
        Data[1] = (byte) (isLiteral ? 1 : 2);
        Array.Copy((Array) bytes, 0, (Array) Data, 6, bytes.Length);
    }
    /// <summary>
    /// Builds a data-label record of 6 + formula length bytes when a formula is given, or 8 bytes
    /// otherwise. Bytes 2 to 5 carry an optional number format, and any formula starts at offset 6.
    /// </summary>
    internal void WriteDataLabels(Aspose.Cells.Charts.DataLabels labels, Aspose.Cells.WorksheetCollection worksheets, byte[] formula) {
        SetSize(6);
        // A null and a zero-length formula are treated alike: both take the +2 branch, giving size
        // 8, and both skip the formula copy at the end.
        if (formula != null && formula.Length != 0) {
            SetSize((short) (GetSize() + formula.Length));
        } else {
            SetSize((short) (GetSize() + 2));
        }
        Data = new byte[(int) GetSize()];
        Data[1] = 1;
        // A number format is written only when the labels are not linked to the source format or
        // when percentages are shown; otherwise bytes 2 to 5 stay zero.
        if (!labels.NumberFormatLinked || labels.ShowPercentage) {
            // A non-empty format string takes precedence. Its index is cast to ushort, so only the
            // low 16 bits survive, and its two bytes, in BitConverter's machine byte order, go to
            // Data[4] and Data[5].
            if (!string.IsNullOrEmpty(labels.NumberFormat)) {
                Data[2] = 1;
                Array.Copy((Array) BitConverter.GetBytes((ushort) labels.GetNumberFormatIndex()), 0, (Array) Data, 4, 2);
            } else if (labels.GetNumberFormatIndex() > 0) {
                Data[2] = 1;
                Array.Copy((Array) BitConverter.GetBytes(labels.Number), 0, (Array) Data, 4, 2);
            }
            // For percentages with no format chosen above, byte 2 is still set, Data[4] becomes 9
            // and Data[5] stays zero. Trace: ShowPercentage true, an empty NumberFormat and index
            // 0 skip both branches above and land here.
            if (labels.ShowPercentage && Data[2] != 1) {
                Data[2] = 1;
                Data[4] = 9;
            }
        }
        // A formula switches byte 1 from 1 to 2 and fills the bytes after the header; for example,
        // 11 formula bytes give size 17 and occupy Data[6] to Data[16].
        if (formula != null && formula.Length != 0) {
            Data[1] = 2;
            Array.Copy((Array) formula, 0, (Array) Data, 6, formula.Length);
        }
    }
    /// <summary>
    /// Writes the series-name link and, when a name exists, a SeriesNameRecord after it,
    /// serializing both itself. The outcome depends on NameSource: missing or empty, literal only,
    /// or formula.
    /// </summary>
    internal void WriteSeriesRecord(Aspose.Cells.Charts.Chart chart, Aspose.Cells.Charts.Series series, Aspose.Cells.WorksheetCollection worksheets, int sheetIndex, BinaryStreamWriter writer) {
        ChartSeriesSource source = series.NameSource;
        // name is read before the checks so that both the literal and the formula branches can
        // pass it to WriteSeriesName.
        string name = source == null ? null : source.GetFirstLiteral();
        // A null or empty source writes only the 8-byte blank record, with no name record after
        // it.
        if (source == null || source.IsEmpty()) {
            SetSize(8);
            Data = new byte[8];
            Data[1] = 1;
            Serialize(writer);
            return;
        }
        if (!source.HasFormula()) {
            // A source with no formula and no first literal writes nothing at all, not even the
            // blank record.
            if (name == null) {
                return;
            }
            // A literal name gets the 8-byte blank-style record with byte 1 set to 1, followed by
            // a separate name record that holds the text.
            SetSize(8);
            Data = new byte[8];
            Data[1] = 1;
            Serialize(writer);
            WriteSeriesName(name, writer);
            return;
        }
        // Formula case: the tokens follow the 6-byte header with byte 1 set to 2, so 9 token bytes
        // give size 15. The name record still follows, built from whatever GetFirstLiteral
        // returned.
        byte[] tokens = source.FormulaTokens;
        SetSize((short) (6 + tokens.Length));
        Data = new byte[(int) GetSize()];
        Data[1] = 2;
        Array.Copy((Array) tokens, 0, (Array) Data, 6, tokens.Length);
        Serialize(writer);
        WriteSeriesName(name, writer);
    }
    /// <summary>
    /// Streams one complete record for a series part straight to writer, leaving this block's Data
    /// untouched. WriteSeriesAndLabels passes id 1 for values, 2 for categories and 3 for bubble
    /// sizes.
    /// </summary>
    internal void WriteTextRecord(byte id, ChartSeriesSource source, int sheetIndex, BinaryStreamWriter writer, int numberFormatIndex) {
        writer.WriteTruncatedShort((short) 4177);
        // A missing source writes an 8-byte body: the id, a flag byte, a zero short and a zero
        // int. The flag is 0 for id 2 and 1 for any other id.
        if (source == null) {
            writer.WriteTruncatedShort((short) 8);
            writer.WriteByte(id);
            if (id != 2) {
                writer.WriteByte((byte) 1);
            } else {
                writer.WriteByte((byte) 0);
            }
            // The short and the int pad the body to exactly the 8 bytes declared above: 1 + 1 + 2
            // + 4.
            writer.WriteTruncatedShort((short) 0);
            writer.WriteInt(0);
            return;
        }
        DataSourceKind kind = source.GetSourceKind();
        // Only the Reference and Literal kinds produce a record; any other kind passes both
        // branches and reaches the exception at the end.
        if (kind != DataSourceKind.Reference) {
            if (kind == DataSourceKind.Literal) {
                // A literal source writes the same 8-byte body as a null one, except that the flag
                // is 1 even for id 2.
                writer.WriteTruncatedShort((short) 8);
                writer.WriteByte(id);
                writer.WriteByte((byte) 1);
                writer.WriteTruncatedShort((short) 0);
                writer.WriteInt(0);
                return;
            }
        } else {
            // The declared size, 6 + token length, counts the id, the flag 2, four header bytes
            // and the tokens; for example, 7 token bytes give 13.
            byte[] tokens = source.FormulaTokens;
            writer.WriteShort((short) (tokens.Length + 6));
            writer.WriteByte(id);
            writer.WriteByte((byte) 2);
            // Only the values part (id 1) stores numberFormatIndex, as the second short of the
            // four header bytes. Other ids write four zero bytes, so the length is the same either
            // way.
            if (id == 1) {
                writer.WriteTruncatedShort((short) 0);
                writer.WriteShort((short) numberFormatIndex);
            } else {
                writer.WriteInt(0);
            }
            writer.WriteBytes(tokens);
            return;
        }
        // Reached for any source kind other than Reference or Literal, after the tag has already
        // gone to writer.
        throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.GetString(-301178909));
    }
    /// <summary>
    /// Writes the full record group for one series in a fixed order: the records from
    /// WriteSeriesRecord, then text records for ids 1, 2 and 3. Only the values record receives a
    /// number format index; the category and bubble records pass 0.
    /// </summary>
    internal void WriteSeriesAndLabels(Aspose.Cells.Charts.Chart chart, Aspose.Cells.Charts.Series series, Aspose.Cells.WorksheetCollection worksheets, int sheetIndex, BinaryStreamWriter writer) {
        WriteSeriesRecord(chart, series, worksheets, sheetIndex, writer);
        WriteTextRecord((byte) 1, series.GetValuesSource(), sheetIndex, writer, series.ValuesNumberFormatIndex);
        WriteTextRecord((byte) 2, series.GetCategorySource(), sheetIndex, writer, 0);
        // Only bubble series supply a real source for id 3. Every other type still writes id 3
        // with a null source, the 8-byte placeholder, so the group has three text records unless
        // WriteTextRecord throws.
        if (ChartTypeHelper.IsBubble(series.Type)) {
            WriteTextRecord((byte) 3, series.GetBubbleSizeSource(), sheetIndex, writer, 0);
            return;
        }
        WriteTextRecord((byte) 3, (ChartSeriesSource) null, sheetIndex, writer, 0);
    }
    /// <summary>
    /// Creates a new SeriesNameRecord on each call and serializes it at once, so it lands directly
    /// after the record WriteSeriesRecord has just serialized.
    /// </summary>
    private void WriteSeriesName(string name, BinaryStreamWriter writer) {
        new SeriesNameRecord(name).Serialize(writer);
    }
}
