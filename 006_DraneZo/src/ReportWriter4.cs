/*
 * Builds a text report in stages held in four TextAccumulator buffers. Member text gathered in
 * MembersBuffer is wrapped into a row and moved into RowsBuffer by WriteRow. BeginSection moves
 * the collected rows into SectionsBuffer, and BuildReport joins a fixed header, StylesBuffer and
 * SectionsBuffer. StylesBuffer collects shared definitions written on demand: GetStyleIndex,
 * GetValueIndex and GetOrAddIndex search their lists and, on a miss, write a new numbered
 * definition before storing the value, so each distinct value is defined once and then reused by
 * number. The overrides at the end route integer ids to the fields and methods, so the writer can
 * also be driven through the dynamic member interface.
 */
using System;
/// <summary>
/// Ids not handled by the overrides below fall through to DynamicMemberBase.
/// </summary>
internal sealed class ReportWriter4 : DynamicMemberBase {
    /// <summary>
    /// Receives one block per BeginSection call and is read only by BuildReport.
    /// </summary>
    public TextAccumulator SectionsBuffer;
    /// <summary>
    /// Collects the output of WriteRow and WriteScaledValue until BeginSection copies its text into
    /// SectionsBuffer and replaces it with a new empty accumulator.
    /// </summary>
    public TextAccumulator RowsBuffer;
    /// <summary>
    /// Holds the current row's member text. WriteRow copies it and then swaps in a new accumulator,
    /// so text written here after the last WriteRow never reaches the report.
    /// </summary>
    public TextAccumulator MembersBuffer;
    /// <summary>
    /// Only AddDefinition and GetDefinitions touch this list; no method in this class writes its
    /// items to a buffer.
    /// </summary>
    public DynamicArray<object> Definitions;
    /// <summary>
    /// Zero-based count of sections written so far; BeginSection writes it plus one.
    /// </summary>
    public int SectionIndex;
    /// <summary>
    /// Set back to 1 by BeginSection and incremented by WriteRow; none of the writing methods read
    /// it.
    /// </summary>
    public int RowIndex;
    /// <summary>
    /// Shared definitions and per-entry blocks. Many methods append here as a side effect,
    /// including the index lookups.
    /// </summary>
    public TextAccumulator StylesBuffer;
    public int EntryIndex;
    public int NodeIndex;
    /// <summary>
    /// Snapshot maps built by GetStyleIndex; a record's position in this list is the zero-based
    /// style index.
    /// </summary>
    public DynamicArray<object> StyleRecords;
    /// <summary>
    /// Floored values from GetOrAddIndex; the number written for a value is its position plus one.
    /// </summary>
    public DynamicArray<double> IndexValues;
    /// <summary>
    /// Whole-number values from WriteScaledValue; the number written for a value is its position
    /// plus one.
    /// </summary>
    public DynamicArray<double> ScaledValues;
    public string Name;
    /// <summary>
    /// Multiplier that WriteScaledValue applies before rounding up.
    /// </summary>
    public double Scale;
    public ReportWriter4() {
        // All start values come from InitializeFields, so the constructor and a later
        // re-initialisation give the same state.
        InitializeFields(this);
    }
    /// <summary>
    /// NodeIndex, EntryIndex and RowIndex start at 1 because they are written out as they stand.
    /// SectionIndex starts at 0 because BeginSection adds 1 when writing it. Calling this on a
    /// writer that is already in use replaces every buffer and list, which drops all text gathered
    /// so far.
    /// </summary>
    protected static void InitializeFields(ReportWriter4 writer) {
        writer.Scale = 1.05;
        writer.Name = null;
        writer.NodeIndex = 1;
        writer.EntryIndex = 1;
        writer.RowIndex = 1;
        writer.SectionIndex = 0;
        writer.SectionsBuffer = new TextAccumulator();
        writer.RowsBuffer = new TextAccumulator();
        writer.MembersBuffer = new TextAccumulator();
        writer.StylesBuffer = new TextAccumulator();
        writer.StyleRecords = new DynamicArray<object>();
        writer.IndexValues = new DynamicArray<double>();
        writer.ScaledValues = new DynamicArray<double>();
        writer.Definitions = new DynamicArray<object>();
    }
    /// <summary>
    /// Builds the node's text through GeometryText.BuildBoundsText using the current NodeIndex and
    /// appends it to StylesBuffer. The counter is then incremented, so the next node gets the next
    /// number.
    /// </summary>
    public void WriteNode(Glyph2 node) {
        TextAccumulator text = default;
        TextAccumulator buffer = StylesBuffer;
        TextAccumulator bounds = GeometryText.BuildBoundsText(NodeIndex, node);
        {
            text = bounds;
        }
        buffer.bazr.Append(TextEscaper.DescribeValue(text));
        NodeIndex++;
    }
    public DynamicArray<object> GetDefinitions() {
        ReportWriter4 writer = this;
        return writer.Definitions;
    }
    /// <summary>
    /// There is no duplicate check, so adding the same glyph twice stores it twice.
    /// </summary>
    public void AddDefinition(Glyph2 definition) {
        ReportWriter4 writer = this;
        {
            DynamicArray<object> definitions = writer.Definitions;
            Glyph2 item = definition;
            {
                definitions.Add(item);
            }
        }
    }
    /// <summary>
    /// Converts the value once through StringOps.ahhb, stores the result in Name and returns that
    /// same string.
    /// </summary>
    public string SetName(object value) {
        string result = default;
        ReportWriter4 writer = this;
        string name = StringOps.ahhb(value);
        string copy = name;
        {
            result = copy;
        }
        string returned = result;
        writer.Name = name;
        return returned;
    }
    public string GetName() {
        ReportWriter4 writer = this;
        return writer.Name;
    }
    /// <summary>
    /// The index is zero-based and is written as index plus one, so column 0 is written as 1. The
    /// span piece is added only when span is greater than 1; a span of 1, 0 or less leaves it out.
    /// The closing '&gt;' is appended in every case.
    /// </summary>
    public void WriteIndexHeader(int index, int span) {
        ReportWriter4 writer = this;
        {
            System.Text.StringBuilder builder = writer.MembersBuffer.bazr;
            string prefix = StringDecoder2.GetString(1579402305);
            int column = index;
            {
                builder.Append(TextEscaper.DescribeValue(StringOps.ahhf(StringOps.ahhf(prefix, StringOps.ahhb((object)(column + 1))), StringDecoder2.GetString(1579402356))));
            }
        }
        if (span > 1) {
            MembersBuffer.bazr.Append(TextEscaper.DescribeValue(StringOps.ahhf(StringOps.ahhf(StringDecoder2.GetString(1579402293), StringOps.ahhb((object)span)), StringDecoder2.GetString(1579402451))));
        }
        MembersBuffer.bazr.Append('>');
    }
    /// <summary>
    /// The footer goes into MembersBuffer, so it becomes part of whatever row the next WriteRow
    /// takes.
    /// </summary>
    public void WriteFooter() {
        ReportWriter4 writer = this;
        {
            writer.MembersBuffer.bazr.Append(StringDecoder2.GetString(1579402377));
        }
    }
    /// <summary>
    /// Builds a fresh accumulator from the record's values and changes no writer state. The font
    /// piece reads the size under the same id three times, and each read is formatted by
    /// PixelMath.FormatRoundedTenths.
    /// </summary>
    public TextAccumulator BuildDescription(object record) {
        TextAccumulator description = new TextAccumulator();
        description.bazr.Append(StringDecoder2.GetString(1579402387));
        string font = StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringDecoder2.GetString(1579402422), StringOps.ahhb(StringOps.ahgg(record, StringDecoder2.GetString(1580593294), 1266519994, true))), StringDecoder2.GetString(1580724794)), StringDecoder2.GetString(1579403097)), PixelMath.FormatRoundedTenths(StringOps.ahgh(record, StringDecoder2.GetString(1580717151), 1280549057, true))), StringDecoder2.GetString(1579403108)), StringDecoder2.GetString(1579403129)), PixelMath.FormatRoundedTenths(StringOps.ahgh(record, StringDecoder2.GetString(1580717151), 1280549057, true))), StringDecoder2.GetString(1579403108)), StringDecoder2.GetString(1579403039)), PixelMath.FormatRoundedTenths(StringOps.ahgh(record, StringDecoder2.GetString(1580717151), 1280549057, true))), StringDecoder2.GetString(1579403108));
        description.bazr.Append(TextEscaper.DescribeValue(font));
        // The flag value is read as a double and cast to int. The first group chooses between two
        // texts, while the second and third groups each add their own text independently.
        if (FlagChecker.IsFirstGroup((int)StringOps.ahgh(record, StringDecoder2.GetString(1580698838), 69051697, true))) {
            description.bazr.Append(StringDecoder2.GetString(1579403071));
        } else {
            description.bazr.Append(StringDecoder2.GetString(1579403139));
        }
        if (FlagChecker.IsSecondGroup((int)StringOps.ahgh(record, StringDecoder2.GetString(1580698838), 69051697, true))) {
            description.bazr.Append(StringDecoder2.GetString(1579402877));
        }
        if (FlagChecker.IsThirdGroup((int)StringOps.ahgh(record, StringDecoder2.GetString(1580698838), 69051697, true))) {
            description.bazr.Append(StringDecoder2.GetString(1579402973));
        }
        // The colour piece is added only when the ColorMatchOption's check returns false. Its
        // display name is wrapped between a fixed prefix and suffix.
        if (!((ColorMatchOption)StringOps.ahgg(record, StringDecoder2.GetString(1580696711), 1247572323, true)).__n86f62dbec17cbedfbb39c8a4()) {
            string color = StringOps.ahhf(StringOps.ahhf(StringDecoder2.GetString(1579401545), ((ColorMatchOption)StringOps.ahgg(record, StringDecoder2.GetString(1580696711), 1247572323, true)).GetDisplayName()), StringDecoder2.GetString(1580700880));
            description.bazr.Append(TextEscaper.DescribeValue(color));
        }
        // The two switches are exclusive here: when both are true, only the first one's text is
        // written.
        if (StringOps.ahhg(StringOps.ahgg(record, StringDecoder2.GetString(1579444147), 706732572, true))) {
            description.bazr.Append(StringDecoder2.GetString(1579401562));
        } else if (StringOps.ahhg(StringOps.ahgg(record, StringDecoder2.GetString(1579443807), 741163617, true))) {
            description.bazr.Append(StringDecoder2.GetString(1579401587));
        }
        // The closing text is appended whatever optional pieces were added.
        description.bazr.Append(StringDecoder2.GetString(1580690398));
        return description;
    }
    /// <summary>
    /// Only codes of exactly eight characters reach SubstringOptional, which is called with start 2
    /// and no length given. Any other length returns a fixed decoded string, and a null code throws
    /// when Length is read.
    /// </summary>
    public string ExtractCode(string code) {
        if (code.Length != 8) {
            return StringDecoder2.GetString(1580337603);
        }
        int start = 2;
        OptionalValue<int> length = default(OptionalValue<int>);
        string result = StringFunctions.SubstringOptional(code, start, length);
        return result;
    }
    /// <summary>
    /// When style is null, the shortest form is returned and color is never read, so ExtractCode is
    /// not called. A non-null style is compared by string equality against two fixed strings to
    /// choose the middle piece; any other value, including an empty string, takes the third piece.
    /// The color always passes through ExtractCode, so its result depends on the color being eight
    /// characters long.
    /// </summary>
    public string FormatReference(string side, string style, string color) {
        if (style == null) {
            string prefix = StringDecoder2.GetString(1579401518);
            string result = StringOps.ahhf(StringOps.ahhf(prefix, side), StringDecoder2.GetString(1579401528));
            return result;
        }
        if (style == StringDecoder2.GetString(1580722396)) {
            return StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringDecoder2.GetString(1579401518), side), StringDecoder2.GetString(1579401678)), ExtractCode(color)), StringDecoder2.GetString(1580700880));
        }
        if (style == StringDecoder2.GetString(1580679283)) {
            return StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringDecoder2.GetString(1579401518), side), StringDecoder2.GetString(1579401684)), ExtractCode(color)), StringDecoder2.GetString(1580700880));
        }
        return StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringDecoder2.GetString(1579401518), side), StringDecoder2.GetString(1579401696)), ExtractCode(color)), StringDecoder2.GetString(1580700880));
    }
    /// <summary>
    /// Each lookup first reads the same nested member of the record and then one named value inside
    /// it. If all four style values convert to null, the result is empty. Otherwise all four sides
    /// are formatted, and a side whose style is null uses the null-style form of FormatReference.
    /// The sides are written in the fixed order of the four FormatReference calls, which differs
    /// from the order of the checks; the check order has no effect because any single match is
    /// enough.
    /// </summary>
    public string FormatSignature(object record) {
        if (StringOps.ahhb(StringOps.ahgg(StringOps.ahgg(record, StringDecoder2.GetString(1580925457), 1959331973, true), StringDecoder2.GetString(1579443913), 1306579494, true)) != null
            || StringOps.ahhb(StringOps.ahgg(StringOps.ahgg(record, StringDecoder2.GetString(1580925457), 1959331973, true), StringDecoder2.GetString(1579443721), 2106822613, true)) != null
            || StringOps.ahhb(StringOps.ahgg(StringOps.ahgg(record, StringDecoder2.GetString(1580925457), 1959331973, true), StringDecoder2.GetString(1579443817), 986739594, true)) != null
            || StringOps.ahhb(StringOps.ahgg(StringOps.ahgg(record, StringDecoder2.GetString(1580925457), 1959331973, true), StringDecoder2.GetString(1579443755), 731868796, true)) != null) {
            string text = string.Empty;
            ReportWriter4 writer = this;
            {
                string result = StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(text, writer.FormatReference(StringDecoder2.GetString(1580697898), StringOps.ahhb(StringOps.ahgg(StringOps.ahgg(record, StringDecoder2.GetString(1580925457), 1959331973, true), StringDecoder2.GetString(1579443755), 731868796, true)), StringOps.ahhb(StringOps.ahgg(StringOps.ahgg(record, StringDecoder2.GetString(1580925457), 1959331973, true), StringDecoder2.GetString(1579443768), 1910389422, true)))), FormatReference(StringDecoder2.GetString(1580725851), StringOps.ahhb(StringOps.ahgg(StringOps.ahgg(record, StringDecoder2.GetString(1580925457), 1959331973, true), StringDecoder2.GetString(1579443817), 986739594, true)), StringOps.ahhb(StringOps.ahgg(StringOps.ahgg(record, StringDecoder2.GetString(1580925457), 1959331973, true), StringDecoder2.GetString(1579443833), 17776572, true)))), FormatReference(StringDecoder2.GetString(1580719880), StringOps.ahhb(StringOps.ahgg(StringOps.ahgg(record, StringDecoder2.GetString(1580925457), 1959331973, true), StringDecoder2.GetString(1579443913), 1306579494, true)), StringOps.ahhb(StringOps.ahgg(StringOps.ahgg(record, StringDecoder2.GetString(1580925457), 1959331973, true), StringDecoder2.GetString(1579443931), 337616472, true)))), FormatReference(StringDecoder2.GetString(1580719903), StringOps.ahhb(StringOps.ahgg(StringOps.ahgg(record, StringDecoder2.GetString(1580925457), 1959331973, true), StringDecoder2.GetString(1579443721), 2106822613, true)), StringOps.ahhb(StringOps.ahgg(StringOps.ahgg(record, StringDecoder2.GetString(1580925457), 1959331973, true), StringDecoder2.GetString(1579443736), 1137859591, true))));
                return result;
            }
        }
        return string.Empty;
    }
    /// <summary>
    /// A null colour or one whose IsWhite returns true gives an empty string. Otherwise the display
    /// name is wrapped between a fixed prefix and suffix.
    /// </summary>
    public string FormatTypeName(object record) {
        if ((ColorMatchOption)StringOps.ahgg(record, StringDecoder2.GetString(1580218882), 1842566773, true) == null) {
            return string.Empty;
        }
        if (((ColorMatchOption)StringOps.ahgg(record, StringDecoder2.GetString(1580218882), 1842566773, true)).IsWhite()) {
            return string.Empty;
        }
        string prefix = StringDecoder2.GetString(1579401615);
        string result = StringOps.ahhf(StringOps.ahhf(prefix, ((ColorMatchOption)StringOps.ahgg(record, StringDecoder2.GetString(1580218882), 1842566773, true)).GetDisplayName()), StringDecoder2.GetString(1580700880));
        return result;
    }
    public string FormatModifier(object record) {
        // The comparisons are by reference against two static providers, with SixthProvider tested
        // first. Any other value, null included, gives an empty string.
        if ((object)(ProviderRegistry3)StringOps.ahgg(record, StringDecoder2.GetString(1581168296), 725387117, true) == (object)ProviderRegistry3.SixthProvider) {
            return StringDecoder2.GetString(1579401645);
        }
        if ((object)(ProviderRegistry3)StringOps.ahgg(record, StringDecoder2.GetString(1581168296), 725387117, true) == (object)ProviderRegistry3.FourthProvider) {
            return StringDecoder2.GetString(1579401295);
        }
        return string.Empty;
    }
    public string FormatOptional(object record) {
        if (StringOps.ahhg(StringOps.ahgg(record, StringDecoder2.GetString(1579443847), 553284340, true))) {
            return StringDecoder2.GetString(1579401322);
        }
        return string.Empty;
    }
    /// <summary>
    /// Writes one numbered block to StylesBuffer in this order: an opening that carries EntryIndex,
    /// the description when the nested record is present, the combined format pieces, the extras
    /// and a fixed closing. EntryIndex advances even when no optional piece was written.
    /// </summary>
    public void WriteEntry(object entry) {
        TextAccumulator description = default;
        StylesBuffer.bazr.Append(TextEscaper.DescribeValue(StringOps.ahhf(StringOps.ahhf(StringDecoder2.GetString(1579401225), StringOps.ahhb((object)EntryIndex)), StringDecoder2.GetString(1579401259))));
        if (StringOps.ahgg(entry, StringDecoder2.GetString(1580906952), 1372334274, true) != null) {
            TextAccumulator buffer = StylesBuffer;
            TextAccumulator built = BuildDescription(StringOps.ahgg(entry, StringDecoder2.GetString(1580906952), 1372334274, true));
            {
                description = built;
            }
            buffer.bazr.Append(TextEscaper.DescribeValue(description));
        }
        string extras;
        string optional = FormatOptional(entry);
        string signature = FormatSignature(entry);
        string typeName = FormatTypeName(entry);
        string modifier = FormatModifier(entry);
        // The combined piece is written only if at least one of the four results is non-empty. Its
        // parts always follow the order optional, signature, type name, modifier.
        if (optional != string.Empty || (signature != string.Empty || typeName != string.Empty || modifier != string.Empty)) {
            StylesBuffer.bazr.Append(TextEscaper.DescribeValue(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringDecoder2.GetString(1579401446), optional), signature), typeName), modifier), StringDecoder2.GetString(1580690398))));
        }
        extras = string.Empty;
        // Both checks read the same provider value, so at most one of these two texts can be
        // added.
        if ((object)(ProviderRegistry3)StringOps.ahgg(entry, StringDecoder2.GetString(1581168262), 345866559, true) == (object)ProviderRegistry3.FourthProvider) {
            extras = StringOps.ahhf(extras, StringDecoder2.GetString(1579401347));
        }
        if ((object)(ProviderRegistry3)StringOps.ahgg(entry, StringDecoder2.GetString(1581168262), 345866559, true) == (object)ProviderRegistry3.ThirdProvider) {
            extras = StringOps.ahhf(extras, StringDecoder2.GetString(1579401377));
        }
        // The value is cast to int before the comparison, so 2.9 also becomes 2 and adds this
        // text, while 3 does not.
        if ((int)StringOps.ahgh(entry, StringDecoder2.GetString(1579443890), 1955610050, true) == 2) {
            extras = StringOps.ahhf(extras, StringDecoder2.GetString(1579402065));
        }
        // The extras block is skipped when no extra text was gathered.
        if (extras.Length > 0) {
            StylesBuffer.bazr.Append(TextEscaper.DescribeValue(StringOps.ahhf(StringOps.ahhf(StringDecoder2.GetString(1579402099), extras), StringDecoder2.GetString(1580690398))));
        }
        StylesBuffer.bazr.Append(StringDecoder2.GetString(1579402029));
        EntryIndex++;
    }
    /// <summary>
    /// A linear search with exact double equality that returns one-based positions. On a miss,
    /// index has reached Count plus one when the loop ends, and the new definition is written under
    /// that number before the value is stored. For example, with ScaledValues holding 11 and 13,
    /// asking for 13 returns 2, while asking for 15 writes definition 3 and stores 15.
    /// </summary>
    public int GetValueIndex(double value) {
        int index = 1;
        int position = 0;
        DynamicArray<double> values = ScaledValues;
        while (position < values.Count) {
            double existing = values[position];
            {
                if (existing == value) {
                    return index;
                }
            }
            index++;
            position++;
        }
        StylesBuffer.bazr.Append(TextEscaper.DescribeValue(StringOps.ahhf(StringOps.ahhf(StringDecoder2.GetString(1579402040), StringOps.ahhb((object)index)), StringDecoder2.GetString(1579402202))));
        StylesBuffer.bazr.Append(StringDecoder2.GetString(1579402225));
        StylesBuffer.bazr.Append(TextEscaper.DescribeValue((object)value));
        StylesBuffer.bazr.Append(StringDecoder2.GetString(1579401792));
        StylesBuffer.bazr.Append(StringDecoder2.GetString(1579402029));
        // Unlike GetStyleIndex, this returns Add's result without adjustment.
        return ScaledValues.Add(value);
    }
    /// <summary>
    /// The value is scaled, rounded up and cast to int before the lookup, so lookups deal only in
    /// whole numbers. With the default Scale, 10 becomes 10.5, then 11. The reference is appended
    /// to RowsBuffer directly, not to MembersBuffer.
    /// </summary>
    public void WriteScaledValue(double value) {
        string text = default;
        TextAccumulator buffer = RowsBuffer;
        string built = StringOps.ahhf(StringOps.ahhf(StringDecoder2.GetString(1579401812), StringOps.ahhb((object)GetValueIndex((int)System.Math.Ceiling((double)(value * Scale))))), StringDecoder2.GetString(1579401733));
        {
            text = built;
        }
        buffer.bazr.Append(TextEscaper.DescribeValue(text));
    }
    /// <summary>
    /// Wraps all members in one fixed opening and closing, even when the list is empty. Every item
    /// is cast to WordBox, so an item of any other type throws.
    /// </summary>
    public void WriteMembers(DynamicArray<object> members, bool useStyles, object currentStyle) {
        MembersBuffer.bazr.Append(StringDecoder2.GetString(1579401783));
        int position = 0;
        while (position < members.Count) {
            WordBox word = (WordBox)members[position];
            {
                WriteMember(word, useStyles, currentStyle);
            }
            position++;
        }
        MembersBuffer.bazr.Append(StringDecoder2.GetString(1579401924));
    }
    /// <summary>
    /// Only synthetic words are written, and there is no wrapper. Every description uses the
    /// current NodeIndex, which this method never increments. The result of HasMargins is not used.
    /// </summary>
    public void WriteFlaggedMembers(DynamicArray<object> members) {
        int position = 0;
        while (position < members.Count) {
            WordBox word = (WordBox)members[position];
            {
                if (word.IsSynthetic) {
                    TextAccumulator buffer = MembersBuffer;
                    string description = GeometryText.BuildDescription(word.Owner, NodeIndex);
                    buffer.bazr.Append(TextEscaper.DescribeValue(description));
                    word.Owner.HasMargins();
                }
            }
            position++;
        }
    }
    public void WriteMember(WordBox word, bool useStyles, object currentStyle) {
        string styledText = default, plainText = default;
        // The Alternate wrapper opened here is closed by the matching check at the end of the
        // method.
        if (word.Alternate != null) {
            MembersBuffer.bazr.Append(TextEscaper.DescribeValue(StringOps.ahhf(StringOps.ahhf(StringDecoder2.GetString(1579401940), word.Alternate), StringDecoder2.GetString(1579401977))));
        }
        // Styled output is used only when styles are on and StringOps.ahgn finds the word's
        // payload differs from currentStyle. The style number is GetStyleIndex plus one, which
        // matches the one-based number GetStyleIndex writes for a new definition; that call may
        // also append a definition to StylesBuffer first.
        if (useStyles && !StringOps.ahgn(currentStyle, word.BuildPayload())) {
            TextAccumulator buffer = MembersBuffer;
            string built = StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringDecoder2.GetString(1579401884), StringOps.ahhb((object)(GetStyleIndex(word.BuildPayload()) + 1))), StringDecoder2.GetString(1580708027)), TextSanitizer.Normalize(word.GetText())), StringDecoder2.GetString(1579401912));
            {
                styledText = built;
            }
            buffer.bazr.Append(TextEscaper.DescribeValue(styledText));
        } else {
            TextAccumulator buffer = MembersBuffer;
            string normalized = TextSanitizer.Normalize(word.GetText());
            {
                plainText = normalized;
            }
            buffer.bazr.Append(TextEscaper.DescribeValue(plainText));
        }
        if (word.Alternate != null) {
            MembersBuffer.bazr.Append(StringDecoder2.GetString(1579404613));
        }
    }
    /// <summary>
    /// GetOrAddIndex runs first and may append a definition to StylesBuffer. The current
    /// MembersBuffer text is then embedded, and only after that is the buffer replaced. Calling
    /// this twice with no members written in between gives a row with empty content.
    /// </summary>
    public void WriteRow(double value) {
        string text = default;
        TextAccumulator buffer = RowsBuffer;
        string built = StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringDecoder2.GetString(1579404629), StringOps.ahhb((object)GetOrAddIndex(value))), StringDecoder2.GetString(1580708027)), TextEscaper.DescribeValue(MembersBuffer)), StringDecoder2.GetString(1579404553));
        {
            text = built;
        }
        buffer.bazr.Append(TextEscaper.DescribeValue(text));
        MembersBuffer = new TextAccumulator();
        RowIndex++;
    }
    /// <summary>
    /// Writes SectionIndex plus one, followed by the collected rows, then resets the row state. It
    /// returns the zero-based number of the section just written: the first call writes 1, returns
    /// 0 and leaves SectionIndex at 1.
    /// </summary>
    public int BeginSection() {
        SectionsBuffer.bazr.Append(StringDecoder2.GetString(1579404560));
        SectionsBuffer.bazr.Append(TextEscaper.DescribeValue((object)(SectionIndex + 1)));
        SectionsBuffer.bazr.Append(StringDecoder2.GetString(1579404751));
        SectionsBuffer.bazr.Append(TextEscaper.DescribeValue(RowsBuffer));
        SectionsBuffer.bazr.Append(StringDecoder2.GetString(1579404783));
        RowsBuffer = new TextAccumulator();
        RowIndex = 1;
        SectionIndex++;
        return SectionIndex - 1;
    }
    /// <summary>
    /// A linear search using FlagChecker.IsSameRecord that returns zero-based positions. On a miss,
    /// the definition is written under StyleRecords.Count plus one; for example, with two records
    /// stored, the new one is written as 3.
    /// </summary>
    public int GetStyleIndex(object style) {
        int position = 0;
        int index = 0;
        DynamicArray<object> records = StyleRecords;
        while (position < records.Count) {
            object record = records[position];
            {
                if (FlagChecker.IsSameRecord(record, style)) {
                    return index;
                }
            }
            position++;
            index++;
        }
        StylesBuffer.bazr.Append(TextEscaper.DescribeValue(StringOps.ahhf(StringOps.ahhf(StringDecoder2.GetString(1579404794), StringOps.ahhb((object)(StyleRecords.Count + 1))), StringDecoder2.GetString(1579404693))));
        TextAccumulator buffer = StylesBuffer;
        string description = BuildDescription(style).bazr.ToString();
        buffer.bazr.Append(TextEscaper.DescribeValue(description));
        StylesBuffer.bazr.Append(StringDecoder2.GetString(1579402029));
        // The stored record keeps the six values read at this point, under the same ids the
        // lookups use, so later comparisons use these values rather than the live style object.
        // The flags are stored as a double alongside the size.
        object copy = null;
        double size = StringOps.ahgh(style, StringDecoder2.GetString(1580717151), 1280549057, true);
        string fontName = StringOps.ahhb(StringOps.ahgg(style, StringDecoder2.GetString(1580593294), 1266519994, true));
        int flags = (int)StringOps.ahgh(style, StringDecoder2.GetString(1580698838), 69051697, true);
        ColorMatchOption color = (ColorMatchOption)StringOps.ahgg(style, StringDecoder2.GetString(1580696711), 1247572323, true);
        bool firstSwitch = StringOps.ahhg(StringOps.ahgg(style, StringDecoder2.GetString(1579444147), 706732572, true));
        bool secondSwitch = StringOps.ahhg(StringOps.ahgg(style, StringDecoder2.GetString(1579443807), 741163617, true));
        copy = new DynamicObjectMap(new int[]{706732572, 741163617, 1247572323, 1266519994}, new object[]{firstSwitch, secondSwitch, color, fontName}, new int[]{69051697, 1280549057}, new double[]{flags, size});
        // Returns Add's result minus one; the search loop above returns zero-based positions.
        return StyleRecords.Add(copy) - 1;
    }
    public int GetOrAddIndex(double value) {
        // The value is floored and passed through int, so 12.2 and 12.9 both become 12 and share
        // one number, and -0.5 becomes -1.
        value = (int)System.Math.Floor((double)value);
        int index = 1;
        int position = 0;
        DynamicArray<double> values = IndexValues;
        while (position < values.Count) {
            double existing = values[position];
            {
                if (existing == value) {
                    return index;
                }
            }
            index++;
            position++;
        }
        // A new value's definition is written under the one-based index reached by the loop,
        // followed by the floored value, and then closed.
        StylesBuffer.bazr.Append(TextEscaper.DescribeValue(StringOps.ahhf(StringOps.ahhf(StringDecoder2.GetString(1579404728), StringOps.ahhb((object)index)), StringDecoder2.GetString(1579404378))));
        StylesBuffer.bazr.Append(TextEscaper.DescribeValue(StringOps.ahhf(StringOps.ahhf(StringDecoder2.GetString(1579404404), StringOps.ahhb((object)value)), StringDecoder2.GetString(1579404323))));
        StylesBuffer.bazr.Append(StringDecoder2.GetString(1579402029));
        return IndexValues.Add(value);
    }
    /// <summary>
    /// Joins four fixed header pieces, StylesBuffer, a separator, SectionsBuffer and a closing. The
    /// buffers are not reset, so a second call repeats the same text. Rows still in RowsBuffer
    /// before a BeginSection, and members not yet moved by WriteRow, are left out.
    /// </summary>
    public string BuildReport() {
        string header = StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringOps.ahhf(StringDecoder2.GetString(1579404539), StringDecoder2.GetString(1579403432)), StringDecoder2.GetString(1579404104)), StringDecoder2.GetString(1579404077)), StringDecoder2.GetString(1579402029));
        ReportWriter4 writer = this;
        {
            string withStyles = StringOps.ahhf(StringOps.ahhf(header, writer.StylesBuffer.bazr.ToString()), StringDecoder2.GetString(1579404285));
            {
                string result = StringOps.ahhf(StringOps.ahhf(withStyles, TextEscaper.DescribeValue(writer.SectionsBuffer)), StringDecoder2.GetString(1579403833));
                return result;
            }
        }
    }
    /// <summary>
    /// Sets numeric fields by id. Integer fields truncate through the cast, so 3.7 stores 3. The
    /// passed value is returned, not the stored one.
    /// </summary>
    public override double GetDoubleWithFlag(string name, int id, double value, bool flag) {
        switch (id) {
        case 1823963354:
            Scale = (double)value;
            return value;
        case 1836185436:
            NodeIndex = (int)value;
            return value;
        case 153755406:
            EntryIndex = (int)value;
            return value;
        case 1711229592:
            RowIndex = (int)value;
            return value;
        case 1264316848:
            SectionIndex = (int)value;
            return value;
        default:
            return base.GetDoubleWithFlag(name, id, value, flag);
        }
    }
    /// <summary>
    /// The object-valued setter covers more fields than the numeric one, including the buffers and
    /// lists. Numbers are converted through StringOps helpers and lists through ResolveObject.
    /// Buffers use a direct cast, so a value of any other type throws.
    /// </summary>
    public override object __nded4f19be9a3bc56d01cb514(string name, int id, object value, bool flag) {
        switch (id) {
        case 1823963354:
            Scale = (double)StringOps.ahgo(value);
            return value;
        case 4393399:
            Name = StringOps.ahhb(value);
            return value;
        case 1481797016:
            ScaledValues = (DynamicArray<double>)DynamicArray<object>.ResolveObject<double>((IDynamicObject)value);
            return value;
        case 1531038684:
            IndexValues = (DynamicArray<double>)DynamicArray<object>.ResolveObject<double>((IDynamicObject)value);
            return value;
        case 1287874223:
            StyleRecords = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)value);
            return value;
        case 1836185436:
            NodeIndex = StringOps.ahgp(value);
            return value;
        case 153755406:
            EntryIndex = StringOps.ahgp(value);
            return value;
        case 366143010:
            StylesBuffer = (TextAccumulator)value;
            return value;
        case 1711229592:
            RowIndex = StringOps.ahgp(value);
            return value;
        case 1264316848:
            SectionIndex = StringOps.ahgp(value);
            return value;
        case 2123518136:
            Definitions = (DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)value);
            return value;
        case 1136675985:
            MembersBuffer = (TextAccumulator)value;
            return value;
        case 1269757209:
            RowsBuffer = (TextAccumulator)value;
            return value;
        case 533096692:
            SectionsBuffer = (TextAccumulator)value;
            return value;
        default:
            return base.__nded4f19be9a3bc56d01cb514(name, id, value, flag);
        }
    }
    /// <summary>
    /// Field ids return the current value. Method ids return a TargetMethodBinding that carries
    /// this writer, a decoded name and the same id, which Invoke's switch later dispatches on.
    /// </summary>
    public override object GetFlags(string name, int id, bool first, bool second, bool third) {
        switch (id) {
        case 4393399:
            return Name;
        case 153755406:
            return EntryIndex;
        case 267728085:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579406820), 267728085);
        case 366143010:
            return StylesBuffer;
        case 402188389:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579403935), 402188389);
        case 422506084:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579403940), 422506084);
        case 520614521:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579406685), 520614521);
        case 431579994:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579398081), 431579994);
        case 533096692:
            return SectionsBuffer;
        case 1177442722:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579397343), 1177442722);
        case 691785358:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579406672), 691785358);
        case 893076954:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579406605), 893076954);
        case 562162048:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579406616), 562162048);
        case 824966679:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579406638), 824966679);
        case 563302347:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579406723), 563302347);
        case 602004253:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579406761), 602004253);
        case 649581134:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579397939), 649581134);
        case 918963578:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579421913), 918963578);
        case 1136675985:
            return MembersBuffer;
        case 1971128510:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579406668), 1971128510);
        case 1756383582:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579424969), 1756383582);
        case 2081071746:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579446575), 2081071746);
        case 2125431767:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579406717), 2125431767);
        case 1823963354:
            return Scale;
        case 1954212302:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579394334), 1954212302);
        case 2081736723:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579406643), 2081736723);
        case 2021270086:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579406808), 2021270086);
        case 1744188876:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579406833), 1744188876);
        case 2058394404:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579406783), 2058394404);
        case 2062080494:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579436870), 2062080494);
        case 1481797016:
            return ScaledValues;
        case 1531038684:
            return IndexValues;
        case 1287874223:
            return StyleRecords;
        case 2050274647:
            return new TargetMethodBinding(this, StringDecoder2.GetString(1579406415), 2050274647);
        case 1836185436:
            return NodeIndex;
        case 1711229592:
            return RowIndex;
        case 1264316848:
            return SectionIndex;
        case 2123518136:
            return Definitions;
        case 1269757209:
            return RowsBuffer;
        default:
            return base.GetFlags(name, id, first, second, third);
        }
    }
    /// <summary>
    /// Only the five numeric fields are readable here; any other id goes to the base class.
    /// </summary>
    public override double GetNumberWithFlags(string name, int id, bool first, bool second) {
        switch (id) {
        case 153755406:
            return EntryIndex;
        case 1264316848:
            return SectionIndex;
        case 1823963354:
            return Scale;
        case 1836185436:
            return NodeIndex;
        case 1711229592:
            return RowIndex;
        default:
            return base.GetNumberWithFlags(name, id, first, second);
        }
    }
    /// <summary>
    /// Uses the same ids as the bindings from GetFlags. Arguments are converted through the
    /// StringOps helpers or casts, and methods that return nothing give null. An args array shorter
    /// than the call expects throws when it is indexed.
    /// </summary>
    public override object Invoke(string name, int id, object[] args) {
        switch (id) {
        case 267728085:
            return FormatReference(StringOps.ahhb(args[0]), StringOps.ahhb(args[1]), StringOps.ahhb(args[2]));
        case 402188389:
            return GetOrAddIndex((double)StringOps.ahgo(args[0]));
        case 422506084:
            return GetStyleIndex(args[0]);
        case 431579994:
            return SetName(args[0]);
        case 520614521:
            WriteRow((double)StringOps.ahgo(args[0]));
            return null;
        case 562162048:
            return FormatOptional(args[0]);
        case 691785358:
            WriteFlaggedMembers((DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)args[0]));
            return null;
        case 893076954:
            return GetValueIndex((double)StringOps.ahgo(args[0]));
        case 824966679:
            return FormatModifier(args[0]);
        case 563302347:
            return BuildDescription(args[0]);
        case 602004253:
            WriteFooter();
            return null;
        case 649581134:
            return GetName();
        case 1177442722:
            return BuildReport();
        case 1971128510:
            return BeginSection();
        case 1756383582:
            WriteMember((WordBox)args[0], StringOps.ahhg(args[1]), args[2]);
            return null;
        case 2081071746:
            WriteMembers((DynamicArray<object>)DynamicArray<object>.ResolveObject<object>((IDynamicObject)args[0]), StringOps.ahhg(args[1]), args[2]);
            return null;
        case 2125431767:
            WriteScaledValue((double)StringOps.ahgo(args[0]));
            return null;
        case 1954212302:
            WriteEntry(args[0]);
            return null;
        case 2081736723:
            return FormatTypeName(args[0]);
        case 2021270086:
            return FormatSignature(args[0]);
        case 1744188876:
            return ExtractCode(StringOps.ahhb(args[0]));
        case 2058394404:
            WriteIndexHeader(StringOps.ahgp(args[0]), StringOps.ahgp(args[1]));
            return null;
        case 918963578:
            AddDefinition((Glyph2)args[0]);
            return null;
        case 2062080494:
            return GetDefinitions();
        case 2050274647:
            WriteNode((Glyph2)args[0]);
            return null;
        default:
            return base.Invoke(name, id, args);
        }
    }
    /// <summary>
    /// Appends this class's fourteen decoded names before handing the list to the base class, so
    /// its own names come first.
    /// </summary>
    public override void SetHandler(DynamicArray<string> names) {
        names.Add(StringDecoder2.GetString(1579396102));
        names.Add(StringDecoder2.GetString(1581156906));
        names.Add(StringDecoder2.GetString(1579406427));
        names.Add(StringDecoder2.GetString(1579406436));
        names.Add(StringDecoder2.GetString(1579406452));
        names.Add(StringDecoder2.GetString(1579406343));
        names.Add(StringDecoder2.GetString(1579406381));
        names.Add(StringDecoder2.GetString(1580713471));
        names.Add(StringDecoder2.GetString(1580460870));
        names.Add(StringDecoder2.GetString(1579406395));
        names.Add(StringDecoder2.GetString(1580461200));
        names.Add(StringDecoder2.GetString(1580460925));
        names.Add(StringDecoder2.GetString(1580449770));
        names.Add(StringDecoder2.GetString(1579406538));
        base.SetHandler(names);
    }
}
