/*
 * Removes keyed entries from a page's channel state and annotation dictionaries, then removes
 * certain marked-content sequences from its content stream. Content operators are scanned in order
 * with a stack of open BDC and BMC operators, and each EMC closes the innermost one. Deletions are
 * collected and applied in one call after the scan, so the operator list is not changed while it
 * is being enumerated.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Operators;

/// <summary>
/// Removes watermark marks from a page.
/// </summary>
internal sealed class PageContentCleaner : IPageVisitor
{
    /// <summary>
    /// Removes watermark entries and marked content from the page.
    /// </summary>
    /// <param name="page">Edited page.</param>
    public void Edit(DraneZo.Page page)
    {
        IChannelState state = page.ChannelState;
        if (state.GetEntries().ContainsKey(StringDecoder2.GetString(1580231747)))
        {
            state.GetEntries().Remove(StringDecoder2.GetString(1580231747));
        }
        foreach (Annotation annotation in page.Annotations)
        {
            if (annotation.GetDictionary().ContainsKey(StringDecoder2.GetString(1581216574)))
            {
                annotation.GetDictionary().Remove(StringDecoder2.GetString(1581216574));
            }
        }

        System.Collections.Generic.Stack<Operator> stack = new System.Collections.Generic.Stack<Operator>();
        System.Collections.Generic.List<Operator> forDelete = new System.Collections.Generic.List<Operator>();
        foreach (Operator op in page.Contents)
        {
            if ((op is DraneZo.Operators.BDC) || (op is DraneZo.Operators.BMC))
            {
                stack.Push(op);
            }
            else if (op is DraneZo.Operators.EMC)
            {
                if (stack.Count > 0)
                {
                    Operator opposite = stack.Pop();
                    // Only the opening BDC and its EMC are deleted, and only when the BDC's
                    // properties hold the key; the operators between them stay. BMC pairs and
                    // other BDC pairs are kept.
                    if (opposite is DraneZo.Operators.BDC && ((DraneZo.Operators.BDC)opposite).GetProperties().ContainsKey(StringDecoder2.GetString(1581149149)))
                    {
                        forDelete.Add(opposite);
                        forDelete.Add(op);
                    }
                }
                else
                {
                    // An EMC with no open sequence has no match and is deleted.
                    forDelete.Add(op);
                }
            }
        }
        page.Contents.Delete(forDelete);
    }
}
