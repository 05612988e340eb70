/*
 * Builds a list-label element whose title is recased in the constructor according to the node
 * options' casing setting. It keeps its style settings (border, justification, alignment builder,
 * line spacing, indent, tab stops and shading) in plain fields behind getter and setter pairs.
 * WithName and WithTabStops call Next(), cast the result to IStyleSettings, and set the title or
 * tab stops on that object before returning it.
 */
using System;
using System.Collections.Generic;

internal sealed class CasedTextElement : ElementNode5, IStyleSettings, IPropertySet, IDisposable
{
    private string label;
    private PaddingInfo border;
    private bool justified;
    private LineBreaker2.LineBuilder alignment;
    private float lineSpacing;
    private float indentWidth;
    private IList<TextSegment8> tabStops;
    private ITextMetrics shading;

    public CasedTextElement(NodeOptions listType) : base(listType)
    {
        // The title starts as an empty string rather than null, so GetTitle returns a value before
        // any SetTitle call.
        SetTitle(string.Empty);
    }

    public CasedTextElement(string prefix, NodeOptions listType, string name) : base(listType)
    {
        Name(prefix);

        // A null or empty name skips recasing and is stored as given.
        if (!string.IsNullOrEmpty(name))
        {
            // Upper turns "first item" into "FIRST ITEM". Lower and Capitalize are tested only
            // when Upper did not match, and any other casing value leaves the name unchanged.
            if (listType.GetCasing() != SpacingInfo.None && listType.GetCasing() == SpacingInfo.Upper)
            {
                name = name.ToUpper();
            }
            else if (listType.GetCasing() == SpacingInfo.Lower)
            {
                name = name.ToLower();
            }
            else if (listType.GetCasing() == SpacingInfo.Capitalize)
            {
                // The culture is built from a decoded name with user overrides off, so the
                // machine's regional settings do not alter the result. ToTitleCase turns "first
                // item" into "First Item" and leaves words that are already all capitals as they
                // are.
                name = new System.Globalization.CultureInfo(StringDecoder2.GetString(1580696624), false).TextInfo.ToTitleCase(name);
            }
        }
        SetTitle(name);
    }

    public override NodeKind8 Font()
    {
        return NodeKind8.ListLabel;
    }

    public String GetTitle()
    {
        return label;
    }

    public void SetTitle(String label)
    {
        this.label = label;
    }

    public PaddingInfo GetBorder()
    {
        return border;
    }

    public void SetBorder(PaddingInfo border)
    {
        this.border = border;
    }

    public bool IsJustified()
    {
        return justified;
    }

    public void SetJustified(bool justified)
    {
        this.justified = justified;
    }

    public override bool IsReversed()
    {
        return true;
    }

    public LineBreaker2.LineBuilder GetAlignment()
    {
        return alignment;
    }

    public void SetAlignment(LineBreaker2.LineBuilder alignment)
    {
        this.alignment = alignment;
    }

    public float GetLineSpacing()
    {
        return lineSpacing;
    }

    public void SetLineSpacing(float lineSpacing)
    {
        this.lineSpacing = lineSpacing;
    }

    public float GetIndent()
    {
        return indentWidth;
    }

    public void SetIndent(float indentWidth)
    {
        this.indentWidth = indentWidth;
    }

    public IList<TextSegment8> GetTabStops()
    {
        return tabStops;
    }

    public void SetTabStops(IList<TextSegment8> tabStops)
    {
        this.tabStops = tabStops;
    }

    public ITextMetrics GetShading()
    {
        return shading;
    }

    public void SetShading(ITextMetrics shading)
    {
        this.shading = shading;
    }

    public IStyleSettings WithName(string title)
    {
        IStyleSettings copy = (IStyleSettings)Next();
        copy.SetTitle(title);
        return copy;
    }

    /// <summary>
    /// The result gets a new list filled item by item rather than the items list itself, and its
    /// title becomes the flattened text of the same items. A null items argument makes the foreach
    /// throw.
    /// </summary>
    public IStyleSettings WithTabStops(List<TextSegment8> items)
    {
        IStyleSettings copy = (IStyleSettings)Next();
        copy.SetTabStops(new List<TextSegment8>());
        foreach (TextSegment8 item in items)
        {
            copy.GetTabStops().Add(item);
        }
        copy.SetTitle(TreeTextExtensions.FlattenToString(items));
        return copy;
    }
}
