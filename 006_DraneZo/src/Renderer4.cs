/*
 * Keeps an ordered list of component hosts and routes a request to the first host whose access
 * rules accept it. Every host placed into the list, by insertion or by replacement, receives this
 * collection as its renderer. Dispatching can start at the beginning or resume just past a given
 * host.
 */
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

[ComVisible(true), Priority(PriorityLevel.High)]
sealed class Renderer4 : Collection<ComponentHostBase>
{
    protected override void SetItem(int index, ComponentHostBase item)
    {
        item.SetRenderer(this);
        base.SetItem(index, item);
    }

    protected override void InsertItem(int index, ComponentHostBase item)
    {
        item.SetRenderer(this);
        base.InsertItem(index, item);
    }

    internal void Dispatch(HttpContextInfo context)
    {
        DispatchAfter(context, null);
    }

    internal void DispatchAfter(HttpContextInfo context, ComponentHostBase after)
    {
        int start = 0;
        if (after != null)
        {
            start = IndexOf(after);
            // A host that is not in the list stops dispatch, so nothing is processed.
            if (start == -1) { return; }
            start++;
        }

        for (int i = start; i < Count; i++)
        {
            ComponentHostBase host = Items[i];
            bool applicable;
            // A host without rules accepts every request; otherwise a single matching rule is
            // enough.
            if (host.GetAttributes().Count == 0) { applicable = true; }
            else
            {
                applicable = false;
                foreach (AccessRuleBase rule in host.GetAttributes())
                {
                    if (rule.IsApplicable(context)) { applicable = true; break; }
                }
            }
            if (applicable)
            {
                host.Process(context);
                // Only the first accepting host is processed, even when later hosts would also
                // accept.
                break;
            }
        }
    }
}
