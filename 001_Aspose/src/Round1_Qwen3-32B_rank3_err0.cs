/// <summary>
/// Reads tokenized sheet records and builds several supporting value and style objects.
/// SheetRecordLoader walks a token stream from the builder's source. It stores row, column,
/// outline, hidden and locked values as it reads them. It hands each nested row block to one cell
/// reader that it picks once and then caches. NonceDerivation builds positive BouncyCastle
/// BigIntegers by hashing values left-padded to the modulus byte length, or by drawing a bounded
/// random number. RichValueWrapper exposes a CellRichValue as a formula value of kind Meta.
/// PivotTableStyle6 fills a table style for a pivot table by applying one element style after
/// another in a fixed order.
/// </summary>
internal sealed class SheetRecordLoader {
    /// <summary>
    /// Supplies the record source in Load and is passed to every cell reader that SelectHandler
    /// creates.
    /// </summary>
    [FieldFlag]
    private SheetTableBuilder builder;
    [FieldFlag]
    private Aspose.Cells.Worksheet worksheet;
    [FieldFlag]
    private Aspose.Cells.Cells cells;
    /// <summary>
    /// The cell reader picked on the first SelectHandler call; every later row block in this loader
    /// reuses it.
    /// </summary>
    private CellRecordReader4 cellReader;
    /// <summary>
    /// Added to every row number read from a row block before the runs are handed to the cell
    /// reader, so rows land shifted by this amount.
    /// </summary>
    private int rowOffset;
    /// <summary>
    /// RowIndex, ColumnIndex, ColumnStart, ColumnEnd, OutlineLevel, IsHidden and IsLocked keep the
    /// last value read for their token; a token that does not appear leaves the earlier value in
    /// place.
    /// </summary>
    internal int RowIndex;
    internal int ColumnIndex;
    internal int ColumnStart;
    internal int ColumnEnd;
    /// <summary>
    /// Raw row number from the last row token of any row block, without rowOffset added.
    /// </summary>
    internal int LastRow;
    internal int OutlineLevel;
    internal bool IsHidden;
    internal bool IsLocked;
    /// <summary>
    /// Caches the sheet's Cells collection next to the sheet, so the loader keeps both references.
    /// </summary>
    internal SheetRecordLoader(Aspose.Cells.Worksheet sheet, SheetTableBuilder tableBuilder, int offset) {
        worksheet = sheet;
        cells = sheet.Cells;
        builder = tableBuilder;
        rowOffset = offset;
    }
    internal void Reset() {
    }
    /// <summary>
    /// Reads tokens until kind 0 and stores each known scalar in its field. Kind 5 opens a nested
    /// row block that ReadRowBlock consumes completely before this loop goes on. A null message, or
    /// a source that opens no record, ends the call without changing any field.
    /// </summary>
    internal void Load(ProtoRecord record, PayloadMessage4 message, bool strict) {
        if (message == null) {
            return;
        }
        // Opens the record under the message code and the SheetCells id; a null result means there
        // is nothing to read.
        RecordReader4 reader = builder.Source.OpenRecord(message.Code, RecordId.SheetCells, record, true);
        if (reader == null) {
            return;
        }
        while (true) {
            ParseToken token = reader.ReadToken();
            switch (token.Kind) {
            case 0:
                return;
            case 1:
                ColumnIndex = reader.ReadInt32();
                break;
            case 2:
                RowIndex = reader.ReadInt32();
                break;
            case 3:
                ColumnStart = reader.ReadInt32();
                break;
            case 4:
                ColumnEnd = reader.ReadInt32();
                break;
            case 5:
                ReadRowBlock(reader);
                break;
            case 6:
                OutlineLevel = reader.ReadInt32();
                break;
            case 7:
                IsHidden = reader.ReadBoolean();
                break;
            case 8:
                IsLocked = reader.ReadBoolean();
                break;
            // Unknown token kinds are skipped by their payload, so newer fields do not break
            // reading.
            default:
                reader.Skip(token.Payload);
                break;
            }
        }
    }
    /// <summary>
    /// Gathers the fields of one row block and acts only when the closing kind-0 token arrives.
    /// Because of this, the fields may come in any order. A block without a version token keeps
    /// version -1 and takes the legacy path.
    /// </summary>
    private void ReadRowBlock(RecordReader4 reader) {
        reader.EnterGroup();
        // -1 marks a missing version; it satisfies version <= 4 and so counts as legacy.
        int version = -1;
        int row = 0;
        int count = 0;
        byte[] styleRuns = null;
        byte[] valueRuns = null;
        bool isRich = false;
        byte[] defaultStyleRuns = null;
        byte[] defaultValueRuns = null;
        CellRecordReader4 handler = null;
        while (true) {
            ParseToken token = reader.ReadToken();
            switch (token.Kind) {
            // Kind 0 closes the block, and the method returns here on every path, whether or not a
            // handler was found.
            case 0:
                if (version <= 4) {
                    // On the legacy path a non-rich block always uses the default run arrays. This
                    // replaces any explicit runs, even with null when no default tokens came.
                    if (!isRich) {
                        styleRuns = defaultStyleRuns;
                        valueRuns = defaultValueRuns;
                    }
                    // Picked after the swap, so for a non-rich legacy block the first byte of the
                    // default style runs decides the reader type.
                    CellRecordReader4 legacyHandler = SelectHandler(version, styleRuns, isRich);
                    if (legacyHandler != null) {
                        legacyHandler.ApplyRowRuns(row + rowOffset, count, styleRuns, valueRuns);
                        return;
                    }
                } else {
                    // Version 5 and up: rich blocks apply full row runs. Other blocks apply only
                    // run styles, using the explicit run arrays, because the defaults are never
                    // swapped in on this path.
                    handler = SelectHandler(version, styleRuns, isRich);
                    if (handler != null) {
                        if (isRich) {
                            handler.ApplyRowRuns(row + rowOffset, count, styleRuns, valueRuns);
                            return;
                        }
                        // Example: row token 10, rowOffset 100, count 3: styles are applied
                        // starting at row 110 for 3 entries.
                        handler.ApplyRunStyles(row + rowOffset, count, styleRuns, valueRuns);
                    }
                }
                return;
            case 5:
                version = reader.ReadInt32();
                break;
            case 1:
                // LastRow takes every row token, so with several tokens it ends at the last one
                // read.
                row = reader.ReadInt32();
                LastRow = row;
                break;
            case 2:
                count = reader.ReadInt32();
                break;
            case 3:
                defaultStyleRuns = reader.ReadBytes();
                break;
            case 4:
                defaultValueRuns = reader.ReadBytes();
                break;
            case 6:
                styleRuns = reader.ReadBytes();
                break;
            case 7:
                valueRuns = reader.ReadBytes();
                break;
            case 8:
                isRich = reader.ReadBoolean();
                break;
            default:
                reader.Skip(token.Payload);
                break;
            }
        }
    }
    /// <summary>
    /// Returns the cached reader when there is one, so only the first call's arguments choose the
    /// type. Otherwise the first byte of styleRuns, when present, overrides version. Example:
    /// version 6, styleRuns null, not rich gives CellRecordReader2. styleRuns[0] == 4 and not rich
    /// gives BiffCellReader. Version -1 with no runs gives CellRecordReader. Any rich block with
    /// effective version 4 or more gives CellRecordReader3.
    /// </summary>
    internal CellRecordReader4 SelectHandler(int version, byte[] styleRuns, bool isRich) {
        if (cellReader != null) {
            return cellReader;
        }
        int effectiveVersion = version;
        if (styleRuns != null) {
            effectiveVersion = styleRuns[0];
        }
        if (effectiveVersion == 4) {
            if (isRich) {
                cellReader = new CellRecordReader3(builder);
            } else {
                cellReader = new BiffCellReader(builder);
            }
        } else if (effectiveVersion >= 5) {
            if (isRich) {
                cellReader = new CellRecordReader3(builder);
            } else {
                cellReader = new CellRecordReader2(builder);
            }
        } else if (cellReader == null) {
            cellReader = new CellRecordReader(builder);
        }
        return cellReader;
    }
}
/// <summary>
/// Plain holder for two untyped values and a long timestamp; it has no behavior of its own.
/// </summary>
internal sealed class KeyValueSlot {
    internal object First;
    internal object Second;
    internal long Timestamp;
    public KeyValueSlot() {
    }
}
/// <summary>
/// Hash-to-integer helpers over an IByteStream digest. In each hashing method, Position() gives the
/// output length. Inputs are written with WriteBytes, and ReadBytes(output, 0) takes the result.
/// Every hash result is read as a positive big-endian BigInteger.
/// </summary>
internal sealed class NonceDerivation {
    public NonceDerivation() {
    }
    /// <summary>
    /// Hashes the modulus followed by the generator, both padded to the modulus byte length.
    /// </summary>
    public static Org.BouncyCastle.Math.BigInteger Derive(IByteStream digest, Org.BouncyCastle.Math.BigInteger modulus, Org.BouncyCastle.Math.BigInteger generator) {
        return HashPaddedPair(digest, modulus, modulus, generator);
    }
    /// <summary>
    /// Hashes first and then second, both padded to the modulus byte length; the order matters to
    /// the result.
    /// </summary>
    public static Org.BouncyCastle.Math.BigInteger Derive(IByteStream digest, Org.BouncyCastle.Math.BigInteger modulus, Org.BouncyCastle.Math.BigInteger first, Org.BouncyCastle.Math.BigInteger second) {
        return HashPaddedPair(digest, modulus, first, second);
    }
    /// <summary>
    /// Two passes through the digest. The inner pass takes identity, one byte 58 and secret. The
    /// outer pass takes salt followed by the inner result. The same buffer holds the inner result
    /// and then the final one.
    /// </summary>
    public static Org.BouncyCastle.Math.BigInteger DeriveFromBytes(IByteStream digest, Org.BouncyCastle.Math.BigInteger modulus, byte[] salt, byte[] identity, byte[] secret) {
        // Sized by Position() before anything is written, so it matches the digest output length.
        byte[] output = new byte[digest.Position()];
        digest.WriteBytes(identity, 0, identity.Length);
        digest.WriteByte(58);
        digest.WriteBytes(secret, 0, secret.Length);
        digest.ReadBytes(output, 0);
        // The outer pass starts right after the inner result was read out of the digest.
        digest.WriteBytes(salt, 0, salt.Length);
        digest.WriteBytes(output, 0, output.Length);
        digest.ReadBytes(output, 0);
        // Sign 1 keeps the result non-negative even when the top bit of the first byte is set.
        return new Org.BouncyCastle.Math.BigInteger(1, output);
    }
    /// <summary>
    /// Draws a random value between 2^(bits-1) and modulus-1 through BigIntegerGenerator. bits is
    /// half the modulus bit length, capped at 256. Example: a 1024-bit modulus gives 512, capped to
    /// 256, so the lower bound is 2^255. A 256-bit modulus gives bits 128 and a lower bound of
    /// 2^127.
    /// </summary>
    public static Org.BouncyCastle.Math.BigInteger DeriveRandom(IByteStream digest, Org.BouncyCastle.Math.BigInteger modulus, Org.BouncyCastle.Math.BigInteger generator, RandomSource3 random) {
        int bits = System.Math.Min(256, modulus.BitLength / 2);
        Org.BouncyCastle.Math.BigInteger lower = Org.BouncyCastle.Math.BigInteger.One.ShiftLeft(bits - 1);
        Org.BouncyCastle.Math.BigInteger upper = modulus.Subtract(Org.BouncyCastle.Math.BigInteger.One);
        return BigIntegerGenerator.CreateRandomInRange(lower, upper, random);
    }
    /// <summary>
    /// Reduces value modulo modulus and throws BinaryFormatException when the result is zero.
    /// Example: a value equal to the modulus, or to any multiple of it, reduces to 0 and is
    /// rejected.
    /// </summary>
    public static Org.BouncyCastle.Math.BigInteger Reduce(Org.BouncyCastle.Math.BigInteger modulus, Org.BouncyCastle.Math.BigInteger value) {
        value = value.Mod(modulus);
        if (value.Equals(Org.BouncyCastle.Math.BigInteger.Zero)) {
            throw new BinaryFormatException("Invalid point");
        }
        return value;
    }
    /// <summary>
    /// Hashes the three values in order, each padded to the modulus byte length.
    /// </summary>
    public static Org.BouncyCastle.Math.BigInteger DeriveBlinded(IByteStream digest, Org.BouncyCastle.Math.BigInteger modulus, Org.BouncyCastle.Math.BigInteger first, Org.BouncyCastle.Math.BigInteger second, Org.BouncyCastle.Math.BigInteger third) {
        return HashPaddedTriplet(digest, modulus, first, second, third);
    }
    /// <summary>
    /// Runs the same three-value hash as DeriveBlinded, so equal arguments give equal results.
    /// </summary>
    public static Org.BouncyCastle.Math.BigInteger DeriveBlinded2(IByteStream digest, Org.BouncyCastle.Math.BigInteger modulus, Org.BouncyCastle.Math.BigInteger first, Org.BouncyCastle.Math.BigInteger second, Org.BouncyCastle.Math.BigInteger third) {
        return HashPaddedTriplet(digest, modulus, first, second, third);
    }
    /// <summary>
    /// Hashes one value padded to the modulus byte length.
    /// </summary>
    public static Org.BouncyCastle.Math.BigInteger DeriveSimple(IByteStream digest, Org.BouncyCastle.Math.BigInteger modulus, Org.BouncyCastle.Math.BigInteger value) {
        // Rounds the bit length up to whole bytes: a 2048-bit modulus gives 256 bytes and a
        // 2049-bit one gives 257, so equal-size inputs always hash to the same length.
        int length = (modulus.BitLength + 7) / 8;
        int digestSize = digest.Position();
        byte[] padded = new byte[length];
        BigIntegerGenerator.ToUnsignedBytes(value, padded, 0, padded.Length);
        digest.WriteBytes(padded, 0, padded.Length);
        byte[] output = new byte[digestSize];
        digest.ReadBytes(output, 0);
        return new Org.BouncyCastle.Math.BigInteger(1, output);
    }
    /// <summary>
    /// The padded buffer is filled and written once per value. The three values must stay in the
    /// order first, second, third, because a different order gives a different hash.
    /// </summary>
    private static Org.BouncyCastle.Math.BigInteger HashPaddedTriplet(IByteStream digest, Org.BouncyCastle.Math.BigInteger modulus, Org.BouncyCastle.Math.BigInteger first, Org.BouncyCastle.Math.BigInteger second, Org.BouncyCastle.Math.BigInteger third) {
        int length = (modulus.BitLength + 7) / 8;
        // Read before any writes, so the output buffer matches the digest size.
        int digestSize = digest.Position();
        byte[] padded = new byte[length];
        BigIntegerGenerator.ToUnsignedBytes(first, padded, 0, padded.Length);
        digest.WriteBytes(padded, 0, padded.Length);
        BigIntegerGenerator.ToUnsignedBytes(second, padded, 0, padded.Length);
        digest.WriteBytes(padded, 0, padded.Length);
        BigIntegerGenerator.ToUnsignedBytes(third, padded, 0, padded.Length);
        digest.WriteBytes(padded, 0, padded.Length);
        byte[] output = new byte[digestSize];
        digest.ReadBytes(output, 0);
        return new Org.BouncyCastle.Math.BigInteger(1, output);
    }
    /// <summary>
    /// Two-value version of HashPaddedTriplet, with the same padding and the same order rule.
    /// </summary>
    private static Org.BouncyCastle.Math.BigInteger HashPaddedPair(IByteStream digest, Org.BouncyCastle.Math.BigInteger modulus, Org.BouncyCastle.Math.BigInteger first, Org.BouncyCastle.Math.BigInteger second) {
        int length = (modulus.BitLength + 7) / 8;
        int digestSize = digest.Position();
        byte[] padded = new byte[length];
        BigIntegerGenerator.ToUnsignedBytes(first, padded, 0, padded.Length);
        digest.WriteBytes(padded, 0, padded.Length);
        BigIntegerGenerator.ToUnsignedBytes(second, padded, 0, padded.Length);
        digest.WriteBytes(padded, 0, padded.Length);
        byte[] output = new byte[digestSize];
        digest.ReadBytes(output, 0);
        return new Org.BouncyCastle.Math.BigInteger(1, output);
    }
}
/// <summary>
/// Formula value that carries a CellRichValue. It reports kind Meta, shows the text "Meta" in every
/// text form, and evaluates to EmptyVariant.
/// </summary>
internal sealed class RichValueWrapper : ExpressionBase2 {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly Aspose.Cells.CellRichValue richValue;
    public RichValueWrapper(Aspose.Cells.CellRichValue value) {
        richValue = value;
    }
    /// <summary>
    /// Returns the reference given to the constructor.
    /// </summary>
    public Aspose.Cells.CellRichValue GetRichValue() {
        return richValue;
    }
    /// <summary>
    /// Meta is the kind that ValueEquals checks to recognize another wrapper.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind4 GetKind() {
        return ValueKind4.Meta;
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override object GetValue() {
        return richValue;
    }
    /// <summary>
    /// Always reports 255 as its leading byte.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override byte PeekByte() {
        return 255;
    }
    /// <summary>
    /// Appends the same fixed text that ToText and ToString return, whatever the options are.
    /// </summary>
    public override void AppendText(System.Text.StringBuilder builder, FormatOptions options) {
        builder.Append("Meta");
    }
    public override string ToText(FormatOptions options) {
        return "Meta";
    }
    public override string ToString() {
        return "Meta";
    }
    /// <summary>
    /// Equal when other is this same object, or when other has kind Meta and its rich value has the
    /// same ValueIndex. The cast relies on every Meta-kind value being a RichValueWrapper.
    /// </summary>
    public override bool ValueEquals(FormulaValue2 other) {
        return (object)other == (object)this || other.GetKind() == ValueKind4.Meta && ((RichValueWrapper)(object)other).richValue.ValueIndex == richValue.ValueIndex;
    }
    /// <summary>
    /// Evaluating always yields the shared EmptyVariant, not the rich value.
    /// </summary>
    public override Token2 Evaluate(EvalContext2 context) {
        return EmptyVariant.Instance;
    }
}
/// <summary>
/// Pivot table style builder whose elements are mostly borders in black or in RGB (128, 0, 0), plus
/// bold, larger or rotated text for captions and totals.
/// </summary>
internal sealed class PivotTableStyle6 : PivotTableStyleBuilder {
    /// <summary>
    /// Creates the base table style under the name "None" before BuildTableStyle fills its
    /// elements.
    /// </summary>
    internal PivotTableStyle6(Aspose.Cells.WorksheetCollection worksheets, Aspose.Cells.Pivot.PivotTable pivotTable) : base(worksheets, pivotTable) {
        this.CreateTableStyle("None");
    }
    /// <summary>
    /// Applies the elements in a fixed order and returns the base class TableStyle. OnApplyStyles
    /// runs between the subtotal rows and the subtotal columns. Row subheadings depend on how many
    /// row fields there are. Example: with 3 row fields only the first and second are applied. With
    /// 1 or none, neither is.
    /// </summary>
    internal override Aspose.Cells.Tables.TableStyle BuildTableStyle() {
        ApplyWholeTableStyle();
        ApplyPageFieldLabelsStyle();
        ApplyPageFieldValuesStyle();
        ApplyFirstColumnStyle();
        ApplyFirstHeaderCellStyle();
        ApplyHeaderRowStyle();
        ApplyFirstSubtotalRowStyle();
        ApplySecondSubtotalRowStyle();
        ApplyThirdSubtotalRowStyle();
        OnApplyStyles();
        ApplySecondSubtotalColumnStyle();
        ApplyThirdSubtotalColumnStyle();
        ApplySecondColumnSubheadingStyle();
        ApplyThirdColumnSubheadingStyle();
        if (PivotTable.RowFields.Count > 1) {
            ApplyFirstRowSubheadingStyle();
        }
        if (PivotTable.RowFields.Count > 2) {
            ApplySecondRowSubheadingStyle();
        }
        if (PivotTable.RowFields.Count > 3) {
            ApplyThirdRowSubheadingStyle();
        }
        ApplyGrandTotalRowStyle();
        ApplyFirstSubtotalColumnStyle();
        ApplyFirstColumnSubheadingStyle();
        ApplyLastColumnSubheadingStyle();
        ApplyGrandTotalColumnStyle();
        return TableStyle;
    }
    /// <summary>
    /// Uses PivotFormatHelper's black border style whatever kind is passed.
    /// </summary>
    public Aspose.Cells.Style CreateWholeTableStyle(StyleKind kind) {
        return PivotFormatHelper.CreateBlackBorderStyle(Worksheets, "Size");
    }
    public override void ApplyWholeTableStyle() {
        SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.WholeTable, new CellStylePair[]{new CellStylePair(StyleKind.Table, CreateWholeTableStyle(StyleKind.Table))});
    }
    /// <summary>
    /// Page field labels and values both take CreateDefaultStyle from the base class.
    /// </summary>
    public override Aspose.Cells.Style PageFieldLabelsStyle() {
        return this.CreateDefaultStyle();
    }
    public override Aspose.Cells.Style PageFieldValuesStyle() {
        return this.CreateDefaultStyle();
    }
    /// <summary>
    /// A single black border line on index 4, for every kind.
    /// </summary>
    public Aspose.Cells.Style CreateHeaderRowStyle(StyleKind kind) {
        Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
        style.SetBorderLine(4, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0d);
        return style;
    }
    public override void ApplyHeaderRowStyle() {
        SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.HeaderRow, new CellStylePair[]{new CellStylePair(StyleKind.Table, CreateHeaderRowStyle(StyleKind.Table))});
    }
    /// <summary>
    /// Only FieldHeader gets a style: left aligned, bold, with text and four border lines in RGB
    /// (128, 0, 0). Any other kind returns null.
    /// </summary>
    private Aspose.Cells.Style CreateFirstColumnStyle(StyleKind kind) {
        Aspose.Cells.Style style = null;
        if (kind == StyleKind.FieldHeader) {
            style = new Aspose.Cells.Style(Worksheets);
            style.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Left;
            style.Font.IsBold = true;
            style.Font.Color = System.Drawing.Color.FromArgb(128, 0, 0);
            style.SetBorderLine(5, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(128, 0, 0).ToArgb(), 0d);
            style.SetBorderLine(3, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(128, 0, 0).ToArgb(), 0d);
            style.SetBorderLine(4, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(128, 0, 0).ToArgb(), 0d);
            style.SetBorderLine(8, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(128, 0, 0).ToArgb(), 0d);
        }
        return style;
    }
    public override void ApplyFirstColumnStyle() {
        SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstColumn, new CellStylePair[]{new CellStylePair(StyleKind.FieldHeader, CreateFirstColumnStyle(StyleKind.FieldHeader))});
    }
    /// <summary>
    /// Blank and Subtotal get the same black border on 5, plus 4 when row fields have subtotals.
    /// Any other kind, such as Data, gets a style with no changes.
    /// </summary>
    public Aspose.Cells.Style CreateRowSubheadingStyle(StyleKind kind) {
        Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
        if (kind == StyleKind.Blank) {
            style.SetBorderLine(5, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0d);
            if (HasRowFieldSubtotals) {
                style.SetBorderLine(4, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0d);
            }
        } else if (kind == StyleKind.Subtotal) {
            style.SetBorderLine(5, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0d);
            if (HasRowFieldSubtotals) {
                style.SetBorderLine(4, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0d);
            }
        }
        return style;
    }
    /// <summary>
    /// Applied only when row fields have subtotals. In that case the Label and Item pairs share one
    /// style object with black borders on 5, 4 and 3.
    /// </summary>
    public override void ApplyFirstRowSubheadingStyle() {
        if (!HasRowFieldSubtotals) {
            return;
        }
        Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
        if (HasRowFieldSubtotals) {
            style.SetBorderLine(5, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0d);
        }
        style.SetBorderLine(4, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0d);
        style.SetBorderLine(3, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0d);
        // The Item pair is null when there are no subtotals; this only matters if the early return
        // above is removed.
        SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstRowSubheading, new CellStylePair[]{new CellStylePair(StyleKind.Label, style), HasRowFieldSubtotals ? new CellStylePair(StyleKind.Item, style) : null});
    }
    /// <summary>
    /// Second and third row subheadings get a Blank pair with one black border on 4, and only when
    /// row fields have subtotals.
    /// </summary>
    public override void ApplySecondRowSubheadingStyle() {
        if (HasRowFieldSubtotals) {
            Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
            style.SetBorderLine(4, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0d);
            SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.SecondRowSubheading, new CellStylePair[]{new CellStylePair(StyleKind.Blank, style)});
        }
    }
    public override void ApplyThirdRowSubheadingStyle() {
        if (HasRowFieldSubtotals) {
            Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
            style.SetBorderLine(4, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0d);
            SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.ThirdRowSubheading, new CellStylePair[]{new CellStylePair(StyleKind.Blank, style)});
        }
    }
    /// <summary>
    /// Writes the ThirdRowSubheading element with Blank and Data pairs built by
    /// CreateRowSubheadingStyle.
    /// </summary>
    public override void ApplyLastRowSubheadingStyle() {
        SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.ThirdRowSubheading, new CellStylePair[]{new CellStylePair(StyleKind.Blank, CreateRowSubheadingStyle(StyleKind.Blank)), new CellStylePair(StyleKind.Data, CreateRowSubheadingStyle(StyleKind.Data))});
    }
    /// <summary>
    /// Bold text on a solid RGB (192, 192, 192) fill, with black borders on 0, 3 and 4.
    /// </summary>
    public override Aspose.Cells.Style FirstSubtotalRowStyle() {
        Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets){Font = { IsBold = true }, Pattern = Aspose.Cells.BackgroundType.Solid, ForegroundColor = System.Drawing.Color.FromArgb(192, 192, 192)};
        style.SetBorderLine(0, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0d);
        style.SetBorderLine(3, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0d);
        style.SetBorderLine(4, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0d);
        return style;
    }
    public override Aspose.Cells.Style SecondSubtotalRowStyle() {
        Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
        style.SetBorderLine(5, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0d);
        style.SetBorderLine(0, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0d);
        return style;
    }
    public override Aspose.Cells.Style ThirdSubtotalRowStyle() {
        Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
        style.SetBorderLine(5, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0d);
        style.SetBorderLine(0, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0d);
        return style;
    }
    /// <summary>
    /// Bold 12-point text with RGB (128, 0, 0) borders on 3, 4, 5 and 0.
    /// </summary>
    public override Aspose.Cells.Style GrandTotalRowStyle() {
        Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets){Font = { IsBold = true, Size = 12 }};
        style.SetBorderLine(3, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(128, 0, 0).ToArgb(), 0d);
        style.SetBorderLine(4, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(128, 0, 0).ToArgb(), 0d);
        style.SetBorderLine(5, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(128, 0, 0).ToArgb(), 0d);
        style.SetBorderLine(0, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(128, 0, 0).ToArgb(), 0d);
        return style;
    }
    /// <summary>
    /// Caption: left aligned, bold, 14-point text rotated 90 degrees; its font turns RGB (128, 128,
    /// 0) only when there is more than one column field. Item: black border on 5 and RGB (128, 0,
    /// 0) borders on 3, 4 and 0. Other kinds get an unchanged style.
    /// </summary>
    public Aspose.Cells.Style CreateColumnSubheadingStyle(StyleKind kind) {
        Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
        if (kind == StyleKind.Caption) {
            style.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Left;
            style.Font.IsBold = true;
            style.Font.Size = 14;
            style.RotationAngle = 90;
            if (PivotTable.ColumnFields.Count > 1) {
                style.Font.Color = System.Drawing.Color.FromArgb(128, 128, 0);
            }
        } else if (kind == StyleKind.Item) {
            style.SetBorderLine(5, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0d);
            style.SetBorderLine(3, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(128, 0, 0).ToArgb(), 0d);
            style.SetBorderLine(4, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(128, 0, 0).ToArgb(), 0d);
            style.SetBorderLine(0, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(128, 0, 0).ToArgb(), 0d);
        }
        return style;
    }
    public override void ApplyFirstColumnSubheadingStyle() {
        SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstColumnSubheading, new CellStylePair[]{new CellStylePair(StyleKind.Caption, CreateColumnSubheadingStyle(StyleKind.Caption)), new CellStylePair(StyleKind.Item, CreateColumnSubheadingStyle(StyleKind.Item))});
    }
    /// <summary>
    /// Caption matches the column subheading caption without the color rule. Item gets a black
    /// border on 5 and an RGB (128, 0, 0) border on 3.
    /// </summary>
    public Aspose.Cells.Style CreateSubtotalColumnStyle(StyleKind kind) {
        Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
        if (kind == StyleKind.Caption) {
            style.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Left;
            style.Font.IsBold = true;
            style.Font.Size = 14;
            style.RotationAngle = 90;
        } else if (kind == StyleKind.Item) {
            style.SetBorderLine(5, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0d);
            style.SetBorderLine(3, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(128, 0, 0).ToArgb(), 0d);
        }
        return style;
    }
    /// <summary>
    /// The same border set for every element type and kind: RGB (128, 0, 0) on 3 and black on 5 and
    /// 4.
    /// </summary>
    public Aspose.Cells.Style CreateSubheadingStyle(Aspose.Cells.Tables.TableStyleElementType elementType, StyleKind kind) {
        Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
        style.SetBorderLine(3, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(128, 0, 0).ToArgb(), 0d);
        style.SetBorderLine(5, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0d);
        style.SetBorderLine(4, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0d);
        return style;
    }
    public override void ApplySecondColumnSubheadingStyle() {
        SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.SecondColumnSubheading, new CellStylePair[]{new CellStylePair(StyleKind.Item, CreateSubheadingStyle(Aspose.Cells.Tables.TableStyleElementType.SecondColumnSubheading, StyleKind.Blank))});
    }
    public override void ApplyThirdColumnSubheadingStyle() {
        SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.ThirdColumnSubheading, new CellStylePair[]{new CellStylePair(StyleKind.Item, CreateSubheadingStyle(Aspose.Cells.Tables.TableStyleElementType.ThirdColumnSubheading, StyleKind.Blank))});
    }
    public override void ApplyFirstSubtotalColumnStyle() {
        SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.FirstSubtotalColumn, new CellStylePair[]{new CellStylePair(StyleKind.Caption, CreateSubtotalColumnStyle(StyleKind.Caption)), new CellStylePair(StyleKind.Item, CreateSubtotalColumnStyle(StyleKind.Item))});
    }
    /// <summary>
    /// Label gets black borders on 5 and 3. It is centered when there are several column fields,
    /// otherwise left and bottom aligned. Every other kind is only centered.
    /// </summary>
    public Aspose.Cells.Style CreateLastColumnStyle(StyleKind kind) {
        Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
        if (kind == StyleKind.Label) {
            style.SetBorderLine(5, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0d);
            style.SetBorderLine(3, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.Black.ToArgb(), 0d);
            if (PivotTable.ColumnFields.Count > 1) {
                style.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Center;
            } else {
                style.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Left;
                style.VerticalAlignment = Aspose.Cells.TextAlignmentType.Bottom;
            }
        } else {
            style.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Center;
        }
        return style;
    }
    public override void ApplyLastColumnSubheadingStyle() {
        SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.LastColumnSubheading, new CellStylePair[]{new CellStylePair(StyleKind.Label, CreateLastColumnStyle(StyleKind.Label)), new CellStylePair(StyleKind.Data, CreateLastColumnStyle(StyleKind.Data))});
    }
    /// <summary>
    /// The second and third subtotal columns reuse the black border style from PivotFormatHelper.
    /// </summary>
    public override Aspose.Cells.Style SecondSubtotalColumnStyle() {
        return PivotFormatHelper.CreateBlackBorderStyle(Worksheets, "Size");
    }
    public override Aspose.Cells.Style ThirdSubtotalColumnStyle() {
        return PivotFormatHelper.CreateBlackBorderStyle(Worksheets, "Size");
    }
    /// <summary>
    /// Every kind is bold. Label adds left alignment and RGB (128, 0, 0) borders on 5, 0, 3 and 4.
    /// Caption adds 14-point text rotated 90 degrees with one such border on 0.
    /// </summary>
    public Aspose.Cells.Style CreateGrandTotalColumnStyle(StyleKind kind) {
        Aspose.Cells.Style style = new Aspose.Cells.Style(Worksheets);
        style.Font.IsBold = true;
        if (kind == StyleKind.Label) {
            style.HorizontalAlignment = Aspose.Cells.TextAlignmentType.Left;
            style.SetBorderLine(5, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(128, 0, 0).ToArgb(), 0d);
            style.SetBorderLine(0, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(128, 0, 0).ToArgb(), 0d);
            style.SetBorderLine(3, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(128, 0, 0).ToArgb(), 0d);
            style.SetBorderLine(4, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(128, 0, 0).ToArgb(), 0d);
        } else if (kind == StyleKind.Caption) {
            style.Font.Size = 14;
            style.Font.IsBold = true;
            style.RotationAngle = 90;
            style.SetBorderLine(0, "Size", Aspose.Cells.ColorType.RGB, System.Drawing.Color.FromArgb(128, 0, 0).ToArgb(), 0d);
        }
        return style;
    }
    public override void ApplyGrandTotalColumnStyle() {
        SetElementStyle(Aspose.Cells.Tables.TableStyleElementType.GrandTotalColumn, new CellStylePair[]{new CellStylePair(StyleKind.Caption, CreateGrandTotalColumnStyle(StyleKind.Caption)), new CellStylePair(StyleKind.Label, CreateGrandTotalColumnStyle(StyleKind.Label))});
    }
}
