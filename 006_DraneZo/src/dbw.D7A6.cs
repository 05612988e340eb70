/*
 * Nested helper classes for PageRenderer4. Most are small state holders whose fields the outer
 * methods fill before passing their instance methods as LINQ selectors or drawing callbacks, so
 * each delegate sees the element, widths, box or session it was built for. GridLayout does the
 * work behind BuildGridEdges, mapping display rows onto edge-array rows and emitting lengthened
 * GridEdge tuples. ElementStyleAdapter exposes values from an element and its style through
 * IColorScheme, and RegionPredicates is a shared singleton of stateless selectors.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GridCell = System.Tuple<System.Tuple<int, float, int>, System.Tuple<Border2, float, System.Drawing.Color>>;
using GridEdge = System.Tuple<System.Tuple<int, float, int>, Border2, float, System.Drawing.Color, Direction3, System.Drawing.RectangleF>;

internal sealed partial class PageRenderer4
{
    /// <summary>
    /// Holds the renderer, engine and element for region queries; the GetNodeRegions variants all
    /// forward to bipo with the stored engine.
    /// </summary>
    private sealed class RegionContext {
        public PageRenderer4 renderer;

        public TextLayoutEngine3 engine;
        public IPropertySet element;
        public Func<IPropertySet, IEnumerable<RectangleF>> regionSelector;

        internal IEnumerable<RectangleF> GetNodeRegions(LayoutBuilder.LayoutNode node) {
            return this.renderer.bipo(node, this.engine);
        }

        internal IEnumerable<RectangleF> GetBorderRegions(IPropertySet element) {
            return this.renderer.GetElementBorderRegions(element);
        }

        internal IEnumerable<RectangleF> GetNodeRegions2(LayoutBuilder.LayoutNode node) {
            return this.renderer.bipo(node, this.engine);
        }

        /// <summary>
        /// Regions of element.Root() when present, then either box regions for an ILayoutState or
        /// the text regions of each IRangeSettings part; regionSelector is created on first use and
        /// then reused.
        /// </summary>
        internal IEnumerable<RectangleF> GetRootRegions(IPropertySet element) {
            var root = element.Root();
            IEnumerable<RectangleF> regions = new RectangleF[0];
            if (root != null)
                regions = this.renderer.GetTextRegions(root, this.engine);
            return regions.Concat(element is ILayoutState layout ? this.renderer.GetBoxRegions(layout, this.engine)
                : ((IEnumerable<IPropertySet>)element.Parts()).Where(RegionPredicates.Instance.IsRangeSettings)
                    .SelectMany(this.regionSelector ?? (this.regionSelector = GetTextRegions)));
        }

        internal IEnumerable<RectangleF> GetTextRegions(IPropertySet element) {
            return this.renderer.GetTextRegions(element, this.engine);
        }

        internal IEnumerable<RectangleF> GetNodeRegions3(LayoutBuilder.LayoutNode node) {
            return this.renderer.bipo(node, this.engine);
        }

        internal IEnumerable<RectangleF> GetNodeRegions4(LayoutBuilder.LayoutNode node) {
            return this.renderer.bipo(node, this.engine);
        }
    }

    private sealed class NodeGeometry {
        public BoundingBox box;

        /// <summary>
        /// Moves the box values by spread (the unnamed getter and GetBottom reduced, GetTop and
        /// GetRight increased) and converts each value and corner radius with ToPixels; the radii
        /// are not changed by spread. DrawShadow passes Initial or −spread depending on
        /// GetClosed().
        /// </summary>
        internal BoundingBox ExpandToPixels(CssValue spread) {
            return new BoundingBox(
                (CssValue)PageRenderer4.ToPixels(this.box.__nb2e6b665abde0b73fbe2659e() - spread),
                (CssValue)PageRenderer4.ToPixels(this.box.GetTop() + spread),
                (CssValue)PageRenderer4.ToPixels(this.box.GetRight() + spread),
                (CssValue)PageRenderer4.ToPixels(this.box.GetBottom() - spread),
                new NumberPair((CssValue)PageRenderer4.ToPixels(this.box.__n1b3d2eed2b3bbfe1e21c9dda().GetFirst()),
                    (CssValue)PageRenderer4.ToPixels(this.box.__n1b3d2eed2b3bbfe1e21c9dda().GetSecond())),
                new NumberPair((CssValue)PageRenderer4.ToPixels(this.box.__nc4842c970b7b68ea70afaf53().GetFirst()),
                    (CssValue)PageRenderer4.ToPixels(this.box.__nc4842c970b7b68ea70afaf53().GetSecond())),
                new NumberPair((CssValue)PageRenderer4.ToPixels(this.box.GetBottomLeft().GetFirst()),
                    (CssValue)PageRenderer4.ToPixels(this.box.GetBottomLeft().GetSecond())),
                new NumberPair((CssValue)PageRenderer4.ToPixels(this.box.__n41b88a97985ef0a9922beec9().GetFirst()),
                    (CssValue)PageRenderer4.ToPixels(this.box.__n41b88a97985ef0a9922beec9().GetSecond())));
        }
    }

    /// <summary>
    /// Walks table headers and sections for GetTableCellRegions; each delegate field is filled on
    /// first use by the ?? assignment and reused for every later element.
    /// </summary>
    private sealed class RegionCollector {
        public PageRenderer4 renderer;

        public FlowContainer2 table;
        public Func<IPropertySet, IEnumerable<RectangleF>> partRegions;
        public Func<IExtendedWriter, bool> visibleFilter;
        public Func<IExtendedWriter, IEnumerable<RectangleF>> cellRegions;
        public Func<IPropertySet, IEnumerable<RectangleF>> rowRegions;

        internal IEnumerable<RectangleF> GetHeaderRegions(IPropertySet header) {
            return this.renderer.GetOutlineRegions(header.Sheet())
                .Concat(((IEnumerable<IPropertySet>)header.Parts()).SelectMany(this.partRegions ?? (this.partRegions = GetSheetRegions)));
        }

        internal IEnumerable<RectangleF> GetSheetRegions(IPropertySet part) {
            return this.renderer.GetOutlineRegions(part.Sheet());
        }

        internal IEnumerable<RectangleF> GetRowRegions(IPropertySet section) {
            return this.renderer.GetOutlineRegions(section.Sheet())
                .Concat(((IEnumerable<IPropertySet>)section.Parts()).SelectMany(this.rowRegions ?? (this.rowRegions = GetRowCellRegions)));
        }

        internal IEnumerable<RectangleF> GetRowCellRegions(IPropertySet row) {
            return this.renderer.GetOutlineRegions(row.Sheet())
                .Concat(((IEnumerable<IPropertySet>)row.Parts()).Select(RegionPredicates.Instance.AsWriter)
                    .Where(this.visibleFilter ?? (this.visibleFilter = IsCellVisible))
                    .SelectMany(this.cellRegions ?? (this.cellRegions = GetCellSheetRegions)));
        }

        /// <summary>
        /// Same test DrawTableBackgrounds uses to decide whether a cell paints its own background.
        /// </summary>
        internal bool IsCellVisible(IExtendedWriter cell) {
            return this.table.Style().dyag() == ColorInfo.Collapse
                   || cell.Style().dxzk() == default
                   || !cell.IsEnabled4();
        }

        internal IEnumerable<RectangleF> GetCellSheetRegions(IExtendedWriter cell) {
            return this.renderer.GetOutlineRegions(cell.Sheet());
        }
    }

    /// <summary>
    /// State for one BuildGridEdges call; every field is set before AddVerticalEdge and
    /// AddHorizontalEdge run, and edges collects their output.
    /// </summary>
    private sealed class GridLayout {
        /// <summary>
        /// Rows of the header part, or −1 when there is none, so MapRow's header test never
        /// matches.
        /// </summary>
        public int headerRows;

        /// <summary>
        /// Added to every header and body row when looking up the edge arrays.
        /// </summary>
        public int rowOffset;

        /// <summary>
        /// First footer row, or rowCount + 1 when there is no footer.
        /// </summary>
        public int footerStart;

        /// <summary>
        /// Added to footer rows so they land on the last rows of the edge arrays; it equals the
        /// edge-array row count minus rowCount.
        /// </summary>
        public int extraRows;

        /// <summary>
        /// Extra shift for body rows only, on top of rowOffset.
        /// </summary>
        public int bodyOffset;

        /// <summary>
        /// Displayed row count; rowY has one more entry.
        /// </summary>
        public int rowCount;

        /// <summary>
        /// Column count; columnX has one more entry.
        /// </summary>
        public int columnCount;

        public Func<int, bool, int> mapRow;

        /// <summary>
        /// Entries for the line left of each column, indexed [mapped row][column] with column
        /// running 0..columnCount.
        /// </summary>
        public GridCell[][] verticalEdges;

        /// <summary>
        /// X of every column line, the leftmost first.
        /// </summary>
        public List<float> columnX;

        /// <summary>
        /// Y of every row line, the topmost first.
        /// </summary>
        public List<CssValue> rowY;

        public Func<GridCell[][], Tuple<int, int>[], bool, float> maxHalfWidth;

        /// <summary>
        /// Entries for the line at the top of each row, indexed [mapped row][column], with rows
        /// running up to the line under the last row.
        /// </summary>
        public GridCell[][] horizontalEdges;

        public List<GridEdge> edges;

        internal int MapRow(int row, bool horizontal) {
            int shift = horizontal ? 1 : 0;
            if (row < this.headerRows + shift)
                return row + this.rowOffset;
            if (row >= this.footerStart + shift)
                return row + this.extraRows;
            return row + this.rowOffset + this.bodyOffset;
        }

        /// <summary>
        /// Half the widest entry among positions inside the grid; out-of-range positions such as
        /// column −1 at the left border are ignored, and none in range gives 0. With horizontal
        /// false the array holds horizontal lines (rows 0..rowCount, columns below columnCount)
        /// mapped as lines; with true it holds vertical lines (rows below rowCount, columns
        /// 0..columnCount).
        /// </summary>
        internal float GetMaxHalfWidth(GridCell[][] cells, Tuple<int, int>[] positions, bool horizontal) {
            float max = 0f;
            foreach (var position in positions) {
                int row = position.Item1;
                int column = position.Item2;

                if (horizontal ? 0 <= row && row < this.rowCount && 0 <= column && column <= this.columnCount :
                    0 <= row && row <= this.rowCount && 0 <= column && column < this.columnCount) {
                    int mapped = this.mapRow(row, !horizontal);
                    float width = cells[mapped][column].Item2.Item2;
                    max = Math.Max(max, width);
                }
            }

            return max / 2f;
        }

        /// <summary>
        /// Lengthens the line at each end by half the widest horizontal line meeting it from either
        /// side. Example: rowY 10 and 30, widths 2 and 4 meeting the top and 6 at the bottom give
        /// top 8, bottom 33 and a 25-long line.
        /// </summary>
        internal void AddVerticalEdge(int column, int row) {
            int mapped = this.mapRow(row, false);
            var cell = this.verticalEdges[mapped][column];

            var id = cell.Item1;
            var style = cell.Item2.Item1;
            float width = cell.Item2.Item2;
            Color color = cell.Item2.Item3;

            if (width == 0f || color.A == 0) {
                return;
            }

            float x = this.columnX[column];

            CssValue top = this.rowY[row] -
                           (CssValue)this.maxHalfWidth(this.horizontalEdges,
                               new[] { Tuple.Create(row, column - 1), Tuple.Create(row, column) },
                               false);

            CssValue bottom = this.rowY[row + 1] +
                              (CssValue)this.maxHalfWidth(this.horizontalEdges,
                                  new[] { Tuple.Create(row + 1, column - 1), Tuple.Create(row + 1, column) },
                                  false);

            // The rectangle has zero width and its x is the line minus half the width;
            // DrawGridEdges supplies the width as the Left inset.
            this.edges.Add(Tuple.Create(id, style, width, color, Direction3.Left,
                new RectangleF(x - width / 2f, (float)top, 0f, (float)(bottom - top))));
        }

        /// <summary>
        /// Mirror of AddVerticalEdge: lengthens left and right by half the widest vertical line in
        /// the rows above and below each end.
        /// </summary>
        internal void AddHorizontalEdge(int column, int row) {
            int mapped = this.mapRow(row, true);
            var cell = this.horizontalEdges[mapped][column];

            var id = cell.Item1;
            var style = cell.Item2.Item1;
            float width = cell.Item2.Item2;
            Color color = cell.Item2.Item3;

            if (width == 0f || color.A == 0) {
                return;
            }

            CssValue y = this.rowY[row];
            float left = this.columnX[column] -
                         this.maxHalfWidth(this.verticalEdges,
                             new[] { Tuple.Create(row - 1, column), Tuple.Create(row, column) },
                             true);

            float right = this.columnX[column + 1] +
                          this.maxHalfWidth(this.verticalEdges,
                              new[] { Tuple.Create(row - 1, column + 1), Tuple.Create(row, column + 1) },
                              true);

            // Zero-height rectangle at the line minus half the width; Direction3.Top makes
            // DrawGridEdges use the width as the Top inset.
            this.edges.Add(Tuple.Create(id, style, width, color, Direction3.Top,
                new RectangleF(left, (float)y - width / 2f, right - left, 0f)));
        }
    }

    /// <summary>
    /// Read-only view of an element that ShouldRender attaches to the graphics state; every getter
    /// rereads the element or its style, and numeric getters go through Positive, so they are never
    /// negative, NaN or infinite.
    /// </summary>
    private sealed class ElementStyleAdapter : IColorScheme {
        private readonly IPropertySet element;

        public ElementStyleAdapter(IPropertySet element) => this.element = element;

        public Color GetFillColor() => this.element.Style().dydf();

        public bool IsFilled() {
            var color = this.element.Style().dyfu();
            // Empty and fully transparent dyfu colors both count as not filled.
            return color != Color.Empty && color.A != 0;
        }

        public Color GetStrokeColor() => this.element.Style().dyfu();

        public Color GetShadowColor() => this.element.Style().dyao();

        public Color GetHighlightColor() => this.element.Style().dyam();

        public Color GetTextColor() => this.element.Style().dyaq();

        public Color GetBackgroundColor() => this.element.Style().dyak();

        public Border2 GetFillBrush() => this.element.Style().dybe();

        public Border2 GetStrokePen() => this.element.Style().dybc();

        public Border2 GetGradient() => this.element.Style().dybg();

        public Border2 GetPattern() => this.element.Style().dyba();

        /// <summary>
        /// Largest of the values from GetMiterLimit, __ncca…, GetRightMargin and GetTopMargin,
        /// which read the same four element getters DrawBorders uses as side widths.
        /// </summary>
        public float GetStrokeWidth()
            => Max4(this.GetMiterLimit(), this.__ncca1738c094a2355be93320d(),
                this.GetRightMargin(), this.GetTopMargin());

        public float GetMiterLimit() => Positive(this.element.Skew());

        public float __ncca1738c094a2355be93320d() => Positive(this.element.__ncca1738c094a2355be93320d());

        public float GetRightMargin() => Positive(this.element.Origin());

        public float GetTopMargin() => Positive(this.element.Size());

        public float GetBottomMargin() => Positive(this.element.Ratio());

        public float GetPaddingLeft() => Positive(this.element.Cursor());

        public float GetPaddingRight() => Positive(this.element.Step());

        public float GetPaddingTop() => Positive(this.element.Span());

        /// <summary>
        /// The eight getters from here read the two halves of the Image, Icon, Texture and Sprite
        /// pairs, each clamped at zero.
        /// </summary>
        public float GetPaddingBottom() => First(this.element.Image());

        public float GetBorderWidth() => Second(this.element.Image());

        public float GetBorderRadius() => First(this.element.Icon());

        public float GetFontSize() => Second(this.element.Icon());

        public float GetLineHeight() => First(this.element.Texture());

        public float GetLetterSpacing() => Second(this.element.Texture());

        public float GetWordSpacing() => First(this.element.Sprite());

        public float GetTextIndent() => Second(this.element.Sprite());

        /// <summary>
        /// True when any of the four width, style and color triples passes HasVisibleEdge; the
        /// triples combine the same getters DrawBorders pairs per side.
        /// </summary>
        public bool IsBold()
            => HasVisibleEdge(this.GetMiterLimit(), this.GetFillBrush(), this.GetShadowColor())
               || HasVisibleEdge(this.__ncca1738c094a2355be93320d(), this.GetStrokePen(), this.GetHighlightColor())
               || HasVisibleEdge(this.GetRightMargin(), this.GetGradient(), this.GetTextColor())
               || HasVisibleEdge(this.GetTopMargin(), this.GetPattern(), this.GetBackgroundColor());

        /// <summary>
        /// True when any of the eight pair values is above zero.
        /// </summary>
        public bool IsItalic()
            => this.GetPaddingBottom() > 0f || this.GetBorderWidth() > 0f || this.GetBorderRadius() > 0f
               || this.GetFontSize() > 0f || this.GetLineHeight() > 0f || this.GetLetterSpacing() > 0f || this.GetWordSpacing() > 0f
               || this.GetTextIndent() > 0f;

        public bool IsUnderlined() => this.IsFilled();

        public IEnumerable<Tuple<PointF, string>> GetGlyphRuns() {
            var runs = new List<Tuple<PointF, string>>();
            CollectGlyphRuns(this.element, runs);
            return runs;
        }

        /// <summary>
        /// Zero, inherit, infinite values and values that are neither percent nor numeric give 0,
        /// as do NaN or infinite floats from GetFloatValue. Example: a numeric −3 passes here as −3
        /// and Positive then clamps it to 0.
        /// </summary>
        private static float ToFloat(CssValue value) {
            if (value.IsZero() || value.IsInherit() || value.IsPositiveInfinity() || value.IsNegativeInfinity() ||
                (value.IsPercent() == false && value.IsNumeric() == false)) {
                return 0;
            }

            var result = value.GetFloatValue();
            return float.IsNaN(result) || float.IsInfinity(result) ? 0 : result;
        }

        private static float Positive(CssValue value) {
            var result = ToFloat(value);
            return result > 0f ? result : 0;
        }

        private static float Max4(float first, float second, float third, float fourth)
            => Math.Max(first, Math.Max(second, Math.Max(third, fourth)));

        /// <summary>
        /// Visible means positive width, a style other than None or Hidden, and a non-empty color
        /// with alpha above 0.
        /// </summary>
        private static bool HasVisibleEdge(float width, Border2 style, Color color)
            => width > 0 && style != Border2.None && style != Border2.Hidden && color != Color.Empty && color.A != 0;

        private static float First(EndpointPair pair) => Positive(pair.GetFirst());

        private static float Second(EndpointPair pair) => Positive(pair.GetSecond());

        /// <summary>
        /// Depth first: a CasedTextElement yields one run and its Children are not visited; any
        /// other element recurses into its Children in order.
        /// </summary>
        private static void CollectGlyphRuns(IPropertySet element, List<Tuple<PointF, string>> runs) {
            if (element is CasedTextElement text) {
                var builder = StringBuilderPool.Rent();
                foreach (var segment in text.GetTabStops()) {
                    var display = segment.ToDisplayString();
                    for (var index = 0; index < display.Length; index++) {
                        var filter = new CharFilter();
                        filter.character = display[index];
                        // A character is kept only if its code appears in neither
                        // Resources2.Indices nor ResourceTables.Offsets.
                        if (((IEnumerable<int>)Resources2.Indices).All(filter.DiffersFromIndex) &&
                            ((IEnumerable<int>)ResourceTables.Offsets).All(filter.DiffersFromOffset)) {
                            builder.Append(filter.character);
                        }
                    }
                }

                // The pooled builder goes back right after its text is copied out.
                var content = builder.ToString();
                StringBuilderPool.Return(builder);
                // The run is placed at Horizontal() and the top plus the nullable value's Value,
                // the same baseline DrawUnderlineWithGaps computes.
                runs.Add(
                    Tuple.Create(new PointF((float)text.Horizontal(),
                            (float)(text.__nd5cdef89743329e16fdd38af() + (CssValue)text.__n01add2a0381bbdf4813258ed().Value)),
                        content));
                return;
            }

            foreach (var child in element.Children()) {
                CollectGlyphRuns(child, runs);
            }
        }

        /// <summary>
        /// Holds one character for the two All checks; both methods compare a code with it.
        /// </summary>
        internal sealed class CharFilter {
            public char character;

            internal bool DiffersFromIndex(int code) => code != this.character;

            internal bool DiffersFromOffset(int code) => code != this.character;
        }
    }

    private sealed class GlyphLookup {
        public IStyleSettings settings;

        public RenderContext context;

        /// <summary>
        /// Looks up the engine's metric cache by character and style key; on a miss it takes
        /// GetShading() or, when that is null, the style's metrics for the character and measures
        /// it. Only the metrics half of the pair is returned.
        /// </summary>
        internal ITextMetrics GetMetrics(char character) {
            Tuple<float, ITextMetrics> cached;
            if (!this.context.engine.GetMetricCache().TryGetValue(
                    Tuple.Create<char, OperatorBase2>(character, this.settings.Style().dykh()), out cached)) {
                var metrics = this.settings.GetShading() ?? this.settings.Style().dykg((int)character);
                cached = Tuple.Create(metrics.MeasureChar(character), metrics);
            }
            return cached.Item2;
        }
    }

    /// <summary>
    /// Per-side data for GetBorderRegions; HasEdge repeats the DrawBorders side filter and
    /// GetEdgeRegion uses ratio 0, so no part of the band lies outside the box edge.
    /// </summary>
    private sealed class ColumnRegion {
        public Quadruple2<Border2> styles;

        public Quadruple2<Color> colors;

        public BoundingBox box;

        public ShapeRegions owner;

        internal bool HasEdge(Direction3 side)
            => !(CssValue.Initial == this.owner.widths[side]) && this.styles[side] != Border2.None && !this.colors[side].IsEmpty;

        internal RectangleF GetEdgeRegion(Direction3 side) => PageRenderer4.GetEdgeRectangle(side, this.box, this.owner.widths, 0f);
    }

    private sealed class ShapeRegions {
        public IPropertySet element;

        public RectangleQuad widths;

        /// <summary>
        /// Rules exist only for a BlockBox with dydj or dydl not inherited and a dydq that is not
        /// Initial; the first Extent entry is skipped, so a rule comes before each later column, as
        /// in DrawColumnRules.
        /// </summary>
        internal IEnumerable<RectangleF> GetColumnRuleRegions() {
            if (this.element is BlockBox &&
                (!this.element.Style().dydj().IsInherit() ||
                 !this.element.Style().dydl().IsInherit()) &&
                this.element.Style().dydq() != CssValue.Initial) {
                var rule = new ShapeRect();
                rule.owner = this;
                rule.ruleWidth = (float)this.element.Style().dydq();
                // The rule width is the Left inset and the other three are 0.
                rule.widths = new RectangleQuad((CssValue)0, (CssValue)0, (CssValue)0, (CssValue)rule.ruleWidth);

                return ((IEnumerable<IPropertySet>)this.element.Extent()).Skip(1).Select(rule.GetRuleRegion);
            }

            return new RectangleF[0];
        }
    }

    /// <summary>
    /// Draws the column rules that DrawBorders schedules; the geometry matches ShapeRegions and
    /// ShapeRect.
    /// </summary>
    private sealed class UnderlineRenderer {
        public IPropertySet element;

        public PageRenderer4 renderer;

        public bool clipEnabled;

        internal void DrawColumnRules() {
            if (this.element is BlockBox &&
                (!this.element.Style().dydj().IsInherit() ||
                 !this.element.Style().dydl().IsInherit()) &&
                this.element.Style().dydq() != CssValue.Initial) {
                var ruleWidth = (float)this.element.Style().dydq();
                var widths = new RectangleQuad((CssValue)0, (CssValue)0, (CssValue)0, (CssValue)ruleWidth);
                foreach (var column in ((IEnumerable<IPropertySet>)this.element.Extent()).Skip(1)) {
                    var template = this.renderer.PushTemplate(BindingTemplate.Graphics);
                    try {
                        this.renderer.session.BeginPage();
                        // The rule sits ruleWidth plus half of dyec before the column's
                        // Horizontal(). Example: a column at 220, rule 2 and dyec 20 give x 208.
                        var x = (float)column.Horizontal() - (ruleWidth +
                                                              (float)this.element.Style().dyec() / 2f);
                        var box = new BoundingBox((CssValue)x, (CssValue)(float)column.__nd5cdef89743329e16fdd38af(), (CssValue)ruleWidth,
                            (CssValue)(float)this.element.Host());
                        // Each rule is a Left edge with style dydo and color dyds, clipped and
                        // drawn under its own template and BeginPage/EndPage pair.
                        this.renderer.ClipEdge(this.clipEnabled, this.element.Style().dydo(), ruleWidth,
                            Direction3.Left, box, widths);
                        this.renderer.DrawEdge(box, widths, this.element.Style().dydo(),
                            PageRenderer4.GetEdgeColors(this.element.Style().dydo(),
                                this.element.Style().dyds(), Direction3.Left), Direction3.Left,
                            this.element.Velocity());
                    } finally {
                        this.renderer.session.EndPage();
                        this.renderer.RestoreTemplate(template);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Per-element state for GetOutlineBorderRegions: the enlarged box and the outline width,
    /// applied equally to all four sides.
    /// </summary>
    private sealed class CellRegion {
        public BoundingBox box;

        public CssValue width;

        public PageRenderer4 renderer;

        internal RectangleF GetEdgeRegion(Direction3 side) => PageRenderer4.GetEdgeRectangle(side, this.box, new RectangleQuad(this.width));

        internal IEnumerable<RectangleF> GetChildRegions(IPropertySet child)
            => this.renderer.GetOutlineBorderRegions(child);
    }

    /// <summary>
    /// Holds the materialized outline regions so each child box clips them without recomputing.
    /// </summary>
    private sealed class ClipRegionSource {
        public RectangleF[] regions;

        public RegionSource source;

        internal IEnumerable<RectangleF> ClipToBox(BoundingBox box)
            => this.source.renderer.ClipRegions(this.regions,
                new RectangleF(
                    (float)box.GetBottom(),
                    (float)box.__nb2e6b665abde0b73fbe2659e(),
                    (float)box.GetWidth(),
                    (float)box.GetHeight()));
    }

    /// <summary>
    /// Stateless singleton whose methods are passed as delegates; pairs such as Half and HalfWidth
    /// or GetX and GetX2 compute the same result.
    /// </summary>
    private sealed class RegionPredicates {
        public static readonly RegionPredicates Instance = new RegionPredicates();

        internal bool IsNotInitial(CssValue value) => CssValue.Initial.Equals(value) == false;

        /// <summary>
        /// Both Half and HalfWidth multiply by 0.5: a width of 6 gives 3.
        /// </summary>
        internal CssValue Half(CssValue value) => value * (CssValue)0.5f;

        internal CssValue HalfWidth(CssValue value) => value * (CssValue)0.5f;

        internal float Multiply(float first, float second) => first * second;

        internal bool IsOuterShadow(PointStyleSet.StyleEntry shadow) => shadow.GetClosed() == false;

        internal bool IsNotEmpty(BoundingBox box) => box.IsEmpty() == false;

        /// <summary>
        /// Turns AddShapePath results into 1 or 0 so FillOutline can sum them.
        /// </summary>
        internal int ToCount(bool value) => value ? 1 : 0;

        internal bool IsNotEmptyBox(BoundingBox box) => box.IsEmpty() == false;

        internal IExtendedWriter AsWriter(IPropertySet element) => (IExtendedWriter)element;

        /// <summary>
        /// True when the character's code is in neither table, the rule CharFilter applies in
        /// CollectGlyphRuns.
        /// </summary>
        internal bool IsUnlistedChar(char character) {
            var matcher = new CharMatcher();
            matcher.character = character;
            return ((IEnumerable<int>)Resources2.Indices).Any(matcher.Matches) == false
                   && ((IEnumerable<int>)ResourceTables.Offsets).Any(matcher.Matches2) == false;
        }

        internal float GetMetricsWidth(Tuple<ITextMetrics, int, int> entry) => entry.Item1.GetWidth();

        /// <summary>
        /// The same test applied to a segment's code.
        /// </summary>
        internal bool IsUnlistedCode(TextSegment8 segment) {
            var checker = new CharChecker();
            checker.segment = segment;
            return ((IEnumerable<int>)Resources2.Indices).All(checker.DiffersFromCode)
                   && ((IEnumerable<int>)ResourceTables.Offsets).All(checker.DiffersFromCode2);
        }

        internal int GetFamilyBaseline(Tuple<Tuple<ITextMetrics, bool, bool>, int, int> entry)
            => entry.Item1.Item1.GetFontFamily().__nbb9f56c1152455ebb173629c();

        internal int GetFamilyScale(Tuple<Tuple<ITextMetrics, bool, bool>, int, int> entry)
            => entry.Item1.Item1.GetFontFamily().__n17fa4039157d324f62ed258a();

        internal float GetEntryWidth(Tuple<Tuple<ITextMetrics, bool, bool>, int, int> entry)
            => entry.Item1.Item1.GetWidth();

        internal float GetNodeX(TextNode node) => node.GetX();

        internal float GetNodeY(TextNode node) => node.GetY();

        internal int GetFamilyAscent(Tuple<Tuple<ITextMetrics, bool, bool>, int, int> entry)
            => entry.Item1.Item1.GetFontFamily().__na9419567145354703e4d075a();

        internal float GetPointX(FloatPoint point) => point.GetX();

        internal IEnumerable<IPropertySet> GetParts(IPropertySet element) => element.Parts();

        internal IEnumerable<IPropertySet> GetRowParts(IPropertySet element) => element.Parts();

        internal IExtendedWriter CastToWriter(IPropertySet element) => (IExtendedWriter)element;

        internal bool IsVisibleCell(IExtendedWriter cell) => cell.Style().dxzk() == default ||
                                                             cell.IsEnabled4() == false;

        internal IEnumerable<RectangleF> GetCellBorderRegions(IExtendedWriter cell)
            => PageRenderer4.GetBorderRegions(cell);

        internal IEnumerable<CssValue> GetPartTops(IPropertySet element)
            => ((IEnumerable<IPropertySet>)element.Parts()).Select(GetTop);

        internal CssValue GetTop(IPropertySet element) => element.__nd5cdef89743329e16fdd38af();

        internal float GetHeight(IPropertySet element) => (float)element.Host();

        internal IEnumerable<float> GetPartHeights(IPropertySet element)
            => ((IEnumerable<IPropertySet>)element.Parts()).Select(GetPartHeight);

        internal float GetPartHeight(IPropertySet element) => (float)element.Host();

        /// <summary>
        /// Builds the same insets as DrawGridEdges and returns the band from GetEdgeRectangle with
        /// ratio 0.5.
        /// </summary>
        internal RectangleF GetEdgeRegion(GridEdge edge) {
            var width = edge.Item3;
            var side = edge.Item5;
            var area = edge.Item6;
            var insets = side == Direction3.Top
                ? new RectangleQuad((CssValue)width, (CssValue)0, (CssValue)0, (CssValue)0)
                : new RectangleQuad((CssValue)0, (CssValue)0, (CssValue)0, (CssValue)width);
            return PageRenderer4.GetEdgeRectangle(side, new BoundingBox(area), insets);
        }

        internal bool IsRangeSettings(IPropertySet element) => element is IRangeSettings;

        internal float GetX(PointF point) => point.X;

        internal float GetY(PointF point) => point.Y;

        internal float GetX2(PointF point) => point.X;

        internal float GetY2(PointF point) => point.Y;

        internal bool IsNotEmptyRect(RectangleF rectangle) => rectangle.IsEmpty == false;

        /// <summary>
        /// An element is done once ffjw is set, by ShouldRender for skipped elements or by
        /// ProcessPending for completed ones.
        /// </summary>
        internal bool IsDone(IPropertySet element) => element.Vector2Value().HasFlag(ElementNode5.StyleKeys.ffjw);
    }

    /// <summary>
    /// Rule band for one column: the same x, y, width and height as DrawColumnRules, returned as a
    /// Left GetEdgeRectangle band with ratio 0.5.
    /// </summary>
    private sealed class ShapeRect {
        public float ruleWidth;

        public RectangleQuad widths;

        public ShapeRegions owner;

        internal RectangleF GetRuleRegion(IPropertySet column)
            => PageRenderer4.GetEdgeRectangle(Direction3.Left, new BoundingBox(
                (CssValue)((float)column.Horizontal() -
                 (this.ruleWidth + (float)this.owner.element.Style().dyec() / 2f)),
                (CssValue)(float)column.__nd5cdef89743329e16fdd38af(), (CssValue)this.ruleWidth,
                (CssValue)(float)this.owner.element.Host()), this.widths);
    }

    /// <summary>
    /// Trace callbacks for DrawRoundedEdge. Each insets its starting box by half the width of the
    /// stroke that follows: w/2 for full strokes, w/4 for half-width bands and w/6 for third-width
    /// bands, passed to BoundingBox.Inflate as negative amounts. Example: width 6 insets solid by
    /// 3, ridge bands by 1.5 and double bands by 1.
    /// </summary>
    private sealed class StrokeActions {
        public PageRenderer4 renderer;

        public BoundingBox box;

        public float width;

        public IPropertySet element;

        internal void TraceDotted() => this.renderer.AddShapePath(BoundingBox.Inflate(this.box, (CssValue)(-this.width / 2f)));

        internal void TraceDashed() => this.renderer.AddShapePath(BoundingBox.Inflate(this.box, (CssValue)(-this.width / 2f)));

        /// <summary>
        /// The inner bands start from element.Transform with a fraction instead of box.
        /// </summary>
        internal void TraceInnerHalf() => this.renderer.AddShapePath(BoundingBox.Inflate(this.element.Transform(0.5f), (CssValue)(-this.width / 4f)));

        internal void TraceOuterHalf() => this.renderer.AddShapePath(BoundingBox.Inflate(this.box, (CssValue)(-this.width / 4f)));

        internal void TraceInnerGroove() => this.renderer.AddShapePath(BoundingBox.Inflate(this.element.Transform(0.5f), (CssValue)(-this.width / 4f)));

        internal void TraceOuterGroove() => this.renderer.AddShapePath(BoundingBox.Inflate(this.box, (CssValue)(-this.width / 4f)));

        internal void TraceOuterThird() => this.renderer.AddShapePath(BoundingBox.Inflate(this.box, (CssValue)(-this.width / 6f)));

        internal void TraceInnerThird() => this.renderer.AddShapePath(BoundingBox.Inflate(this.element.Transform(0.6666667f), (CssValue)(-this.width / 6f)));

        internal void TraceSolid() => this.renderer.AddShapePath(BoundingBox.Inflate(this.box, (CssValue)(-this.width / 2f)));
    }

    /// <summary>
    /// Side-specific geometry for DrawEdge; side, widths, renderer and gap are set before Shift,
    /// Center or Stroke is used.
    /// </summary>
    private sealed class PortPlacement {
        public Direction3 side;

        public RectangleQuad widths;

        public PageRenderer4 renderer;

        public Tuple<float, float> gap;

        /// <summary>
        /// Moves exactly one of the four box values by inset × ratio, chosen by side: Top the
        /// unnamed first value, Right the GetTop value, Bottom the GetRight value and any other
        /// side the GetBottom value. Example: Top with inset 4 and ratio −0.5 adds 2 to that value.
        /// </summary>
        internal BoundingBox Shift(BoundingBox box, RectangleQuad insets, float ratio) {
            if (this.side == Direction3.Top) {
                return new BoundingBox(box.__nb2e6b665abde0b73fbe2659e() - insets.__nb2e6b665abde0b73fbe2659e() * (CssValue)ratio,
                    box.GetTop(), box.GetRight(), box.GetBottom());
            }

            if (this.side == Direction3.Right) {
                return new BoundingBox(box.__nb2e6b665abde0b73fbe2659e(),
                    box.GetTop() + insets.Right() * (CssValue)ratio, box.GetRight(),
                    box.GetBottom());
            }

            if (this.side == Direction3.Bottom) {
                return new BoundingBox(box.__nb2e6b665abde0b73fbe2659e(), box.GetTop(),
                    box.GetRight() + insets.Bottom() * (CssValue)ratio, box.GetBottom());
            }

            return new BoundingBox(box.__nb2e6b665abde0b73fbe2659e(), box.GetTop(), box.GetRight(),
                box.GetBottom() - insets.Left() * (CssValue)ratio);
        }

        /// <summary>
        /// Moves three box values by half a width each: horizontal sides change the first, GetRight
        /// and GetBottom values, vertical sides the first, GetTop and GetBottom values.
        /// </summary>
        internal BoundingBox Center(BoundingBox box) {
            if (this.side == Direction3.Top || this.side == Direction3.Bottom) {
                return new BoundingBox(
                    box.__nb2e6b665abde0b73fbe2659e() + this.widths.__nb2e6b665abde0b73fbe2659e() / (CssValue)2,
                    box.GetTop(),
                    box.GetRight() - this.widths.Bottom() / (CssValue)2,
                    box.GetBottom() + this.widths.Left() / (CssValue)2);
            }

            return new BoundingBox(
                box.__nb2e6b665abde0b73fbe2659e() + this.widths.__nb2e6b665abde0b73fbe2659e() / (CssValue)2,
                box.GetTop() - this.widths.Right() / (CssValue)2,
                box.GetRight(),
                box.GetBottom() + this.widths.Left() / (CssValue)2);
        }

        /// <summary>
        /// Converts the box to a RectangleF and strokes one line along the side with that side's
        /// inset as the width; a side outside the four values draws nothing.
        /// </summary>
        internal void Stroke(BoundingBox box, RectangleQuad insets, Color color, Alignment5 cap, BorderStyle4 join, float miterLimit, float[] dashes) {
            var drawer = new EdgeDrawer();
            drawer.placement = this;
            drawer.rect = (RectangleF)box;
            if (this.side == Direction3.Top) {
                this.renderer.StrokePath(color, (float)insets.__nb2e6b665abde0b73fbe2659e(), cap, join, miterLimit, dashes, drawer.TraceTop);
            } else if (this.side == Direction3.Left) {
                this.renderer.StrokePath(color, (float)insets.Left(), cap, join, miterLimit, dashes, drawer.TraceLeft);
            } else if (this.side == Direction3.Right) {
                this.renderer.StrokePath(color, (float)insets.Right(), cap, join, miterLimit, dashes, drawer.TraceRight);
            } else if (this.side == Direction3.Bottom) {
                this.renderer.StrokePath(color, (float)insets.Bottom(), cap, join, miterLimit, dashes, drawer.TraceBottom);
            }
        }
    }

    private sealed class RectClip {
        public RectangleF bounds;

        internal RectangleF Intersect(RectangleF rectangle)
            => RectangleF.Intersect(rectangle, this.bounds);
    }

    private sealed class CharChecker {
        public TextSegment8 segment;

        internal bool DiffersFromCode(int code) => code != this.segment.GetCode();

        internal bool DiffersFromCode2(int code) => code != this.segment.GetCode();
    }

    private sealed class RegionSource {
        public PageRenderer4 renderer;

        public IOutlineNode outline;

        internal IEnumerable<RectangleF> GetItemRegions(ElementLayout item)
            => this.renderer.GetLayoutItemRegions(item, this.outline.GetBounds());
    }

    private sealed class ScaleContext {
        public bool useLowerCase;

        public float spacing;

        public ShapeFactory2 factory;

        public Func<TextSegment8, TextNode> toNode;

        public Func<TextSegment8, TextNode> toNode2;

        /// <summary>
        /// Tuple of the metrics, whether the segment is a lower-case letter (checked only when
        /// useLowerCase) and whether it is blank while spacing is non-zero.
        /// </summary>
        internal Tuple<ITextMetrics, bool, bool> Describe(TextSegment8 segment) {
            var metrics = segment.GetStyle();

            return Tuple.Create(
                metrics, this.useLowerCase ? segment.IsLowerCaseLetter() : false, segment.IsBlank() && this.spacing != 0);
        }

        internal TextNode ToNode(TextSegment8 segment) => this.factory.ConvertToNode(segment);

        internal TextNode ToNode2(TextSegment8 segment) => this.factory.ConvertToNode(segment);
    }

    private sealed class CharMatcher {
        public char character;

        internal bool Matches(int code) => code == this.character;

        internal bool Matches2(int code) => code == this.character;
    }

    /// <summary>
    /// Both methods rebuild a segment with GetScaleX divided by scale and the other values kept;
    /// ToUpperSegment also puts a family lookup for ToUpperCode() in the places where Rescale
    /// passes GetKind and GetDepth. Example: scale 0.8 turns ScaleX 8 into 10.
    /// </summary>
    private sealed class ScaleTransform {
        public float scale;

        public ScaleContext context;

        internal TextSegment8 ToUpperSegment(TextSegment8 segment) {
            return this.context.factory.CreateShape(segment.GetScaleX() / this.scale,
                segment.GetScaleY(),
                segment.GetStyle().GetFontFamily().__n0766cd8d934a3f1d101ccdc3()
                    .__n3b0edb59545002e7ec908262(segment.ToUpperCode()).__n084659a3caeee90d4cc2fb0c(),
                segment.GetCode(), segment.GetStyle(), segment.GetChildren(),
                segment.GetStyle().GetFontFamily().__n0766cd8d934a3f1d101ccdc3().__n3b0edb59545002e7ec908262(segment.ToUpperCode())
                    .__n084659a3caeee90d4cc2fb0c());
        }

        internal TextSegment8 Rescale(TextSegment8 segment) => this.context.factory.CreateShape(segment.GetScaleX() / this.scale, segment.GetScaleY(), segment.GetKind(),
            segment.GetCode(), segment.GetStyle(), segment.GetChildren(), segment.GetDepth());
    }

    /// <summary>
    /// Path builders for PortPlacement.Stroke; each moves to one end of the chosen rectangle side
    /// and lines to the other.
    /// </summary>
    private sealed class EdgeDrawer {
        public RectangleF rect;

        public PortPlacement placement;

        /// <summary>
        /// Only the top edge honours gap: the line stops at gap.Item1 and resumes at gap.Item2.
        /// Example: left 0, right 100 and gap (30, 50) trace 0–30 and 50–100.
        /// </summary>
        internal void TraceTop() {
            this.placement.renderer.session.MoveTo(new PointF(this.rect.Left, this.rect.Top));
            if (this.placement.gap != null) {
                this.placement.renderer.session.LineTo(
                    new PointF(this.placement.gap.Item1, this.rect.Top));
                this.placement.renderer.session.MoveTo(
                    new PointF(this.placement.gap.Item2, this.rect.Top));
            }

            this.placement.renderer.session.LineTo(
                new PointF(this.rect.Right, this.rect.Top));
        }

        internal void TraceLeft() {
            this.placement.renderer.session.MoveTo(new PointF(this.rect.Left, this.rect.Top));
            this.placement.renderer.session.LineTo(
                new PointF(this.rect.Left, this.rect.Bottom));
        }

        internal void TraceRight() {
            this.placement.renderer.session.MoveTo(new PointF(this.rect.Right, this.rect.Top));
            this.placement.renderer.session.LineTo(
                new PointF(this.rect.Right, this.rect.Bottom));
        }

        internal void TraceBottom() {
            this.placement.renderer.session.MoveTo(new PointF(this.rect.Left, this.rect.Bottom));
            this.placement.renderer.session.LineTo(new PointF(this.rect.Right, this.rect.Bottom));
        }
    }

    /// <summary>
    /// Style-setting parts become one rectangle whose height comes from heightOf; other parts
    /// recurse through GetTextRegions.
    /// </summary>
    private sealed class RegionAdapter {
        public Func<IStyleSettings, float> heightOf;

        public RenderContext context;

        internal IEnumerable<RectangleF> GetRegions(IPropertySet element)
            => !(element is IStyleSettings settings)
                ? this.context.renderer.GetTextRegions(element, this.context.engine)
                : new[] {
                    new RectangleF((float)element.Horizontal(),
                        (float)element.__nd5cdef89743329e16fdd38af(),
                        (float)element.Front(),
                        this.heightOf(settings))
                };
    }

    private sealed partial class RenderContext {
        /// <summary>
        /// Layout engine and renderer shared by RegionAdapter and GlyphLookup.
        /// </summary>
        public TextLayoutEngine3 engine;

        public PageRenderer4 renderer;
    }
}
