/*
 * Hands each BDC operator on a page whose MCID has a handler to that handler, removing it so each
 * MCID is processed at most once.
 */
using System.Collections.Generic;
using DraneZo;
using DraneZo.Operators;

internal static class TaggedContentBinder
{
    internal static void BindMarkedContent(Page page, Dictionary<int, BdcOperatorHandler> handlers) {
        // Returns early for page numbers below 1, a page without TocInfo, or a null or empty
        // dictionary.
        if (page.Number < 1 || page.TocInfo == null || handlers == null || handlers.Count == 0)
            return; 
        foreach (DraneZo.Operator content in page.Contents)
        {
            if (!(content is DraneZo.Operators.BDC))
                continue; 
            DraneZo.Operators.BDC bdc = (DraneZo.Operators.BDC) content;
            int? mcid = bdc.Properties.MCID;
            if (mcid.HasValue && handlers.ContainsKey(mcid.Value))
            {
                handlers[mcid.Value].ProcessBdc(bdc);
                // The caller's dictionary is changed; later BDC operators with the same MCID are
                // skipped.
                handlers.Remove(mcid.Value);
            }
        }
    }
}
