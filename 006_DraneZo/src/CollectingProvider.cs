/*
 * Gathers entries from the context. For each element its query returns, the method keeps the
 * children whose looked-up attribute is null or empty and wraps each one in qvi. Each wrapped
 * child is added as a dof built from this provider and difb().
 */
using System.Collections.Generic;
using System.Linq;

sealed class CollectingProvider : ame, nqw
{
    public CollectingProvider()
        : base(StringTable.aeqn(-566642933), StringTable.aeqn(-566642915))
    {
        difa(StringTable.aeqn(-566642900));
        aldq(new[] { StringTable.aeqn(-566642838) });
    }
    internal override IList<dof> CollectEntries(gsr context)
    {
        List<dof> result;
        IEnumerable<Context> children;
        result = new List<dof>();
        foreach (Context svgPathElement in context.exwl(StringTable.aeqn(-566557517)))
        {
            cjp paths;
            paths = svgPathElement.cnko(StringTable.aeqn(-566642838));
            // An element with no children at all adds nothing and is skipped before any filtering.
            if (!paths.Any())
                continue;
            children = from elem in paths where string.IsNullOrEmpty(elem.cnka(StringTable.aeqn(-566546631))) select elem;
            IEnumerable<wqg> svgPaths;
            svgPaths = from elem in children select (object)elem as wqg;
            // Skips the element when the filter left no children, so it adds no entry.
            if (!svgPaths.Any())
                continue;
            foreach (qvi path in from svgPath in svgPaths select new qvi(svgPath))
            {
                result.Add(new dof(this, difb(), path));
            }
        }
        return result;
    }
}
