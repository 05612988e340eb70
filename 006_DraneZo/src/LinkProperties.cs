/*
 * Link element that, when its identity is read from a parse context, copies alignment, baseline,
 * destination, show-destination and highlight values out of the context's properties so the
 * getters can return them. An internal destination takes precedence over an external one, and a
 * handler runs when neither is set. Registering and detaching add and remove the element through
 * the same returned object. HandleAttribute keeps a flag that makes a later special value report a
 * conflict.
 */
using System;

internal sealed class LinkProperties : LinkBase, IResultProvider2
{
    private BlockValue blockAlign;
    private int blockContainerAlign;
    private BlockValue floatAlign;
    private int dominantBaseline;
    private ElementScope style;
    private string externalDestination;
    private string internalDestination;
    private int showDestination;
    private int linkHighlight;
    private bool attributeAccepted;

    public override void ReadIdentity(ParseContext context)
    {
        base.ReadIdentity(context);
        blockAlign = context.alau(PropertyId.FO_BLOCK).__na0ba9654c4432c8d4b8ad9cf();
        blockContainerAlign = context.alau(PropertyId.FO_BLOCK_CONTAINER).__n89fb19598f301a1da5586b5c();
        floatAlign = context.alau(PropertyId.FO_FLOAT).__na0ba9654c4432c8d4b8ad9cf();
        dominantBaseline = context.alau(PropertyId.PR_DOMINANT_BASELINE).__n89fb19598f301a1da5586b5c();
        externalDestination = context.alau(PropertyId.PR_EXTERNAL_DESTINATION).__n0e0ca680fc98242befd8ef07();
        internalDestination = context.alau(PropertyId.PR_INTERNAL_DESTINATION).__n0e0ca680fc98242befd8ef07();
        showDestination = context.alau(PropertyId.PR_SHOW_DESTINATION).__n89fb19598f301a1da5586b5c();
        linkHighlight = context.alau(266).__n89fb19598f301a1da5586b5c();
        // A non-empty internal destination clears the external one to null, so
        // HasExternalDestination then returns false. When both are empty strings, the handler is
        // called with this element.
        if (internalDestination.Length > 0)
        {
            externalDestination = null;
        }
        else if (externalDestination.Length == 0)
        {
            ajws().__nf1de4bcc1aeec7e9b525bc1b(this, ajxd(), ajwk);
        }
    }

    public int GetLinkHighlight()
    {
        return linkHighlight;
    }

    internal override void RegisterIdentity()
    {
        base.RegisterIdentity();
        // The base registration runs first, then this element is added. Detach mirrors this by
        // removing it after the base detach.
        __n9b823cb2a60f4f427c8a53f5().__n83d7d8ef1e6d70532dbcac6b(this);
    }

    internal override void Detach()
    {
        base.Detach();
        __n9b823cb2a60f4f427c8a53f5().__nd47e74b7fa300a0bbd410cdb(this);
    }

    internal override void HandleAttribute(IViewportInfo viewport, string name, string value)
    {
        // Only one attribute name is handled. The special value reports through ajwu, but only
        // after another value was accepted. Any other value is checked with MatchesAnyKind: a
        // non-matching value is reported through ajwv, and a matching one sets attributeAccepted.
        if (StringDecoder2.GetString(1580666737).Equals(name))
        {
            if (value.Equals(StringDecoder2.GetString(1580666699)))
            {
                if (attributeAccepted)
                {
                    ajwu(viewport, StringDecoder2.GetString(1579542035), StringDecoder2.GetString(1579542234));
                }
            }
            else if (!MatchesAnyKind(name, value))
            {
                ajwv(viewport, name, value);
            }
            else
            {
                attributeAccepted = true;
            }
        }
    }

    public BlockValue GetBlockAlign()
    {
        return blockAlign;
    }

    public int GetBlockContainerAlign()
    {
        return blockContainerAlign;
    }

    public BlockValue GetFloatAlign()
    {
        return floatAlign;
    }

    public int GetDominantBaseline()
    {
        return dominantBaseline;
    }

    public override void SetStyle(ElementScope scope)
    {
        style = scope;
    }

    public ElementScope GetResult()
    {
        return style;
    }

    public string GetInternalDestination()
    {
        return internalDestination;
    }

    public string GetExternalDestination()
    {
        return externalDestination;
    }

    public bool HasInternalDestination()
    {
        // Null and empty both count as no destination.
        return internalDestination != null && internalDestination.Length > 0;
    }

    public bool HasExternalDestination()
    {
        return externalDestination != null && externalDestination.Length > 0;
    }

    public int GetShowDestination()
    {
        return showDestination;
    }

    public override String __n3fabb84777053298af0acb1f()
    {
        return StringDecoder2.GetString(1580671521);
    }

    /// <summary>
    /// Always reports kind 1.
    /// </summary>
    public override int GetElementKind()
    {
        return 1;
    }
}
