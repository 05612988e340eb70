/*
 * Links a build item to a binding target resolved from its XML element, and keeps the context and
 * the target owners informed of that link. LoadFromXml resolves and announces the target,
 * AssignTarget swaps it through ReplaceTarget, and SetActive reports the current flags. All three
 * read the target field.
 */
using System.Xml;

internal abstract class BoundElement : BuildItem
{
    private BindingFactory target;

    internal BoundElement(DocumentContext4 context, BindingFactory target) : base(context, NodeKind8.None)
    {
        this.target = target;
    }

    internal override void LoadFromXml(XmlElement element)
    {
        // The target is resolved from the current scope's manifest path, the current state's
        // directory and one attribute of the element, and this happens before base loading runs.
        target = BindingFactory.Create(this.Context, this.Context.GetCurrentScope().Value.GetManifestPath(), this.Context.GetCurrentState().Value.GetDirectory(), XpsParsingHelpers.GetStringAttribute(element, StringTable5.Lookup(-845079645), false));
        if (target is ItemNode2)
        {
            ProcessEvent(new FlaggedNode2(ItemKind4.Linked, this, true));
        }
        else if (target is DestinationAnnotation)
        {
            this.Context.TrackReference((DestinationAnnotation)target, true);
        }
        base.LoadFromXml(element);
    }

    internal override void SetActive(bool active = true)
    {
        ProcessEvent(new FlaggedNode2(GetChangeFlags(), this, active));
        base.SetActive(active);
    }

    /// <summary>
    /// Example: a non-empty Name with a non-null target gives Named | Linked, and neither gives
    /// None.
    /// </summary>
    [global::System.Runtime.CompilerServices.SpecialName]
    internal override ItemKind4 GetChangeFlags()
    {
        ItemKind4 itemKind = ItemKind4.None;
        if (!string.IsNullOrEmpty(Name))
        {
            itemKind |= ItemKind4.Named;
        }
        if (target != null)
        {
            itemKind |= ItemKind4.Linked;
        }
        return itemKind;
    }

    /// <summary>
    /// Releases the old target first: its owner is told Named false, and a destination is
    /// untracked. It then announces the new one, where Linked is true only for an item node. The
    /// field itself is not changed here.
    /// </summary>
    internal void ReplaceTarget(BindingFactory newTarget)
    {
        if (newTarget == target)
        {
            return;
        }
        ItemNode2 itemNode = target as ItemNode2;
        if (itemNode != null)
        {
            if (itemNode.GetOwner() != null)
            {
                itemNode.GetOwner().ProcessEvent(new FlaggedNode2(ItemKind4.Named, itemNode.GetOwner(), false));
            }
        }
        DestinationAnnotation destination = target as DestinationAnnotation;
        if (destination != null)
        {
            this.Context.TrackReference(destination, false);
        }
        itemNode = (newTarget as ItemNode2);
        ProcessEvent(new FlaggedNode2(ItemKind4.Linked, this, itemNode != null));
        if (itemNode != null && itemNode.GetOwner() != null)
        {
            itemNode.GetOwner().ProcessEvent(new FlaggedNode2(ItemKind4.Named, itemNode.GetOwner(), true));
        }
        destination = (newTarget as DestinationAnnotation);
        if (destination != null)
        {
            this.Context.TrackReference(destination, true);
        }
    }

    public BindingFactory GetTarget()
    {
        return target;
    }

    public void AssignTarget(BindingFactory newTarget)
    {
        // ReplaceTarget reads the old target from the field, so the assignment must come after it
        // returns.
        ReplaceTarget(newTarget);
        target = newTarget;
    }
}
