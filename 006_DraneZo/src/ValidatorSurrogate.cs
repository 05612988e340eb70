/*
 * Operator that pops one document item and pushes a boolean test result, returning true.
 */
using System;

[Serializable]
internal sealed class ValidatorSurrogate : BaseOperation
{
    private bool initialized;

    public ValidatorSurrogate()
    {
        // initialized is a fresh instance field, always false here, so each new instance sets its
        // operand types to one DocumentItem.
        if (!initialized)
        {
            InitOperandTypes();
            initialized = true;
        }
    }

    public override string GetName()
    {
        return StringTable5.Lookup(-845028910);
    }

    private void InitOperandTypes()
    {
        operandTypes = new Type[] { typeof(DocumentItem) };
    }

    public override bool Evaluate(EvalStack stack)
    {
        DocumentItem item = stack.PopItem();
        bool result = true;
        // Non-attribute items always give true. For attributes the first matching branch decides:
        // hidden items need dirty details, items with children a dirty parent, text segments must
        // be read-only, snapshots locked, and canvas states nested; an attribute matching none
        // gives true.
        if (item is AttributeBase)
        {
            if (item.IsHidden())
            {
                if (!item.GetDetails().IsDirty())
                {
                    result = false;
                }
            }
            else if (item.HasChildren())
            {
                if (!item.GetParent().IsDirty())
                {
                    result = false;
                }
            }
            else if (item is TextSegment6)
            {
                if (!((TextSegment6)item).IsReadOnly())
                {
                    result = false;
                }
            }
            else if (item is ModelSnapshot)
            {
                if (!((ModelSnapshot)item).IsLocked())
                {
                    result = false;
                }
            }
            else if (item is CanvasState2 && !((CanvasState2)item).IsNested())
            {
                result = false;
            }
        }
        stack.Push(new BoolValue(result));
        return true;
    }
}
