/// <summary>
/// Base handler for SVG gradient elements. It turns stop child elements into IColorSetting pens,
/// each carrying the stop colour with its alpha scaled by stop opacity and using the stop offset as
/// width. The resulting array is built once and cached. Offsets are forced not to decrease, then
/// padded with end stops at 0 and 1. Subclasses can get a copy with an extra opacity applied, and
/// can map spread values to a TileMode.
/// </summary>
internal abstract class GradientBase2<T0> : ElementHandlerBase<T0> where T0 : SvgElement, IHyperlinkElement {
    /// <summary>
    /// Filled on the first GetStops call and never cleared afterwards.
    /// </summary>
    private IColorSetting[] stops;
    private static readonly System.Collections.Generic.List<NullableText> stopKeys = new System.Collections.Generic.List<NullableText>() { Config2.ActionKeys.Stop };
    [System.Runtime.CompilerServices.SpecialName]
    protected override DocumentNode2 CreateDocument() {
        return DocumentNode2.Gradient;
    }
    protected IColorSetting[] GetStops(IGraphicsFactory factory) {
        IColorSetting[] array = stops;
        if (array == null) {
            // Only the first call builds the stops; later calls return the cached array and ignore
            // the factory passed in.
            array = (stops = BuildStops(factory, CollectElements(stopKeys)));
        }
        return array;
    }
    protected TileMode ToTileMode(ushort spreadMethod) {
        // Values 1 and 3 both give Tile and 2 gives TileFlipX; any other value throws
        // ArgumentException.
        switch (spreadMethod) {
            case 1: {
                return TileMode.Tile;
            }
            case 2: {
                return TileMode.TileFlipX;
            }
            case 3: {
                return TileMode.Tile;
            }
        }
        throw new System.ArgumentException(StringDecoder2.GetString(1580288694), StringDecoder2.GetString(1580291423));
    }
    protected IColorSetting[] CreateStopsWithOpacity(IGraphicsFactory factory, float opacity) {
        IColorSetting[] array = GetStops(factory);
        IColorSetting[] array2 = new IColorSetting[array.Length];
        for (int i = 0; i < array.Length; i++) {
            System.Drawing.Color color = array[i].GetColor();
            // Only alpha is scaled, and it is truncated, so A=200 with opacity 0.5 gives 100. The
            // cached stops stay unchanged because new pens are created.
            array2[i] = factory.CreatePen(System.Drawing.Color.FromArgb((int)((float)color.A * opacity), (int)color.R, (int)color.G, (int)color.B), array[i].GetWidth());
        }
        return array2;
    }
    protected virtual void NormalizeStops(IGraphicsFactory factory, System.Collections.Generic.List<IColorSetting> stopList) {
        // Expects at least one stop, and BuildStops calls it only after its empty check. For
        // example, widths 0.2 and 0.8 become 0, 0.2, 0.8 and 1, with the end stops copying the
        // first and last colours.
        if (stopList[0].GetWidth() != 0f) {
            stopList.Insert(0, factory.CreatePen(stopList[0].GetColor(), 0f));
        }
        if (stopList[stopList.Count - 1].GetWidth() != 1f) {
            stopList.Add(factory.CreatePen(stopList[stopList.Count - 1].GetColor(), 1f));
        }
    }
    protected virtual IColorSetting[] BuildStops(IGraphicsFactory factory, System.Collections.Generic.List<Element6> elements) {
        System.Collections.Generic.List<IColorSetting> list = new System.Collections.Generic.List<IColorSetting>();
        BrowserWindow window = (BrowserWindow)(object)GetElement().OwnerDocument.Context.Window;
        if (elements == null) {
            return list.ToArray();
        }
        foreach (Element6 item in elements) {
            // Children that are not stop elements are skipped.
            SvgStopElement stop = item as SvgStopElement;
            if (stop != null) {
                ICssStyleDeclaration style = window.Resolve(stop);
                CssPrimitiveValue stopColor = (CssPrimitiveValue)(object)style.GetPropertyCssValue(StringDecoder2.GetString(1580378882));
                CssPrimitiveValue stopOpacity = (CssPrimitiveValue)(object)style.GetPropertyCssValue(StringDecoder2.GetString(1580378925));
                System.Drawing.Color color = stopColor.GetRGBColorValue().ToColor();
                // Multiplies the colour's own alpha by the stop-opacity value, truncating to an
                // integer.
                System.Drawing.Color color2 = System.Drawing.Color.FromArgb((int)((float)color.A * stopOpacity.GetFloatValue(1)), (int)color.R, (int)color.G, (int)color.B);
                list.Add(factory.CreatePen(color2, stop.Offset.AnimVal));
            }
        }
        // With no stops, an empty array is returned and the normalising step is skipped.
        if (list.Count == 0) {
            return list.ToArray();
        }
        IColorSetting previous = list[0];
        // Clamps each offset to at least the one before it, so offsets 0.5 and 0.3 become 0.5 and
        // 0.5.
        for (int i = 1; i < list.Count; i++) {
            if (list[i].GetWidth() < previous.GetWidth()) {
                list[i].SetWidth(previous.GetWidth());
            }
            previous = list[i];
        }
        NormalizeStops(factory, list);
        return list.ToArray();
    }
}
