/*
 * Counts values that a filter pass rejects, based on the current value kind and two flags set at
 * construction. Resize clears the count, and the Apply overloads set the kind that later calls
 * use. Replace and ReplaceAt resolve each value; a rejected value adds to the count and returns
 * null, while a kept value returns BoolValue.FalseInstance. Take returns the running count as a
 * NumberValue.
 */
using System.Linq;

internal sealed class RangeFilter : IContentMutator
{
    private readonly bool referencesOnly;
    private readonly bool acceptNumbers;
    private int count;
    private ValueKind6 kind = ValueKind6.Scalar;
    public RangeFilter(bool referencesOnly, bool acceptNumbers)
    {
        this.referencesOnly = referencesOnly;
        this.acceptNumbers = acceptNumbers;
    }
    public void Resize(int rows, int columns)
    {
        this.count = 0;
    }
    public void Apply(Cursor2 cursor, EvalContext3 context)
    {
        this.kind = cursor.GetValueKind();
    }
    public void Apply(ValueKind6 kind, EvalContext3 context)
    {
        this.kind = kind;
    }
    public bool Insert(FormulaValue2 value)
    {
        // True only for a reference value while the current kind is Reference; Remove applies the
        // same test.
        return value.IsReference() && this.kind == ValueKind6.Reference;
    }
    public bool Remove(FormulaValue2 value)
    {
        return value.IsReference() && this.kind == ValueKind6.Reference;
    }
    public FormulaValue2 Replace(FormulaValue2 value, EvalContext3 context)
    {
        // With referencesOnly set, a reference is counted when the kind is not Reference or the
        // value is an error. Any other value is counted unless acceptNumbers is set and the value
        // is numeric.
        if (this.referencesOnly)
        {
            value = value.Resolve(context);
            if (value.IsReference())
            {
                if (this.kind != ValueKind6.Reference || value.IsErrorValue())
                {
                    this.count++;
                    return null;
                }
            }
            else if (!this.acceptNumbers || !value.IsNumeric())
            {
                this.count++;
                return null;
            }
            return BoolValue.FalseInstance;
        }
        value = value.Resolve(context);
        // Otherwise, a non-scalar kind counts only empty values. The Scalar kind, which is also
        // the initial kind, counts a value when Coerce with ConversionMode.All returns non-null.
        if (this.kind != ValueKind6.Scalar)
        {
            if (value.IsEmpty())
            {
                this.count++;
                return null;
            }
        }
        else if (value.Coerce(context, ConversionMode.All) != null)
        {
            this.count++;
            return null;
        }
        return BoolValue.FalseInstance;
    }
    public FormulaValue2 ReplaceAt(FormulaValue2 value, EvalContext3 context, int weight)
    {
        value = value.Resolve(context);
        if (this.kind == ValueKind6.Reference)
        {
            if (value.IsEmpty() || (this.referencesOnly && !value.IsReference() && (!this.acceptNumbers || !value.IsNumeric())))
            {
                // Each rejection adds weight rather than one, so weight 3 raises a count of 2 to
                // 5.
                this.count += weight;
                return null;
            }
        }
        else if (!value.IsNumeric())
        {
            if (this.referencesOnly || value.Coerce(context, ConversionMode.All) != null)
            {
                this.count += weight;
                return null;
            }
        }
        return BoolValue.FalseInstance;
    }
    [global::System.Runtime.CompilerServices.SpecialName]
    public FormulaValue2 Take()
    {
        return new NumberValue(this.count);
    }
}
