/*
 * Layout element that takes no space and never wraps, and draws one of two graphics from a named
 * page item's text. Sizing is suppressed: constraints get zero height, measuring returns
 * SizeF.Empty and no alternate layout is made. DrawImageAt picks the graphic from a mode setting
 * compared without regard to case.
 */
using System;
using System.Drawing;
using System.Globalization;

internal sealed class ImageElement5 : ParagraphLayout4 {
    internal override ConfigNode ParentNode() {
        return new ImageElement5();
    }

    internal static string DefaultFamilyName() {
        return StringDecoder2.GetString(1580918587);
    }

    internal override string GetName() {
        return DefaultFamilyName();
    }

    internal override string[] GetChildNames() {
        return new string[0];
    }

    protected override IGlyphMetrics BuildBoxConstraints(ContainerNode2 a, ConfigSection b) {
        BoxSize c = new BoxSize(((BoxSize)base.BuildBoxConstraints(a, b)).WithHeight(0.0f));
        return c;
    }

    protected override bool AllowWrapping() {
        return false;
    }

    internal override SizeF MeasureWithBounds(ContainerNode2 a, IGlyphMetrics b) {
        return SizeF.Empty;
    }

    internal override StyledElement3 CreateAltLayout(RectangleF a, float b) {
        return null;
    }

    /// <summary>
    /// The state element is added before any check, so it is written even when nothing is drawn
    /// because the page, the named item or a known mode is missing.
    /// </summary>
    public override void DrawImageAt(StyledElement3 a, StyledElement3 b, ContentWriter7 c, System.Drawing.PointF d, SizeF e) {
        c.AddStateElement(a);
        ReportItem f = GetParentContainer() as ReportItem;
        ValueElement g = f.GetPage();
        bool h = g == null;
        if (h) {
            return;
        }
        TitledItem2 i = g.GetChildren().FindByName(StringDecoder2.GetString(1580669769)) as TitledItem2;
        bool j = i == null;
        if (j) {
            return;
        }
        // A null item text falls back to a fixed default string.
        string k = i.GetText() ?? StringDecoder2.GetString(1580706615);
        string l = (string)FindItem(StringDecoder2.GetString(1580698809)).GetValue();
        bool m = l.Equals(StringDecoder2.GetString(1580918729), StringComparison.OrdinalIgnoreCase);
        if (m) {
            ImageData2 n = new ImageData2();
            ImageData2.ImageRow[] o = n.BuildRows(k, e.Width, e.Height, (float)FindItem(StringDecoder2.GetString(1580917934)).GetValue(), (int)FindItem(StringDecoder2.GetString(1580918008)).GetValue());
            GraphicsPath2 p = new GraphicsPath2();
            a.AddChild(p);
            ShapeDrawer q = new ShapeDrawer();
            // Passes the height divided by the row count, for example 30 over 3 rows gives 10,
            // along with the target point's coordinates.
            q.DrawRows(p, o, 1, e.Height / o.Length, d.X, d.Y);
            return;
        }
        bool r = l.Equals(StringDecoder2.GetString(1580918748), StringComparison.OrdinalIgnoreCase);
        if (r) {
            // Parsed with the invariant culture, so a value like 2.5 reads the same whatever the
            // machine's locale.
            double s = double.Parse((string)FindItem(StringDecoder2.GetString(1580918653)).GetValue(), CultureInfo.InvariantCulture);
            IntegerFieldValue t = FindItem(StringDecoder2.GetString(1580917966)) as IntegerFieldValue;
            // Missing optional settings fall back to -1 for the integer and to the enum's default
            // for the placement.
            int u = t != null ? (int)t.GetValue() : -1;
            GlyphLayoutBuilder v = new GlyphLayoutBuilder();
            BarcodeSequence w = v.BuildPatternSequence(k, s, u);
            ChartRenderer x = new ChartRenderer();
            ValueWriter y = FindItem(StringDecoder2.GetString(1580918552)) as ValueWriter;
            EnumNameParser.ScriptPlacement z = y != null ? (EnumNameParser.ScriptPlacement)y.GetValue() : default(EnumNameParser.ScriptPlacement);
            x.Render(a, d, e, f, w, z);
        }
    }
}
