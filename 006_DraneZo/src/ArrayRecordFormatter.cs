/*
 * Evaluation step that gathers the number of items the stack reports into one ArrayNode; a
 * negative count goes to DocumentItem.ReportError instead, and the method returns true either way.
 */
using System;

[Serializable]
internal sealed class ArrayRecordFormatter : ThreadScopedHandlers
{
    #region Methods

    public override string GetFormatName()
    {
        return StringTable5.Lookup(-844753667);
        
    }

    public override bool ThrowUnsupported(EvalStack stack)
    {
        int num = stack.__nbae5cebc63afdfcd9f5536f2();
        if (num < 0)
        {
            DocumentItem.ReportError(stack, new NotifyStep());
        }
        else
        {
            DocumentItem[] array = new DocumentItem[num];
            // Items pop newest first, so filling from the last slot down keeps push order: with a
            // count of 3 the newest lands in array[2].
            for (int i = num - 1; i >= 0; i--)
            {
                DocumentItem value = stack.PopItem();
                array[i] = value;
            }
            stack.PopMarker();
            stack.Push(new ArrayNode(array, stack.IsBusy()));
            stack.EndGuard();
        }
        return true;
    }

    #endregion
}
