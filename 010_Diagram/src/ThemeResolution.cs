/*
 * Decides which color, font, effect, connector and theme tables and which variation indexes apply
 * to a shape. ForShape gathers the shape's inherited theme index properties and, if the shape sits
 * on a page, the page sheet's theme properties. Resolve then merges them: set shape values win,
 * unset ones fall back to the page, and with neither source it uses index 0 for every table.
 * GetThemeStyle and GetColorScheme later pick single entries from the resolved tables by the
 * stored variation indexes.
 */
using System;
using Aspose.Diagram;
using Aspose.Diagram.Rendering;
internal sealed class ThemeResolution {

    private ColorSchemeTable colorSchemes;

    private CachedResolver fontSchemes;

    private EffectSchemeTable effectSchemes;

    private DrawingContext2 connectorSchemes;

    private LayoutCache themeTable;

    /// <summary>
    /// GetColorScheme wraps this index modulo the number of color schemes.
    /// </summary>
    private int variationColorIndex;

    /// <summary>
    /// GetThemeStyle uses this index directly and range-checks it.
    /// </summary>
    private int variationStyleIndex;

    public ThemeResolution(ColorSchemeTable colors, CachedResolver fonts, EffectSchemeTable effects, DrawingContext2 connectors, LayoutCache themes, int variationColor, int variationStyle) {
        colorSchemes = colors;
        fontSchemes = fonts;
        effectSchemes = effects;
        connectorSchemes = connectors;
        themeTable = themes;
        variationColorIndex = variationColor;
        variationStyleIndex = variationStyle;
    }

    public static ThemeResolution ForShape(Aspose.Diagram.Shape shape) {
        Aspose.Diagram.ThemeProps shapeProps = Aspose.Diagram.Rendering.InheriteHelper.InheritThemeIndexProps(shape);
        Aspose.Diagram.ThemeProps pageProps = null;
        // A shape without a page leaves pageProps null, so only the shape's values or the defaults
        // apply.
        if (shape.Page != null) {
            pageProps = Aspose.Diagram.Rendering.InheriteHelper.InheritThemeProps(shape.Page.PageSheet);
        }
        return Resolve(shape.Diagram.adkd(), shapeProps, pageProps);
    }

