/*
 * Works out where a referenced image is placed and how large it is drawn inside an element's box,
 * and moves a sheet from a child onto its container. LayoutContext.ResolveStrategy picks a
 * DirectLayout when the reference carries its own item, picks a ComputedLayout backed by a loaded
 * PointScaler otherwise, or returns null to skip drawing. BuildLayout then hands that strategy to
 * ComputeLayout. ComputeLayout picks a reference rectangle, asks the strategy for the image size,
 * resolves the offsets, applies Round fitting, and has the strategy build the ElementLayout.
 * ReservedSlots is the state shared across ResolveStrategy calls and decides which references
 * later calls refuse.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class LayoutHelper
{
    /// <summary>
    /// Strategy for references that carry their own LayoutItem2. Sizes come only from the box and
    /// the size key, and RectangleRenderer draws the layout.
    /// </summary>
    private sealed class DirectLayout : ILayoutStrategy
    {
        private readonly LayoutItem2 item;

        public DirectLayout(LayoutItem2 item)
        {
            this.item = item;
        }

        /// <summary>
        /// Cover and Contain fill the whole box. Otherwise each axis keeps the box extent when its
        /// variant is Inherit, and resolves the variant against that extent when it is not.
        /// Example: for a 200x100 box with the first variant Inherit, the width stays 200 and the
        /// height is the second variant resolved against 100.
        /// </summary>
        public SizeF MeasureSize(TextStyleKey2 sizeKey, float width, float height, IPropertySet element)
        {
            if (sizeKey.GetFamily() == FontFamily2.Contain || sizeKey.GetFamily() == FontFamily2.Cover)
            {
                return new SizeF(width, height);
            }

            CssValue first = sizeKey.GetVariant().GetFirst();
            CssValue second = sizeKey.GetVariant().GetSecond();
            float resolvedWidth = first.IsInherit() ? width : (float)FilterLengthExtensions.ResolveLength(first, (CssValue)width);
            float resolvedHeight = second.IsInherit() ? height : (float)FilterLengthExtensions.ResolveLength(second, (CssValue)height);
            return new SizeF(resolvedWidth, resolvedHeight);
        }

        public ElementLayout CreateLayout(SizeF size, PointF position, LayoutInfo horizontalMode, LayoutInfo verticalMode, RectangleF area)
        {
            return new RectangleRenderer(item, size, position, horizontalMode, verticalMode, area);
        }
    }

    /// <summary>
    /// Strategy for references loaded through the style resolver. It measures with the
    /// PointScaler's cached value and range, and DrawingForwarder draws the layout.
    /// </summary>
    private sealed class ComputedLayout : ILayoutStrategy
    {
        private readonly PointScaler scaler;

        public ComputedLayout(PointScaler scaler)
        {
            this.scaler = scaler;
        }

        /// <summary>
        /// Cover uses ResolveAspectSize and Contain uses the clamped variant, each given the box
        /// size and the cached value, or zero when nothing is cached. Other families resolve the
        /// scaler's range at the element's scale, treating a missing bound as 0. They pass that
        /// range, both variants resolved against the box, and the raw box size to ResolveSize.
        /// Unlike DirectLayout, an Inherit variant gets no special case here.
        /// </summary>
        public SizeF MeasureSize(TextStyleKey2 sizeKey, float width, float height, IPropertySet element)
        {
            FontFamily2 family = sizeKey.GetFamily();
            if (family == FontFamily2.Cover)
            {
                float? cached = scaler.GetCachedValue();
                DirectionPair size = SizeResolver.ResolveAspectSize((CssValue)width, (CssValue)height, cached.HasValue ? (CssValue)cached.Value : CssValue.Zero);
                return new SizeF((float)size.GetFirst(), (float)size.GetSecond());
            }

            if (family == FontFamily2.Contain)
            {
                float? cached = scaler.GetCachedValue();
                DirectionPair size = SizeResolver.ResolveAspectSizeClamped((CssValue)width, (CssValue)height, cached.HasValue ? (CssValue)cached.Value : CssValue.Zero);
                return new SizeF((float)size.GetFirst(), (float)size.GetSecond());
            }

            CssValue first = sizeKey.GetVariant().GetFirst();
            CssValue second = sizeKey.GetVariant().GetSecond();
            Tuple<float?, float?> tuple = scaler.ResolveRange(element.Style().GetScale());
            float? cachedValue = scaler.GetCachedValue();
            DirectionPair resolved = SizeResolver.ResolveSize(tuple.Item1 ?? 0f, tuple.Item2 ?? 0f, cachedValue.HasValue ? (CssValue)cachedValue.Value : CssValue.Zero, FilterLengthExtensions.ResolveLength(first, (CssValue)width), FilterLengthExtensions.ResolveLength(second, (CssValue)height), (CssValue)width, (CssValue)height);
            return new SizeF((float)resolved.GetFirst(), (float)resolved.GetSecond());
        }

        public ElementLayout CreateLayout(SizeF size, PointF position, LayoutInfo horizontalMode, LayoutInfo verticalMode, RectangleF area)
        {
            return new DrawingForwarder(scaler, size, position, horizontalMode, verticalMode, area);
        }
    }

    /// <summary>
    /// Holds the inputs for one reference. ResolveStrategy decides whether and how the reference is
    /// drawn, and BuildLayout passes the remaining fields to ComputeLayout.
    /// </summary>
    private sealed class LayoutContext
    {
        public SecurityFlags Flags;

        public ResourceCache2 StyleResolver;

        public IPropertySet Element;

        /// <summary>
        /// Maps each style element to the references recorded for it. ResolveStrategy returns null
        /// for any reference already listed under the current element.
        /// </summary>
        public Dictionary<Element6, List<ContentReference>> ReservedSlots;

        public IPageList Container;

        public TextStyleKey2 ParentContext;

        public LayoutInfo WidthMode;

        public LayoutInfo HeightMode;

        public BoxArea Anchor;

        public System.Collections.ObjectModel.ReadOnlyCollection<CssValue> Margins;

        public BackgroundAttachment Attachment;

        /// <summary>
        /// Returns null, meaning nothing is drawn, when images are disabled, when no scaler loads,
        /// when a range bound is missing or below 0.0001, or when the reference is already recorded
        /// for this element. A reference with its own source skips every one of these checks.
        /// </summary>
        internal ILayoutStrategy ResolveStrategy(ContentReference reference)
        {
            if (reference.GetSource() != null)
            {
                return new DirectLayout(reference.GetSource());
            }

            if ((Flags & SecurityFlags.DisableImages) == SecurityFlags.DisableImages)
            {
                return null;
            }

            PointScaler scaler = StyleResolver.Load(reference.GetText(), Element.Style());
            if (scaler == null)
            {
                return null;
            }

            Tuple<float?, float?> range = scaler.ResolveRange(Element.Style().GetScale());
            // Both bounds must exist and be at least 0.0001. A range of (120, 0), for instance, is
            // dropped.
            if (!range.Item1.HasValue || range.Item1.Value < 0.0001f || !range.Item2.HasValue || range.Item2.Value < 0.0001f)
            {
                return null;
            }

            Element6 key = Element.Style().GetElement();
            if (ReservedSlots.ContainsKey(key) && ReservedSlots[key].Contains(reference))
            {
                return null;
            }

            // A reference is only a candidate for recording when all of these hold. The repeat is
            // Repeat. The size family is neither Cover nor Contain, and both variants are Inherit.
            // Element Offset plus Top is at least the container's Offset.
            if (Element.Style().GetRepeat() == LayoutInfo.Repeat && Element.Style().GetBackgroundSize().GetFamily() != FontFamily2.Cover && Element.Style().GetBackgroundSize().GetFamily() != FontFamily2.Contain && Element.Offset() + Element.Top() >= Container.Offset() && Element.Style().GetBackgroundSize().GetVariant().GetSecond() == CssValue.Inherit && Element.Style().GetBackgroundSize().GetVariant().GetFirst() == CssValue.Inherit)
            {
                // The second position entry gives a vertical shift, used only when it is positive.
                // When IsLength is true it is scaled by Host: a value of 50 with Host 400 gives
                // 400 * 50 * 0.01 = 200. Any other value is used as it is.
                CssValue position = Element.Style().GetPositions()[1];
                float shift = 0f;
                if (position.GetFloatValue() > 0f)
                {
                    if (position.IsLength())
                    {
                        shift = Element.Host().GetFloatValue() * position.GetFloatValue() * 0.01f;
                    }
                    else
                    {
                        shift = position.GetFloatValue();
                    }
                }

                // If Top plus the shift plus the range's second bound is still below the
                // container's Offset, the reference is added for this element without duplicates,
                // and later calls return null for it. This call still returns a layout. Example:
                // 10 + 200 + 50 = 260, which is below an Offset of 300, so the reference is
                // recorded.
                if (Element.Top() + (CssValue)shift + (CssValue)range.Item2.Value < Container.Offset())
                {
                    if (!ReservedSlots.ContainsKey(key))
                    {
                        ReservedSlots.Add(key, new List<ContentReference>
                        {
                            reference
                        });
                    }
                    else
                    {
                        List<ContentReference> list = ReservedSlots[key];
                        if (!list.Contains(reference))
                        {
                            list.Add(reference);
                        }
                    }
                }
            }

            return new ComputedLayout(scaler);
        }

        /// <summary>
        /// The strategy must not be null, because ComputeLayout calls it without checking.
        /// </summary>
        internal ElementLayout BuildLayout(ILayoutStrategy strategy)
        {
            return LayoutHelper.ComputeLayout(Element, Container, strategy, ParentContext, WidthMode, HeightMode, Anchor, Margins, Attachment);
        }
    }

    [Serializable]
    private sealed class LayoutAccessors
    {
        public static Func<ILayoutStrategy, bool> IsStrategyPresent;

        public static Func<IPropertySet, BoundingBox> ElementKind;

        public static Func<IPropertySet, CssValue> StartOffset;

        public static Func<IPropertySet, BoundingBox> ElementKindAlt;

        public static Func<IPropertySet, CssValue> SizeOf;

        public static Func<IExtendedWriter, BoundingBox> ItemKind;

        public static Func<IExtendedWriter, float> ItemExtent;

        public static readonly LayoutAccessors Instance = new LayoutAccessors();

        internal bool IsNotNull(ILayoutStrategy strategy)
        {
            return strategy != null;
        }

        internal BoundingBox GetKind(IPropertySet element)
        {
            return element.Transform();
        }

        internal CssValue GetEndPosition(IPropertySet element)
        {
            return element.Margin() + element.Offset();
        }

        internal BoundingBox GetKindAlt(IPropertySet element)
        {
            return element.Transform();
        }

        internal CssValue GetSize(IPropertySet element)
        {
            return element.Offset();
        }

        internal BoundingBox GetItemKind(IExtendedWriter item)
        {
            return item.Transform();
        }

        internal float GetItemEnd(IExtendedWriter item)
        {
            return (float)(item.Pivot() + item.Stretch());
        }
    }

    private interface ILayoutStrategy
    {
        SizeF MeasureSize(TextStyleKey2 sizeKey, float width, float height, IPropertySet element);

        ElementLayout CreateLayout(SizeF size, PointF position, LayoutInfo horizontalMode, LayoutInfo verticalMode, RectangleF area);
    }

    /// <summary>
    /// BorderBox takes x, y, width and height from Pivot, Margin, Stretch and Offset. PaddingBox
    /// takes them from Baseline, Ceiling, InnerWidth and Floor. Every other area, ContentBox
    /// included, uses Delta, Gap, Front and Host.
    /// </summary>
    public static RectangleF GetBounds(IPropertySet element, BoxArea area)
    {
        if (area == BoxArea.BorderBox)
        {
            return new RectangleF((float)element.Pivot(), (float)element.Margin(), (float)element.Stretch(), (float)element.Offset());
        }
        if (area == BoxArea.PaddingBox)
        {
            return new RectangleF((float)element.Baseline(), (float)element.Ceiling(), (float)element.InnerWidth(), (float)element.Floor());
        }

        return new RectangleF((float)element.Delta(), (float)element.Gap(), (float)element.Front(), (float)element.Host());
    }

    private static ElementLayout ComputeLayout(IPropertySet element, IPageList container, ILayoutStrategy strategy, TextStyleKey2 sizeKey, LayoutInfo widthMode, LayoutInfo heightMode, BoxArea anchor, System.Collections.Generic.IList<CssValue> positions, BackgroundAttachment attachment)
    {
        RectangleF rectangleF = default(RectangleF);
        // With Fixed attachment the container's content box is used instead of the element's
        // anchor box.
        if (attachment == BackgroundAttachment.Fixed)
        {
            rectangleF = GetBounds(container, BoxArea.ContentBox);
        }
        else
        {
            rectangleF = GetBounds(element, anchor);
        }

        float width = rectangleF.Width;
        float height = rectangleF.Height;
        SizeF sizeF = strategy.MeasureSize(sizeKey, width, height, element);
        float imageWidth = sizeF.Width;
        float imageHeight = sizeF.Height;
        CssValue offsetX;
        CssValue offsetY;
        // With four entries, each axis has a base value and an extra value, both resolved against
        // the free space, which is box minus image. The extra value is subtracted when the base
        // value is exactly 100 and added otherwise. Any other count reads entries 0 and 1 only, so
        // fewer than two entries throws.
        if (positions.Count == 4)
        {
            offsetX = FilterLengthExtensions.ResolveLength(positions[0], (CssValue)(width - imageWidth));
            if (positions[0].GetFloatValue() == 100f)
            {
                offsetX -= FilterLengthExtensions.ResolveLength(positions[1], (CssValue)(width - imageWidth));
            }
            else
            {
                offsetX += FilterLengthExtensions.ResolveLength(positions[1], (CssValue)(width - imageWidth));
            }

            offsetY = FilterLengthExtensions.ResolveLength(positions[2], (CssValue)(height - imageHeight));
            if (positions[2].GetFloatValue() == 100f)
            {
                offsetY -= FilterLengthExtensions.ResolveLength(positions[3], (CssValue)(height - imageHeight));
            }
            else
            {
                offsetY += FilterLengthExtensions.ResolveLength(positions[3], (CssValue)(height - imageHeight));
            }
        }
        else
        {
            offsetX = FilterLengthExtensions.ResolveLength(positions[0], (CssValue)(width - imageWidth));
            offsetY = FilterLengthExtensions.ResolveLength(positions[1], (CssValue)(height - imageHeight));
        }

        // Round fits a whole number of tiles. The count is the rounded width / imageWidth, at
        // least 1, and each tile becomes width / count with the offset reset to 0. Example: 250 /
        // 100 = 2.5, which Math.Round takes to 2 by rounding half to even, so each tile is 125.
        if (widthMode == LayoutInfo.Round)
        {
            int count = Math.Max(1, (int)Math.Round(width / imageWidth));
            float roundedWidth = width / count;
            offsetX = (CssValue)0f;
            if (heightMode != LayoutInfo.Round && sizeKey.GetFamily() == FontFamily2.Explicit && sizeKey.GetVariant().GetSecond() == CssValue.Inherit)
            {
                // The other axis keeps its proportion only when it is not Round and its Explicit
                // variant is Inherit. This runs before imageWidth is overwritten, so the ratio
                // uses the measured width, as in 125 / 100.
                imageHeight *= roundedWidth / imageWidth;
            }

            imageWidth = roundedWidth;
        }

        // Same fitting vertically. Each block rescales the other axis only when that axis is not
        // Round, so the two blocks never rescale each other's result.
        if (heightMode == LayoutInfo.Round)
        {
            int count2 = Math.Max(1, (int)Math.Round(height / imageHeight));
            float roundedHeight = height / count2;
            offsetY = (CssValue)0f;
            if (widthMode != LayoutInfo.Round && sizeKey.GetFamily() == FontFamily2.Explicit && sizeKey.GetVariant().GetFirst() == CssValue.Inherit)
            {
                imageWidth *= roundedHeight / imageHeight;
            }

            imageHeight = roundedHeight;
        }

        // The strategy receives the final tile size, the offset as floats, and the reference
        // rectangle chosen above.
        return strategy.CreateLayout(new SizeF(imageWidth, imageHeight), new PointF(offsetX.GetFloatValue(), offsetY.GetFloatValue()), widthMode, heightMode, rectangleF);
    }

    /// <summary>
    /// Moves a sheet onto the container as an outline sized to its padding box, then clears the
    /// sheet from the source child. If no sheet is found, the outline is cleared instead.
    /// </summary>
    public static void ArrangeCaption(IPageList container)
    {
        // The container must have at least one child, because index 0 is read without a guard.
        IPropertySet first = container.Extent()[0];
        IPropertySet target = first;
        // Looks inside the first child only when its lowercased name matches a fixed string and it
        // has no sheet of its own.
        if (first.GetName().ToLower() == StringDecoder2.GetString(1580695755) && first.Sheet() == null)
        {
            foreach (IPropertySet child in first.Extent())
            {
                // The first matching child wins. If none matches, target stays the first child,
                // whose sheet is null, so the outline is cleared.
                if (child.GetName().ToLower() == StringDecoder2.GetString(1580716514))
                {
                    target = child;
                    break;
                }
            }
        }

        if (target.Sheet() != null)
        {
            RectangleF rectangleF = GetBounds(container, BoxArea.PaddingBox);
            container.SetOutline(new IOutlineNode(target.Sheet().GetColor(), target.Sheet().GetOwner(), target.Sheet().GetItems(), rectangleF, target.Sheet().GetChildren()));
            target.Sheet(null);
        }
        else
        {
            container.SetOutline(null);
        }
    }
}
