/*
 * Decides whether a conditional field and its content should be shown by checking the blocks it
 * refers to against the parser held in the context. Evaluate takes the blocks from the field's
 * expression child and reads a comparison mode from its "\\*" child. It then combines the result
 * of IsVisible for each block according to that mode. IsVisible uses the block's "__ewvt" style
 * child when one is present. Otherwise it looks the block's label up in the manifest's active
 * entries and then in all entries. With no context set, or with the parser disabled, every check
 * answers true.
 */
using System;
using System.Collections.Generic;

internal sealed class ConditionEvaluator
{
    /// <summary>
    /// Shared by IsAllowed, Evaluate and IsVisible. IsVisible calls context.Parser() without a null
    /// check, so it relies on Evaluate having already returned early when context is null.
    /// </summary>
    private ContentHolder2 context;
    private bool inverted;

    public bool IsAllowed()
    {
        // No context or a disabled parser means nothing is filtered, so the content is allowed.
        if (context == null || !context.Parser().IsEnabled())
            return true;

        return context.Parser().IsConditionMet();
    }

    public bool IsInverted()
    {
        return inverted;
    }

    public void SetInverted(bool value)
    {
        inverted = value;
    }

    public ContentHolder2 GetContext()
    {
        return context;
    }

    public void SetContext(ContentHolder2 value)
    {
        context = value;
    }

    /// <summary>
    /// Determines whether the field and content should be shown in a document
    /// </summary>
    public bool Evaluate(INamedValueMap fieldIf)
    {
        if (context == null || !context.Parser().IsEnabled()) return true;

        //Collect visible blocks
        List<INamedValueMap> blocks = new List<INamedValueMap>();

        // The expression is the child named by the empty string. A field without one is shown.
        IStreamObject expression = fieldIf.GetChild("");

        if (expression == null)
        {
            return true;
        }

        IStreamObject fieldOptions;
        // AnyOn is used when the options child or its value is missing. Otherwise the text is
        // parsed case-sensitively as an ActivationMode member name or number.
        ActivationMode comparisonOp = ActivationMode.AnyOn;
        fieldOptions = NodeTraversal2.GetOwnerOrSelf(fieldIf.GetChild("\\*"));
        if (fieldOptions != null)
        {
            if (fieldOptions.HasYuv())
            {
                Enum.TryParse(fieldOptions.GetYuv().GetText(), out comparisonOp);
            }
        }

        IStreamObject i = NodeTraversal2.GetOwnerOrSelf(expression);
        // A list node contributes one block per element, and any other node contributes its single
        // Osu. A null block counts as visible in IsVisible.
        if (i.HasSdl())
        {
            foreach (IStreamObject el in i.GetSdl())
            {
                blocks.Add(NodeTraversal2.GetOwnerOrSelf(el).GetOsu());
            }
        }
        else
        {
            blocks.Add(i.GetOsu());
        }

        // Example with blocks [visible, hidden]: AnyOn and AnyOff give true, while AllOn and
        // AllOff give false. An empty list gives false for AnyOn and AnyOff and true for AllOn and
        // AllOff.
        switch (comparisonOp)
        {
            case ActivationMode.AnyOn:
                {
                    foreach (INamedValueMap blockEl in blocks)
                    {
                        if (IsVisible(blockEl)) return true;
                    }
                    return false;
                }
            case ActivationMode.AllOn:
                {
                    foreach (INamedValueMap blockEl in blocks)
                    {
                        if (!IsVisible(blockEl)) return false;
                    }
                    return true;
                }
            case ActivationMode.AnyOff:
                {
                    foreach (INamedValueMap blockEl in blocks)
                    {
                        if (!IsVisible(blockEl)) return true;
                    }
                    return false;
                }
            case ActivationMode.AllOff:
                {
                    foreach (INamedValueMap blockEl in blocks)
                    {
                        if (IsVisible(blockEl)) return false;
                    }
                    return true;
                }
            // A mode value outside the four cases shows the field.
            default:
                return true;
        }
    }

    private bool IsVisible(INamedValueMap block)
    {
        if (block == null) return true;

        IStreamObject style = NodeTraversal2.GetOwnerOrSelf(block.GetChild("__ewvt"));
        if (style == null)
        {
            // Without a style, the label decides. A label in the active entries hides the block,
            // and a label found only in all entries shows it. Every other case falls through to
            // the final true.
            ManifestIndex manifest = context.Parser().GetManifest();
            NamedTarget n = NamedTarget.Parse(block);
            if (n != null && !string.IsNullOrEmpty(n.GetLabel()))
            {
                if (manifest.GetActiveEntries().ContainsKey(n.GetLabel()))
                    return false;
                else
                {
                    if (manifest.GetEntries().ContainsKey(n.GetLabel()))
                        return true;
                }
            }
        }

        // With a style, the nested "__ewvos" then "__ewves" value is compared case-insensitively
        // with two decoded strings. A match on the first shows the block, and a match on the
        // second hides it.
        if (style != null && style.HasOsu())
        {
            IStreamObject langRange = NodeTraversal2.GetOwnerOrSelf(style.GetOsu().GetChild("__ewvos"));
            if (langRange != null && langRange.HasOsu())
            {
                IStreamObject lr = langRange.GetOsu().GetChild("__ewves");
                if (lr != null)
                {
                    if (lr.GetYuv().GetText().Equals(
                        StringDecoder2.GetString(1580271869), StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                    else
                    {
                        if (lr.GetYuv().GetText().Equals(
                            StringDecoder2.GetString(1581156694), StringComparison.OrdinalIgnoreCase))
                        {
                            return false;
                        }
                    }
                }
            }
        }
        return true;
    }
}
