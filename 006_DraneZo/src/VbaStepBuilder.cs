/*
 * Builds one ArabicJoiningShaper child for each item of the context, in item order. Every item
 * must report index value 2 and must be a ValueSequence; the first item that fails either test
 * stops the build with an InvalidOperationException whose message includes the context name.
 */
using System;

#nullable disable

internal sealed class VbaStepBuilder : MatchRuleBase
{
    protected override void EnsureChildren()
    {
        ValueSequence sequence = null;
        // Sized to the item count before the loop, so a throw partway through leaves the later
        // slots null.
        Children = new IBoundsCheck[Context.GetItems().Count];
        for (int i = 0; i < Context.GetItems().Count; i++)
        {
            if (Context.GetItems()[i].GetIndexValue() == 2)
            {
                ValueSequence candidate = Context.GetItems()[i] as ValueSequence;
                if (candidate != null)
                {
                    sequence = candidate;
                }
                else
                {
                    throw new InvalidOperationException(string.Format("xhm.gddh(1580479960)", Context.GetName()));
                }
                // Each shaper gets the sequence checked on this same pass, together with the
                // shared context.
                Children[i] = new ArabicJoiningShaper(sequence, Context);
            }
            else
            {
                // Reached for any item whose index value is not 2; the message also carries that
                // value.
                throw new InvalidOperationException(string.Format("xhm.gddh(1580479884)", Context.GetName(), Context.GetItems()[i].GetIndexValue()));
            }
        }
    }
}
