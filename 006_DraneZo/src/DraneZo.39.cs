/// <summary>
/// Groups helper types that share no instance state. A file store writes images, media and pages
/// under one base directory. A character grid writes its lines with their shared leading spaces
/// removed. Readers handle a byte-indexed font table and a 22-bit record index, and a builder cuts
/// a page's content operators into groups that each end in a painting operator. The remaining types
/// build a selector chain from a backward-linked node list, hold fixed name-to-value tables, take a
/// bitmap payload out of a metafile record, and run two stack operators: one pushes a color as HSL
/// numbers, the other places text at the current point.
/// </summary>
internal sealed class FileStore : IStreamStore, ITextCodec {
    private readonly string basePath;
    /// <summary>
    /// Parsed once from basePath, and every write resolves names against it. CreateHeader returns a
    /// clone rather than this instance.
    /// </summary>
    private readonly PathParts pathParts;
    public FileStore(string basePath) {
        // basePath is rejected when null before it is parsed into pathParts.
        ArgumentValidator.CheckNotNull(basePath, StringDecoder2.GetString(1580723962));
        this.basePath = basePath;
        pathParts = new PathParts(this.basePath);
    }
    public PathParts CreateHeader() {
        return (PathParts)pathParts.Clone();
    }
    /// <summary>
    /// Writes the whole array to the resolved path, truncating any existing file because of
    /// FileMode.Create. It returns the name resolved through ResolveFromStem, not the path it wrote
    /// to.
    /// </summary>
    public string AddImageBytes(byte[] data, ImageFormat5 format, string name) {
        string path = pathParts.ResolveInDirectory(name);
        // Runs before the stream opens, because FileStream cannot create missing folders.
        ColorFormatting.EnsureDirectory(path);
        using (System.IO.FileStream stream = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write)) {
            stream.Write(data, 0, data.Length);
        }
        return pathParts.ResolveFromStem(name);
    }
    public string AddImage(byte[] data, ImageFormat5 format, string name) {
        // Same write as AddImageBytes, but only the file-name part of the returned path goes back
        // to the caller.
        return System.IO.Path.GetFileName(AddImageBytes(data, format, name));
    }
    public bool TryResolveUrl(string name, ref string url) {
        return false;
    }
    public void RegisterMapping(string name, string target) {
    }
    /// <summary>
    /// Returns the name it was given, not the resolved path.
    /// </summary>
    public string AddStreamFile(System.IO.Stream stream, string name) {
        CopyToFile(stream, pathParts.ResolveInDirectory(name));
        return name;
    }
    public void AddStreamMedia(System.IO.Stream stream, string name) {
        CopyToFile(stream, pathParts.ResolveInDirectory(name));
    }
    public string FormatCellRef(int row, int column) {
        return string.Format(StringDecoder2.GetString(1580699459), row, column);
    }
    public string AddHtmlPage(System.IO.Stream stream, string name) {
        // Unlike AddStreamFile, the name is joined straight onto Directory() rather than passed
        // through ResolveInDirectory.
        CopyToFile(stream, System.IO.Path.Combine(pathParts.Directory(), name));
        return name;
    }
    public string GetBaseUrl() {
        return null;
    }
    /// <summary>
    /// Copies from the input's current position until Read returns 0, in 1024-byte chunks; for
    /// example, 2500 bytes arrive as 1024, 1024 and 452. The input is neither rewound nor closed.
    /// </summary>
    private static void CopyToFile(System.IO.Stream input, string path) {
        ColorFormatting.EnsureDirectory(path);
        using (System.IO.FileStream output = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.Write)) {
            byte[] buffer = new byte[1024];
            int read;
            while ((read = input.Read(buffer, 0, buffer.Length)) > 0) {
                output.Write(buffer, 0, read);
            }
        }
    }
    /// <summary>
    /// Creates or truncates the file and returns it open for reading and writing; the caller owns
    /// the stream and must dispose it.
    /// </summary>
    public System.IO.Stream OpenStream(string name) {
        string path = System.IO.Path.Combine(pathParts.Directory(), name);
        ColorFormatting.EnsureDirectory(path);
        return new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
    }
    public void SaveStream(System.IO.Stream stream) {
    }
}
internal sealed class IndexedValue2 : Pair6 {
    private int index;
    /// <summary>
    /// The index is the only state this class adds; the base is always built with the fixed
    /// arguments 1 and 8.
    /// </summary>
    public IndexedValue2(int index) : base(1, 8) {
        this.index = index;
    }
    public int GetIndex() {
        return index;
    }
}
/// <summary>
/// Text grid in which each line is a StringBuilder. WriteChar pads a line with spaces up to a
/// column, and WriteTo writes the lines with their common leading indent stripped.
/// </summary>
internal sealed class TextBlock3 {
    /// <summary>
    /// Used by WriteTo as the first line index to output, so lines below it are skipped.
    /// </summary>
    private int indent;
    private double width = 600d;
    private double lineSpacing = 6d;
    private System.Collections.Generic.List<System.Text.StringBuilder> lines = new System.Collections.Generic.List<System.Text.StringBuilder>();
    public TextBlock3() {
    }
    public double GetWidth() {
        return width;
    }
    public double GetLineSpacing() {
        return lineSpacing;
    }
    public void SetLineSpacing(double value) {
        lineSpacing = value;
    }
    public int GetIndent() {
        return indent;
    }
    public void SetIndent(int value) {
        indent = value;
    }
    /// <summary>
    /// The character lands at zero-based index column only when the line is no longer than column;
    /// on a longer line it is simply appended at the end.
    /// </summary>
    public void WriteChar(int line, int column, char c) {
        EnsureLine(line, column);
        lines[line].Append(c);
    }
    /// <summary>
    /// Finds the smallest count of leading spaces among non-blank lines and cuts that many from
    /// each longer line. For example, "   ab" and "     c" give a minimum of 3 and write "ab" and "
    /// c". Each line passes through TextEditState before output, and the last line gets no line
    /// break.
    /// </summary>
    public void WriteTo(System.IO.Stream stream, System.Text.Encoding encoding) {
        System.IO.StreamWriter writer = new System.IO.StreamWriter(stream, encoding);
        try {
            int minIndent = int.MaxValue;
            for (int i = indent; i < lines.Count; i++) {
                string line = lines[i].ToString();
                string trimmed = line.TrimStart(' ');
                if (trimmed != null && trimmed != string.Empty) {
                    // Because trimmed starts at the first non-space character, this index equals
                    // the number of leading spaces.
                    int position = line.IndexOf(trimmed);
                    if (position >= 0 && minIndent > position) {
                        minIndent = position;
                    }
                }
            }
            // No non-blank line was found, so nothing is stripped.
            if (minIndent == int.MaxValue) {
                minIndent = 0;
            }
            for (int i = indent; i < lines.Count; i++) {
                System.Text.StringBuilder builder = lines[i];
                string text = builder.ToString();
                // Lines no longer than minIndent, which are the blank ones, are written as they
                // stand.
                text = text.Length > minIndent ? builder.ToString().Substring(minIndent) : text;
                TextEditState editState = new TextEditState();
                editState.SetPrimaryText(text);
                text = editState.GetOriginalText();
                if (i == lines.Count - 1) {
                    writer.Write(text);
                } else {
                    writer.WriteLine(text);
                }
            }
        } finally {
            // The writer is only flushed and never disposed, so the caller's stream stays open.
            writer.Flush();
        }
    }
    /// <summary>
    /// Adds empty lines until index line exists, then pads that line with spaces to length column.
    /// For example, an empty line with column 3 gets three spaces.
    /// </summary>
    private void EnsureLine(int line, int column) {
        if (lines.Count < line + 1) {
            for (int i = lines.Count; i < line + 1; i++) {
                lines.Add(new System.Text.StringBuilder(column));
            }
        }
        System.Text.StringBuilder builder = lines[line];
        if (builder.Length - 1 < column - 1) {
            builder.Append(' ', column - 1 - (builder.Length - 1));
        }
    }
}
/// <summary>
/// Reads two 16-bit values it discards, then a 256-byte table that maps character codes 0 to 255 to
/// glyph indexes, before the base reads the rest.
/// </summary>
internal sealed class FontWidthTable : CharacterCodeEntry {
    private byte[] glyphIndexes;
    internal override void ReadFrom(BinaryStreamReader reader) {
        reader.ReadUInt16();
        reader.ReadUInt16();
        glyphIndexes = new byte[256];
        for (int i = 0; i < glyphIndexes.Length; i++) {
            glyphIndexes[i] = reader.ReadByte();
        }
        base.ReadFrom(reader);
    }
    public override int GetAdvance(char c) {
        // Characters above 255 return 0, the same value as an unmapped code.
        if (c > 255) {
            return 0;
        }
        return glyphIndexes[c];
    }
    /// <summary>
    /// Registers a glyph for each code from 0 to 255 whose table entry is nonzero, taking its slot
    /// entry by glyph index. A glyph whose GetCode is 0 is also set as the registry's fallback.
    /// </summary>
    internal override KeyedRegistry BuildGlyphMap(SlotTable3 slots) {
        KeyedRegistry registry = new KeyedRegistry(((EntryTable7)(object)GetOwner()).HasEntries());
        for (char c = '\0'; c <= 255; c++) {
            int glyphIndex = GetAdvance(c);
            if (glyphIndex != 0) {
                CoordinatePair4 entry = slots.GetEntry(glyphIndex);
                Margins2 glyph = new Margins2(c, glyphIndex, entry.Index, entry.Value);
                registry.Register(glyph);
                if (glyph.GetCode() == 0) {
                    registry.SetFallback(glyph);
                }
            }
        }
        return registry;
    }
}
internal sealed class IndexRecord2 : BinaryRecord10 {
    private int index;
    internal int GetIndex() {
        return index;
    }
    internal void SetIndex(int value) {
        index = value;
    }
    protected override void ReadContent(System.IO.BinaryReader reader) {
        // Keeps only the low 22 bits (mask 0x3FFFFF); for example, 0x00C00005 reads as 5.
        // WriteContent writes the stored value as a full int.
        SetIndex(reader.ReadInt32() & 0x3FFFFF);
    }
    protected override void WriteContent(System.IO.BinaryWriter writer) {
        writer.Write(GetIndex());
    }
}
/// <summary>
/// Walks a page's operators while tracking graphics state, and cuts them into groups that each end
/// with a painting operator.
/// </summary>
internal sealed class GraphicsPathBuilder3 {
    private PageContent page;
    /// <summary>
    /// Nesting count of BT/ET pairs; operators are collected only while it is 0, so text objects
    /// never enter a path.
    /// </summary>
    private int textDepth;
    private System.Collections.Generic.List<FormXObjectContent> paths = new System.Collections.Generic.List<FormXObjectContent>();
    private System.Collections.Generic.List<DraneZo.Operator> currentOperators = new System.Collections.Generic.List<DraneZo.Operator>();
    /// <summary>
    /// BuildPaths does not reset this state or the lists, so a second call continues from the end
    /// state and appends more groups.
    /// </summary>
    private GraphicsState4 state = new GraphicsState4();
    private System.Collections.Generic.Stack<GraphicsState4> stateStack = new System.Collections.Generic.Stack<GraphicsState4>();
    public GraphicsPathBuilder3(PageContent page) {
        this.page = page;
    }
    public System.Collections.Generic.List<FormXObjectContent> GetPaths() {
        return paths;
    }
    private bool IsPaintingOperator(DraneZo.Operator op) {
        return op is DraneZo.Operators.Fill
            || op is DraneZo.Operators.Stroke
            || op is DraneZo.Operators.ClosePathFillStroke
            || op is DraneZo.Operators.ClosePathStroke
            || op is DraneZo.Operators.EOFill
            || op is DraneZo.Operators.FillStroke
            || op is DraneZo.Operators.EOFillStroke;
    }
    public void BuildPaths() {
        foreach (DraneZo.Operator op in page.GetPage().Contents) {
            if (op is DraneZo.Operators.GSave) {
                // A clone is pushed so that later changes to the live state leave the saved copy
                // untouched.
                stateStack.Push(state.Clone());
            } else if (op is DraneZo.Operators.GRestore) {
                // A GRestore without a matching GSave makes Pop throw InvalidOperationException.
                state = stateStack.Pop();
            } else if (op is DraneZo.Operators.BT) {
                textDepth++;
            } else if (op is DraneZo.Operators.ET) {
                textDepth--;
            } else if (op is DraneZo.Operators.ConcatenateMatrix) {
                // The new transform is the cm matrix multiplied by the current one, so the most
                // recent cm is applied first.
                state.SetTransformMatrix((op as DraneZo.Operators.ConcatenateMatrix).Matrix.Multiply(state.GetTransformMatrix()));
            }
            // Every operator is recorded into the state, including those inside text objects and
            // those left out of paths.
            state.Record(op);
            // State, color, XObject and text-end operators are kept out of the groups, so a group
            // holds only path construction and painting operators.
            if (textDepth == 0 && !(op is DraneZo.Operators.ET) && !(op is DraneZo.Operators.GRestore) && !(op is DraneZo.Operators.GSave) && !(op is DraneZo.Operators.Do) && !(op is DraneZo.Operators.ConcatenateMatrix) && !(op is DraneZo.Operators.GS) && !(op is DraneZo.Operators.SetColorSpace) && !(op is DraneZo.Operators.SetColorSpaceStroke) && !(op is DraneZo.Operators.SetAdvancedColorStroke) && !(op is DraneZo.Operators.SetAdvancedColor) && !(op is DraneZo.Operators.SetLineWidth) && !(op is DraneZo.Operators.SetColorStroke) && !(op is DraneZo.Operators.SetColor)) {
                currentOperators.Add(op);
                // A painting operator closes the group with a snapshot of the state at that point
                // and starts a new empty list.
                if (IsPaintingOperator(op)) {
                    FormXObjectContent path = new FormXObjectContent(page, currentOperators, state.Clone());
                    paths.Add(path);
                    currentOperators = new System.Collections.Generic.List<DraneZo.Operator>();
                }
            }
        }
        // Operators left after the last painting operator still form a final group.
        if (currentOperators.Count > 0) {
            FormXObjectContent last = new FormXObjectContent(page, currentOperators, state.Clone());
            paths.Add(last);
        }
    }
}
internal sealed class BraceTokenizer : ContentProcessor4 {
    public override bool IsMatch(string text) {
        return StringDecoder2.GetString(1579506431).Equals(text);
    }
    /// <summary>
    /// Takes the name between the first '{' after offset and the next '}', selects that template
    /// and leaves currentDepth on the closing brace. For example, offset 4 with rest "x{main}z"
    /// gives start 2, end 6, name "main" and currentDepth 10. If there is no '}', end is -1 and
    /// Substring throws. No items are returned.
    /// </summary>
    public override System.Collections.Generic.List<ParseResult> BuildItems(string text, FontDescriptor font, TextLayoutEngine.LayoutCursor cursor, int offset) {
        string rest = text.Substring(offset);
        int start = rest.IndexOf('{') + 1;
        int end = rest.IndexOf('}', start);
        string name = rest.Substring(start, end - start);
        owner.SelectTemplate(name);
        currentDepth = offset + end;
        return null;
    }
    public override bool IsTerminal() {
        return false;
    }
}
/// <summary>
/// Fills the registry with fixed name pairs, one of them as an alias, all under the Svg category.
/// </summary>
internal sealed class NameMappings : RegistryBase {
    public NameMappings() {
        Add(StringDecoder2.GetString(1580472187), StringDecoder2.GetString(1580596352));
        Add(StringDecoder2.GetString(1580686577), StringDecoder2.GetString(1580596644));
        Add(StringDecoder2.GetString(1580683935), StringDecoder2.GetString(1580596628));
        Add(StringDecoder2.GetString(1580471331), StringDecoder2.GetString(1580596440));
        Add(StringDecoder2.GetString(1580686495), StringDecoder2.GetString(1580596470));
        Add(StringDecoder2.GetString(1580471423), StringDecoder2.GetString(1580595689));
        Add(StringDecoder2.GetString(1580693460), StringDecoder2.GetString(1580596975));
        Add(StringDecoder2.GetString(1580471933), StringDecoder2.GetString(1580608891));
        Add(StringDecoder2.GetString(1580471817), StringDecoder2.GetString(1580595249));
        Add(StringDecoder2.GetString(1580639964), StringDecoder2.GetString(1580593694));
        Add(StringDecoder2.GetString(1580471319), StringDecoder2.GetString(1580596989));
        Add(StringDecoder2.GetString(1580472285), StringDecoder2.GetString(1580596387));
        Add(StringDecoder2.GetString(1580471397), StringDecoder2.GetString(1580593973));
        Add(StringDecoder2.GetString(1581130189), StringDecoder2.GetString(1580595462));
        AddAlias(StringDecoder2.GetString(1581130017), StringDecoder2.GetString(1580583361));
        Add(StringDecoder2.GetString(1580685581), StringDecoder2.GetString(1580512089));
    }
    internal override ImageFormat2 GetCategory() {
        return ImageFormat2.Svg;
    }
}
internal sealed class PathBuilder16 {
    private readonly SelectorChain.StepFactory factory = SelectorChain.Factory;
    public PathBuilder16() {
    }
    /// <summary>
    /// Turns the writer's node list into a chain led by a start step. That step is an element step,
    /// or a class step when the first combinator met while walking back sits on a Class node. The
    /// head made from writer.node follows the start step.
    /// </summary>
    public SelectorChain Build(ChainWriter writer) {
        if (writer == null) {
            // A null writer is rejected before any of its nodes are read.
            throw new System.ArgumentNullException(StringDecoder2.GetString(1580383324));
        }
        SelectorNode node = writer.node;
        SelectorChain.SelectorStep current;
        SelectorChain.SelectorStep start = factory.CreateElementStep();
        bool first = true;
        SelectorChain.SelectorStep head = CreateStep(node);
        current = head;
        // Walks the node list backward through Previous. The head step is made from the first
        // node, and the loop visits that node again only for its combinator.
        for (; node != null; node = node.Previous) {
            switch (node.Modifiers) {
                case Combinator.None:
                case Combinator.Compound:
                    if (node == writer.node) break;
                    current.Next = CreateStep(node);
                    current = current.Next;
                    break;
                case Combinator.Descendant:
                case Combinator.Child:
                case Combinator.Adjacent:
                case Combinator.Sibling:
                    // Only the first combinator node can change the start step, because first is
                    // cleared after it.
                    if (first && node.Kind == NodeKind7.Class) {
                        start = factory.CreateClassStep();
                    }
                    first = false;
                    current.Next = factory.CreateCombinator(node.Modifiers);
                    current = current.Next;
                    break;
            }
        }
        start.Next = head;
        return new SelectorChain(start);
    }
    /// <summary>
    /// Checks Pseudo, Type and Attribute kinds in that order, then falls back to
    /// IsAttributeSelector for a scope step. Any other node throws.
    /// </summary>
    private SelectorChain.SelectorStep CreateStep(SelectorNode node) {
        NodeKind7 kind = node.Kind;
        if (kind == NodeKind7.Pseudo) {
            return factory.CreatePseudoStep(node);
        }
        if (kind == NodeKind7.Type) {
            return factory.CreateTypeStep(node);
        }
        if (kind == NodeKind7.Attribute) {
            return factory.CreateAttributeStep(node);
        }
        if (node.IsAttributeSelector()) {
            return factory.CreateScopeStep(node);
        }
        throw new System.ArgumentOutOfRangeException();
    }
}
internal sealed class PrimaryOperatorTable : NamedValueParser {
    /// <summary>
    /// Built once in the static constructor and shared by all instances; GetValues returns this
    /// same registry.
    /// </summary>
    private static Registry2<CssValue3> values;
    static PrimaryOperatorTable() {
        values = new Registry2<CssValue3>();
        values.Add(StringDecoder2.GetString(1580696434), ValueCatalog.Palette.PrimaryDefault);
        values.Add(StringDecoder2.GetString(1580457726), ValueCatalog.Palette.Primary8);
        values.Add(StringDecoder2.GetString(1580691576), ValueCatalog.Palette.Primary9);
        values.Add(StringDecoder2.GetString(1580691466), ValueCatalog.Palette.Primary10);
        values.Add(StringDecoder2.GetString(1580457665), ValueCatalog.Palette.Primary3);
        values.Add(StringDecoder2.GetString(1580457680), ValueCatalog.Palette.Primary4);
        values.Add(StringDecoder2.GetString(1580457523), ValueCatalog.Palette.Primary1);
        values.Add(StringDecoder2.GetString(1580691475), ValueCatalog.Palette.Primary2);
        values.Add(StringDecoder2.GetString(1580457304), ValueCatalog.Palette.Primary5);
        values.Add(StringDecoder2.GetString(1580454837), ValueCatalog.Palette.Primary6);
        values.Add(StringDecoder2.GetString(1580718132), ValueCatalog.Palette.Primary11);
        values.Add(StringDecoder2.GetString(1580691494), ValueCatalog.Palette.Primary7);
    }
    public override string GetKeyName() {
        return StringDecoder2.GetString(1580691507);
    }
    public override ValueKind2 GetValueType() {
        return ValueKind2.PrimaryOperator;
    }
    public override bool IsInherited() {
        return false;
    }
    /// <summary>
    /// The initial value is the same palette entry as the first name registered.
    /// </summary>
    public override CssValue3 GetInitialValue() {
        return ValueCatalog.Palette.PrimaryDefault;
    }
    public override Registry2<CssValue3> GetValues() {
        return values;
    }
}
internal sealed class SecondaryOperatorTable : NamedValueParser {
    /// <summary>
    /// Static and shared like the primary table, with four entries; its initial value is the first
    /// entry registered.
    /// </summary>
    private static Registry2<CssValue3> values;
    static SecondaryOperatorTable() {
        values = new Registry2<CssValue3>();
        values.Add(StringDecoder2.GetString(1580699529), ValueCatalog.Palette.SecondaryDefault);
        values.Add(StringDecoder2.GetString(1580725851), ValueCatalog.Palette.Secondary1);
        values.Add(StringDecoder2.GetString(1580719903), ValueCatalog.Palette.Secondary2);
        values.Add(StringDecoder2.GetString(1580456450), ValueCatalog.Palette.Secondary3);
    }
    public override string GetKeyName() {
        return StringDecoder2.GetString(1580719223);
    }
    public override ValueKind2 GetValueType() {
        return ValueKind2.SecondaryOperator;
    }
    public override bool IsInherited() {
        return false;
    }
    public override CssValue3 GetInitialValue() {
        return ValueCatalog.Palette.SecondaryDefault;
    }
    public override Registry2<CssValue3> GetValues() {
        return values;
    }
}
internal sealed class EmbeddedDataRecord : BoundsVisitor {
    private byte[] imageData;
    /// <summary>
    /// Window origin and extent records return true. A StretchDib record skips 22 bytes and passes
    /// the remaining size minus 22 bytes as the payload; for example, size 1046 gives 1024.
    /// StretchDib and every other record return false.
    /// </summary>
    protected override bool ExecuteRecord(RecordFunction function, int size) {
        if (function == RecordFunction.SetWindowOrg || function == RecordFunction.SetWindowExt) {
            return true;
        }
        if (function == RecordFunction.StretchDib) {
            Reader().BaseStream.Position += 22L;
            int payloadSize = size - 22;
            imageData = ImageUtilities.WrapBitmapPayload((System.IO.BinaryReader)Reader(), payloadSize);
            return false;
        }
        return false;
    }
    internal byte[] GetData() {
        return imageData;
    }
}
internal sealed class PointLabel {
    private readonly string name;
    private System.Drawing.PointF position = System.Drawing.PointF.Empty;
    internal PointLabel(string name, System.Drawing.PointF position) {
        this.name = name;
        this.position = position;
    }
    internal void EmitPosition(ContentWriter8 writer) {
        // Coordinates are cast to int, which truncates toward zero: 12.7 gives 12 and -3.9 gives
        // -3.
        string x = ValueConverter6.ToInvariantText((int)position.X);
        string y = ValueConverter6.ToInvariantText((int)position.Y);
        writer.WriteRaw(StringDecoder2.GetString(1580245541), name, x, y);
    }
}
[System.Serializable]
internal sealed class ColorApplier : OperatorSet {
    public override string GetKindName() {
        return StringDecoder2.GetString(1580235058);
    }
    public override bool Process(ExecutionContext context) {
        // When the scope color is empty, nothing is pushed and the operator still returns true.
        if (!context.GetCurrentScope().GetColor().IsEmpty) {
            float[] rgb = ColorMath2.ColorToFloats(context.GetCurrentScope().GetColor());
            // Float components are scaled by 255 and truncated, so 0.5 becomes 127. The HSL
            // components are then pushed in array order.
            float[] hsl = ColorMath2.RgbToHsl((int)(rgb[0] * 255f), (int)(rgb[1] * 255f), (int)(rgb[2] * 255f));
            for (int i = 0; i < hsl.Length; i++) {
                context.PushNumber(hsl[i]);
            }
        }
        return true;
    }
}
[System.Serializable]
internal sealed class TransformCommand : TextRun5 {
    private StringLiteral token;
    /// <summary>
    /// -1 means no code was given; together with a null token it marks the bare operator that reads
    /// its operand from the stack.
    /// </summary>
    private int code = -1;
    public TransformCommand() {
    }
    public TransformCommand(StringLiteral token, int revision, float scaleX, float scaleY) : base((string)null, scaleX, scaleY, revision, (TextRunBuilder2)null) {
        this.token = token;
    }
    public TransformCommand(int code, int revision, float scaleX, float scaleY) : base((string)null, scaleX, scaleY, revision, (TextRunBuilder2)null) {
        this.code = code;
    }
    public TransformCommand(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
    }
    public override string GetKindName() {
        return StringDecoder2.GetString(1580224227);
    }
    /// <summary>
    /// Works in two phases. In the bare form it needs a current point, sets a text matrix at that
    /// point, saves state, and pushes a new command holding the next literal or integer, then
    /// returns false. In the form that holds an operand, it moves by the glyph's advance, pops the
    /// saved state, and shifts the text line matrix by the difference.
    /// </summary>
    public override bool Process(ExecutionContext context) {
        DrawingState state = context.GetCurrentScope();
        if (token == null && code == -1) {
            if (context.IsNextOfType(typeof(StringLiteral)) || context.IsNextOfType(typeof(IntegerValue6))) {
                System.Nullable<System.Drawing.PointF> current = state.GetCurrentPoint();
                // With no current point, an error is sent and the operator ends with true.
                if (!current.HasValue) {
                    ProtocolMessage.SendError(context, new BlankStringRule());
                    return true;
                }
                float x = current.Value.X;
                float y = current.Value.Y;
                int revision = state.GetTextStyle().GetRevision();
                // Revision 0 sends an error but processing goes on.
                if (revision == 0) {
                    ProtocolMessage.SendError(context, new LabelledType());
                }
                // The font is loaded only while its state flag is set, and the flag is then
                // cleared so later calls skip the load.
                if (revision == 42 && state.GetTextStyle().GetState()) {
                    FontSubsetter4.LoadFont((FontDictionary)(object)state.GetTextStyle(), context);
                    state.GetTextStyle().SetState(false);
                }
                float[] values = state.GetTextStyle().GetNode(StringDecoder2.GetString(1580572494)).ToFloatArray();
                // The first four values of the looked-up array form the linear part, and the
                // current point becomes the translation. Elements 0 and 3 are taken as the x and y
                // scales.
                System.Drawing.Drawing2D.Matrix matrix = new System.Drawing.Drawing2D.Matrix(values[0], values[1], values[2], values[3], x, y);
                float scaleX = matrix.Elements[0];
                float scaleY = matrix.Elements[3];
                // The state saved here is restored by PopTimestamp in the second phase of the
                // command pushed below.
                context.SaveState();
                state.SetTextMatrix(matrix);
                context.GetValueStackView().Clear();
                if (context.IsNextOfType(typeof(StringLiteral))) {
                    StringLiteral literal = context.PeekIxt();
                    TransformCommand command = new TransformCommand(literal, revision, scaleX, scaleY);
                    ((ObjectArrayList)context.GetValueStackView()).Append(command);
                    ProcessOpcodeToken(context, 0, literal);
                    command.GlyphTable = GlyphTable;
                } else {
                    IntegerValue6 number = context.PeekSsp();
                    TransformCommand command = new TransformCommand(number.GetIntValue(), revision, scaleX, scaleY);
                    ((ObjectArrayList)context.GetValueStackView()).Append(command);
                    ProcessOpcode(context, number.GetIntValue());
                    command.GlyphTable = GlyphTable;
                }
                return false;
            }
            // The next operand is neither a string nor an integer, so an error is sent.
            ProtocolMessage.SendError(context, new NameOnlyHandler());
        } else {
            // The position moves only for a glyph that has a character code or text, and that has
            // a positive advance or baseline or is a SymbolItem.
            if (GlyphTable != null && (GlyphTable.GetCharCode() != 0 || GlyphTable.GetText() != null)) {
                if (GlyphTable.Advance > 0f || GlyphTable.Baseline > 0f || GlyphTable is SymbolItem) {
                    state.Translate(GlyphTable.Advance, GlyphTable.Baseline);
                }
            }
            // Value throws if the current point is missing at this stage.
            System.Drawing.PointF start = state.GetCurrentPoint().Value;
            context.PopTimestamp();
            System.Drawing.PointF end = context.GetCurrentScope().GetCurrentPoint().Value;
            // Translates by the end point minus the start point scaled by the base offsets; with
            // both offsets equal to 1, this is the distance the glyph moved.
            context.GetCurrentScope().GetTextLineMatrix().Translate((float)(end.X - start.X * offsetX), (float)(end.Y - start.Y * offsetY));
        }
        return true;
    }
}
