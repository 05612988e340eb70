/// <summary>
/// Turns page elements from a reader into a list of PDF content-stream operators. WriteContent
/// tests each element's runtime type and hands it to the text, image or path writer. Each writer
/// appends to the one shared operators list, which GetOperators copies out. Every writer converts
/// coordinates with ConvertUnits(…, 72) and flips y against pageBox's bottom, so larger source y
/// lands lower on the PDF page. Images become XObjects in the shared resources dictionary, with a
/// raw-stream fallback when the first build throws. The file also holds small operand-stack
/// handlers and a factory that picks a font-program reader by font format.
/// </summary>
internal sealed class ContentStreamWriter {
    private readonly OfdReader reader;
    private readonly ElementDefinition definition;
    private readonly DraneZo.Resources resources;
    private readonly Margins6 pageBox;
    private readonly XmlRecord2 defaults;
    /// <summary>
    /// Operators build up in call order and the list is never cleared, so one writer collects the
    /// output of every WriteContent call made on it.
    /// </summary>
    private readonly System.Collections.Generic.List<DraneZo.Operator> operators = new System.Collections.Generic.List<DraneZo.Operator>();
    internal ContentStreamWriter(OfdReader reader, ElementDefinition definition, DraneZo.Resources resources, Margins6 pageBox, XmlRecord2 defaults) {
        this.reader = reader;
        this.definition = definition;
        this.resources = resources;
        this.pageBox = pageBox;
        this.defaults = defaults;
    }
    /// <summary>
    /// Returns a snapshot copy, so operators written afterwards do not show up in an array already
    /// returned.
    /// </summary>
    internal DraneZo.Operator[] GetOperators() {
        return operators.ToArray();
    }
    /// <summary>
    /// The three type tests are separate ifs rather than else-ifs, so an object matching none of
    /// them adds nothing. Only the image writer uses the page argument.
    /// </summary>
    internal void WriteContent(DraneZo.Page page, object element) {
        ShapeXmlModel text = element as ShapeXmlModel;
        if (text != null) {
            WriteText(text);
        }
        XmlElementLoader image = element as XmlElementLoader;
        if (image != null) {
            WriteImage(image, page);
        }
        XmlElementModel path = element as XmlElementModel;
        if (path != null) {
            WritePath(path);
        }
    }
    /// <summary>
    /// An explicit color wins, then the defaults' start point, then null. Null means callers emit
    /// no color operator and the color already in effect stays. Callers read three components and
    /// divide each by 255, so 255, 128, 0 becomes 1, about 0.502, 0.
    /// </summary>
    private double[] GetColor(ParsedAttributes color) {
        if (color != null) {
            return PdfHelpers.ParseDoubles(color.GetName());
        }
        if (defaults != null && defaults.GetStartPoint() != null) {
            return PdfHelpers.ParseDoubles(defaults.GetStartPoint().GetName());
        }
        return null;
    }
    private void WriteText(ShapeXmlModel text) {
        // The loop stops at the first code with a non-empty name. If the list is empty or every
        // name is null or empty, allEmpty stays true and nothing is emitted, not even GSave.
        bool allEmpty = true;
        foreach (ElementSettings3 code in text.GetResources()) {
            allEmpty &= string.IsNullOrEmpty(code.GetName());
            if (!allEmpty) {
                break;
            }
        }
        if (allEmpty) {
            return;
        }
        operators.Add(new DraneZo.Operators.GSave());
        Margins6 boundary = Margins6.ParseEdges(text.GetTitle());
        AffineMatrix matrix = AffineMatrix.Parse(text.GetCategory());
        // The size is scaled only when a matrix exists, is not the identity orientation and has a
        // positive x-scale. For example, scale 3.5 with ScaleX 2 gives 7 before unit conversion;
        // otherwise the raw scale is used.
        double fontSize = matrix != null && (!matrix.IsIdentityOrientation() && matrix.GetScaleX() > 0d) ? text.GetScale() * matrix.GetScaleX() : text.GetScale();
        DraneZo.Text.Font font = reader.GetFont(definition, text.GetPriority2(), StringDecoder2.GetString(1580379404));
        // Marks the shared resources as modified. Fonts.Add then returns the resource name that
        // SelectFont must reference.
        resources.IsChanged = true;
        string fontName;
        resources.Fonts.Add(font, out fontName);
        operators.Add(new DraneZo.Operators.SelectFont(fontName, PdfHelpers.ConvertUnits(fontSize, 72d)));
        // The fill color is set once here and applies to every code written below, inside the same
        // GSave/GRestore pair.
        double[] color = GetColor(text.GetOrigin());
        if (color != null) {
            operators.Add(new DraneZo.Operators.SetRGBColor(color[0] / 255d, color[1] / 255d, color[2] / 255d));
        }
        foreach (ElementSettings3 code in text.GetResources()) {
            // Null names are skipped, but empty ones go on to produce zero-length runs.
            if (code.GetName() == null) {
                continue;
            }
            // The replacements run in a fixed order, each on the result of the previous one.
            // Reordering them can change the output whenever one replacement creates text that a
            // later one matches.
            string content = code.GetName().Replace(StringDecoder2.GetString(1580669155), StringDecoder2.GetString(1580706448)).Replace(StringDecoder2.GetString(1580669172), StringDecoder2.GetString(1580706472)).Replace(StringDecoder2.GetString(1580669167), StringDecoder2.GetString(1580707030)).Replace(StringDecoder2.GetString(1580706464), string.Empty).Replace(StringDecoder2.GetString(1580725075), StringDecoder2.GetString(1580706615)).Replace(StringDecoder2.GetString(1580633887), StringDecoder2.GetString(1580700880)).Replace(StringDecoder2.GetString(1580633685), string.Empty).Replace(StringDecoder2.GetString(1580633874), StringDecoder2.GetString(1580704890));
            // Both arrays are sized by the length after replacement, so their indices line up with
            // the rewritten string, not the raw name.
            double[] deltaX = PdfHelpers.ParseTransformedValues(code.GetLabel(), content.Length, matrix);
            double[] deltaY = PdfHelpers.ParseArray(code.GetSource(), content.Length, matrix);
            // The code's offset plus the boundary's left/top give the position in source units;
            // conversion and the y flip happen later, per run.
            double x = code.GetWidth() + boundary.GetLeft();
            double y = code.GetHeight() + boundary.GetTop();
            double rotation = matrix != null ? matrix.GetRotation() : 0d;
            // Any non-zero rotation takes the rotated path, which ignores deltaX and deltaY and
            // draws the whole string as one piece.
            if (rotation == 0d) {
                WriteTextCode(font, operators, x, y, pageBox, content, deltaX, deltaY);
            } else {
                WriteRotatedText(font, operators, x, y, pageBox, content, rotation);
            }
        }
        operators.Add(new DraneZo.Operators.GRestore());
    }
    /// <summary>
    /// Places a whole string without a text position move: the cm matrix is identity times rotation
    /// times a translation to the converted, y-flipped point, so the text origin sits at that
    /// point. GSave/GRestore keep the rotation from leaking into later operators.
    /// </summary>
    private void WriteRotatedText(DraneZo.Text.Font font, System.Collections.Generic.List<DraneZo.Operator> target, double x, double y, Margins6 box, string content, double rotation) {
        double pdfX = PdfHelpers.ConvertUnits(x, 72d);
        double pdfY = PdfHelpers.ConvertUnits(box.GetBottom() - y, 72d);
        target.Add(new DraneZo.Operators.GSave());
        target.Add(new DraneZo.Operators.BT());
        DraneZo.Matrix transform = new DraneZo.Matrix(1d, 0d, 0d, 1d, 0d, 0d);
        DraneZo.Matrix rotate = DraneZo.Matrix.Rotation(rotation);
        DraneZo.Matrix translate = new DraneZo.Matrix(1d, 0d, 0d, 1d, pdfX, pdfY);
        transform = transform.Multiply(rotate);
        transform = transform.Multiply(translate);
        target.Add(new DraneZo.Operators.ConcatenateMatrix(transform));
        target.Add(new DraneZo.Operators.ShowText(content, font));
        target.Add(new DraneZo.Operators.ET());
        target.Add(new DraneZo.Operators.GRestore());
    }
    /// <summary>
    /// With vertical offsets the string is split where y changes; without them it is one segment
    /// whose deltaX indices start at 0.
    /// </summary>
    private void WriteTextCode(DraneZo.Text.Font font, System.Collections.Generic.List<DraneZo.Operator> target, double x, double y, Margins6 box, string content, double[] deltaX, double[] deltaY) {
        if (deltaY != null) {
            WriteShiftedText(font, target, x, y, box, content, deltaX, deltaY);
            return;
        }
        WriteTextSegment(font, target, ref x, y, box, content, 0, deltaX);
    }
    /// <summary>
    /// Collects characters until an entry in deltaY is non-zero. It then writes the segment at the
    /// current y and adds the shift for the characters that follow. For "abc" with deltaY 0, 5, 0,
    /// "ab" is drawn at y and "c" at y + 5. It reads content[index] for every deltaY entry, so
    /// deltaY must not be longer than content.
    /// </summary>
    private void WriteShiftedText(DraneZo.Text.Font font, System.Collections.Generic.List<DraneZo.Operator> target, double x, double y, Margins6 box, string content, double[] deltaX, double[] deltaY) {
        System.Text.StringBuilder segment = new System.Text.StringBuilder(deltaY.Length);
        int segmentStart = 0;
        for (int index = 0; index < deltaY.Length; index++) {
            segment.Append(content[index]);
            double shift = deltaY[index];
            if (shift != 0d) {
                // segmentStart is the segment's position in the full string, so deltaX lookups
                // inside the segment still index the whole string. x goes by ref, so horizontal
                // advances carry on across segments.
                WriteTextSegment(font, target, ref x, y, box, segment.ToString(), segmentStart, deltaX);
                // y is in source units, and pdfY is bottom minus y, so a positive shift moves the
                // following text down the page.
                y += shift;
                segment.Clear();
                segmentStart = index + 1;
            }
        }
        if (segment.Length > 0) {
            WriteTextSegment(font, target, ref x, y, box, segment.ToString(), segmentStart, deltaX);
        }
    }
    /// <summary>
    /// With deltaX, each character gets its own text object and x moves by that character's entry.
    /// For x = 10 and deltaX 2, 3, the first glyph is at 10, the second at 12, and x returns as 15.
    /// Without deltaX the segment is one run and x is left unchanged for the caller.
    /// </summary>
    private void WriteTextSegment(DraneZo.Text.Font font, System.Collections.Generic.List<DraneZo.Operator> target, ref double x, double y, Margins6 box, string content, int offset, double[] deltaX) {
        if (deltaX != null) {
            int index = 0;
            while (index < content.Length) {
                char character = content[index];
                string glyph = character.ToString();
                WriteTextRun(font, target, x, y, box, glyph);
                double advance = deltaX[offset + index];
                x = x + advance;
                index++;
            }
            return;
        }
        WriteTextRun(font, target, x, y, box, content);
    }
    /// <summary>
    /// Each run is a separate BT/ET text object. BT resets the text matrix, so the Td move is an
    /// absolute position from the page origin, not relative to the previous run.
    /// </summary>
    private void WriteTextRun(DraneZo.Text.Font font, System.Collections.Generic.List<DraneZo.Operator> target, double x, double y, Margins6 box, string content) {
        double pdfX = PdfHelpers.ConvertUnits(x, 72d);
        double pdfY = PdfHelpers.ConvertUnits(box.GetBottom() - y, 72d);
        target.Add(new DraneZo.Operators.BT());
        target.Add(new DraneZo.Operators.MoveTextPosition(pdfX, pdfY));
        target.Add(new DraneZo.Operators.ShowText(content, font));
        target.Add(new DraneZo.Operators.ET());
    }
    private void WritePath(XmlElementModel path) {
        operators.Add(new DraneZo.Operators.GSave());
        Margins6 boundary = Margins6.ParseEdges(path.GetTitle());
        // Only the x-scale of the matrix adjusts the stroke width; the y-scale is ignored.
        double lineWidth = path.GetWidth();
        AffineMatrix matrix = AffineMatrix.Parse(path.GetCategory());
        if (matrix != null) {
            lineWidth *= matrix.GetScaleX();
        }
        operators.Add(new DraneZo.Operators.SetLineWidth(PdfHelpers.ConvertUnits(lineWidth, 72d)));
        // Only a stroke color is set, which matches the stroke-only painting at the end.
        double[] color = GetColor(path.GetSecondaryRef());
        if (color != null) {
            operators.Add(new DraneZo.Operators.SetRGBColorStroke(color[0] / 255d, color[1] / 255d, color[2] / 255d));
        }
        // Space-separated tokens: numbers fill a six-slot buffer and any beyond six are dropped. A
        // non-numeric token is a new command and triggers a flush of the previous one with the
        // numbers gathered since it.
        string[] tokens = path.GetText().Split(new char[]{' '}, System.StringSplitOptions.RemoveEmptyEntries);
        double[] values = new double[6];
        int count = 0;
        string command = null;
        for (int index = 0; index < tokens.Length; index++) {
            string token = tokens[index];
            double value;
            // Only a leading sign and a decimal point are allowed with the invariant culture, so
            // "-1.5" is a number while "1e3" or "1,000" is taken as a command token.
            if (double.TryParse(token, System.Globalization.NumberStyles.AllowLeadingSign | System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out value)) {
                if (count < values.Length) {
                    values[count] = value;
                    count++;
                }
            } else {
                if (command != null) {
                    WritePathCommand(command, values, matrix, boundary);
                    count = 0;
                }
                command = token;
            }
        }
        // Flushes the last command, which has no following token to trigger it. When there are no
        // tokens at all, command is null and WritePathCommand only converts the buffer.
        WritePathCommand(command, values, matrix, boundary);
        // Every path is closed and stroked, whatever commands it held.
        operators.Add(new DraneZo.Operators.ClosePathStroke());
        operators.Add(new DraneZo.Operators.GRestore());
    }
    /// <summary>
    /// Converts all three x/y pairs in the buffer in place, whatever the command uses, then emits
    /// at most one operator. With left 10, top 20, page bottom 297 and a point (5, 5) that
    /// TransformX/Y leave unchanged, x = 15 and y = 297 − 25 = 272, both then unit-converted.
    /// </summary>
    private void WritePathCommand(string command, double[] values, AffineMatrix matrix, Margins6 boundary) {
        for (int index = 1; index < values.Length; index += 2) {
            double x = boundary.GetLeft() + PdfHelpers.TransformX(values[index - 1], values[index], matrix);
            double y = pageBox.GetBottom() - (boundary.GetTop() + PdfHelpers.TransformY(values[index - 1], values[index], matrix));
            values[index - 1] = PdfHelpers.ConvertUnits(x, 72d);
            values[index] = PdfHelpers.ConvertUnits(y, 72d);
        }
        // Commands longer than one character, and letters missing from the switch, add nothing.
        if (command == null || command.Length != 1) {
            return;
        }
        switch (command[0]) {
        case 'S':
        // S and M both start a new subpath, and C closes the current one. B uses three points as a
        // cubic curve and Q uses two points with CurveTo1.
        case 'M':
            operators.Add(new DraneZo.Operators.MoveTo(values[0], values[1]));
            break;
        case 'L':
            operators.Add(new DraneZo.Operators.LineTo(values[0], values[1]));
            break;
        case 'C':
            operators.Add(new DraneZo.Operators.ClosePath());
            break;
        case 'B':
            operators.Add(new DraneZo.Operators.CurveTo(values[0], values[1], values[2], values[3], values[4], values[5]));
            break;
        case 'Q':
            operators.Add(new DraneZo.Operators.CurveTo1(values[0], values[1], values[2], values[3]));
            break;
        }
    }
    /// <summary>
    /// The resource name is the prefix plus the shape id, so it is the same for every element that
    /// carries the same id.
    /// </summary>
    private void WriteImage(XmlElementLoader image, DraneZo.Page page) {
        Margins6 boundary = Margins6.ParseEdges(image.GetTitle());
        AffineMatrix matrix = AffineMatrix.Parse(image.GetCategory());
        string prefix = StringDecoder2.GetString(1580931742);
        uint id = image.GetShapeId();
        string name = prefix + id.ToString();
        System.IO.Stream data = reader.ReadResourceBytes(definition, image.GetShapeId());
        try {
            WriteImageXObject(page, name, boundary, matrix, data);
        } catch {
            if (data != null && data.CanSeek) {
                data.Position = 0;
            }
            WriteRawImage(page, name, boundary, data);
        }
    }
    private void WriteImageXObject(DraneZo.Page page, string name, Margins6 boundary, AffineMatrix matrix, System.IO.Stream data) {
        // Wraps the image stream in a new indirect object with a freshly allocated object number
        // and tags it with the resource name.
        DocumentContext context = page.Context;
        ImageExportSettings settings = new ImageExportSettings();
        settings.SetOutputStream(data);
        PdfStream imageStream = DraneZo.XImageCollection.CreateImageStream(settings, context);
        IChannelState xObject = PdfObjectFactory.CreateDictionaryWithParent(context, context.GetRegistry().AllocateObjectNumber(), 0, imageStream);
        ((INamedValueMap)xObject.GetAbma()).AddChild(StringDecoder2.GetString(1580722739), new PathReference(name));
        // Creates the sub-dictionary the first time an image is added, so the lookup below always
        // finds it.
        if (!resources.GetDictionary().ContainsKey(StringDecoder2.GetString(1580250535))) {
            resources.GetDictionary().SetChild(StringDecoder2.GetString(1580250535), new DictionaryNode(context));
        }
        resources.GetDictionary()[StringDecoder2.GetString(1580250535)].AsDictionary().SetChild(name, xObject);
        // Margins6's right and bottom act as width and height here: the right edge is left +
        // right, and the lower edge is page bottom − top − bottom.
        DraneZo.Rectangle rectangle = new DraneZo.Rectangle(PdfHelpers.ConvertUnits(boundary.GetLeft(), 72d), PdfHelpers.ConvertUnits(pageBox.GetBottom() - boundary.GetTop(), 72d), PdfHelpers.ConvertUnits(boundary.GetLeft() + boundary.GetRight(), 72d), PdfHelpers.ConvertUnits(pageBox.GetBottom() - boundary.GetTop() - boundary.GetBottom(), 72d), true);
        DraneZo.Matrix placement = ComputeImageMatrix(rectangle, default(System.Nullable<double>), 1d, 1d);
        // Drawing is wrapped in a marked-content section, and GSave/GRestore keep the placement
        // matrix from affecting later operators.
        operators.Add(new DraneZo.Operators.BDC(StringDecoder2.GetString(1581168387)));
        operators.Add(new DraneZo.Operators.GSave());
        operators.Add(new DraneZo.Operators.ConcatenateMatrix(placement));
        operators.Add(new DraneZo.Operators.Do(name));
        operators.Add(new DraneZo.Operators.GRestore());
        operators.Add(new DraneZo.Operators.EMC());
    }
    /// <summary>
    /// An image XObject is drawn into the unit square, so the matrix scales by the rectangle's
    /// width and height and then moves to its lower-left corner. A 50 × 30 rectangle at (10, 247)
    /// gives 50 0 0 30 10 247. The extra scale multiply runs only when a factor differs from 1.
    /// </summary>
    private DraneZo.Matrix ComputeImageMatrix(DraneZo.Rectangle rectangle, System.Nullable<double> rotation, double scaleX, double scaleY) {
        DraneZo.Matrix result = new DraneZo.Matrix(rectangle.Width, 0d, 0d, rectangle.Height, 0d, 0d);
        if (scaleX != 1d || scaleY != 1d) {
            DraneZo.Matrix scale = new DraneZo.Matrix(scaleX, 0d, 0d, scaleY, 0d, 0d);
            result = result.Multiply(scale);
        }
        DraneZo.Matrix translate = new DraneZo.Matrix(1d, 0d, 0d, 1d, rectangle.LLX, rectangle.LLY);
        result = result.Multiply(translate);
        return result;
    }
    /// <summary>
    /// The fallback builds the image dictionary by hand: two numeric entries come from the
    /// boundary's right and bottom converted to PDF units, plus a fixed 1. The data is attached
    /// under the DCTDecode filter, so the bytes are passed on as JPEG-encoded data. Registration
    /// and drawing then match the XObject path.
    /// </summary>
    private void WriteRawImage(DraneZo.Page page, string name, Margins6 boundary, System.IO.Stream data) {
        DocumentContext context = page.Context;
        INamedValueMap dictionary = PdfObjectFactory.CreateStreamDictionary(context, default(System.Nullable<bool>));
        dictionary.SetChild(StringDecoder2.GetString(1580725613), new PathReference(StringDecoder2.GetString(1580250535)));
        dictionary.SetChild(StringDecoder2.GetString(1580230355), new PathReference(StringDecoder2.GetString(1580461630)));
        dictionary.SetChild(StringDecoder2.GetString(1580231921), new PathReference(StringDecoder2.GetString(1580633118)));
        dictionary.SetChild(StringDecoder2.GetString(1580725513), new NumericValue4(PdfHelpers.ConvertUnits(boundary.GetRight(), 72d)));
        dictionary.SetChild(StringDecoder2.GetString(1580722793), new NumericValue4(PdfHelpers.ConvertUnits(boundary.GetBottom(), 72d)));
        dictionary.SetChild(StringDecoder2.GetString(1580231550), new NumericValue4(1d));
        IStreamSession content = PdfObjectFactory.CreateStreamContentFromStream(ResultFactory3.CreateByKind(ObjectKind3.DctDecode), dictionary, data);
        PdfStream imageStream = new LayeredContent(context, content);
        IChannelState xObject = PdfObjectFactory.CreateDictionaryWithParent(context, context.GetRegistry().AllocateObjectNumber(), 0, imageStream);
        ((INamedValueMap)xObject.GetAbma()).AddChild(StringDecoder2.GetString(1580722739), new PathReference(name));
        if (!resources.GetDictionary().ContainsKey(StringDecoder2.GetString(1580250535))) {
            resources.GetDictionary().SetChild(StringDecoder2.GetString(1580250535), new DictionaryNode(context));
        }
        resources.GetDictionary()[StringDecoder2.GetString(1580250535)].AsDictionary().SetChild(name, xObject);
        DraneZo.Rectangle rectangle = new DraneZo.Rectangle(PdfHelpers.ConvertUnits(boundary.GetLeft(), 72d), PdfHelpers.ConvertUnits(pageBox.GetBottom() - boundary.GetTop(), 72d), PdfHelpers.ConvertUnits(boundary.GetLeft() + boundary.GetRight(), 72d), PdfHelpers.ConvertUnits(pageBox.GetBottom() - boundary.GetTop() - boundary.GetBottom(), 72d), true);
        DraneZo.Matrix placement = ComputeImageMatrix(rectangle, default(System.Nullable<double>), 1d, 1d);
        operators.Add(new DraneZo.Operators.BDC(StringDecoder2.GetString(1581168387)));
        operators.Add(new DraneZo.Operators.GSave());
        operators.Add(new DraneZo.Operators.ConcatenateMatrix(placement));
        operators.Add(new DraneZo.Operators.Do(name));
        operators.Add(new DraneZo.Operators.GRestore());
        operators.Add(new DraneZo.Operators.EMC());
    }
}
/// <summary>
/// Pushes the boolean false onto the operand stack.
/// </summary>
internal sealed class PushFalseOperation : ValidatedArgumentBase {
    public override void Execute(OperandStack stack) {
        stack.Push((StackValue)false);
    }
}
/// <summary>
/// CreateTypes is the factory passed to the static per-thread cache, and GetChildren returns
/// whatever the cache yields from it: the nine handlers listed.
/// </summary>
[System.Serializable]
internal class ArrayOperationBase : ArgumentHandler {
    private static PerThreadCache<ArgumentHandler[]> children = new PerThreadCache<ArgumentHandler[]>(new PerThreadCache<ArgumentHandler[]>.ValueFactory(CreateTypes));
    private static ArgumentHandler[] CreateTypes() {
        return new ArgumentHandler[]{new TypeDispatchWriter(), new IndexBoundsRule(), new StackOpHandler(), new CreateObjectOperation(), new ArrayCopyOp(), new ArrayFormatter(), new ArrayCopyOperation(), new RepeatMatcher(), new ValueSerializer()};
    }
    public override ArgumentHandler[] GetChildren() {
        return children.GetValue();
    }
    /// <summary>
    /// Always throws, with the runtime type name added to the message, so a subclass that reaches
    /// this without overriding Process fails with its own type named.
    /// </summary>
    public override bool Process(ExecutionContext context) {
        string message = StringDecoder2.GetString(1580233120);
        System.Type type = GetType();
        throw new System.Exception(message + type.ToString());
    }
}
/// <summary>
/// The initialized flag is per instance and starts false, so the normal constructor always sets
/// allowedTypes. The serialization constructor skips it and leaves allowedTypes as the base sets
/// it. Process discards the top operand and reports success.
/// </summary>
[System.Serializable]
internal sealed class ProtocolMessageRule : LazyTypeBase {
    private bool initialized = false;
    public ProtocolMessageRule() {
        if (!initialized) {
            InitializeTypes();
            initialized = true;
        }
    }
    public ProtocolMessageRule(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
    }
    public override string GetKindName() {
        return StringDecoder2.GetString(1580571933);
    }
    private void InitializeTypes() {
        allowedTypes = new System.Type[]{typeof(ProtocolMessage)};
    }
    public override bool Process(ExecutionContext context) {
        context.Pop();
        return true;
    }
}
/// <summary>
/// Types are set up the same way as in ProtocolMessageRule. Process merges a table into the stack
/// frames.
/// </summary>
[System.Serializable]
internal sealed class ConfigTableRule : MediumRuleSet {
    private bool initialized = false;
    public ConfigTableRule() {
        if (!initialized) {
            InitializeTypes();
            initialized = true;
        }
    }
    public ConfigTableRule(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
    }
    public override string GetKindName() {
        return StringDecoder2.GetString(1581231740);
    }
    private void InitializeTypes() {
        allowedTypes = new System.Type[]{typeof(ConfigTable)};
    }
    public override bool Process(ExecutionContext context) {
        // A type mismatch is reported through SendError, yet Process still returns true.
        if (!context.IsTopOfType(typeof(ConfigTable))) {
            ProtocolMessage.SendError(context, new NameOnlyHandler());
            return true;
        }
        ConfigTable table = context.PopConfigTable();
        CommandTable frames = context.GetStackFrames();
        // Only string keys that already exist in the frames are considered; others are skipped. A
        // type mismatch stops the loop, and replacements made before it stay in place.
        foreach (ProtocolMessage key in table.GetKeys()) {
            StringLiteral name = key as StringLiteral;
            if (name == null) {
                continue;
            }
            if (frames.ContainsKey(name.GetText())) {
                ConformanceLevelBase current = frames[name.GetText()];
                ConformanceLevelBase replacement = (ConformanceLevelBase)(object)table.GetItem(name.GetText());
                if (current.GetType() != replacement.GetType()) {
                    ProtocolMessage.SendError(context, new NameOnlyHandler());
                    return true;
                }
                // An entry is replaced only when the replacement is not at least standard;
                // otherwise the current entry is kept.
                if (!replacement.IsAtLeastStandard()) {
                    frames[name.GetText()] = replacement;
                }
            }
        }
        return true;
    }
}
/// <summary>
/// Subclasses read a font program from a FontFile2 into a PdfElement and keep position for
/// GetPosition.
/// </summary>
internal abstract class BaseHandler {
    protected long position;
    public abstract PdfElement Read(FontFile2 file);
    public virtual long GetPosition() {
        return position;
    }
    /// <summary>
    /// Type1 maps to FontLoader2, TTF and OTF both map to FontConverter2, and CompactFontFormat
    /// maps to RecordReader2. Any other format throws NotSupportedException.
    /// </summary>
    public static BaseHandler CreateFontProgram(FontFormat format) {
        if (format == FontFormat.Type1) {
            return new FontLoader2();
        }
        if (format == FontFormat.TTF || format == FontFormat.OTF) {
            return new FontConverter2();
        }
        if (format == FontFormat.CompactFontFormat) {
            return new RecordReader2();
        }
        throw new System.NotSupportedException();
    }
}
