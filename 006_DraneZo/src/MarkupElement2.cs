/*
 * Reads a markup element's fields from a ParseContext by numeric slot, then checks the type code,
 * reading extra count and suffix slots only for code 123. It registers itself with the object from
 * __n9b823cb2a60f4f427c8a53f5 after the base RegisterIdentity step and unregisters after the base
 * Detach step. When text is built, code 158 hands the builder to the base ajxh, while every other
 * code stands for the whole element with one replacement character.
 */
using System;
using System.Collections.Generic;

internal sealed class MarkupElement2 : LinkBase
{
    private BlockValue header;
    private int kind;
    private BlockValue footer;
    private int width;
    private int weight;
    private BoundsTracker3 style;
    private int typeCode;
    private BlockValue prefix;
    private int count;
    private BlockValue suffix;

    public override void ReadIdentity(ParseContext context)
    {
        base.ReadIdentity(context);
        header = context.alau(3).__na0ba9654c4432c8d4b8ad9cf();
        kind = context.alau(4).__n89fb19598f301a1da5586b5c();
        footer = context.alau(15).__na0ba9654c4432c8d4b8ad9cf();
        width = context.alau(88).__n89fb19598f301a1da5586b5c();
        weight = context.alau(136).__n89fb19598f301a1da5586b5c();
        style = context.alau(137).__n142550abeb62f1113c8f424c();
        typeCode = context.alau(138).__n89fb19598f301a1da5586b5c();
        prefix = context.alau(139).__na0ba9654c4432c8d4b8ad9cf();
        // The suffix is first read through item 214 of TreeNodeBase for every code; code 123
        // overwrites it below with the context's own slot 214.
        suffix = TreeNodeBase.ItemAt(214).__nd97ff888f7574f31e995b227(context).__na0ba9654c4432c8d4b8ad9cf();

        // Codes 35, 134 and 158 keep count at 0 and the suffix read above; any other code, for
        // example 7, throws with the code appended to the message.
        switch (typeCode)
        {
            case 35:
            case 134:
            case 158:
                break;
            case 123:
                count = context.alau(213).__n89fb19598f301a1da5586b5c();
                suffix = context.alau(214).__na0ba9654c4432c8d4b8ad9cf();
                break;
            default:
                throw new Exception(StringDecoder2.GetString(1579540907) + typeCode.ToString());
        }
    }

    internal override void CheckTag(IViewportInfo viewport, string name, string value)
    {
        // Only the one tag name is handled.
        if (StringDecoder2.GetString(1580666737).Equals(name))
        {
            // ajwv runs when the value is one of the five listed strings or when
            // MatchesSecondaryKind rejects it, so a value outside the list that does match is
            // skipped.
            if (value.Equals(StringDecoder2.GetString(1580719473))
                || value.Equals(StringDecoder2.GetString(1579517364))
                || value.Equals(StringDecoder2.GetString(1580672117))
                || value.Equals(StringDecoder2.GetString(1580695505))
                || value.Equals(StringDecoder2.GetString(1580666699))
                || !MatchesSecondaryKind(name, value))
            {
                ajwv(viewport, name, value);
            }
        }
    }

    public int GetCount()
    {
        return count;
    }

    public BlockValue GetSuffix()
    {
        return suffix;
    }

    public int GetWeight()
    {
        return weight;
    }

    public BoundsTracker3 GetStyle()
    {
        return style;
    }

    public int GetTypeCode()
    {
        return typeCode;
    }

    public BlockValue GetPrefix()
    {
        return prefix;
    }

    public BlockValue GetHeader()
    {
        return header;
    }

    public int GetKind()
    {
        return kind;
    }

    public BlockValue GetFooter()
    {
        return footer;
    }

    public int GetWidth()
    {
        return width;
    }

    public override string __n3fabb84777053298af0acb1f()
    {
        return StringDecoder2.GetString(1580719473);
    }

    public override int GetNodeKind()
    {
        return 39;
    }

    internal override void RegisterIdentity()
    {
        base.RegisterIdentity();
        __n9b823cb2a60f4f427c8a53f5().__n0d640fa45f2aa5a899c91456(this);
    }

    internal override void Detach()
    {
        base.Detach();
        __n9b823cb2a60f4f427c8a53f5().__n08d3bc251bf589279cecc6c7(this);
    }

    protected override Stack<TextSpanBuilder> PushChild(Stack<TextSpanBuilder> stack, TextSpanBuilder builder)
    {
        if (builder != null)
        {
            // Code 158 lets the base class push the child; other codes put it into the text inline
            // instead.
            if (typeCode == 158)
            {
                stack = base.ajxh(stack, builder);
            }
            else
            {
                // U+FFFC is the Unicode object replacement character, so the element takes one
                // character position tied to this node.
                builder.Append('\uFFFC', this);
            }
        }
        return stack;
    }
}
