/*
 * Applies a style, picked by index or by code, to a layout item. It then runs each feature writer
 * that featureLookup returns for the style's values under the fixed table kind.
 */
using System;

internal sealed class GlyphStyleApplier : ILayer
{
    private ItemCollection8 styles;

    private FontTableKind tableKind;

    private IFeatureLookup featureLookup;

    /// <summary>
    /// styles is required; featureLookup is used on every Apply, so it must also be usable.
    /// </summary>
    internal GlyphStyleApplier(ItemCollection8 styles, FontTableKind tableKind, IFeatureLookup featureLookup)
    {
        if (styles == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580478494));
        }
        this.styles = styles;
        this.tableKind = tableKind;
        this.featureLookup = featureLookup;
    }

    public void __nc590d285c4409feea3e773c1(int a, LayoutItem5 b)
    {
        Apply(styles[a], b);
    }

    public void __nc590d285c4409feea3e773c1(string a, LayoutItem5 b)
    {
        Apply(styles.FindByCode(a), b);
    }

    /// <summary>
    /// A code that FindByCode cannot match yields null and throws here; values with no writer are
    /// skipped.
    /// </summary>
    private void Apply(ValueTable style, LayoutItem5 item)
    {
        if (style == null)
        {
            throw new ArgumentNullException(StringDecoder2.GetString(1580478669));
        }
        item.SetStyle(style);
        foreach (ushort current in style.GetValues())
        {
            IFilterWriter writer = featureLookup.FindFeature(tableKind, current);
            if (writer != null)
            {
                writer.Accept(item);
            }
        }
    }
}
