    /// <summary>
    /// Applies a fixed style index, and optionally a fixed value kind and value, to formula cells
    /// visited through Matches. The four constructors differ only in whether a value is replaced
    /// and whether an evaluation context is supplied. When a context is given, its owner is
    /// tracking and its options mode is non-zero, the cell's prior value is written to the sheet's
    /// change log before anything is overwritten.
    /// </summary>
    internal sealed class CellStyleModifier : IMatcher
    {
        private readonly byte styleIndex;
        private readonly bool isModifyValue;
        private readonly ValueKind5 valueKind;
        private readonly object value;
        private readonly EvalContext3 context;
        private readonly bool trackChanges;
        private readonly CellRecord4 param = new CellRecord4();

        internal CellStyleModifier(int styleIndex)
        {
            // The cast keeps only the low byte, so callers must pass 0 to 255; 300 would be stored
            // as 44.
            this.styleIndex = (byte)styleIndex;
            this.isModifyValue = false;
            this.valueKind = ValueKind5.None;
            this.value = null;
            this.context = null;
            this.trackChanges = false;
        }

        internal CellStyleModifier(int styleIndex, EvalContext3 context)
        {
            this.styleIndex = (byte)styleIndex;
            this.isModifyValue = false;
            this.valueKind = ValueKind5.None;
            this.value = null;
            this.context = context;
            // Evaluated once here, so turning tracking on or off on the owner later has no effect
            // on this instance.
            this.trackChanges = context != null && context.Owner.IsTracking && context.Owner.Options.Mode != 0;
        }

        internal CellStyleModifier(int styleIndex, ValueKind5 valueKind, object value)
        {
            this.styleIndex = (byte)styleIndex;
            this.isModifyValue = true;
            this.valueKind = valueKind;
            this.value = value;
            this.context = null;
            this.trackChanges = false;
        }

        internal CellStyleModifier(int styleIndex, ValueKind5 valueKind, object value, EvalContext3 context)
        {
            this.styleIndex = (byte)styleIndex;
            this.isModifyValue = true;
            this.valueKind = valueKind;
            this.value = value;
            this.context = context;
            this.trackChanges = context != null && context.Owner.IsTracking && context.Owner.Options.Mode != 0;
        }

        public bool Matches(TreeNode data, int index)
        {
            // The same param record is passed on every call; only the record that ExchangeValue
            // returns is inspected.
            CellRecord4 tmp = data.ExchangeValue(index, param);
            if (tmp.Kind == ValueKind5.Formula)
            {
                FormulaCell record = (FormulaCell)tmp.Value;
                // Logging happens before SetStyleIndex and the value assignment, so the log
                // receives the cell's old value kind and value.
                if (trackChanges)
                {
                    context.Owner.Sheet.ChangeLog.RecordChange(context.Position, record.Row, record.GetColumn(), record.ValueKind, record.Value);
                }
                record.SetStyleIndex(styleIndex);
                if (isModifyValue)
                {
                    record.ValueKind = valueKind;
                    record.Value = value;
                }
                return true;
            }

            // Any non-formula kind is left untouched and reported as not matched.
            return false;
        }
    }
