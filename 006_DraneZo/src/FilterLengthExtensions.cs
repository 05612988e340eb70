/*
 * Resolves style lengths held by an IPropertySet against reference sizes and writes the results
 * back into it. ResolveLength handles a single value, and ResolveProperty adds per-name rules that
 * turn leftover or special values into infinity, Initial or Inherit. Each Apply method reads
 * values from Style(), resolves them, gathers them in a record copied from the current state, and
 * then stores that record. ApplyNodeBoundsWithMode picks the nearest container that is not an
 * anonymous box and passes its Front() and Host() to ApplyBoundsPairWithMode as the width and
 * height references.
 */
using System;
using System.Linq;
using System.Text;

/// <summary>Provides a collection of GUM extension methods.</summary>
internal static class FilterLengthExtensions
{
    /// <summary>
    /// Returns a value taken as a percentage of the reference when IsLength holds, lets the value
    /// resolve itself against a numeric or percent reference when it is a reference kind, and
    /// otherwise returns it unchanged.
    /// </summary>
    public static CssValue ResolveLength(this CssValue value, CssValue reference)
    {
        // Example: a value of 50 with a reference of 200 gives 50 * 200 / 100 = 100.
        if (value.IsLength())
            return (CssValue)((double)value.GetFloatValue() * (double)reference.GetFloatValue() / 100.0);
        if (value.IsReference() && reference.IsNumericOrPercent())
        {
            CssValue num = reference;
            return (CssValue)value.GetFloatValue(num);
        }
        CssValue result = value;
        return result;
    }

    /// <summary>
    /// The first component resolves against the first reference and the second against the second,
    /// so a corner pair can use different bases for its two axes.
    /// </summary>
    public static EndpointPair ResolveLengthPair(this EndpointPair pair, CssValue first, CssValue second) => new EndpointPair(pair.GetFirst().ResolveLength(first), pair.GetSecond().ResolveLength(second));

    public static CssValue ResolveProperty(IPropertySet properties, string name, CssValue value, CssValue reference) => FilterLengthExtensions.ResolveProperty(properties, name, value, reference, AnchorFlags.None);

    private static CssValue ResolveProperty(IPropertySet properties, string name, CssValue value, CssValue reference, AnchorFlags mode)
    {
        // For the names used with MaxWidth and MaxHeight, an integer value equal to 1 is treated
        // as unbounded before it is resolved.
        if (value.IsInteger() && (name == StringDecoder2.GetString(1580726010) || name == StringDecoder2.GetString(1580657738)) && value.IsInteger(1))
            value = CssValue.PositiveInfinity;
        CssValue result = value.ResolveLength(reference);
        // For the names used with MinWidth and MinHeight, an Inherit or unresolved reference falls
        // back to Initial unless mode is set and its formatted name equals this property name.
        if ((name == StringDecoder2.GetString(1580657905) || name == StringDecoder2.GetString(1580657894))
            && (result.IsInherit() || result.IsReference())
            && (mode == AnchorFlags.None || name != string.Format(StringDecoder2.GetString(1580288138), (object)mode)))
            result = CssValue.Initial;
        // Any reference still unresolved becomes PositiveInfinity for the max names and Inherit
        // for every other name.
        if (result.IsReference())
            result = !(name == StringDecoder2.GetString(1580726010)) && !(name == StringDecoder2.GetString(1580657738)) ? CssValue.Inherit : CssValue.PositiveInfinity;
        return result;
    }

    /// <summary>
    /// Left and Right resolve against the width reference, and Top and Bottom resolve against the
    /// height reference.
    /// </summary>
    public static void ApplyOffsets(IPropertySet properties, Tuple<CssValue, CssValue> references)
    {
        CssValue width = references.Item1;
        CssValue height = references.Item2;
        IPropertySet target = properties;
        // The record starts as a copy of the current Tint() values, so only the four offset slots
        // change when it is stored back.
        ValueRecord3 record = new ValueRecord3(properties.Tint());
        record.Value14 = FilterLengthExtensions.ResolveProperty(properties, StringDecoder2.GetString(1580725851), properties.Style().Left(), width);
        record.Value15 = FilterLengthExtensions.ResolveProperty(properties, StringDecoder2.GetString(1580719903), properties.Style().Right(), width);
        record.Value16 = FilterLengthExtensions.ResolveProperty(properties, StringDecoder2.GetString(1580697898), properties.Style().Top(), height);
        record.Value17 = FilterLengthExtensions.ResolveProperty(properties, StringDecoder2.GetString(1580719880), properties.Style().Bottom(), height);
        target.Tint(record);
    }

