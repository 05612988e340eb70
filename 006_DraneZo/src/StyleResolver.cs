/*
 * Builds a copy of a plot surface with the document's page rules applied, following the footer's
 * rule mode. Default mode runs every known property of each page selector through a modifier and
 * returns its base context. Paged mode first resolves the page sizes for the left, right and first
 * pages onto the footer's layouts. It then applies the properties the same way and returns the
 * modifier's override context. The modifier type depends on whether the footer holds one shared
 * layout or separate left and right layouts.
 */
using System;
using System.Collections.Generic;

internal sealed class StyleResolver {
    private static readonly Dictionary<CssValue3, System.Tuple<Amount, Amount>> namedSizes;
    /// <summary>
    /// Both apply methods loop over these selectors on the outside and over the properties on the
    /// inside.
    /// </summary>
    private static readonly Kind[] pageSelectors;
    private static readonly ValueKind2[] properties;

    /// <summary>
    /// Works on a duplicate, but reads the mode from the original surface. Modes other than Default
    /// and Paged return the duplicate unchanged, apart from the final step.
    /// </summary>
    public static PlotSurface ResolveStyle(PlotSurface surface, DomDocument document) {
		PlotSurface ctx = PlotSurface.PlotSurfaceExtensions.Duplicate(surface);
		switch (surface.GetFooter().GetMode())
		{
            case CssRuleMode.Default:
				ctx = ApplyStyles(ctx, document);
				break;
            case CssRuleMode.Paged:
                ctx = ApplyPageStyles(ctx, document);
		break;
		}
		// Whenever a left layout exists, the left and right pair is stored again through
		// SetLayouts.
		if (ctx.GetFooter().GetLeftLayout() != null) {
			ctx.GetFooter().SetLayouts(ctx.GetFooter().GetLeftLayout(), ctx.GetFooter().GetRightLayout());
		}
		return ctx;
	}

	private static PlotSurface ApplyStyles(PlotSurface surface, DomDocument document) {
        // Without a shared layout the surface is handled by LayoutPass, otherwise by
        // ColorSpaceState.
        ModifierBase modifier;
        if(surface.GetFooter().GetSharedLayout() == null) {
			modifier = new LayoutPass(surface);
		} else {
			modifier = new ColorSpaceState(surface);
        }
        IFontCatalog2 ve = (IFontCatalog2)((DocumentSession2)document.Context).GetRenderState();
        Dictionary<Kind, CssStyleDeclaration> colorAppearance = ve.GetPageStyles(document);
		foreach (Kind ac in pageSelectors)
		{
            foreach (ValueKind2 dc in properties) {
                int index = ve.GetPropertyIndex(dc);
                // The dictionary indexer throws if GetPageStyles has no entry for a selector, so
                // it must hold every selector in pageSelectors. Only properties set in a
                // declaration are applied.
                if (colorAppearance[ac].TryGetValue(index, out var colorContainer)) {
					modifier.Apply(dc, (CssPrimitiveValue)colorContainer, ac);
                }
            }
		}
		return modifier.GetBaseContext();
    }

	/// <summary>
	/// Returns null when the property is not set, even though its value is fetched first.
	/// </summary>
	private static LineSegment2 ReadPageSize(CssStyleDeclaration style, int index) {
        CssValue3 container = style.GetValueById(index);
        if (!style.IsSet(index)) {
            return null;
        }
        return PaperSizeMap.GetPageSize(container);
	}

