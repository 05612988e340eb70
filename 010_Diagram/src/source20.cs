/// <summary>
/// Collects helpers for loading and saving diagram data. A style processor links four group names
/// to handler pairs, then reads or writes the style's enable and hide cells by name.
/// FormulaRecordReader works on one byte buffer: its constructor builds a formula table,
/// ProcessMode runs OnBeginRead, builds a context by climbing the parent chain, parses formulas and
/// calls OnEndRead, and subclasses use the typed ReadValue helpers in between. PayloadExtractor
/// checks a fixed header and returns its trailing payload, PageMetrics reads bounds and device
/// sizes from a binary header, and CurveBuffer stores points tagged as moves or lines and measures
/// distance to them. BooleanValue turns other typed property values into a bool, and the rest are
/// small entries, an options holder, an attribute node and an exception.
/// </summary>
internal sealed class ShapeStyleProcessor : ElementBase {
    /// <summary>
    /// The style object behind every Apply method; reads and writes go through its EnableLineProps,
    /// EnableFillProps, EnableTextProps, HideForApply and Del members.
    /// </summary>
    private Aspose.Diagram.StyleProp styleProp;
    /// <summary>
    /// The base constructor calls styleProp.GetElementName() before the field is assigned, so a
    /// null styleProp throws here.
    /// </summary>
    public ShapeStyleProcessor(Aspose.Diagram.StyleProp styleProp, DisposableBase2 owner) : base(styleProp.GetElementName(), owner) {
        this.styleProp = styleProp;
    }
    /// <summary>
    /// Registers two MethodInvokers, each named by a string, under each of four group names. The
    /// same four group strings are compared in DispatchGroupNames and passed in ApplyGroupFlags, so
    /// renaming a group means changing all three places.
    /// </summary>
    protected override void RegisterPropertyGroups() {
        HandlerRegistry lineRegistry = GetHandlerRegistry();
        string lineGroup = StringTable.GetString2(-231455991);
        MethodInvoker[] lineHandlers = new MethodInvoker[2];
        lineHandlers[0] = new MethodInvoker(this, StringTable.GetString2(-231279426));
        lineHandlers[1] = new MethodInvoker(this, StringTable.GetString2(-231279781));
        lineRegistry.Register(lineGroup, lineHandlers);
        HandlerRegistry fillRegistry = GetHandlerRegistry();
        string fillGroup = StringTable.GetString2(-231455977);
        MethodInvoker[] fillHandlers = new MethodInvoker[2];
        fillHandlers[0] = new MethodInvoker(this, StringTable.GetString2(-231279488));
        fillHandlers[1] = new MethodInvoker(this, StringTable.GetString2(-231279811));
        fillRegistry.Register(fillGroup, fillHandlers);
        HandlerRegistry textRegistry = GetHandlerRegistry();
        string textGroup = StringTable.GetString2(-231455747);
        MethodInvoker[] textHandlers = new MethodInvoker[2];
        textHandlers[0] = new MethodInvoker(this, StringTable.GetString2(-231279766));
        textHandlers[1] = new MethodInvoker(this, StringTable.GetString2(-231279865));
        textRegistry.Register(textGroup, textHandlers);
        HandlerRegistry hideRegistry = GetHandlerRegistry();
        string hideGroup = StringTable.GetString2(-231455797);
        MethodInvoker[] hideHandlers = new MethodInvoker[2];
        hideHandlers[0] = new MethodInvoker(this, StringTable.GetString2(-231279796));
        hideHandlers[1] = new MethodInvoker(this, StringTable.GetString2(-231279639));
        hideRegistry.Register(hideGroup, hideHandlers);
    }
    /// <summary>
    /// Reads child elements one at a time into a shared token and sends each matching group name to
    /// its parameterless Apply method. Null or unknown names are skipped, and the loop stops only
    /// when ReadChild returns false.
    /// </summary>
    protected override void DispatchGroupNames() {
        TokenReader token = new TokenReader();
        while (GetReader().ReadChild(token, StringTable.GetString2(-231279442))) {
            string name;
            if ((name = token.GetName()) != null) {
                if (name == StringTable.GetString2(-231455991)) {
                    ApplyLineProperties();
                } else if (name == StringTable.GetString2(-231455977)) {
                    ApplyFillProperties();
                } else if (name == StringTable.GetString2(-231455747)) {
                    ApplyTextProperties();
                } else if (name == StringTable.GetString2(-231455797)) {
                    ApplyHideFlag();
                }
            }
        }
    }
    /// <summary>
    /// Handles all four groups by name, in the same order used in RegisterPropertyGroups, through
    /// the name-taking overloads.
    /// </summary>
    protected override void ApplyGroupFlags() {
        ApplyLineProperties(StringTable.GetString2(-231455991));
        ApplyFillProperties(StringTable.GetString2(-231455977));
        ApplyTextProperties(StringTable.GetString2(-231455747));
        ApplyHideFlag(StringTable.GetString2(-231455797));
    }
    protected override void LoadDelFlag() {
        // The current Del value goes to ReadAttribute together with the attribute name, and the
        // returned value replaces it.
        styleProp.Del = GetReader().ReadAttribute(StringTable.GetString2(-231419205), styleProp.Del);
    }
    protected override void SaveDelFlag() {
        GetWriter().WriteAttribute(StringTable.GetString2(-231419205), styleProp.Del);
    }
    /// <summary>
    /// The parameterless overloads serve DispatchGroupNames, which already sits on the matching
    /// child. The overloads taking a name serve ApplyGroupFlags.
    /// </summary>
    public void ApplyLineProperties() {
        this.ProcessCell(styleProp.EnableLineProps);
    }
    public void ApplyFillProperties() {
        this.ProcessCell(styleProp.EnableFillProps);
    }
    public void ApplyTextProperties() {
        this.ProcessCell(styleProp.EnableTextProps);
    }
    public void ApplyHideFlag() {
        this.ProcessCell(styleProp.HideForApply);
    }
    public void ApplyLineProperties(string name) {
        this.ProcessCell(name, styleProp.EnableLineProps);
    }
    public void ApplyFillProperties(string name) {
        this.ProcessCell(name, styleProp.EnableFillProps);
    }
    public void ApplyTextProperties(string name) {
        this.ProcessCell(name, styleProp.EnableTextProps);
    }
    public void ApplyHideFlag(string name) {
        this.ProcessCell(name, styleProp.HideForApply);
    }
}
/// <summary>
/// A point in a geometry path. Its source index and name are fixed at construction, while its
/// location and selection flag can change. Apply dispatches to the visitor by calling Enter with
/// this instance.
/// </summary>
internal sealed class ControlPoint2 : GeometrySegment {
    private bool selected;
    private readonly int sourceIndex;
    private readonly string sourceName;
    /// <summary>
    /// The Empty initializer is always overwritten by the constructor.
    /// </summary>
    private System.Drawing.PointF location = System.Drawing.PointF.Empty;
    public ControlPoint2(System.Drawing.PointF location, int sourceIndex, string sourceName) {
        this.location = location;
        this.sourceIndex = sourceIndex;
        this.sourceName = sourceName;
    }
    public override void Apply(NodeVisitor visitor) {
        visitor.Enter(this);
    }
    public System.Drawing.PointF GetLocation() {
        return location;
    }
    public void SetLocation(System.Drawing.PointF value) {
        location = value;
    }
    public int GetSourceIndex() {
        return sourceIndex;
    }
    public string GetSourceName() {
        return sourceName;
    }
    public bool IsSelected() {
        return selected;
    }
    public void SetSelected(bool value) {
        selected = value;
    }
}
/// <summary>
/// A collection of TextFlow items. RemoveShape works directly on the inner list.
/// </summary>
internal sealed class ShapeCollection2 : Aspose.Diagram.Collection<TextFlow> {
    internal ShapeCollection2() {
    }
    internal void RemoveShape(TextFlow item) {
        InnerList.Remove(item);
    }
}
/// <summary>
/// Reads one binary cell record from a shared buffer. Offsets passed to the helpers are absolute
/// indexes into that buffer. Execute, or ProcessMode with ResolveFormulas, must run first so that
/// the conversion context exists before any formula-dependent helper is called.
/// </summary>
internal abstract class FormulaRecordReader : Operation {
    private byte[] data;
    private ParentContext parentContext;
    private int startOffset;
    /// <summary>
    /// Cursor shared by ReadStringField and the recursive ReadFormulaRecords; it keeps its value
    /// between calls.
    /// </summary>
    private int position;
    /// <summary>
    /// Private and only ever set to true, so after one formula is found, later ReadFormulaRecords
    /// calls on this instance stop at their first record that does not match.
    /// </summary>
    private bool formulaFound;
    private CellFormulaTable cellTable;
    private LocalizedNameCollection nameCollection;
    private DocumentContext2 documentContext;
    /// <summary>
    /// Null until BuildConversionContext runs, so GetShapeState and GetMasterShape rely on the
    /// formula stage having run.
    /// </summary>
    private ConversionContext shapeState;
    private string formulaText = string.Empty;
    /// <summary>
    /// CreateCellTable reads documentContext, data and startOffset, so those fields must be
    /// assigned before it is called at the end.
    /// </summary>
    public FormulaRecordReader(DocumentContext2 documentContext, byte[] data, ParentContext parentContext, int startOffset, LocalizedNameCollection nameCollection) {
        this.documentContext = documentContext;
        this.data = data;
        this.parentContext = parentContext;
        this.startOffset = startOffset;
        this.nameCollection = nameCollection;
        CreateCellTable();
    }
    /// <summary>
    /// Without a name collection, name-index lookups in the string ReadValue overloads leave the
    /// value unchanged.
    /// </summary>
    public FormulaRecordReader(DocumentContext2 documentContext, byte[] data, ParentContext parentContext, int startOffset) : this(documentContext, data, parentContext, startOffset, null) {
    }
    public override void Execute() {
        ProcessMode(ExecutionMode.All);
    }
    /// <summary>
    /// ReadRecords calls only OnBeginRead, and ResolveFormulas runs only the formula stage. Any
    /// other mode does both. In that case the formula stage is skipped when the table is empty, so
    /// OnEndRead is not called. The stage always builds the context before ParseAll, because the
    /// operand decoder is reset with it.
    /// </summary>
    public void ProcessMode(ExecutionMode mode) {
        try {
            if (mode == ExecutionMode.ReadRecords) {
                OnBeginRead();
            } else if (mode == ExecutionMode.ResolveFormulas) {
                if (cellTable.Count >= 0) {
                    BuildConversionContext();
                    cellTable.ParseAll();
                    OnEndRead();
                }
            } else {
                OnBeginRead();
                if (cellTable.Count > 0) {
                    BuildConversionContext();
                    cellTable.ParseAll();
                    OnEndRead();
                }
            }
        } catch (System.Exception ex) {
            // Every exception is rethrown as a diagram error. The message holds the parent's name
            // and type name, then a separator and the original message; the original exception
            // object is not passed on.
            string format = StringTable.GetString2(-231421885);
            string[] args = new string[2];
            args[0] = parentContext.GetName();
            args[1] = parentContext.GetTypeName();
            DiagramErrors.ThrowDiagramError(LocalizedStrings.LookupFormat(format, args) + StringTable.GetString2(-231421870) + ex.Message);
        }
    }
    protected CellFormulaTable GetCellTable() {
        return cellTable;
    }
    protected byte[] GetData() {
        return data;
    }
    protected ConversionContext GetShapeState() {
        return shapeState;
    }
    /// <summary>
    /// Returns null when no shape holder was found in the parent chain. It throws if the context
    /// has not been built yet.
    /// </summary>
    protected Aspose.Diagram.Shape GetMasterShape() {
        if (GetShapeState().GetShape() != null) {
            return GetShapeState().GetShape().MasterShape;
        }
        return null;
    }
    [ConditionalWrite(true)]
    protected virtual void OnBeginRead() {
    }
    [ConditionalWrite(true)]
    protected virtual void OnEndRead() {
    }
    /// <summary>
    /// Hook called by ScanSubRecords with a fresh copy of each record whose type byte is 3.
    /// </summary>
    protected virtual void OnSubRecord(byte[] record) {
    }
    /// <summary>
    /// Reads an 8-byte double and replaces NaN with double.MinValue. BOOL units are rounded with
    /// Math.Round's default to-even rule, so 0.6 becomes 1 and 0.5 becomes 0.
    /// </summary>
    protected void ReadValue(Aspose.Diagram.DoubleValue value, int offset) {
        value.Value = BinaryConverter.ReadDoubleValue(GetData(), offset);
        value.Value = double.IsNaN(value.Value) ? double.MinValue : value.Value;
        if (value.UnitFormula.Unit == Aspose.Diagram.MeasureConst.BOOL) {
            value.Value = System.Math.Round(value.Value, 0);
        }
    }
    /// <summary>
    /// Stores the number as text. BOOL units are rounded and formatted with the current culture's
    /// ToString, and all other units use invariant formatting. Unlike the DoubleValue overload, NaN
    /// is not replaced.
    /// </summary>
    protected void ReadValue(Aspose.Diagram.Value value, int offset) {
        if (value.Ufev.Unit == Aspose.Diagram.MeasureConst.BOOL) {
            value.Val = System.Math.Round(BinaryConverter.ReadDoubleValue(GetData(), offset), 0).ToString();
            return;
        }
        value.Val = DiagramValueConverter.FormatInvariantNumber(BinaryConverter.ReadDoubleValue(GetData(), offset));
    }
    protected void ReadValue(Aspose.Diagram.BoolValue value, int offset) {
        // One byte: zero gives False and any other value gives True.
        value.Value = GetData()[offset] == 0 ? Aspose.Diagram.BOOL.False : Aspose.Diagram.BOOL.True;
    }
    protected void ReadValue(Aspose.Diagram.ColorValue value, int offset) {
        value.Value = BinaryConverter.ReadColorHtml(GetData(), offset);
    }
    protected void ReadValue(Aspose.Diagram.IntValue value, int offset) {
        value.Value = BinaryConverter.ReadInt32(GetData(), offset);
    }
    protected void ReadValue(Aspose.Diagram.DateValue value, int offset) {
        value.Value = BinaryConverter.ReadOADate(GetData(), offset);
    }
    /// <summary>
    /// Reads a 16-bit integer. For the DoubleValue overload the short is widened to double, so a
    /// stored 300 becomes 300.0.
    /// </summary>
    protected void ReadSizedValue(Aspose.Diagram.IntValue value, int offset) {
        value.Value = BinaryConverter.ReadInt16(GetData(), offset);
    }
    protected void ReadSizedValue(Aspose.Diagram.DoubleValue value, int offset) {
        value.Value = BinaryConverter.ReadInt16(GetData(), offset);
    }
    /// <summary>
    /// Reads one unsigned byte, so the result is always between 0 and 255.
    /// </summary>
    protected void ReadRawValue(Aspose.Diagram.IntValue value, int offset) {
        value.Value = GetData()[offset];
    }
    protected void ReadRawValue(Aspose.Diagram.DoubleValue value, int offset) {
        value.Value = GetData()[offset];
    }
    /// <summary>
    /// Files of version 5 or lower store the name index in 16 bits, newer ones in 32. Index -3
    /// takes the parsed formula text at formulaIndex, and if no parser exists the value is left
    /// untouched. Indexes -2 and -4 set fixed formula strings. Any other index is looked up in the
    /// name collection when one was given.
    /// </summary>
    protected void ReadValue(Aspose.Diagram.Str2Value value, int offset, int formulaIndex) {
        int nameIndex;
        if (documentContext.GetVersion() <= 5) {
            nameIndex = BinaryConverter.ReadInt16(GetData(), offset);
        } else {
            nameIndex = BinaryConverter.ReadInt32(GetData(), offset);
        }
        if (nameIndex == -3) {
            FormulaParser2 parser = GetCellTable().GetFormula(formulaIndex);
            if (parser != null) {
                value.Value = parser.GetText();
                return;
            }
        } else {
            if (nameIndex == -2) {
                value.Ufev.F = StringTable.GetString2(-231420791);
                return;
            }
            if (nameIndex == -4) {
                value.Ufev.F = StringTable.GetString2(-231421910);
                return;
            }
            if (nameCollection != null) {
                value.Value = nameCollection.FindName(nameIndex);
            }
        }
    }
    /// <summary>
    /// Layout: 2 skipped bytes, an int32 point count, then count pairs of 8-byte doubles. Each
    /// coordinate is followed by a separator, trailing commas are trimmed, and a closing string is
    /// appended. With offset 0 and count 2, doubles sit at bytes 6, 14, 22 and 30.
    /// </summary>
    protected void ReadValue(Aspose.Diagram.StrValue value, int offset) {
        string text = StringTable.GetString2(-231421893);
        int cursor = offset + 2;
        int index;
        char[] trimChars;
        int pointCount = BinaryConverter.ReadInt32(GetData(), cursor);
        cursor += 4;
        // Each point needs 16 bytes. With a 37-byte buffer and cursor 6, (37-6)/16 is 1, so a
        // count of 2 is rejected before any read.
        if (pointCount < 0 || pointCount > (GetData().Length - cursor) / 16) {
            throw new System.ArgumentOutOfRangeException();
        }
        for (index = 0; index < pointCount * 2; index++) {
            double coordinate = BinaryConverter.ReadDoubleValue(GetData(), cursor);
            cursor += 8;
            text = text + DataConversionHelper.DoubleToInvariantString(coordinate) + StringTable.GetString2(-231421945);
        }
        string untrimmed = text;
        trimChars = new char[1];
        trimChars[0] = ',';
        text = untrimmed.TrimEnd(trimChars);
        text += StringTable.GetString2(-231417482);
        value.Value = text;
    }
    /// <summary>
    /// The byte just before cursor chooses the mode: 32 enables stopping at a space, and 98 returns
    /// an empty string. consumed starts at 7 and grows by 8 for the leading double. The first entry
    /// that is not a space then adds a one-time 8-byte header: a 16-bit code, the bytes at +2 and
    /// +3, and 4 skipped bytes. Every entry ends with one double.
    /// </summary>
    protected string BuildFormulaText(string prefix, int recordLength, int cursor) {
        int consumed;
        string text = prefix;
        consumed = 7;
        double number;
        int headerCount;
        bool reachedSpace = false;
        bool spaceTerminated = false;
        if (GetData()[cursor - 1] == 32) {
            spaceTerminated = true;
        } else if (GetData()[cursor - 1] == 98) {
            return string.Empty;
        }
        number = BinaryConverter.ReadDoubleValue(GetData(), cursor);
        // A leading value that is positive but below 1e-11 gives an empty result.
        if (number > 0d && number < 1e-11) {
            return string.Empty;
        }
        cursor += 8;
        consumed += 8;
        text = text + DataConversionHelper.DoubleToInvariantString(number) + StringTable.GetString2(-231421945);
        headerCount = 0;
        // Example with recordLength 31: consumed is 15 after the leading double, so the loop runs
        // once (header 8, double 8) and ends at 31. The result is prefix, number, code, byte,
        // byte, number, each followed by a separator.
        while (consumed < recordLength - 1) {
            // In space mode a 32 byte is skipped and a double is still read after it. The next
            // entry that is not a space then ends the loop.
            if (GetData()[cursor] == 32 && spaceTerminated) {
                reachedSpace = true;
                cursor++;
                consumed++;
            } else {
                if (reachedSpace) {
                    break;
                }
                if (headerCount == 0) {
                    int code = BinaryConverter.ReadInt16(GetData(), cursor);
                    cursor += 2;
                    consumed += 2;
                    text = text + DataConversionHelper.Int32ToInvariantString(code) + StringTable.GetString2(-231421945);
                    text = text + DataConversionHelper.ByteToInvariantString(GetData()[cursor]) + StringTable.GetString2(-231421945);
                    cursor++;
                    consumed++;
                    text = text + DataConversionHelper.ByteToInvariantString(GetData()[cursor]) + StringTable.GetString2(-231421945);
                    cursor += 5;
                    consumed += 5;
                    headerCount++;
                }
            }
            number = BinaryConverter.ReadDoubleValue(GetData(), cursor);
            cursor += 8;
            consumed += 8;
            text = text + DataConversionHelper.DoubleToInvariantString(number) + StringTable.GetString2(-231421945);
        }
        return text;
    }
    /// <summary>
    /// position sits just after a record's 4-byte length. A 6 at position+1 marks a formula: the
    /// cursor moves 3 ahead so the byte at position+2 becomes BuildFormulaText's mode byte, then it
    /// steps back 4 and records the find. Otherwise position += recordLength-4 reaches the next
    /// record's length field, which is read before recursing. Recursion depth grows by one for each
    /// skipped record.
    /// </summary>
    protected void ReadFormulaRecords(string prefix, int recordLength) {
        formulaText = prefix;
        while (position < GetData().Length - 1) {
            if (GetData()[position + 1] == 6) {
                position += 3;
                formulaText = BuildFormulaText(formulaText, recordLength, position);
                position -= 4;
                formulaFound = true;
                return;
            }
            if (formulaFound) {
                break;
            }
            // A length below 4 would move the cursor backwards or leave it in place, so the scan
            // stops.
            if (recordLength < 4) {
                break;
            }
            position += recordLength - 4;
            recordLength = BinaryConverter.ReadInt32(GetData(), position);
            position += 4;
            ReadFormulaRecords(formulaText, recordLength);
        }
    }
    /// <summary>
    /// The first record length sits at offset+10 and records start at offset+14. The collected text
    /// has trailing commas trimmed, and the closing string is added only when something is left.
    /// </summary>
    protected void ReadStringField(Aspose.Diagram.StrValue value, int offset) {
        string text = StringTable.GetString2(-231421921);
        int cursor = offset + 10;
        int recordLength = BinaryConverter.ReadInt32(GetData(), cursor);
        cursor += 4;
        position = cursor;
        ReadFormulaRecords(text, recordLength);
        string collected = formulaText;
        char[] trimChars = new char[1];
        trimChars[0] = ',';
        text = collected.TrimEnd(trimChars);
        if (text.Length > 0) {
            text += StringTable.GetString2(-231417482);
        }
        value.Value = text;
    }
    /// <summary>
    /// Same index rules as the Str2Value overload, but the index is always read as 32 bits and the
    /// fixed strings go to Ufe instead of Ufev.
    /// </summary>
    protected void ReadValue(Aspose.Diagram.StrValue value, int offset, int formulaIndex) {
        int nameIndex = BinaryConverter.ReadInt32(GetData(), offset);
        if (nameIndex == -3) {
            FormulaParser2 parser = GetCellTable().GetFormula(formulaIndex);
            if (parser != null) {
                value.Value = parser.GetText();
                return;
            }
        } else {
            if (nameIndex == -2) {
                value.Ufe.F = StringTable.GetString2(-231420791);
                return;
            }
            if (nameIndex == -4) {
                value.Ufe.F = StringTable.GetString2(-231421910);
                return;
            }
            if (nameCollection != null) {
                value.Value = nameCollection.FindName(nameIndex);
            }
        }
    }
    /// <summary>
    /// The single byte at offset is cast directly to the unit enum without a range check.
    /// </summary>
    protected void ReadValue(Aspose.Diagram.UnitFormulaErr unit, int offset) {
        unit.Unit = (Aspose.Diagram.MeasureConst)GetData()[offset];
    }
    protected void ReadValue(Aspose.Diagram.UnitFormulaErrV unit, int offset) {
        unit.Unit = (Aspose.Diagram.MeasureConst)GetData()[offset];
    }
    /// <summary>
    /// Acts only when the mask bits are clear in flags, so flags 5 with mask 2 resolves and flags 5
    /// with mask 4 does nothing. A non-empty parser attaches itself to the target and sets F only
    /// when its result is non-empty. With no parser, F falls back to one of two fixed strings
    /// depending on the inherited formula. An empty parser leaves the target unchanged.
    /// </summary>
    protected void ResolveUnitFormula(Aspose.Diagram.UnitFormulaErr target, Aspose.Diagram.UnitFormulaErr inherited, int formulaIndex, int flags, int mask) {
        if ((flags & mask) == 0) {
            FormulaParser2 parser = GetCellTable().GetFormula(formulaIndex);
            if (parser != null && !parser.IsEmpty()) {
                string result = parser.Evaluate();
                if (result.Length > 0) {
                    target.F = result;
                }
                target.SetParsedFormula((FormulaBase2)parser);
            }
            if (parser == null) {
                if (inherited != null && inherited.F != StringTable.GetString2(-231421910)) {
                    target.F = StringTable.GetString2(-231420791);
                    return;
                }
                target.F = StringTable.GetString2(-231421910);
            }
        }
    }
    protected void ResolveUnitFormula(Aspose.Diagram.UnitFormulaErrV target, Aspose.Diagram.UnitFormulaErrV inherited, int formulaIndex, int flags, int mask) {
        // The cast compiles because UnitFormulaErrV derives from UnitFormulaErr, so both overloads
        // share one rule set.
        ResolveUnitFormula((Aspose.Diagram.UnitFormulaErr)target, inherited, formulaIndex, flags, mask);
    }
    /// <summary>
    /// Unlike ResolveUnitFormula, this ignores flags and assigns the evaluated text even when it is
    /// empty.
    /// </summary>
    protected void ResolveUnitReference(Aspose.Diagram.UnitFormulaErr target, int formulaIndex) {
        FormulaParser2 parser = GetCellTable().GetFormula(formulaIndex);
        if (parser != null && !parser.IsEmpty()) {
            target.F = parser.Evaluate();
            target.SetParsedFormula((FormulaBase2)parser);
        }
    }
    protected void ResolveUnitReference(Aspose.Diagram.UnitFormulaErrV target, int formulaIndex) {
        FormulaParser2 parser = GetCellTable().GetFormula(formulaIndex);
        if (parser != null && !parser.IsEmpty()) {
            target.F = parser.Evaluate();
            target.SetParsedFormula((FormulaBase2)parser);
        }
    }
    private void CreateCellTable() {
        OperandDecoder decoder = documentContext.GetOperandDecoder();
        // The table covers the buffer from startOffset and uses the document version when
        // decoding.
        cellTable = new CellFormulaTable(decoder, GetData(), startOffset, documentContext.GetVersion());
    }
    /// <summary>
    /// Each record starts with a 32-bit length that includes the header, and its type byte is at
    /// index 4. Scanning stops at the first length that is 6 or less, larger than the buffer
    /// allows, or running past the end. With startOffset 10 and length 20, bytes 10 to 29 are
    /// copied and the next record starts at 30. Lengths above 6 always move the cursor forward, so
    /// the loop ends.
    /// </summary>
    protected void ScanSubRecords() {
        int cursor = startOffset;
        while (cursor <= GetData().Length - 4) {
            int length = BinaryConverter.ReadInt32(GetData(), cursor);
            if (length > GetData().Length - 4) {
                return;
            }
            if (length <= 6 || length + cursor > GetData().Length) {
                return;
            }
            byte[] record = new byte[length];
            System.Array.Copy(GetData(), cursor, record, 0, length);
            byte recordType = record[4];
            if (recordType == 3) {
                OnSubRecord(record);
            }
            cursor += length;
        }
    }
    /// <summary>
    /// The diagram starts as the document's one and can be replaced by a diagram holder found while
    /// climbing. At most 21 ancestors are examined (depth 0 to 20). The nearest shape holder wins
    /// because of the null check, while page sheet, diagram and style sheet holders farther up
    /// overwrite nearer ones. The decoder is reset last, so it sees the finished context.
    /// </summary>
    private void BuildConversionContext() {
        shapeState = new ConversionContext();
        GetShapeState().SetDiagram(documentContext.GetDiagram());
        int depth = 0;
        ParentContext current = parentContext;
        while (current != null) {
            if (depth > 20) {
                break;
            }
            if (current is Aspose.Diagram.Shape.ShapeHolder && GetShapeState().GetShape() == null) {
                GetShapeState().SetShape((current as Aspose.Diagram.Shape.ShapeHolder).GetShape());
            }
            if (current is Aspose.Diagram.PageSheet.PageSheetHolder) {
                GetShapeState().SetPageSheet((current as Aspose.Diagram.PageSheet.PageSheetHolder).GetPageSheet());
            }
            if (current is Aspose.Diagram.Diagram.DiagramHolder) {
                GetShapeState().SetDiagram((current as Aspose.Diagram.Diagram.DiagramHolder).GetDiagram());
            }
            if (current is Aspose.Diagram.StyleSheet.StyleSheetHolder) {
                GetShapeState().SetStyleSheet((current as Aspose.Diagram.StyleSheet.StyleSheetHolder).GetStyleSheet());
            }
            current = current.GetParent();
            depth++;
        }
        documentContext.GetOperandDecoder().Reset(GetShapeState());
    }
}
internal sealed class RecordTokenEntry : LabeledIntToken {
    public RecordTokenEntry() : base(3, StringTable.GetString2(-231465022), 1073741924) {
    }
}
internal sealed class BinaryAttributeEntry : TextNodeBase {
    public BinaryAttributeEntry() : base(1, StringTable.GetString2(-231447637), 16398) {
    }
    protected override byte GetOpacity() {
        return 122;
    }
}
/// <summary>
/// autoDetectEncoding stays true until SetEncoding is called, which turns it off for good; no
/// member here turns it back on.
/// </summary>
internal sealed class DiagramLoadOptions : Aspose.Diagram.LoadOptions {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal bool autoDetectEncoding = true;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal System.Text.Encoding encoding = System.Text.Encoding.Default;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private Aspose.Diagram.Saving.IStreamProvider streamProvider = new DefaultStreamProvider();
    public DiagramLoadOptions() {
    }
    public System.Text.Encoding GetEncoding() {
        return encoding;
    }
    public void SetEncoding(System.Text.Encoding value) {
        encoding = value;
        autoDetectEncoding = false;
    }
    public Aspose.Diagram.Saving.IStreamProvider GetStreamProvider() {
        return streamProvider;
    }
    public void SetStreamProvider(Aspose.Diagram.Saving.IStreamProvider value) {
        streamProvider = value;
    }
}
internal sealed class TextNodeEntry : TextNodeBase {
    public TextNodeEntry() : base(1, StringTable.GetString2(-231453831), 16404) {
    }
}
internal sealed class PayloadExtractor {
    public PayloadExtractor() {
    }
    /// <summary>
    /// Returns null on any layout mismatch. Input shorter than a field makes BinaryReader throw
    /// EndOfStreamException. Every skip relies on the fixed header layout, so one wrong offset
    /// moves all later reads out of place.
    /// </summary>
    public static byte[] ExtractPayload(byte[] data) {
        if (data == null || data.Length == 0) {
            return null;
        }
        using (System.IO.MemoryStream stream = new System.IO.MemoryStream(data)) {
            using (System.IO.BinaryReader reader = new System.IO.BinaryReader(stream)) {
                int totalSize = reader.ReadInt32();
                // The first int32 must equal the whole buffer length, so extra or missing trailing
                // bytes reject the input.
                if (totalSize != reader.BaseStream.Length) {
                    return null;
                }
                int payloadSize = reader.ReadInt32();
                PayloadVersion version = GetVersion(reader.ReadInt32());
                if (version == PayloadVersion.Unknown) {
                    return null;
                }
                int flags = reader.ReadInt32();
                reader.BaseStream.Position += 18L;
                short magic = reader.ReadInt16();
                if (magic != 20556) {
                    return null;
                }
                reader.BaseStream.Position += 46L;
                // Four length-prefixed names follow. The first three are each followed by 2 extra
                // bytes, and the last is not.
                short familyNameSize = reader.ReadInt16();
                reader.BaseStream.Position += familyNameSize + 2;
                short styleNameSize = reader.ReadInt16();
                reader.BaseStream.Position += styleNameSize + 2;
                short versionNameSize = reader.ReadInt16();
                reader.BaseStream.Position += versionNameSize + 2;
                short fullNameSize = reader.ReadInt16();
                reader.BaseStream.Position += fullNameSize;
                // Version2 adds a 2-byte gap and a sized string. Version3 adds a further 10-byte
                // gap, a sized block, a 4-byte gap and an int32-sized block.
                if (version == PayloadVersion.Version2 || version == PayloadVersion.Version3) {
                    reader.BaseStream.Position += 2L;
                    short rootStringSize = reader.ReadInt16();
                    reader.BaseStream.Position += rootStringSize;
                    if (version == PayloadVersion.Version3) {
                        reader.BaseStream.Position += 10L;
                        short signatureSize = reader.ReadInt16();
                        reader.BaseStream.Position += signatureSize;
                        reader.BaseStream.Position += 4L;
                        int extraDataSize = reader.ReadInt32();
                        reader.BaseStream.Position += extraDataSize;
                    }
                }
                // The payload must end exactly at the end of the stream. With length 200, position
                // 150 and payloadSize 50 it passes, and payloadSize 49 returns null.
                if (reader.BaseStream.Position + payloadSize != reader.BaseStream.Length) {
                    return null;
                }
                if (BitUtilities.HasBits(flags, 4)) {
                    return null;
                }
                byte[] payload = reader.ReadBytes(payloadSize);
                // When the flag bit is set, the bytes are decoded in place before being returned.
                if (BitUtilities.HasBits(flags, 268435456)) {
                    XorDecode(payload);
                }
                return payload;
            }
        }
    }
    /// <summary>
    /// Only three version codes are recognised. Any other code gives Unknown, which makes
    /// ExtractPayload return null.
    /// </summary>
    private static PayloadVersion GetVersion(int value) {
        switch (value) {
        case 65536:
            return PayloadVersion.Version1;
        case 131073:
            return PayloadVersion.Version2;
        case 131074:
            return PayloadVersion.Version3;
        default:
            return PayloadVersion.Unknown;
        }
    }
    /// <summary>
    /// XOR with the same constant is its own inverse, so applying this twice gives back the
    /// original bytes.
    /// </summary>
    private static void XorDecode(byte[] payload) {
        for (int index = 0; index < payload.Length; index++) {
            payload[index] = (byte)(payload[index] ^ 80);
        }
    }
}
internal sealed class MathFunctionLibrary : ISampleReader {
    public MathFunctionLibrary() {
    }
    /// <summary>
    /// Ignores count and returns the tangent of args[0] in radians, so args must hold at least one
    /// element.
    /// </summary>
    public double ComputeWeightedSum(double[] args, int count) {
        return System.Math.Tan(args[0]);
    }
    /// <summary>
    /// Reports true only for exactly one argument.
    /// </summary>
    public bool HasSample(int count) {
        return count == 1;
    }
    public string GetFunctionName() {
        return StringTable.GetString2(-231281386);
    }
}
internal sealed class PageMetrics {
    private int deviceWidth;
    private int deviceHeight;
    private int millimetersWidth;
    private int millimetersHeight;
    private System.Drawing.Rectangle bounds = System.Drawing.Rectangle.Empty;
    private System.Drawing.Rectangle innerBounds = System.Drawing.Rectangle.Empty;
    internal PageMetrics() {
    }
    /// <summary>
    /// Skips one uint, reads the header size, then two rectangles given as left, top, right and
    /// bottom. After skipping fixed fields it reads two size pairs. The final jump is to the
    /// absolute position headerSize, so the header must begin at stream position 0.
    /// </summary>
    internal void ReadHeader(System.IO.BinaryReader reader) {
        reader.ReadUInt32();
        int left, top, right, bottom;
        uint headerSize = reader.ReadUInt32();
        left = reader.ReadInt32();
        top = reader.ReadInt32();
        right = reader.ReadInt32();
        bottom = reader.ReadInt32();
        bounds = System.Drawing.Rectangle.FromLTRB(left, top, right, bottom);
        left = reader.ReadInt32();
        top = reader.ReadInt32();
        right = reader.ReadInt32();
        bottom = reader.ReadInt32();
        innerBounds = System.Drawing.Rectangle.FromLTRB(left, top, right, bottom);
        reader.ReadUInt32();
        reader.ReadUInt32();
        reader.ReadUInt32();
        reader.ReadUInt32();
        reader.ReadUInt16();
        reader.ReadUInt16();
        reader.ReadUInt32();
        reader.ReadUInt32();
        reader.ReadUInt32();
        deviceWidth = reader.ReadInt32();
        deviceHeight = reader.ReadInt32();
        millimetersWidth = reader.ReadInt32();
        millimetersHeight = reader.ReadInt32();
        reader.BaseStream.Position = headerSize;
    }
    internal System.Drawing.Rectangle GetBounds() {
        return bounds;
    }
    internal System.Drawing.Rectangle GetInnerBounds() {
        return innerBounds;
    }
    /// <summary>
    /// All four inner-bounds values go through ToPixels, which uses the width ratio for both axes.
    /// </summary>
    internal System.Drawing.RectangleF GetBoundsF() {
        return new System.Drawing.RectangleF(ToPixels(innerBounds.X), ToPixels(innerBounds.Y), ToPixels(innerBounds.Width), ToPixels(innerBounds.Height));
    }
    /// <summary>
    /// Scales by deviceWidth / (millimetersWidth*100) and rounds. With deviceWidth 1920 and
    /// millimetersWidth 508, a value of 2540 gives 2540*1920/50800 = 96.
    /// </summary>
    private int ToPixels(float value) {
        return (int)System.Math.Round(value * deviceWidth / (millimetersWidth * 100f));
    }
    internal float GetWidthMm() {
        // The 25.4 literal makes the division floating point. With 1920 and 508, this is 1920 / 20
        // = 96.
        return (float)(deviceWidth / (millimetersWidth / 25.4));
    }
    internal float GetHeightMm() {
        return (float)(deviceHeight / (millimetersHeight / 25.4));
    }
}
internal sealed class ReservedSlot {
    public ReservedSlot() {
    }
}
internal sealed class PageSetupEntry : LabeledIntToken {
    public PageSetupEntry() : base(3, StringTable.GetString2(-231421051), 1073742050) {
    }
}
/// <summary>
/// An attribute-type tree node whose text lives in TextValue. nameIsDefault becomes false on the
/// first SetText and is kept by clones.
/// </summary>
internal sealed class PropertyNode : TreeNode2 {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    internal bool nameIsDefault = true;
    public PropertyNode(TreeNode2 parent) : base(parent, XmlNodeType.Attribute) {
    }
    public override string GetInnerText() {
        return TextValue;
    }
    public override void SetText(string value) {
        TextValue = value;
        nameIsDefault = false;
    }
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public override string XmlText {
        get {
            return TextValue;
        }
    }
    public override string SerializeToString() {
        return TextValue;
    }
    public override string GetText() {
        return TextValue;
    }
    public override void WriteContent(XmlStreamWriter writer) {
        // A null TextValue is written as an empty string, so the attribute is always emitted.
        writer.WriteQualifiedAttribute(Prefix, LocalName, null, TextValue == null ? string.Empty : TextValue);
    }
    /// <summary>
    /// Children are always copied deeply, whatever the value of deep. The clone is built with the
    /// same Parent reference as the original.
    /// </summary>
    public override TreeNode2 CloneNode(bool deep) {
        PropertyNode clone = new PropertyNode(Parent);
        clone.Prefix = Prefix;
        clone.LocalName = LocalName;
        clone.TextValue = TextValue;
        clone.PrettyPrint = PrettyPrint;
        clone.nameIsDefault = nameIsDefault;
        for (TreeNode2 child = GetFirstChild(); child != null; child = child.GetNextSibling()) {
            clone.AppendChild(child.CloneNode(true));
        }
        return clone;
    }
}
internal sealed class FontTableEntry : LabeledIntToken {
    public FontTableEntry() : base(2, StringTable.GetString2(-231465680), 1073742061) {
    }
}
internal sealed class ImageSectionEntry : TextNodeBase {
    public ImageSectionEntry() : base(0, StringTable.GetString2(-231434419), 16553) {
    }
    protected override byte GetOpacity() {
        return 122;
    }
}
internal sealed class ReaderException : System.Exception {
    public ReaderException() {
    }
    public ReaderException(string message) : base(message) {
    }
}
/// <summary>
/// Stores points with markers kept in two parallel arrays of equal length; the first count slots
/// are in use. Markers are compared by reference to the two shared sentinel objects. Point arrays
/// are stored as references, so a caller who changes an array after adding it changes the buffer
/// too.
/// </summary>
internal class CurveBuffer {
    private int count;
    private int dimension;
    private object[] markers = new object[2];
    private double tolerance = 1d;
    public CurveBuffer(int dimension) {
        if (dimension <= 0) {
            throw new System.ArgumentException(StringTable.GetString2(-231385528));
        }
        this.dimension = dimension;
        curves = new double[2][];
    }
    /// <summary>
    /// Plain objects used only for their identity; SetMarker accepts nothing else.
    /// </summary>
    internal static readonly object MoveToMarker = new object();
    internal static readonly object LineMarker = new object();
    private double[][] curves = new double[2][];
    public int GetDimension() {
        return dimension;
    }
    public double[][] GetCurves() {
        return curves;
    }
    public double GetTolerance() {
        return tolerance;
    }
    public void SetTolerance(double value) {
        tolerance = value;
    }
    /// <summary>
    /// There is no check against count, so an index past count but within capacity returns null.
    /// </summary>
    public double[] GetCurve(int index) {
        return curves[index];
    }
    /// <summary>
    /// Only replaces a slot that is already filled; a null slot throws, so this cannot append. The
    /// point must have at least dimension coordinates.
    /// </summary>
    public void SetCurve(int index, double[] point) {
        if (point == null) {
            throw new System.ArgumentException(StringTable.GetString2(-231415048));
        }
        if (point.Length < dimension) {
            throw new System.ArgumentException(StringTable.GetString2(-231385555));
        }
        if (curves[index] == null) {
            throw new System.IndexOutOfRangeException();
        }
        curves[index] = point;
    }
    public object GetMarker(int index) {
        if (markers[index] == null) {
            throw new System.IndexOutOfRangeException();
        }
        return markers[index];
    }
    /// <summary>
    /// The marker must be one of the two sentinels, the slot must already be filled, and slot 0
    /// must stay a move.
    /// </summary>
    public void SetMarker(int index, object marker) {
        if (marker != MoveToMarker && marker != LineMarker) {
            throw new System.ArgumentException(StringTable.GetString2(-231385590));
        }
        if (markers[index] == null) {
            throw new System.IndexOutOfRangeException();
        }
        if (index == 0 && marker != MoveToMarker) {
            throw new System.ArgumentException(StringTable.GetString2(-231385579));
        }
        markers[index] = marker;
    }
    public int GetCount() {
        return count;
    }
    /// <summary>
    /// Zero is always accepted. Any other value needs slot value-1 filled: with slots 0 to 4
    /// filled, SetCount(3) works and keeps slots 3 and 4 unused, while SetCount(6) throws.
    /// </summary>
    public void SetCount(int value) {
        if (value != 0 && curves[value - 1] == null) {
            throw new System.IndexOutOfRangeException();
        }
        count = value;
    }
    public int GetCapacity() {
        return curves.Length;
    }
    /// <summary>
    /// Grows to twice the current length, or to required if that is larger: length 2 with required
    /// 3 gives 4, and required 9 gives 9. Only the first count entries are copied, so slots left
    /// past count after a shrink are dropped.
    /// </summary>
    public void EnsureCapacity(int required) {
        if (curves.Length < required) {
            int curveIndex, markerIndex;
            int newSize = 2 * curves.Length;
            if (newSize < required) {
                newSize = required;
            }
            double[][] newCurves = new double[newSize][];
            for (curveIndex = 0; curveIndex < count; curveIndex++) {
                newCurves[curveIndex] = curves[curveIndex];
            }
            object[] newMarkers = new object[newSize];
            for (markerIndex = 0; markerIndex < count; markerIndex++) {
                newMarkers[markerIndex] = markers[markerIndex];
            }
            curves = newCurves;
            markers = newMarkers;
        }
    }
    /// <summary>
    /// Shrinks both arrays to exactly count. With count 0 they become empty, and the next add grows
    /// them to length 1, since twice 0 is below the required 1.
    /// </summary>
    public void TrimExcess() {
        if (count < curves.Length) {
            double[][] newCurves = new double[count][];
            int curveIndex;
            for (curveIndex = 0; curveIndex < count; curveIndex++) {
                newCurves[curveIndex] = curves[curveIndex];
            }
            object[] newMarkers = new object[count];
            for (int markerIndex = 0; markerIndex < count; markerIndex++) {
                newMarkers[markerIndex] = markers[markerIndex];
            }
            curves = newCurves;
            markers = newMarkers;
        }
    }
    public void AddLine(double[] point) {
        AddPoint(point, LineMarker);
    }
    public void AddMove(double[] point) {
        AddPoint(point, MoveToMarker);
    }
    /// <summary>
    /// The first point is always stored as a move, even when added through AddLine, so that
    /// GetMarker(0) and SetMarker agree.
    /// </summary>
    private void AddPoint(double[] point, object marker) {
        if (point == null) {
            throw new System.ArgumentException(StringTable.GetString2(-231415048));
        }
        if (point.Length < dimension) {
            throw new System.ArgumentException(StringTable.GetString2(-231385555));
        }
        if (count == 0) {
            marker = MoveToMarker;
        }
        EnsureCapacity(count + 1);
        curves[count] = point;
        markers[count] = marker;
        count++;
    }
    /// <summary>
    /// Returns double.MaxValue for an empty buffer or a single point, because no segment exists.
    /// Each point after the first forms a segment with the point before it, but only when its own
    /// marker is a line. A move starts a new run without being measured. buffer is scratch space of
    /// dimension+1 passed to SegmentDistance.
    /// </summary>
    public double GetMinDistance(double[] point) {
        if (point == null) {
            throw new System.ArgumentException(StringTable.GetString2(-231415048));
        }
        if (point.Length < dimension) {
            throw new System.ArgumentException(StringTable.GetString2(-231385555));
        }
        int index;
        double minDistance;
        int total = GetCount();
        if (total == 0) {
            return double.MaxValue;
        }
        minDistance = double.MaxValue;
        double distance;
        double[] start = GetCurve(0);
        double[] buffer = new double[dimension + 1];
        for (index = 1; index < total; index++) {
            double[] current = GetCurve(index);
            if (GetMarker(index) == LineMarker) {
                distance = GeometryMath.SegmentDistance(current, start, point, buffer, dimension);
                if (distance < minDistance) {
                    minDistance = distance;
                }
            }
            start = current;
        }
        return minDistance;
    }
}
/// <summary>
/// Type code 15 identifies this class both to the base class and to CopyFrom.
/// </summary>
internal sealed class BooleanValue : PropertyValue {
    private bool value;
    public BooleanValue() : base(15) {
    }
    public bool GetValue2() {
        return value;
    }
    public void SetValue(bool value) {
        this.value = value;
    }
    public override object GetValue5() {
        return GetValue2();
    }
    public override void SetValue3(object value) {
        SetValue(System.Convert.ToBoolean(value));
    }
    /// <summary>
    /// Flags are copied before the switch, so an unknown source type code throws
    /// ArgumentOutOfRangeException after the flags have already changed. Numeric sources become
    /// true when nonzero. The object-typed cases follow Convert.ToBoolean(object), where null gives
    /// false.
    /// </summary>
    public override PropertyValue CopyFrom(PropertyValue source) {
        this.SetFlags(source.GetFlags());
        switch (source.GetTypeCode()) {
        case 15:
            SetValue(((BooleanValue)source).GetValue2());
            break;
        case 1:
            SetValue(System.Convert.ToBoolean(((IndexedEntry)source).GetValue()));
            break;
        case 13:
            SetValue(System.Convert.ToBoolean(((IntegerValue)source).GetValue()));
            break;
        case 26:
            SetValue(System.Convert.ToBoolean(((ShortValueCell)source).Value()));
            break;
        case 3:
            SetValue(System.Convert.ToBoolean(((RowValue)source).GetValue()));
            break;
        case 14:
            SetValue(System.Convert.ToBoolean(((UInt64Value)source).GetRawValue2()));
            break;
        case 16:
            SetValue(System.Convert.ToBoolean(((UShortValue)source).GetValue()));
            break;
        case 0:
            SetValue(System.Convert.ToBoolean((object)((NativeIntValue)source).Value()));
            break;
        case 20:
            SetValue(System.Convert.ToBoolean((object)((NativeIntegerValue)source).BoxedValue2()));
            break;
        case 7:
            SetValue(System.Convert.ToBoolean(((ObjectCarrier)source).GetPayload()));
            break;
        case 17:
            SetValue(System.Convert.ToBoolean(((SByteValue)source).ReadValue()));
            break;
        case 12:
            SetValue(System.Convert.ToBoolean(((ShortField)source).GetValue()));
            break;
        case 19:
            SetValue(System.Convert.ToBoolean((object)((EnumValueHolder)source).GetValue()));
            break;
        default:
            throw new System.ArgumentOutOfRangeException();
        }
        return this;
    }
    /// <summary>
    /// Copies both the value and the flags into a new instance; it does not go through CopyFrom.
    /// </summary>
    public override PropertyValue Clone() {
        BooleanValue copy = new BooleanValue();
        copy.SetValue(value);
        copy.SetFlags(GetFlags());
        return copy;
    }
}
