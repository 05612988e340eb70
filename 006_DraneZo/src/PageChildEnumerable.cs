/*
 * Walks a page's child list one call at a time. Each call wraps the next entry, together with
 * bigd, in a new mkf. Once the list is used up it sets dmbm and keeps returning the shared
 * mkf.dmbn even if entries are added later.
 */
using System;
using System.Collections.Generic;
partial class PageChildEnumerable : PageNodeBase, IPageChildren
{
    public sealed partial class ChildEnumerator : PageChildEnumerable
    {
        public ChildEnumerator(nvy owner, List<oly> children) :
            base(owner)
        {
            dmbk = children;
            dmbl = 0;
        }

        public override PageNodeBase GetNextChild()
        {
            if (!dmbm && dmbl < dmbk.Count)
            {
                oly child = dmbk[dmbl];
                dmbl++;
                return new mkf(bigd,child);
            }
            dmbm = true;
            return mkf.dmbn;
        }
    }
}
