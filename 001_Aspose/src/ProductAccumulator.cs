/// <summary>
/// Multiplies a sequence of formula values. Contains takes the first value and Remove multiplies in
/// each later one; Current2 and Seek report the product, or Empty. An error records 0 in ErrorIndex
/// at the first step and 1 at later steps. It stores the error in CurrentScope and returns true,
/// and every other case returns false.
/// </summary>
internal sealed class ProductAccumulator : CalculationBase, ICursorSet, IRowCursor, FormulaCopy {
    public ProductAccumulator(EvalContext3 context) : base(context) {
    }
    /// <summary>
    /// A null context keeps this instance's own Node.
    /// </summary>
    public override FormulaCopy Transform(EvalContext3 context) {
        return new ProductAccumulator(context == null ? Node : context);
    }
    public bool Contains(FormulaValue2 value) {
        value = value.Resolve(Node);
        if (value.IsError()) {
            ErrorIndex = 0;
            CurrentScope = value;
            return true;
        }
        // An empty or non-number first value leaves HasValue false, so the final result is Empty.
        if (value.IsNumber()) {
            if (((NumberValue)(object)value).IsEmpty()) {
                HasValue = false;
            } else {
                HasValue = true;
                Total = ((NumberValue)(object)value).GetDouble();
            }
        } else {
            HasValue = false;
        }
        return false;
    }
    public bool Remove(FormulaValue2 value) {
        value = value.Resolve(Node);
        if (value.IsError()) {
            ErrorIndex = 1;
            CurrentScope = value;
            return true;
        }
        // Once HasValue is false, later values are ignored unless they are errors. Example: 2,
        // then 3 and 4 give 24; an empty value anywhere makes the result Empty.
        if (HasValue) {
            if (value.IsNumber() && !((NumberValue)(object)value).IsEmpty()) {
                Total *= ((NumberValue)(object)value).GetDouble();
            } else {
                HasValue = false;
            }
        }
        return false;
    }
    public FormulaValue2 Current2() {
        if (HasValue) {
            return new NumberValue(Total);
        }
        return NumberValue.Empty;
    }
    /// <summary>
    /// The reset flag is not used, and the result is the same as Current2.
    /// </summary>
    public FormulaValue2 Seek(bool reset) {
        if (HasValue) {
            return new NumberValue(Total);
        }
        return NumberValue.Empty;
    }
}
