/*
 * Pops one stack item per dimension of the template slot at BaseOffset and records each
 * dimension's name, size, capacity, stride and element count. It writes from the last index
 * backwards, so the first popped item lands in the final position.
 */
using System;

[Serializable]
internal sealed class ArrayStoreCommand : BinaryRecord6
{
    public override string GetTypeName()
    {
        return StringTable5.Lookup(-844712087);
    }

    public override bool ThrowUnsupported(EvalStack stack)
    {
        GlyphInfo3 slot = Template.Slots[BaseOffset];
        for (int count = slot.Sizes.Length, i = 0; i < count; i++)
        {
            DocumentItem item = stack.Pop();
            if (item is NamedKey)
            {
                // With three dimensions, the popped items go to indices 2, 1 and 0, so the names
                // end up in push order. An item that is not a NamedKey is cast to TextSegment6.
                slot.Names[count - 1 - i] = ((NamedKey)item).Name();
            }
            else
            {
                slot.Names[count - 1 - i] = ReadRecordSize((TextSegment6)item);
            }
            TextSegment6 reference = stack.PeekAsArrayRef();
            int length = reference.GetCount();
            if (length > 1)
            {
                Template.MarkMultiValued(true);
            }
            if (length > 1 && !reference.GetString().Equals(StringTable5.Lookup(-845030493)))
            {
                Template.HasMixedValues = true;
            }
            int size = ReadRecordSize(reference);
            slot.Sizes[count - 1 - i] = size;
            slot.Capacities[count - 1 - i] = size;
            slot.Strides[count - 1 - i] = 1;
            slot.Counts[count - 1 - i] = length;
        }
        return true;
    }
}
