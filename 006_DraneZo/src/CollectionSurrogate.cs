/*
 * Reads the ValueList3 at the top of the evaluation stack, pushes each of its items in index
 * order, then pushes the list again.
 */
using System;

[Serializable]
internal sealed class CollectionSurrogate : ArrayCommandBase
{
    private bool initialized;

    public CollectionSurrogate()
    {
        if (!initialized)
        {
            InitializeOperandTypes();
            initialized = true;
        }
    }

    public override string GetTypeName()
    {
        return StringTable5.Lookup(-845034754);
    }

    private void InitializeOperandTypes()
    {
        // Declares ValueList3 as the only operand type in coxn.
        coxn = new Type[] { typeof(ValueList3) };
    }

    public override bool WriteItems(EvalStack stack)
    {
        ValueList3 list = (ValueList3)stack.PeekAsOperation();
        for (int index = 0; index < list.Size(); index++)
        {
            stack.Push(list.GetItem(index));
        }
        // Pushing the list last leaves it on top, above its items.
        stack.Push((DocumentItem)list);
        return true;
    }
}
