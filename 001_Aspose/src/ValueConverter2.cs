/// <summary>
/// Static helpers that move values between stored cell records, plain objects and the formula
/// engine's value types. Cell lookups go through the row store's FindCell. A formula cell is either
/// calculated on demand in a copied context or read from its cached result, and every stored kind
/// ends in one of the Convert methods. The Collect methods fill caller-sized arrays from an
/// argument list, starting at an offset, and return the first error or null on success. The Resolve
/// methods follow ResolveTarget or Simplify until they reach a stopping kind or a fixed point, and
/// the Build methods pack rows of values into typed array buffers.
/// </summary>
internal abstract class ValueConverter2 {
    protected ValueConverter2(){
    }
    /// <summary>
    /// Keeps only the bits of mask 96 from the token code, so the result is always 0, 32, 64 or 96
    /// whatever the other bits hold; for example 65 gives 64 and 97 gives 96.
    /// </summary>
    public static ValueKind6 ToValueClass(byte tokenCode){
        return (ValueKind6)((int)tokenCode & 96);
    }
    /// <summary>
    /// Parses the text with the workbook settings through CellFormatHelper2.TryFindStyle and
    /// returns a value only for numeric or date results. Dates go through context.CreateDate. Null
    /// means the text was not recognised or parsed to some other type.
    /// </summary>
    public static NumberValue ParseLiteralNumber(string text, EvalContext3 context){
        CellItem item = CellFormatHelper2.TryFindStyle(text, context.Book.Settings);
        if(item == null){
            return null;
        }
        switch (item.GetValueType()){
        case Aspose.Cells.CellValueType.IsNumeric:
            return new NumberValue((double)item.GetValue());
        case Aspose.Cells.CellValueType.IsDateTime:
            return context.CreateDate((System.DateTime)item.GetValue());
        default:
            return null;
        }
    }
    /// <summary>
    /// Returns the raw cell value object rather than a formula value. It returns null when the cell
    /// has no record or lies in another workbook. When the range gives no cell info, the lookup
    /// uses the context's current cells.
    /// </summary>
    public static object ReadCellValue(CellRange range, EvalContext3 context){
        ArrayCellInfo info = range.GetCellInfo((EvalContext2)context);
        Aspose.Cells.Cells cells;
        if(info != null){
            // References into another workbook are not read here; the caller gets null, just as
            // for an empty cell.
            if(false == context.Book.IsCurrentBook(info.BookIndex))
            {
                return null;
            }
            cells = context.Book.Worksheets[info.SheetIndex].Cells;
        }else {
            cells = context.CurrentCells;
        }
        // FindCell searches the row given by GetRow for a record that matches this column-only
        // key.
        CellRecord4 key = new CellRecord4(range.GetColumn());
        CellRecord4 record = cells.Rows.Store.FindCell(range.GetRow(), key, 4);
        if(record == null){
            return null;
        }
        Aspose.Cells.CellValue value = new Aspose.Cells.CellValue();
        // Fill turns the record's kind and stored value into the public CellValue, and only its
        // Value is handed back.
        CellRecord4.Fill(record.Kind, record.Value, true, value);
        return value.Value;
    }
    /// <summary>
    /// Reads one cell as a formula value. The order matters: a dirty cache is rebuilt first, then
    /// the result cache is checked, and the cell store is searched only on a miss. A missing record
    /// yields NullRef. A formula cell is calculated or read from its cached result, depending on
    /// the recursive option, and every other kind goes to ConvertTypedValue.
    /// </summary>
    public static FormulaValue2 EvaluateCellResult(Aspose.Cells.Cells cells, int row, int column, bool allowProxy, EvalContext3 context){
        CellRecord4 record;
        if(context.Book.CacheDirty)
        {
            // Rebuilding before the lookup keeps the result cache from handing back entries that
            // no longer match the cells.
            context.Book.RebuildCache();
        }
        if(context.Book.UseResultCache)
        {
            // The key combines sheet index, row and column, so the same row and column on two
            // sheets do not collide.
            object cached = context.Book.ResultCache.Items[Aspose.Cells.Cell.MakeKey(cells.OwnerSheet.Index, row, column)];
            if(cached != null)
            {
                return (FormulaValue2)cached;
            }
        }
        record = cells.Rows.Store.FindCell(row, new CellRecord4(column), 4);
        if(record == null){
            return NullTypeMarker.NullRef;
        }
        // The Reference kind marks a formula cell, and its record value is the FormulaCell.
        if(record.Kind == ValueKind5.Reference){
            FormulaCell formula = (FormulaCell)record.Value;
            if(context.Book.CalcOptions.Recursive){
                int sheetIndex = cells.OwnerSheet.Index;
                // With allowProxy, a formula that is already being calculated returns a
                // ProxyResult instead of recursing into itself. A formula that is not in progress
                // is not calculated on this path, and its current result is returned.
                if(allowProxy){
                    if(formula.IsCalculating(context, sheetIndex)){
                        return new ProxyResult(sheetIndex, formula);
                    }
                }else if(formula.NeedsCalculation(context, sheetIndex)){
                    // A copied context switched to the formula's sheet lets the formula evaluate
                    // on its own sheet, while the caller's context keeps its current sheet.
                    EvalContext3 local = new EvalContext3(context);
                    if(local.CurrentSheet != cells.OwnerSheet)
                    {
                        local.SetCurrentSheet(cells.OwnerSheet);
                    }
                    formula.Calculate(local);
                    // A dependency link from the calling cell to this formula is recorded only
                    // after initialization, only for formulas that have dependents, and only
                    // during a Calculate action.
                    if(false == context.Book.IsInitializing)
                    {
                        if(formula.HasDependents())
                        {
                            if(context.Action == ActionKind.Calculate)
                            {
                                context.Book.AddDependent(context.CurrentSheetIndex, (FormulaCell)context.CurrentCell, cells.OwnerSheet.Index, formula);
                            }
                        }
                    }
                }else if(formula.IsCircular())
                {
                    // A formula that needs no calculation but reports IsCircular marks the
                    // workbook as holding a circular reference; its current result is still
                    // returned.
                    context.Book.FlagCircularReference();
                }
                return formula.GetResult();
            }else {
                // Without recursive calculation, a formula that has never been calculated reads as
                // an empty string and may be marked for later. A formula that has a result falls
                // through to ConvertTypedValue, whose Reference case returns GetResult.
                if(formula.ResultKind == ValueKind5.Empty){
                    if(context.Book.CalcOptions.Internal.TrackUncalculated)
                    {
                        context.MarkUncalculated(cells.OwnerSheet, formula);
                    }
                    return StringValue2.Empty;
                }
            }
        }
        return ValueConverter2.ConvertTypedValue(record.Kind, record.Value);
    }
    /// <summary>
    /// Same flow as EvaluateCellResult, but for a record the caller has already found. It skips the
    /// cache steps and adds a step that lets an array formula be calculated as a whole before the
    /// single cell.
    /// </summary>
    public static FormulaValue2 EvaluateSheetCell(Aspose.Cells.Worksheet sheet, CellRecord4 record, bool allowProxy, EvalContext3 context){
        if(record.Kind == ValueKind5.Reference){
            FormulaCell formula = (FormulaCell)record.Value;
            if(context.Book.CalcOptions.Recursive){
                int sheetIndex = sheet.Index;
                if(allowProxy){
                    if(formula.IsCalculating(context, sheetIndex)){
                        return new ProxyResult(sheetIndex, formula);
                    }
                }else if(formula.NeedsCalculation(context, sheetIndex)){
                    ArrayFormula arrayFormula;
                    // When the workbook targets array calculation, a member cell that is not
                    // primary is mapped to the ArrayFormula that owns its block. The block is then
                    // calculated from that formula's position.
                    if(formula.IsArrayFormula() && context.Book.Target == CalcTarget.Array){
                        if(formula.IsPrimary()){
                            arrayFormula = (ArrayFormula)formula;
                        }else {
                            arrayFormula = (ArrayFormula)formula.GetArrayFormula(context.Book.Worksheets[sheetIndex].Cells);
                        }
                        // A zero array type skips the block calculation, and the cell is
                        // calculated on its own below.
                        if(arrayFormula.GetArrayType() != 0){
                            context.Book.ArrayCalc.Calculate(FormulaCell.MakeKey(sheetIndex, arrayFormula.Position), context);
                            // If the array calculation stopped, the cell's current result is
                            // returned and the single-cell calculation is not run.
                            if(context.Book.ArrayCalc.Stopped){
                                return formula.GetResult();
                            }
                        }
                    }
                    EvalContext3 local = new EvalContext3(context);
                    if(local.CurrentSheet != sheet)
                    {
                        local.SetCurrentSheet(sheet);
                    }
                    formula.Calculate(local);
                    if(false == context.Book.IsInitializing)
                    {
                        if(formula.HasDependents())
                        {
                            if(context.Action == ActionKind.Calculate)
                            {
                                context.Book.AddDependent(context.CurrentSheetIndex, (FormulaCell)context.CurrentCell, sheet.Index, formula);
                            }
                        }
                    }
                }else if(formula.IsCircular())
                {
                    context.Book.FlagCircularReference();
                }
                return formula.GetResult();
            }else {
                if(formula.ResultKind == ValueKind5.Empty){
                    if(context.Book.CalcOptions.Internal.TrackUncalculated)
                    {
                        context.MarkUncalculated(sheet, formula);
                    }
                    return StringValue2.Empty;
                }
            }
        }
        return ValueConverter2.ConvertTypedValue(record.Kind, record.Value);
    }
    /// <summary>
    /// An error rich value becomes an error value, and fallback and unknown ones are read through
    /// their fallback record. Every other kind is wrapped as it is in a RichValueWrapper.
    /// </summary>
    public static FormulaValue2 ConvertRichValue(Aspose.Cells.CellRichValue richValue){
        RichValueKind kind = richValue.GetKind();
        switch (kind){
        case RichValueKind.Error:
            return ErrorValue.Create(richValue.ErrorValue);
        case RichValueKind.Fallback:
        case RichValueKind.Unknown:
            CellRecord4 record = richValue.GetFallbackValue();
            if(record == null){
                // A missing fallback gives NullTagged, not the NullRef used for empty cells.
                return NullTypeMarker.NullTagged;
            }
            // Fallback strings are plain strings, while ConvertTypedValue expects CellText for the
            // String kind, so they are converted here.
            if(record.Kind == ValueKind5.String){
                return new StringValue2((string)record.Value);
            }
            return ValueConverter2.ConvertTypedValue(record.Kind, record.Value);
        default:
            return new RichValueWrapper(richValue);
        }
    }
    /// <summary>
    /// Converts an extracted record. Here String values are plain strings and DateTime values are
    /// int serials used directly as numbers, unlike in ConvertTypedValue.
    /// </summary>
    public static FormulaValue2 ConvertCellItem(CellRecord4 record, EvalContext3 context){
        switch (record.Kind){
        case ValueKind5.Empty:
            return NullTypeMarker.NullRef;
        case ValueKind5.Double:
            double number = (double)record.Value;
            // Zero reuses the shared NumberValue.Zero, and negative zero compares equal to 0.0 so
            // it maps there too.
            if(0.0 == number)
            {
                return NumberValue.Zero;
            }else
            {
                return new NumberValue(number);
            }
        case ValueKind5.Boolean:
            if(((bool)record.Value) == false)
            {
                return BoolValue.FalseInstance;
            }else
            {
                return BoolValue.TrueInstance;
            }
        case ValueKind5.DateTime:
            // The int is used as the number itself, so serial 5 gives 5.0.
            int serial = (int)record.Value;
            if(0 == serial)
            {
                return NumberValue.Zero;
            }else
            {
                return new NumberValue(serial);
            }
        case ValueKind5.Error:
            return ErrorValue.Create((byte)record.Value);
        case ValueKind5.String:
            return new StringValue2((string)record.Value);
        case ValueKind5.RichValue:
            return ValueConverter2.ConvertRichValue((Aspose.Cells.CellRichValue)record.Value);
        case ValueKind5.Reference:
            return ((FormulaCell)record.Value).GetResult();
        default:
            // Kinds not listed become their ToString text.
            return new StringValue2(record.Value.ToString());
        }
    }
    /// <summary>
    /// Converts a stored kind and value from the cell store into a formula value. Shared instances
    /// are used for zero, false and true. The Reference case returns the formula's cached result
    /// without calculating it.
    /// </summary>
    public static FormulaValue2 ConvertTypedValue(ValueKind5 kind, object value){
        switch (kind){
        case ValueKind5.Empty:
            return NullTypeMarker.NullRef;
        case ValueKind5.Double:
            double number = (double)value;
            if(0.0 == number)
            {
                return NumberValue.Zero;
            }else
            {
                return new NumberValue(number);
            }
        case ValueKind5.Boolean:
            if(((bool)value) == false)
            {
                return BoolValue.FalseInstance;
            }else
            {
                return BoolValue.TrueInstance;
            }
        case ValueKind5.DateTime:
            int packed = (int)value;
            // Here the DateTime slot holds a packed int that NumberCodec2.DecodeDouble turns back
            // into a double; a decoded zero maps to the shared Zero.
            double decoded = NumberCodec2.DecodeDouble(packed);
            if(0.0 == decoded)
            {
                return NumberValue.Zero;
            }else
            {
                return new NumberValue(decoded);
            }
        case ValueKind5.Error:
            return ErrorValue.Create((byte)value);
        case ValueKind5.String:
            // Store strings are held as CellText objects, so the text is taken from their Text
            // property.
            CellText text = (CellText)value;
            return new StringValue2(text.Text);
        case ValueKind5.RichValue:
            return ValueConverter2.ConvertRichValue((Aspose.Cells.CellRichValue)value);
        case ValueKind5.Reference:
            return ((FormulaCell)value).GetResult();
        default:
            return new StringValue2(value.ToString());
        }
    }
    /// <summary>
    /// Works like ConvertTypedValue, but String here is a plain string and DateTime a plain int
    /// serial, and an empty string maps to StringValue2.Empty. Kinds not listed, Reference among
    /// them, fall to the ToString default.
    /// </summary>
    public static FormulaValue2 ConvertTextAwareValue(ValueKind5 kind, object value){
        switch (kind){
        case ValueKind5.Empty:
            return NullTypeMarker.NullRef;
        case ValueKind5.Double:
            double number = (double)value;
            if(0.0 == number)
            {
                return NumberValue.Zero;
            }else
            {
                return new NumberValue(number);
            }
        case ValueKind5.Boolean:
            if(((bool)value) == false)
            {
                return BoolValue.FalseInstance;
            }else
            {
                return BoolValue.TrueInstance;
            }
        case ValueKind5.DateTime:
            int serial = (int)value;
            if(0 == serial)
            {
                return NumberValue.Zero;
            }else
            {
                return new NumberValue(serial);
            }
        case ValueKind5.Error:
            return ErrorValue.Create((byte)value);
        case ValueKind5.String:
            string text = (string)value;
            if(0 == text.Length)
            {
                return StringValue2.Empty;
            }else
            {
                return new StringValue2(text);
            }
        case ValueKind5.RichValue:
            return ValueConverter2.ConvertRichValue((Aspose.Cells.CellRichValue)value);
        default:
            return new StringValue2(value.ToString());
        }
    }
    /// <summary>
    /// Maps a stored kind and value to a Token2 rather than a formula value. Rich values become
    /// EmptyVariant, DateTime ints become integer tokens, and strings become PackedString.
    /// </summary>
    public static Token2 ToVariantValue(ValueKind5 kind, object value){
        switch (kind){
        case ValueKind5.Empty:
            return EmptyVariant.Instance;
        case ValueKind5.Double:
            return NumericExpression.CreateDouble((double)value);
        case ValueKind5.Boolean:
            if(((bool)value) == false)
            {
                return BoolValue.FalseInstance;
            }else
            {
                return BoolValue.TrueInstance;
            }
        case ValueKind5.DateTime:
            return NumericExpression.CreateInt((int)value);
        case ValueKind5.Error:
            return ErrorValue.Create((byte)value);
        case ValueKind5.String:
            string text = (string)value;
            return PackedString.Create(text);
        case ValueKind5.RichValue:
            return EmptyVariant.Instance;
        case ValueKind5.Reference:
            // A formula cell converts its cached ResultKind and ResultValue by recursion, so no
            // calculation happens here.
            FormulaCell formula = (FormulaCell)value;
            return ValueConverter2.ToVariantValue(formula.ResultKind, formula.ResultValue);
        default:
            return PackedString.Create(value.ToString());
        }
    }
    /// <summary>
    /// The values 0 and 1 return the shared Zero and One instances, and any other value gets a new
    /// NumberValue.
    /// </summary>
    public static NumberValue ToNumberFromInt(int value){
        if(0 == value)
        {
            return NumberValue.Zero;
        }else if(1 == value)
        {
            return NumberValue.One;
        }else
        {
            return new NumberValue(value);
        }
    }
    /// <summary>
    /// Long version of ToNumberFromInt, with the same shared instances for 0 and 1.
    /// </summary>
    public static NumberValue ToNumberFromLong(long value){
        if(0L == value)
        {
            return NumberValue.Zero;
        }else if(1L == value)
        {
            return NumberValue.One;
        }else
        {
            return new NumberValue(value);
        }
    }
    /// <summary>
    /// Negative zero equals 0.0 and so returns Zero. NaN equals neither 0.0 nor 1.0 and gets a new
    /// NumberValue.
    /// </summary>
    public static NumberValue ToNumberFromDouble(double value){
        if(0.0 == value)
        {
            return NumberValue.Zero;
        }else if(1.0 == value)
        {
            return NumberValue.One;
        }else
        {
            return new NumberValue(value);
        }
    }
    /// <summary>
    /// Turns an object into a formula value by its runtime type. It tests jagged typed arrays, then
    /// one-dimensional typed arrays, object arrays, two-dimensional object arrays and ranges, in
    /// that order, and anything else goes to ConvertScalarObject. Typed arrays are wrapped without
    /// converting each element, while object arrays convert every element. Null yields NullRef.
    /// </summary>
    public static FormulaValue2 WrapArrayOrValue(object value, EvalContext3 context){
        if(value == null){
            return NullTypeMarker.NullRef;
        }
        if(value is double[][]){
            return new SubMatrixView(new JaggedDoubleMatrix((double[][])value), ValueKind6.Value, ValueKind4.Function, false);
        }
        if(value is int[][]){
            return new SubMatrixView(new JaggedIntMatrix((int[][])value), ValueKind6.Value, ValueKind4.Function, false);
        }
        if(value is bool[][]){
            return new SubMatrixView(new JaggedBoolMatrix((bool[][])value), ValueKind6.Value, ValueKind4.Function, false);
        }
        if(value is double[]){
            return new ArrayRangeView(new NumericArray((double[])value), false, ValueKind6.Value, ValueKind4.Function, false);
        }
        if(value is int[]){
            return new ArrayRangeView(new IntArray((int[])value), false, ValueKind6.Value, ValueKind4.Function, false);
        }
        if(value is bool[]){
            return new ArrayRangeView(new BoolArray((bool[])value), false, ValueKind6.Value, ValueKind4.Function, false);
        }
        // Each inner row is converted element by element, and a null inner row leaves that slot of
        // rows null.
        if(value is object[][]){
            object[][] source = (object[][])value;
            FormulaValue2[][] rows = new FormulaValue2[source.Length][];
            for (int rowIndex = 0; rowIndex < source.Length; rowIndex++){
                object[] sourceRow = source[rowIndex];
                if(sourceRow != null)
                {
                    FormulaValue2[] row = new FormulaValue2[sourceRow.Length];
                    for (int column = 0; column < row.Length; column++)
                    {
                        row[column] = ValueConverter2.ConvertScalarObject(sourceRow[column], context);
                    }
                    rows[rowIndex] = row;
                }
            }
            return new SubMatrixView(new ArrayCellGrid(rows), ValueKind6.Value, ValueKind4.Function, false);
        }
        // A flat object array becomes one row unless some element is itself an object array; then
        // each element becomes its own row. For {1, {2, 3}, 4}, index 0 goes to flat. Index 1
        // allocates rows, moves flat[0] into the row {1} and stores {2, 3}. Index 2 becomes the
        // row {4}, giving three rows.
        if(value is object[]){
            object[] items = (object[])value;
            FormulaValue2[][] rows = null;
            FormulaValue2[] flat = new FormulaValue2[items.Length];
            for (int index = 0; index < flat.Length; index++)
            {
                if(items[index] != null && items[index] is object[])
                {
                    // Rows is allocated only once, and scalars seen before the first nested array
                    // are moved into one-element rows.
                    if(index > 0)
                    {
                        if(rows == null)
                        {
                            rows = new FormulaValue2[items.Length][];
                            for (int previous = 0; previous < index; previous++)
                            {
                                rows[previous] = new FormulaValue2[1]{flat[previous]};
                            }
                        }
                    }else
                    {
                        // When the first element is nested, there are no earlier scalars to move.
                        rows = new FormulaValue2[items.Length][];
                    }
                    object[] inner = (object[])items[index];
                    FormulaValue2[] converted = new FormulaValue2[inner.Length];
                    for (int column = 0; column < converted.Length; column++)
                    {
                        converted[column] = ValueConverter2.ConvertScalarObject(inner[column], context);
                    }
                    rows[index] = converted;
                }else
                {
                    // Once rows exists, later scalars become one-element rows; before that, they
                    // stay in the flat buffer.
                    if(rows != null)
                    {
                        rows[index] = new FormulaValue2[1]{ValueConverter2.ConvertScalarObject(items[index], context)};
                    }else
                    {
                        flat[index] = ValueConverter2.ConvertScalarObject(items[index], context);
                    }
                }
            }
            if(rows != null)
            {
                return new SubMatrixView(new ArrayCellGrid(rows), ValueKind6.Value, ValueKind4.Function, false);
            }else
            {
                return new SubMatrixView(new ArrayCellGrid(new FormulaValue2[][]{flat}), ValueKind6.Value, ValueKind4.Function, false);
            }
        }
        // A rectangular array keeps its shape, with GetLength(0) rows of GetLength(1) columns, and
        // each element is converted.
        if(value is object[,]){
            object[,] grid = (object[,])value;
            FormulaValue2[][] rows = new FormulaValue2[grid.GetLength(0)][];
            int columnCount = grid.GetLength(1);
            for (int rowIndex = 0; rowIndex < rows.Length; rowIndex++)
            {
                FormulaValue2[] row = new FormulaValue2[columnCount];
                for (int column = 0; column < row.Length; column++)
                {
                    row[column] = ValueConverter2.ConvertScalarObject(grid[rowIndex, column], context);
                }
                rows[rowIndex] = row;
            }
            return new SubMatrixView(new ArrayCellGrid(rows), ValueKind6.Value, ValueKind4.Function, false);
        }
        if(value is Aspose.Cells.Range){
            Aspose.Cells.Range range = (Aspose.Cells.Range)value;
            CellRange area;
            Aspose.Cells.CellArea cellArea = range.GetArea();
            // A single-cell area uses the two-coordinate overload, and larger areas pass both
            // corners. Both are tied to the range's sheet through GetSheetRef.
            if(cellArea.IsSingleCell()){
                area = CellRange.Create(context.Book.GetSheetRef(range.Worksheet.Index), cellArea.StartRow, cellArea.StartColumn);
            }else
            {
                area = CellRange.Create(context.Book.GetSheetRef(range.Worksheet.Index), cellArea.StartRow, cellArea.StartColumn, cellArea.EndRow, cellArea.EndColumn);
            }
            return new ReferenceExpression(ValueKind6.Reference, area);
        }
        return ValueConverter2.ConvertScalarObject(value, context);
    }
    /// <summary>
    /// Converts one element. Referred areas, ranges and names become reference expressions. Any
    /// other value is loaded into a new CellRecord4 by TrySetValue and converted by its kind.
    /// </summary>
    private static FormulaValue2 ConvertScalarObject(object value, EvalContext3 context){
        if(value is Aspose.Cells.ReferredArea){
            Aspose.Cells.ReferredArea referredArea = (Aspose.Cells.ReferredArea)value;
            return new ReferenceExpression(ValueKind6.Reference, referredArea.ToCellRange());
        }
        if(value is Aspose.Cells.Range){
            Aspose.Cells.Range range = (Aspose.Cells.Range)value;
            if(range.ParentCells != null)
            {
                // The last row and column are inclusive, so FirstRow 2 with RowCount 3 spans rows
                // 2 to 4. A range without parent cells gets no sheet reference.
                return new ReferenceExpression(ValueKind6.Reference, CellRange.Create(context.Book.GetSheetRef(range.ParentCells.OwnerSheet.Index), range.FirstRow, range.FirstColumn, range.FirstRow + range.RowCount - 1, range.FirstColumn + range.ColumnCount - 1));
            }else
            {
                return new ReferenceExpression(ValueKind6.Reference, CellRange.Create(range.FirstRow, range.FirstColumn, range.FirstRow + range.RowCount - 1, range.FirstColumn + range.ColumnCount - 1));
            }
        }
        if(value is Aspose.Cells.Name){
            Aspose.Cells.Name name = (Aspose.Cells.Name)value;
            return new NameReferenceExpression(ValueKind6.Reference, name, -1);
        }
        CellRecord4 record = new CellRecord4();
        // When TrySetValue returns false, a Double-kind record is passed to context.CreateDate as
        // a DateTime, and a String-kind record returns its text directly. Other kinds, and every
        // case where TrySetValue returns true, go through ConvertTypedValue.
        if(record.TrySetValue(value, false) == false){
            switch (record.Kind){
            case ValueKind5.Double:
                return context.CreateDate((System.DateTime)record.Value);
            case ValueKind5.String:
                string text = (string)record.Value;
                if(text == string.Empty)
                {
                    return StringValue2.Empty;
                }else
                {
                    return new StringValue2(text);
                }
            }
        }
        return ValueConverter2.ConvertTypedValue(record.Kind, record.Value);
    }
    /// <summary>
    /// Reads typed text as a literal in this order: empty text gives NullRef, then a boolean word,
    /// an error literal, a number or date parsed with the workbook settings, and otherwise the text
    /// itself as a string.
    /// </summary>
    public static FormulaValue2 ParseLiteralValue(string text, EvalContext3 context){
        ErrorValue error;
        if(text.Length < 1){
            return NullTypeMarker.NullRef;
        }
        switch (text[0]){
        case 'T':
        case 't':
            // ORing each character code with 32 folds ASCII upper case to lower case, so the rest
            // of the word matches in any case. A mismatch breaks out to the number test.
            if(text.Length == 4 && 114 == ((int)text[1] | 32) && 117 == ((int)text[2] | 32) && 101 == ((int)text[3] | 32))
            {
                return BoolValue.TrueInstance;
            }
            break;
        case 'F':
        case 'f':
            if(text.Length == 5 && 97 == ((int)text[1] | 32) && 108 == ((int)text[2] | 32) && 115 == ((int)text[3] | 32) && 101 == ((int)text[4] | 32))
            {
                return BoolValue.FalseInstance;
            }
            break;
        case '#':
            // Text starting with # that Create does not recognise returns null and falls through
            // to number and string parsing.
            error = ErrorValue.Create(text);
            if(error != null)
            {
                return error;
            }
            break;
        }
        NumberValue number = ValueConverter2.ParseLiteralNumber(text, context);
        if(number != null)
        {
            return number;
        }
        return new StringValue2(text);
    }
    /// <summary>
    /// Fills values with one number per argument, reading arguments from offset onward, so
    /// arguments needs at least offset plus values.Length entries. The first error argument is
    /// returned as it is, and an argument the mode cannot convert gives ValueError. Entries written
    /// before a failure stay written. Null means success.
    /// </summary>
    public static ErrorValue CollectNumbers(FormulaValue2[] arguments, EvalContext3 context, int offset, double[] values, ConversionMode mode){
        for (int index = 0; index < values.Length; index++)
        {
            FormulaValue2 argument = arguments[index + offset].Resolve(context);
            if(argument.IsError())
            {
                return (ErrorValue)argument;
            }
            NumberValue number = argument.ResolveWith(context, mode);
            if(number == null)
            {
                return ErrorValue.ValueError;
            }
            values[index] = number.ToDouble();
        }
        return null;
    }
    /// <summary>
    /// Writes values[start] through values[start + count - 1] from arguments starting at offset;
    /// with start 2, count 3 and offset 1, arguments 1 to 3 fill values 2 to 4. Null-tagged
    /// arguments are skipped without being resolved, so their slot keeps its old value.
    /// </summary>
    public static ErrorValue CollectNumbersInRange(FormulaValue2[] arguments, EvalContext3 context, int offset, double[] values, int start, int count, ConversionMode mode){
        for (int index = start; index < start + count; index++)
        {
            FormulaValue2 argument = arguments[index - start + offset];
            if(argument.IsNullTag() == false)
            {
                argument = argument.Resolve(context);
                if(argument.IsError())
                {
                    return (ErrorValue)argument;
                }
                NumberValue number = argument.ResolveWith(context, mode);
                if(number == null)
                {
                    return ErrorValue.ValueError;
                }
                values[index] = number.ToDouble();
            }
        }
        return null;
    }
    /// <summary>
    /// Boolean version of CollectNumbers. The flag set's count fixes how many arguments are read,
    /// and an argument that cannot be cast to a boolean gives ValueError.
    /// </summary>
    public static ErrorValue CollectBooleans(FormulaValue2[] arguments, EvalContext3 context, int offset, FlagSet2 values){
        for (int index = 0; index < values.GetCount(); index++)
        {
            FormulaValue2 argument = arguments[index + offset].Resolve(context);
            if(argument.IsError())
            {
                return (ErrorValue)argument;
            }
            BoolValue flag = argument.CastTo(context);
            if(flag == null)
            {
                return ErrorValue.ValueError;
            }
            values[index] = flag.IsTrue();
        }
        return null;
    }
    /// <summary>
    /// Text version of CollectNumbers, where an argument whose GetText returns null gives
    /// ValueError.
    /// </summary>
    public static ErrorValue CollectStrings(FormulaValue2[] arguments, EvalContext3 context, int offset, string[] values){
        for (int index = 0; index < values.Length; index++)
        {
            FormulaValue2 argument = arguments[index + offset].Resolve(context);
            if(argument.IsError())
            {
                return (ErrorValue)argument;
            }
            StringValue2 text = argument.GetText(context);
            if(text == null)
            {
                return ErrorValue.ValueError;
            }
            values[index] = text.GetString();
        }
        return null;
    }
    /// <summary>
    /// Each argument is converted with ConversionMode.All and then checked with IsValidDate. A
    /// value that cannot be converted gives ValueError, and a number outside the valid date range
    /// gives NumError before ToDateTime is reached.
    /// </summary>
    public static ErrorValue CollectDates(FormulaValue2[] arguments, EvalContext3 context, int offset, System.DateTime[] values, ConversionMode mode){
        for (int index = 0; index < values.Length; index++)
        {
            FormulaValue2 argument = arguments[index + offset].Resolve(context);
            if(argument.IsError())
            {
                return (ErrorValue)argument;
            }
            NumberValue number = argument.ResolveWith(context, ConversionMode.All);
            if(number == null)
            {
                return ErrorValue.ValueError;
            }
            if(context.IsValidDate(number.ToDouble()) == false)
            {
                return ErrorValue.NumError;
            }
            values[index] = context.ToDateTime(number.ToDouble());
        }
        return null;
    }
    /// <summary>
    /// Numbers become a ParsedValue with 0.0 as the second part, and strings are parsed with the
    /// workbook settings. Error arguments pass through, while empty strings, unparsable strings and
    /// any other kind give NumError.
    /// </summary>
    public static ErrorValue CollectParsedValues(FormulaValue2[] arguments, EvalContext3 context, int offset, ParsedValue[] values){
        // The first non-zero suffix seen fixes the suffix for the rest of the call.
        char suffix = '\0';
        for (int index = 0; index < values.Length; index++)
        {
            FormulaValue2 argument = arguments[index + offset].Resolve(context);
            switch (argument.GetValueKind()){
            case ValueKind4.Error:
                return (ErrorValue)argument;
            case ValueKind4.Double:
                values[index] = new ParsedValue(((NumberValue)argument).ToDouble(), 0.0);
                break;
            case ValueKind4.String:
                string text = ((StringValue2)argument).GetString();
                if(string.IsNullOrEmpty(text))
                {
                    return ErrorValue.NumError;
                }
                ParsedValue parsed = ParsedValue.Parse(text, context.Book.Settings);
                if(parsed == null)
                {
                    return ErrorValue.NumError;
                }
                // Suffix rule: with suffixes 'x', then '\0', then 'y', the first sets 'x', the
                // zero suffix is accepted and 'y' gives NumError. A zero suffix never conflicts
                // with the fixed one.
                if(0 == suffix)
                {
                    suffix = parsed.GetSuffix();
                }else if(suffix != parsed.GetSuffix())
                {
                    if(0 != parsed.GetSuffix())
                    {
                        return ErrorValue.NumError;
                    }
                }
                values[index] = parsed;
                break;
            default:
                return ErrorValue.NumError;
            }
        }
        return null;
    }
    /// <summary>
    /// Creates one iterator per argument. On a failure, the cursors already made at lower indices
    /// are released before the error is returned, so the caller only has cursors to release after a
    /// null result. A null argument gives missingError when one is supplied, and otherwise an
    /// ArrayReference over NullRef.
    /// </summary>
    public static ErrorValue CollectLazyArguments(FormulaValue2[] arguments, EvalContext3 context, int offset, Cursor2[] cursors, ErrorValue missingError, int flags){
        for (int index = 0; index < cursors.Length; index++)
        {
            FormulaValue2 argument = arguments[index + offset];
            if(argument.IsNull())
            {
                if(missingError != null)
                {
                    if(index > 0)
                    {
                        // The do-while counts index down to zero, releasing cursors index-1
                        // through 0, and the method returns right after.
                        do
                        {
                            index--;
                            ((ArgumentBase)cursors[index]).Release(true);
                        }while (index != 0);
                    }
                    return missingError;
                }
                cursors[index] = new ArrayReference(NullTypeMarker.NullRef, ValueKind6.Value, ValueKind4.Null, false);
            }else
            {
                if(argument.IsError())
                {
                    if(index > 0)
                    {
                        do
                        {
                            index--;
                            ((ArgumentBase)cursors[index]).Release(true);
                        }while (index != 0);
                    }
                    return (ErrorValue)argument;
                }
                cursors[index] = argument.CreateIterator(context, flags);
                // An iterator that stands for an error carries that error at item 0, 0, and it is
                // returned after the cleanup.
                if(ArrayFormulaHelpers.IsError(cursors[index]))
                {
                    ErrorValue error = (ErrorValue)cursors[index].GetItem(0, 0);
                    if(index > 0)
                    {
                        do
                        {
                            index--;
                            ((ArgumentBase)cursors[index]).Release(true);
                        }while (index != 0);
                    }
                    return error;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Reads each argument's numbers into its own array. The iterator's count sizes the buffer,
    /// ReadNumbers reports how many numbers it stored, and the array is trimmed to that count, so 5
    /// items holding 3 numbers give an array of length 3.
    /// </summary>
    public static ErrorValue CollectArrayArguments(FormulaValue2[] arguments, EvalContext3 context, int offset, double[][] values, GraphicStyleFlags flags, double defaultValue){
        for (int index = 0; index < values.Length; index++)
        {
            FormulaValue2 argument = arguments[index + offset];
            if(argument.IsError())
            {
                return (ErrorValue)argument;
            }
            Cursor2 cursor = argument.CreateIterator(context, ArrayFormulaHelpers.ToFlags(ValueKind6.Value));
            if(ArrayFormulaHelpers.IsError(cursor))
            {
                return (ErrorValue)cursor.GetItem(0, 0);
            }
            double[] numbers = new double[cursor.GetCount()];
            cursor.Reset();
            argument = cursor.ReadNumbers(numbers, context, flags);
            ((ArgumentBase)cursor).Release(true);
            // The cursor is released before the result is checked, so it is freed whether
            // ReadNumbers returned a count or an error.
            if(argument.IsError())
            {
                return (ErrorValue)argument;
            }
            int count = (int)((NumberValue)argument).ToDouble();
            if(count < numbers.Length)
            {
                double[] trimmed = new double[count];
                System.Array.Copy((System.Array)numbers, 0, (System.Array)trimmed, 0, count);
                numbers = trimmed;
            }
            values[index] = numbers;
        }
        return null;
    }
    /// <summary>
    /// Converts each argument by its type byte. A zero high nibble (mask 240) means the byte itself
    /// is the ConversionMode for a number, 16 means a boolean cast, and any other byte keeps the
    /// resolved argument.
    /// </summary>
    public static ErrorValue CollectTypedArguments(FormulaValue2[] arguments, EvalContext3 context, int offset, byte[] types, FormulaValue2[] values){
        // A conversion failure is only recorded, and the loop goes on so that a later error
        // argument is returned in preference to ValueError. ValueError comes back only when no
        // argument was an error.
        bool failed = false;
        for (int index = 0; index < values.Length; index++)
        {
            FormulaValue2 argument = arguments[index + offset].Resolve(context);
            if(argument.IsError())
            {
                return (ErrorValue)argument;
            }
            if(failed == false)
            {
                if(0 == ((int)types[index] & 240))
                {
                    NumberValue number = argument.ResolveWith(context, (ConversionMode)((int)types[index]));
                    if(number == null)
                    {
                        failed = true;
                    }else
                    {
                        values[index] = number;
                    }
                }else if((byte)16 == types[index])
                {
                    BoolValue flag = argument.CastTo(context);
                    if(flag == null)
                    {
                        failed = true;
                    }else
                    {
                        values[index] = flag;
                    }
                }else {
                    values[index] = argument;
                }
            }
        }
        if(failed)
        {
            return ErrorValue.ValueError;
        }
        return null;
    }
    /// <summary>
    /// Returns true for positive or negative infinity and for NaN.
    /// </summary>
    public static bool IsNonFinite(double value){
        if(double.IsInfinity(value))
        {
            return true;
        }
        if(double.IsNaN(value))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Resolves first, so a reference to a numeric cell counts as numeric; anything else gives
    /// ValueError.
    /// </summary>
    public static FormulaValue2 EnsureNumericOrError(FormulaValue2 value, EvalContext3 context){
        value = value.Resolve(context);
        if(value.IsNumber())
        {
            return value;
        }else
        {
            return ErrorValue.ValueError;
        }
    }
    /// <summary>
    /// Follows ResolveTarget until the value is an error or a reference, and returns that value.
    /// Return values and arrays give RefError, and so does a step that returns the same object. A
    /// reference passed in directly is checked with IsOutOfBounds, while one reached by the walk is
    /// returned without that check.
    /// </summary>
    public static FormulaValue2 ResolveErrorChain(FormulaValue2 value, EvalContext3 context){
        ValueKind4 kind = value.GetValueKind();
        if(kind != ValueKind4.Error)
        {
            if(kind == ValueKind4.ReturnValue || kind == ValueKind4.Array)
            {
                return ErrorValue.RefError;
            }else if(kind == ValueKind4.Reference)
            {
                if(((ReferenceExpression)value).IsOutOfBounds(context))
                {
                    return ErrorValue.RefError;
                }else
                {
                    return value;
                }
            }else
            {
                while (true){
                    FormulaValue2 next = value.ResolveTarget(context);
                    if((object)next == (object)value)
                    {
                        return ErrorValue.RefError;
                    }
                    kind = next.GetValueKind();
                    if(kind != ValueKind4.Error)
                    {
                        if(kind == ValueKind4.ReturnValue || kind == ValueKind4.Array)
                        {
                            return ErrorValue.RefError;
                        }else if(kind == ValueKind4.Reference)
                        {
                            return next;
                        }
                        value = next;
                        continue;
                    }
                    return next;
                }
            }
        }else
        {
            return value;
        }
    }
    /// <summary>
    /// Any exception from the chain walk is reported through ExceptionFormatter, and the input is
    /// returned unchanged.
    /// </summary>
    public static FormulaValue2 SafeResolveReference(FormulaValue2 value, EvalContext3 context){
        try{
            return ValueConverter2.ResolveReferenceChain(value, context);
        }catch (System.Exception exception){
            ExceptionFormatter.ReportException(exception);
            return value;
        }
    }
    /// <summary>
    /// Follows ResolveTarget until a cell reference appears or a step returns the same object, and
    /// returns the last value. Unlike ResolveErrorChain, it returns a fixed point as it is instead
    /// of turning it into RefError.
    /// </summary>
    public static FormulaValue2 ResolveReferenceChain(FormulaValue2 value, EvalContext3 context){
        if(value.IsCellReference())
        {
            return value;
        }
        FormulaValue2 next = value.ResolveTarget(context);
        if((object)next == (object)value)
        {
            return next;
        }
        while (true){
            if(next.IsCellReference())
            {
                return next;
            }
            value = next.ResolveTarget(context);
            if((object)next == (object)value)
            {
                return next;
            }
            next = value;
        }
    }
    /// <summary>
    /// Same walk as ResolveReferenceChain, but it also stops at any value whose value class is not
    /// Reference and returns that value unresolved.
    /// </summary>
    public static FormulaValue2 ResolveAreaChain(FormulaValue2 value, EvalContext3 context){
        if(value.IsCellReference())
        {
            return value;
        }
        if(value.ResolveValueClass(context) != ValueKind6.Reference)
        {
            return value;
        }
        if(value.GetValueKind() == ValueKind4.Function)
        {
            FormulaFunction function = (FormulaFunction)value;
            // An IF whose first argument is not a numeric result is returned as it is instead of
            // being resolved.
            if(function.GetToken().GetFunctionCode() == WorksheetFunctionCode.IF && function.GetArguments()[0].IsNumericResult(context, ArrayFormulaHelpers.ToFlags(ValueKind6.Value)) == false)
            {
                return value;
            }
        }
        FormulaValue2 next = value.ResolveTarget(context);
        if((object)next == (object)value)
        {
            return next;
        }
        while (true){
            if(next.IsCellReference())
            {
                return next;
            }
            if(next.ResolveValueClass(context) != ValueKind6.Reference)
            {
                return next;
            }
            value = next.ResolveTarget(context);
            if((object)next == (object)value)
            {
                return next;
            }
            next = value;
        }
    }
    /// <summary>
    /// Returns the INDIRECT or OFFSET function found directly or under any number of forwarding
    /// layers (PeekByte 21), and null for anything else.
    /// </summary>
    public static FormulaValue2 GetIndirectOrOffsetRef(FormulaValue2 value){
        if(value.GetValueKind() == ValueKind4.Function)
        {
            WorksheetFunctionCode code = ((FormulaFunction)value).GetToken().GetFunctionCode();
            if(code == WorksheetFunctionCode.INDIRECT || code == WorksheetFunctionCode.OFFSET)
            {
                return value;
            }
            return null;
        }else if(value.PeekByte() != 21)
        {
            return null;
        }
        FormulaValue2 inner = ((ForwardingExpression)value).GetInner();
        while (true){
            if(inner.GetValueKind() == ValueKind4.Function)
            {
                WorksheetFunctionCode innerCode = ((FormulaFunction)inner).GetToken().GetFunctionCode();
                if(innerCode == WorksheetFunctionCode.INDIRECT || innerCode == WorksheetFunctionCode.OFFSET)
                {
                    return inner;
                }
                return null;
            }else if(inner.PeekByte() == 21)
            {
                inner = ((ForwardingExpression)inner).GetInner();
            }else
            {
                return null;
            }
        }
    }
    /// <summary>
    /// Walks ResolveTarget to a fixed point, taking two steps per loop and checking for the same
    /// object after each. For a to b to c, where c resolves to itself, next is b, the loop gives
    /// value c and then next c, and the loop ends returning c.
    /// </summary>
    public static FormulaValue2 ResolveChainBrent(FormulaValue2 value, EvalContext3 context){
        FormulaValue2 next = value.ResolveTarget(context);
        if((object)next == (object)value)
        {
            return next;
        }
        do
        {
            value = next.ResolveTarget(context);
            if((object)next == (object)value)
            {
                return next;
            }
            next = value.ResolveTarget(context);
        }while ((object)next != (object)value);
        return next;
    }
    /// <summary>
    /// Same two-step walk to a fixed point as ResolveChainBrent, with Simplify in place of
    /// ResolveTarget.
    /// </summary>
    public static FormulaValue2 ResolveChainViaNames(FormulaValue2 value, EvalContext3 context){
        FormulaValue2 next = value.Simplify(context);
        if((object)next == (object)value)
        {
            return next;
        }
        do
        {
            value = next.Simplify(context);
            if((object)next == (object)value)
            {
                return next;
            }
            next = value.Simplify(context);
        }while ((object)next != (object)value);
        return next;
    }
    /// <summary>
    /// Wraps each double in a new NumberValue and keeps the jagged shape, so rows may differ in
    /// length.
    /// </summary>
    public static FormulaValue2[][] ToValueGrid(double[][] values){
        int rowIndex, column;
        double[] sourceRow;
        FormulaValue2[][] rows = new FormulaValue2[values.Length][];
        for (rowIndex = 0; rowIndex < values.Length; rowIndex++)
        {
            sourceRow = values[rowIndex];
            FormulaValue2[] row = new FormulaValue2[sourceRow.Length];
            rows[rowIndex] = row;
            for (column = 0; column < sourceRow.Length; column++)
            {
                row[column] = new NumberValue(sourceRow[column]);
            }
        }
        return rows;
    }
    /// <summary>
    /// Null and empty arrays count as equal to each other. Otherwise the lengths must match, and
    /// each pair must be both null or equivalent by the left element's IsEquivalentTo, which may
    /// receive a null right element.
    /// </summary>
    public static bool ArgumentsEqual(FormulaValue2[] left, FormulaValue2[] right){
        if(left == null || 0 >= left.Length)
        {
            if(right != null && 0 != right.Length)
            {
                return false;
            }
        }else
        {
            if(right == null || 0 >= right.Length)
            {
                return false;
            }
            if(left.Length != right.Length)
            {
                return false;
            }
            for (int index = 0; index < left.Length; index++)
            {
                if(left[index] == null)
                {
                    if(right[index] != null)
                    {
                        return false;
                    }
                }else
                {
                    if(false == left[index].IsEquivalentTo(right[index]))
                    {
                        return false;
                    }
                }
            }
        }
        return true;
    }
    /// <summary>
    /// NaN and either infinity become NumError, and every finite value becomes a new NumberValue,
    /// with no shared zero.
    /// </summary>
    public static FormulaValue2 ToNumberOrError(double value){
        if(double.IsNaN(value))
        {
            return ErrorValue.NumError;
        }else if(double.IsInfinity(value))
        {
            return ErrorValue.NumError;
        }else
        {
            return new NumberValue(value);
        }
    }
    /// <summary>
    /// Collects the leaves of a union tree from left to right, so (A,B),C flattens to A, B, C.
    /// </summary>
    public static FormulaValue2[] FlattenUnion(ReferenceOperator union){
        System.Collections.ArrayList list = new System.Collections.ArrayList();
        ValueConverter2.FlattenInto(list, union.GetLeft());
        ValueConverter2.FlattenInto(list, union.GetRight());
        FormulaValue2[] result = new FormulaValue2[list.Count];
        for (int index = 0; index < result.Length; index++)
        {
            result[index] = (FormulaValue2)list[index];
        }
        return result;
    }
    public static void FlattenInto(System.Collections.ArrayList list, FormulaValue2 value){
        // PeekByte 16 marks a ReferenceOperator node, whose two sides are flattened in turn. 21
        // marks a forwarding wrapper, which is unwrapped. Anything else is a leaf.
        if(value.PeekByte() == 16){
            ReferenceOperator union = (ReferenceOperator)value;
            ValueConverter2.FlattenInto(list, union.GetLeft());
            ValueConverter2.FlattenInto(list, union.GetRight());
        }else if(value.PeekByte() == 21){
            ValueConverter2.FlattenInto(list, ((ForwardingExpression)value).GetInner());
        }else
        {
            list.Add((object)value);
        }
    }
    /// <summary>
    /// Returns true for references and for the two multiple-operations kinds.
    /// </summary>
    public static bool IsReferenceOrArea(FormulaValue2 value){
        ValueKind4 kind = value.GetValueKind();
        if(kind == ValueKind4.Reference || kind == ValueKind4.MultipleOperations || kind == ValueKind4.ArrayMultipleOperations)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Makes the matched target share one CalcCache with the source function. The target's existing
    /// cache wins, then the source's, and if neither has one, a new cache is given to both. A
    /// source that is not a function, or a target with no match, changes nothing.
    /// </summary>
    public static void LinkSharedFormula(FormulaValue2 target, FormulaValue2 source){
        if(false == source.IsFunction())
        {
            return;
        }
        target = target.FindMatch(source);
        if(target == null)
        {
            return;
        }
        CalcCache cache = target.GetCache();
        if(cache == null){
            cache = source.GetCache();
            if(cache == null){
                cache = new CalcCache();
                source.SetCache(cache);
            }
            target.SetCache(cache);
        }else {
            source.SetCache(cache);
        }
    }
    /// <summary>
    /// Reads one cell of an external link. With strict set, these cases give RefError: a Validate
    /// action, a sheet index out of range, a missing or non-worksheet sheet, a missing sheet cache,
    /// and a missing cached cell in a marked cache. Without strict, the same cases give NullRef.
    /// </summary>
    public static FormulaValue2 EvaluateExternalReference(EvalContext3 context, int linkIndex, int sheetIndex, int row, int column, bool strict){
        if(strict && context.Action == ActionKind.Validate)
        {
            return ErrorValue.RefError;
        }
        ExternalLink link = context.Book.Worksheets.GetExternalLinks()[linkIndex];
        if(link.GetSheetNames() == null || sheetIndex >= link.GetSheetNames().Length)
        {
            if(strict)
            {
                return ErrorValue.RefError;
            }
            return NullTypeMarker.NullRef;
        }
        // When the linked workbook can be resolved, its live cell is read and the raw value is
        // converted through WrapArrayOrValue; otherwise the link's stored sheet cache is used.
        Aspose.Cells.Workbook workbook = link.ResolveWorkbook(context);
        if(workbook != null){
            Aspose.Cells.Worksheet sheet = workbook.Worksheets[link.GetSheetNames()[sheetIndex]];
            if(sheet == null || sheet.Type != Aspose.Cells.SheetType.Worksheet){
                if(strict)
                {
                    return ErrorValue.RefError;
                }
                return NullTypeMarker.NullRef;
            }
            CellRecord4 record = sheet.Cells.Rows.Store.FindCell(row, new CellRecord4(column), 4);
            if(record == null)
            {
                // A missing cell in a resolved workbook gives NullRef even when strict is set.
                return NullTypeMarker.NullRef;
            }
            return ValueConverter2.WrapArrayOrValue(record.GetValue(true), context);
        }else {
            EntryList3 cache = link.GetSheetCache(sheetIndex);
            if(cache == null){
                if(strict)
                {
                    return ErrorValue.RefError;
                }
                return NullTypeMarker.NullRef;
            }
            CellRecord4 entry = cache.ExtractRange(row, column);
            if(entry == null){
                if(strict && cache.isMarked)
                {
                    return ErrorValue.RefError;
                }
                return NullTypeMarker.NullRef;
            }
            return ValueConverter2.ConvertCellItem(entry, context);
        }
    }
    /// <summary>
    /// Packs values from start up to, but not including, end into a typed buffer. This happens only
    /// when every entry has the first entry's kind and that kind is Double or Boolean; nulls stand
    /// for defaultValue when one is given. Any other kind, or any mismatch, goes to
    /// BuildGenericArray.
    /// </summary>
    public static IGridBuffer BuildArrayFromRange(FormulaValue2[] values, int start, int end, FormulaValue2 defaultValue){
        bool hasDefault = defaultValue != null;
        // defaultPending stays true until a null entry has been checked against the default's
        // kind. If no null appears, no default is passed on.
        bool defaultPending = hasDefault;
        FormulaValue2 first = values[start];
        // A null first entry takes the default, which then needs no later check.
        if(hasDefault && first == null){
            first = defaultValue;
            defaultPending = false;
        }
        ValueKind4 kind = first.GetValueKind();
        bool allIntegers = false;
        if(kind == ValueKind4.Double){
            allIntegers = ((NumberValue)first).IsInteger();
        }else if(kind != ValueKind4.Boolean)
        {
            return ValueConverter2.BuildGenericArray(values, start, end, defaultValue);
        }
        for (int index = start + 1; index < end; index++)
        {
            if(hasDefault && values[index] == null){
                if(defaultPending){
                    // The default's kind is checked once, at the first null entry, because later
                    // nulls stand for the same value.
                    if(defaultValue.GetValueKind() != kind)
                    {
                        return ValueConverter2.BuildGenericArray(values, start, end, defaultValue);
                    }
                    // The integer flag is rechecked against defaultValue here, so a non-integral
                    // default in a numeric row clears allIntegers by itself.
                    if(allIntegers)
                    {
                        allIntegers = ((NumberValue)defaultValue).IsInteger();
                    }
                    defaultPending = false;
                }
            }else {
                if(kind != values[index].GetValueKind())
                {
                    return ValueConverter2.BuildGenericArray(values, start, end, defaultValue);
                }
                if(allIntegers)
                {
                    allIntegers = ((NumberValue)values[index]).IsInteger();
                }
            }
        }
        // Example: values {1, 2, null} with default 3 gives an IntArray {1, 2, 3}. With default
        // 3.5 the flag is cleared and BuildTypedArray gives a NumericArray {1, 2, 3.5}.
        return ValueConverter2.BuildTypedArray(values, start, end, defaultPending ? null : defaultValue, kind, allIntegers);
    }
    /// <summary>
    /// Builds the buffer for a kind already checked. Ints are truncated from doubles with an int
    /// cast, doubles are copied, booleans go into a FlagSet2, and other kinds are kept as a
    /// TermList. Null entries take defaultValue only when one is given.
    /// </summary>
    public static IGridBuffer BuildTypedArray(FormulaValue2[] values, int start, int end, FormulaValue2 defaultValue, ValueKind4 kind, bool asIntegers){
        int intIndex, doubleIndex, boolIndex, genericIndex;
        int[] ints;
        double[] doubles;
        FlagSet2 flags;
        FormulaValue2[] slice;
        if(asIntegers){
            int intDefault = 0;
            bool useIntDefault;
            if(defaultValue != null){
                useIntDefault = true;
                intDefault = ((NumberValue)defaultValue).ToInt32();
            }else
            {
                useIntDefault = false;
            }
            ints = new int[end - start];
            for (intIndex = start; intIndex < end; intIndex++)
            {
                if(useIntDefault && values[intIndex] == null)
                {
                    ints[intIndex - start] = intDefault;
                }else
                {
                    ints[intIndex - start] = (int)((NumberValue)values[intIndex]).ToDouble();
                }
            }
            return new IntArray(ints);
        }else if(kind == ValueKind4.Double){
            double doubleDefault = 0.0;
            bool useDoubleDefault;
            if(defaultValue != null){
                useDoubleDefault = true;
                doubleDefault = ((NumberValue)defaultValue).ToDouble();
            }else
            {
                useDoubleDefault = false;
            }
            doubles = new double[end - start];
            for (doubleIndex = start; doubleIndex < end; doubleIndex++)
            {
                if(useDoubleDefault && values[doubleIndex] == null)
                {
                    doubles[doubleIndex - start] = doubleDefault;
                }else
                {
                    doubles[doubleIndex - start] = ((NumberValue)values[doubleIndex]).ToDouble();
                }
            }
            return new NumericArray(doubles);
        }else if(kind == ValueKind4.Boolean){
            bool boolDefault = false;
            bool useBoolDefault;
            if(defaultValue != null){
                useBoolDefault = true;
                boolDefault = ((BoolValue)defaultValue).IsTrue();
            }else
            {
                useBoolDefault = false;
            }
            flags = FlagSet2.Create(end - start);
            for (boolIndex = start; boolIndex < end; boolIndex++)
            {
                if(useBoolDefault && values[boolIndex] == null)
                {
                    flags[boolIndex - start] = boolDefault;
                }else
                {
                    flags[boolIndex - start] = ((BoolValue)values[boolIndex]).IsTrue();
                }
            }
            return new BoolArray(flags);
        }else {
            // A sub-range is copied first. When the range covers the whole array, the caller's own
            // array has its nulls replaced in place.
            if(start > 0 || end < values.Length){
                slice = new FormulaValue2[end - start];
                System.Array.Copy((System.Array)values, start, (System.Array)slice, 0, slice.Length);
                values = slice;
            }
            if(defaultValue != null){
                bool allDefault = true;
                for (genericIndex = 0; genericIndex < values.Length; genericIndex++)
                {
                    if(values[genericIndex] == null){
                        values[genericIndex] = defaultValue;
                    }else {
                        allDefault = false;
                    }
                }
                // If every entry was null and took the default, null is returned instead of a
                // buffer.
                if(allDefault)
                {
                    return null;
                }
            }
            return new TermList(values);
        }
    }
    /// <summary>
    /// Always returns a TermList over the slice and fills nulls with the default when one is given.
    /// As in BuildTypedArray, a full range fills the caller's array in place.
    /// </summary>
    public static IGridBuffer BuildGenericArray(FormulaValue2[] values, int start, int end, FormulaValue2 defaultValue){
        if(start > 0 || end < values.Length){
            FormulaValue2[] slice = new FormulaValue2[end - start];
            System.Array.Copy((System.Array)values, start, (System.Array)slice, 0, slice.Length);
            values = slice;
        }
        if(defaultValue != null){
            for (int index = 0; index < values.Length; index++)
            {
                if(values[index] == null)
                {
                    values[index] = defaultValue;
                }
            }
        }
        return new TermList(values);
    }
    /// <summary>
    /// Builds each row separately, so rows in one grid can have different buffer types.
    /// </summary>
    public static ArrayGrid BuildArrayGrid(FormulaValue2[][] rows, FormulaValue2 defaultValue){
        IGridBuffer[] buffers = new IGridBuffer[rows.Length];
        for (int index = 0; index < rows.Length; index++)
        {
            buffers[index] = ValueConverter2.BuildArrayFromRange(rows[index], 0, rows[index].Length, defaultValue);
        }
        return new ArrayGroup(buffers);
    }
    /// <summary>
    /// An integer number gives a one-item IntArray and any other number a NumericArray. A
    /// non-number that IsScalar accepts is read as a BoolValue, and everything else goes into a
    /// TermList.
    /// </summary>
    public static IGridBuffer ToSingleArray(FormulaValue2 value){
        if(value.IsNumber()){
            if(((NumberValue)value).IsInteger())
            {
                return new IntArray(new int[]{((NumberValue)value).ToInt32()});
            }else
            {
                return new NumericArray(new double[]{((NumberValue)value).ToDouble()});
            }
        }else if(value.IsScalar())
        {
            FlagSet2 flags = FlagSet2.Create(1);
            flags[0] = ((BoolValue)value).IsTrue();
            return new BoolArray(flags);
        }else
        {
            return new TermList(new FormulaValue2[]{value});
        }
    }
}