	private static PlotSurface ApplyPageStyles(PlotSurface surface, DomDocument document) {
		using (DrawingStateScope scope = new DrawingStateScope((DocumentSession2)document.Context, surface))
		{
			IFontCatalog2 ve = (IFontCatalog2)((DocumentSession2)document.Context).GetRenderState();
			Dictionary<Kind, CssStyleDeclaration> colorAppearance = ve.GetPageStyles(document);

			int colInd = ve.GetPropertyIndex(ValueKind2.Size);
			CssStyleDeclaration leftStyle = colorAppearance[Kind.Left];
			CssStyleDeclaration rightStyle = colorAppearance[Kind.Right];
			LineSegment2 leftSize = ReadPageSize(leftStyle, colInd);
			LineSegment2 rightSize = ReadPageSize(rightStyle, colInd);
			// Only a left size updates just the left side, and only a right size updates just the
			// right side. Two sizes that differ in Start() or End() are set on each side. Equal
			// sizes go onto both layouts, or onto the shared one.
			if (leftSize != null)
			{
				if (rightSize == null)
				{
					SetLeftSize(surface, leftSize);
				}
				else if( leftSize.End() != rightSize.End() || leftSize.Start() != rightSize.Start() ) {
					SetLeftAndRightSizes(surface, leftSize, rightSize);
				}
				else
				{
					if (surface.GetFooter().GetSharedLayout() == null)
					{
						surface.GetFooter().GetLeftLayout().SetPageSize(leftSize);
						surface.GetFooter().GetRightLayout().SetPageSize(rightSize);
					}
					else
					{
						surface.GetFooter().GetSharedLayout().SetPageSize(rightSize);
					}
				}
			}
			else if (rightSize != null)
			{
				SetRightSize(surface, rightSize);
			}

			// A first-page size is used only when a first-page style exists. A new first layout is
			// created only when its size differs from the right (or shared) layout's size, and it
			// copies that layout's margins.
			bool blFnd = ve.HasPageStyle(Kind.First);
			if (blFnd)
			{
				CssStyleDeclaration firstStyle = colorAppearance[Kind.First];
				LineSegment2 firstSize = ReadPageSize(firstStyle, colInd);
				if (firstSize != null)
				{
					if (surface.GetFooter().GetFirstLayout() == null)
					{
						if (surface.GetFooter().GetSharedLayout() == null)
						{
							if (firstSize.End() != surface.GetFooter().GetRightLayout().GetPageSize().End() || firstSize.Start() != surface.GetFooter().GetRightLayout().GetPageSize().Start())
							{
								surface.GetFooter().SetFirstLayout(new PageLayout2(firstSize, surface.GetFooter().GetRightLayout().GetMargins()));
							}
						}
						else if (firstSize.End() != surface.GetFooter().GetSharedLayout().GetPageSize().End() || firstSize.Start() != surface.GetFooter().GetSharedLayout().GetPageSize().Start())
						{
							surface.GetFooter().SetFirstLayout(new PageLayout2(firstSize, surface.GetFooter().GetSharedLayout().GetMargins()));
						}
					}
					else
					{
						surface.GetFooter().GetFirstLayout().SetPageSize(firstSize);
					}
				}
			}

			ModifierBase modifier;
            // This is checked only after the sizing above, which may have called SetLayouts.
            if (surface.GetFooter().GetSharedLayout() == null) {
				modifier = new LayoutPass(surface);
			} else {
				modifier = new ColorSpaceState(surface);
			}
            foreach (Kind ac in pageSelectors) {
                // The First selector is skipped unless a first-page style was found.
                if (!(ac == Kind.First) || blFnd) {
                    foreach (ValueKind2 dc in properties) {
                        colInd = ve.GetPropertyIndex(dc);
                        if (colorAppearance[ac].TryGetValue(colInd, out var colorContainer)) {
							modifier.Apply(dc, (CssPrimitiveValue)colorContainer, ac);
                        }
                    }
                }
            }
			return modifier.GetOverrideContext();
		}
    }

	/// <summary>
	/// With a shared layout, this splits it into new left and right layouts that both copy the
	/// shared margins.
	/// </summary>
	private static void SetLeftAndRightSizes(PlotSurface surface, LineSegment2 leftSize, LineSegment2 rightSize) {
		if (surface.GetFooter().GetSharedLayout() == null) {
			surface.GetFooter().GetLeftLayout().SetPageSize(leftSize);
			surface.GetFooter().GetRightLayout().SetPageSize(rightSize);
		} else {
			surface.GetFooter().SetLayouts(new PageLayout2(leftSize, surface.GetFooter().GetSharedLayout().GetMargins()), new PageLayout2(rightSize, surface.GetFooter().GetSharedLayout().GetMargins()));
        }
    }

	private static void SetLeftSize(PlotSurface surface, LineSegment2 size) {
		if (surface.GetFooter().GetSharedLayout() == null) {
			surface.GetFooter().GetLeftLayout().SetPageSize(size);
		} else {
			// The shared layout stays as the right side, and a new left layout gets the size with
			// the shared margins.
			surface.GetFooter().SetLayouts(new PageLayout2(size, surface.GetFooter().GetSharedLayout().GetMargins()), surface.GetFooter().GetSharedLayout());
        }
    }

	private static void SetRightSize(PlotSurface surface, LineSegment2 size) {
		if (surface.GetFooter().GetSharedLayout() == null) {
			surface.GetFooter().GetRightLayout().SetPageSize(size);
		} else {
			// Mirror of SetLeftSize: the shared layout stays on the left, and a new right layout
			// gets the size.
			surface.GetFooter().SetLayouts(surface.GetFooter().GetSharedLayout(), new PageLayout2(size, surface.GetFooter().GetSharedLayout().GetMargins()));
		}
    }
}