    public static ThemeResolution Resolve(DiagramModel model, Aspose.Diagram.ThemeProps shapeProps, Aspose.Diagram.ThemeProps pageProps) {
        Aspose.Diagram.ThemeProps props;
        string formula;
        ColorSchemeTable colors;
        // There are three paths. With no usable shape properties and no page, every table uses
        // index 0 and both variations are 0. With no usable shape properties but a page, the
        // page's properties are taken whole. Otherwise the shape's properties are used and each
        // unset index is filled from the page.
        if (shapeProps == null || shapeProps.IsDefault) {
            if (pageProps == null) {
                ColorSchemeTable defaultColors = ColorSchemeTable.vij(0, model);
                CachedResolver defaultFonts = CachedResolver.Get(0, model);
                EffectSchemeTable defaultEffects = EffectSchemeTable.ggm(0, model);
                DrawingContext2 defaultConnectors = DrawingContext2.GetOrCreate(0, model);
                LayoutCache defaultThemes = LayoutCache.GetOrCreate(0, model);
                return new ThemeResolution(defaultColors, defaultFonts, defaultEffects, defaultConnectors, defaultThemes, 0, 0);
            }
            props = (Aspose.Diagram.ThemeProps)pageProps.Clone();
        } else {
            props = (Aspose.Diagram.ThemeProps)shapeProps.Clone();
            // An index counts as unset when it is default or 65534. A page value of int.MinValue
            // becomes 0. Example: a shape value of 65534 with a page value of 3 resolves to 3.
            // Without a page, unset values are kept as they are. Only the color index also copies
            // the page's formula text.
            if (IsUnset(props.ColorSchemeIndex) && pageProps != null) {
                props.ColorSchemeIndex.Value = pageProps.ColorSchemeIndex.Value == int.MinValue ? 0 : pageProps.ColorSchemeIndex.Value;
                props.ColorSchemeIndex.Ufe.F = pageProps.ColorSchemeIndex.Ufe.F;
            }
            if (IsUnset(props.FontSchemeIndex) && pageProps != null) {
                props.FontSchemeIndex.Value = pageProps.FontSchemeIndex.Value == int.MinValue ? 0 : pageProps.FontSchemeIndex.Value;
            }
            if (IsUnset(props.EffectSchemeIndex) && pageProps != null) {
                props.EffectSchemeIndex.Value = pageProps.EffectSchemeIndex.Value == int.MinValue ? 0 : pageProps.EffectSchemeIndex.Value;
            }
            if (IsUnset(props.ConnectorSchemeIndex) && pageProps != null) {
                props.ConnectorSchemeIndex.Value = pageProps.ConnectorSchemeIndex.Value == int.MinValue ? 0 : pageProps.ConnectorSchemeIndex.Value;
            }
            if (IsUnset(props.ThemeIndex) && pageProps != null) {
                props.ThemeIndex.Value = pageProps.ThemeIndex.Value == int.MinValue ? 0 : pageProps.ThemeIndex.Value;
            }
            if (IsUnset(props.VariationStyleIndex) && pageProps != null) {
                props.VariationStyleIndex.Value = pageProps.VariationStyleIndex.Value == int.MinValue ? 0 : pageProps.VariationStyleIndex.Value;
            }
            if (IsUnset(props.VariationColorIndex) && pageProps != null) {
                props.VariationColorIndex.Value = pageProps.VariationColorIndex.Value == int.MinValue ? 0 : pageProps.VariationColorIndex.Value;
            }
        }
        // 65535 marks a color scheme given by formula. When the formula starts and ends with the
        // two string-table markers, every occurrence of either marker is removed and the scheme is
        // looked up by the remaining text. Otherwise the lookup uses the number 65535 itself.
        if (props.ColorSchemeIndex.Value == 65535) {
            formula = props.ColorSchemeIndex.Ufe.F;
            if (formula.StartsWith(StringTable.GetString2(-231398288)) && formula.EndsWith(StringTable.GetString2(-231398332))) {
                formula = formula.Replace(StringTable.GetString2(-231398288), string.Empty).Replace(StringTable.GetString2(-231398332), string.Empty);
                colors = ColorSchemeTable.vij(formula, model);
            } else {
                colors = ColorSchemeTable.vij(props.ColorSchemeIndex.Value, model);
            }
        } else {
            colors = ColorSchemeTable.vij(props.ColorSchemeIndex.Value, model);
        }
        // The other four tables are looked up by their index values, which may have been filled
        // from the page, with no special codes.
        CachedResolver fonts = CachedResolver.Get(props.FontSchemeIndex.Value, model);
        EffectSchemeTable effects = EffectSchemeTable.ggm(props.EffectSchemeIndex.Value, model);
        DrawingContext2 connectors = DrawingContext2.GetOrCreate(props.ConnectorSchemeIndex.Value, model);
        LayoutCache themes = LayoutCache.GetOrCreate(props.ThemeIndex.Value, model);
        return new ThemeResolution(colors, fonts, effects, connectors, themes, props.VariationColorIndex.Value, props.VariationStyleIndex.Value);
    }

    private static bool IsUnset(Aspose.Diagram.IntValue value) {
        // 65534 is treated the same as an unset default.
        return value.IsDefault || value.Value == 65534;
    }

    public bool IsComplete() {
        // Returns true only when all five tables are non-null, which exposes any lookup that
        // yielded nothing.
        return GetColorSchemes() != null && GetConnectorSchemes() != null && GetEffectSchemes() != null && GetFontSchemes() != null && GetThemeTable() != null;
    }

    public ShapeStyleSet GetThemeStyle() {
        // An out-of-range style index, including a negative one, returns null instead of throwing.
        if (variationStyleIndex < 0 || variationStyleIndex >= GetThemeTable().GetData().Count) {
            return null;
        }
        return GetThemeTable().GetData()[variationStyleIndex];
    }

    public ColorSettings GetColorScheme() {
        // An empty list returns null. Otherwise the index wraps: for example, index 5 with 4
        // schemes selects entry 1.
        if (GetColorSchemes().vij().Count > 0) {
            return GetColorSchemes().vij()[variationColorIndex % GetColorSchemes().vij().Count];
        }
        return null;
    }

    public ColorSchemeTable GetColorSchemes() {
        return colorSchemes;
    }

    public CachedResolver GetFontSchemes() {
        return fontSchemes;
    }

    public EffectSchemeTable GetEffectSchemes() {
        return effectSchemes;
    }

    public DrawingContext2 GetConnectorSchemes() {
        return connectorSchemes;
    }

    public LayoutCache GetThemeTable() {
        return themeTable;
    }
}