    public static void ApplyNodeBounds(IPropertySet properties, IPropertySet container) => FilterLengthExtensions.ApplyNodeBoundsWithMode(properties, container, AnchorFlags.None);

    public static void ApplyNodeBoundsWithMode(IPropertySet properties, IPropertySet container, AnchorFlags mode)
    {
        // Walks up through Target() past anonymous boxes and falls back to the original container
        // if the chain ends in null, so a reference box always exists.
        if (container.Vector2Value().HasFlag(ElementNode5.StyleKeys.AnonymousBox))
        {
            IPropertySet original = container;
            do
            {
                container = container.Target();
            }
            while (container != null && container.Vector2Value().HasFlag(ElementNode5.StyleKeys.AnonymousBox));
            if (container == null)
                container = original;
        }
        FilterLengthExtensions.ApplyBoundsPairWithMode(properties, Tuple.Create<CssValue, CssValue>(container.Front(), container.Host()), mode);
    }

    public static void ApplyBoundsPair(IPropertySet properties, Tuple<CssValue, CssValue> references) => FilterLengthExtensions.ApplyBoundsPairWithMode(properties, references, AnchorFlags.None);

    public static void ApplyBoundsPairWithMode(IPropertySet properties, Tuple<CssValue, CssValue> references, AnchorFlags mode)
    {
        CssValue width = references.Item1;
        CssValue height = references.Item2;
        // Top and bottom margins and padding resolve against the width, except in an IPageList,
        // where they use the height.
        CssValue vertical = properties is IPageList ? height : width;
        IPropertySet target = properties;
        ValueRecord3 record = new ValueRecord3(properties.Tint());
        record.Value01 = FilterLengthExtensions.ResolveProperty(properties, StringDecoder2.GetString(1580725964), properties.Style().MarginLeft(), width);
        record.Value02 = FilterLengthExtensions.ResolveProperty(properties, StringDecoder2.GetString(1580725982), properties.Style().MarginRight(), width);
        record.Value03 = FilterLengthExtensions.ResolveProperty(properties, StringDecoder2.GetString(1580725995), properties.Style().MarginTop(), vertical);
        record.Value04 = FilterLengthExtensions.ResolveProperty(properties, StringDecoder2.GetString(1580725792), properties.Style().MarginBottom(), vertical);
        record.Value05 = FilterLengthExtensions.ResolveProperty(properties, StringDecoder2.GetString(1580724566), properties.Style().PaddingLeft(), width);
        record.Value06 = FilterLengthExtensions.ResolveProperty(properties, StringDecoder2.GetString(1580724579), properties.Style().PaddingRight(), width);
        record.Value07 = FilterLengthExtensions.ResolveProperty(properties, StringDecoder2.GetString(1580724495), properties.Style().PaddingTop(), vertical);
        record.Value08 = FilterLengthExtensions.ResolveProperty(properties, StringDecoder2.GetString(1580724555), properties.Style().PaddingBottom(), vertical);
        target.Tint(record);

        CssValue specifiedWidth = properties.Style().Width();
        // An Inherit width is replaced with a computed main-axis offset before resolution.
        if (specifiedWidth.IsInherit())
            specifiedWidth = LayoutCalculator.GetMainAxisOffset(properties, true);
        properties.Front(FilterLengthExtensions.ResolveProperty(properties, StringDecoder2.GetString(1580724628), specifiedWidth, width));

        // First and Second hold the min and max width, and Third and Fourth hold the min and max
        // height; they are written back only at the end.
        KeyTuple limits = properties.Filter();
        limits.First = FilterLengthExtensions.ResolveProperty(
            properties,
            StringDecoder2.GetString(1580657905),
            properties.Style().MinWidth(),
            width, mode);
        limits.Second = FilterLengthExtensions.ResolveProperty(
            properties,
            StringDecoder2.GetString(1580726010),
            properties.Style().MaxWidth(),
            width, mode);

        // With no definite height reference, min height resolves against 0 and max height against
        // infinity instead of a percentage base.
        if (height.IsInherit())
        {
            CssValue specifiedHeight = properties.Style().Height();
            // An Inherit height, or one that would need a percentage base, has no base here; it
            // stays Inherit, except that a looping iframe gets 112.5.
            if (specifiedHeight.IsInherit() || specifiedHeight.IsLength())
                properties.Host(properties.IsLooping() &&
                    properties.Style().GetElement() is HtmlIFrameElement
                    ? (CssValue)112.5f
                    : CssValue.Inherit);
            else
                properties.Host(specifiedHeight);
            limits.Third = FilterLengthExtensions.ResolveProperty(
                properties,
                StringDecoder2.GetString(1580657894),
                properties.Style().MinHeight(),
                (CssValue)0, mode);
            limits.Fourth = FilterLengthExtensions.ResolveProperty(
                properties,
                StringDecoder2.GetString(1580657738),
                properties.Style().MaxHeight(),
                CssValue.PositiveInfinity, mode);
        }
        else
        {
            properties.Host(
                FilterLengthExtensions.ResolveProperty(properties, StringDecoder2.GetString(1580725828),
                properties.Style().Height(),
                height));
            limits.Third = FilterLengthExtensions.ResolveProperty(
                properties,
                StringDecoder2.GetString(1580657894),
                properties.Style().MinHeight(),
                height, mode);
            limits.Fourth = FilterLengthExtensions.ResolveProperty(
                properties,
                StringDecoder2.GetString(1580657738),
                properties.Style().MaxHeight(),
                height, mode);
        }

        // A height still Inherit after resolution is replaced with a computed offset along the
        // other axis.
        if (properties.Host().IsInherit())
            properties.Host(LayoutCalculator.GetMainAxisOffset(properties, false));

        target = properties;
        // The border widths are copied unresolved into slots 09 to 12 of a fresh copy of the
        // Tint() record.
        record = new ValueRecord3(properties.Tint());
        record.Value09 = properties.Style().BorderTopWidth();
        record.Value11 = properties.Style().BorderLeftWidth();
        record.Value10 = properties.Style().BorderBottomWidth();
        record.Value12 = properties.Style().BorderRightWidth();
        target.Tint(record);
        // Under border-box sizing, the horizontal and vertical extra sums are subtracted from the
        // specified sizes and limits so that they describe the content box, and each result is
        // clamped at 0.
        if (properties.Style().BoxSizing() == PositionKind.BorderBox)
        {
            CssValue horizontal = properties.Span() + properties.Cursor() + properties.Size() + properties.Gap();
            CssValue verticalExtra = properties.Ratio() + properties.Step() + properties.Skew() + properties.Origin();

            // Only numeric or percent sizes are reduced. Example: Front 100 with a horizontal sum
            // of 30 becomes 70, and with a sum of 120 it clamps to 0.
            if (properties.Front().IsNumericOrPercent())
            {
                properties.Front(properties.Front() - horizontal);
                if (properties.Front() < (CssValue)0)
                    properties.Front((CssValue)0);
            }
            if (properties.Host().IsNumericOrPercent())
            {
                properties.Host(properties.Host() - verticalExtra);
                if (properties.Host() < (CssValue)0)
                    properties.Host((CssValue)0);
            }
            limits.Fourth -= verticalExtra;
            if (limits.Fourth < (CssValue)0)
                limits.Fourth = (CssValue)0;
            limits.Second -= horizontal;
            if (limits.Second < (CssValue)0)
                limits.Second = (CssValue)0;
            limits.Third -= verticalExtra;
            if (limits.Third < (CssValue)0)
                limits.Third = (CssValue)0;
            // The min width is left unreduced when IsFourInteger holds for it.
            if (!limits.First.IsFourInteger())
            {
                limits.First -= horizontal;
                if (limits.First < (CssValue)0)
                    limits.First = (CssValue)0;
            }
        }
        // Stores all four adjusted limits at once, after both the resolution and the border-box
        // steps.
        properties.Filter(limits);
    }

    /// <summary>
    /// Resolves the four corner radius pairs, each with its first part against Stretch() and its
    /// second part against Offset(), and stores them through Corners().
    /// </summary>
    public static void ApplyFloodValues(IPropertySet properties)
    {
        IPropertySet target = properties;
        RenderKey key = new RenderKey(properties.Layer());
        key.firstPart = FilterLengthExtensions.ResolveLengthPair(properties.Style().BorderTopLeftRadius(), properties.Stretch(), properties.Offset());
        key.secondPart = FilterLengthExtensions.ResolveLengthPair(properties.Style().BorderTopRightRadius(), properties.Stretch(), properties.Offset());
        key.thirdPart = FilterLengthExtensions.ResolveLengthPair(properties.Style().BorderBottomRightRadius(), properties.Stretch(), properties.Offset());
        key.fourthPart = FilterLengthExtensions.ResolveLengthPair(properties.Style().BorderBottomLeftRadius(), properties.Stretch(), properties.Offset());
        target.Corners(key);
    }
}
