/*
 * Collects several small internal types that share no state. LevelIndicator builds list-style
 * content from a table, lays it out with a fixed number of visible rows and draws a scrollbar
 * beside it; its Layout must run before GetDesiredRange, Draw or Render, which all read the stored
 * layout result. LayoutKey is a value key compared field by field. ByteBuffer5 pairs a length with
 * a byte array, offers copy, compare and text conversion, and exposes these through id-based field
 * and method dispatch. The rest forward a playback stream, select HTML elements by attribute, emit
 * a bounding-box attribute and fill image regions with one colour.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;

    internal sealed class LevelIndicator : RenderBase2
    {
        /// <summary>
        /// Stays null until Layout runs, so GetDesiredRange, Draw and Render must not be called
        /// before it.
        /// </summary>
        private IDocumentObject layoutResult;
        private readonly IDocumentObject content;
        /// <summary>
        /// Row count fixed in Layout and passed to Render to size the scrollbar thumb.
        /// </summary>
        private int visibleCount;

        public LevelIndicator(IDocumentObject masterTable, IChartStyle features)
        {
            // Content is created from the master table, its layout and the features, with
            // ElementKind10.List as the kind.
            content = pdo.dyvx(ElementKind10.List, masterTable, masterTable.GetLayout(), features);

            // Only items whose element's attribute name equals AttributeNameTable.djai and that
            // also pass the cuef check get the dark gray colour.
            foreach (var item in content.GetLayout().Where(x =>
            {
                Element6 element = x.GetMode().cxbr();
                return AttributeAccessor.cudx(element).fexz.Equals(AttributeNames.AttributeNameTable.djai) && AttributeAccessor.cuef(element, AttributeNames.nmp.divk);
            }))
            {
                item.GetMode().cxkc(Color.DarkGray);
            }

            ChartSeries series = content.GetMode();
            // The style starts from the content's existing one, takes its bounds from four values
            // of the master table, and is assigned back, so the content shares the table's box.
            xpd style = new xpd(content.GetMode().cxbn());
            style.fzhv(new BoundsRect(masterTable.GetMode().cxgf(), masterTable.GetMode().cxgl(), masterTable.GetMode().cxgh(), masterTable.GetMode().cxgj()));
            series.cxbo(style);

            // Content is replaced here; the edits above were made on the object passed into this
            // call.
            content = lvf.cvks(content, features);

            // The renderer is given the content but is not kept after the constructor returns.
            ChartRenderer renderer = new ChartRenderer();
            renderer.awsl(content);
        }

        public override float MeasureWidth(ChartOptions options, IDocumentObject table, bool def)
        {
            // Measures the prepared content; the table argument is not used.
            return xqy.fzqd(options, content, def);
        }

        public override float MeasureHeight(ChartOptions options, IDocumentObject table, bool def)
        {
            return xqy.fzqe(options, content, def);
        }

        public override Tuple<float?, float?> GetDesiredRange(float t)
        {
            // The argument is ignored; both ends of the range come from the layout built in
            // Layout.
            return new Tuple<float?, float?>((float)layoutResult.GetLabel(), (float)layoutResult.GetHint());
        }

        public override void Layout(ChartOptions options, IDocumentObject target, EventBinding binding, float width, IDocumentObject context, bool def, List<ItemEntry> start, List<ItemEntry> end, List<ItemEntry> converted)
        {
            content.SetHandler((ComparableValue)0);
            // Only the first item of the returned tuple is kept.
            layoutResult = abu.ajcz(options, content, (ComparableValue)0, width, binding, context, def, start, end, converted).Item1;
            // Adds 12.75 to this value, the same width as the scrollbar strip that drawScrollBar
            // draws at the right edge.
            layoutResult.SetFrame(layoutResult.__n82ebfe51149e986c07e88cc6() + (ComparableValue)12.75f);

            // A select size of zero or less falls back to 4 rows, for example Size 0 gives
            // visibleCount 4.
            int num = (((HtmlSelect)target.GetMode().cxbr()).Size > 0) ? ((HtmlSelect)target.GetMode().cxbr()).Size : 4;
            visibleCount = num;

            // Height is the largest font style among laid-out items times the row count, for
            // example 15 times 4 gives 60.
            ComparableValue max = layoutResult.GetLayout().Max<IDocumentObject, ComparableValue>(y => y.GetFontStyle()) * (ComparableValue)visibleCount;
            layoutResult.SetRegion(max);
            Tuple<float, float, float> tuple = abu.ajdd(context.GetMode(), new ChartOptions((ResourceCache5)null, options.fihi()));
            // Offset is -a + b + (a - c) / 2 from the three tuple values, for example a 10, b 2, c
            // 4 gives -10 + 2 + 3 = -5.
            target.GetMode().cxdg((ComparableValue)(-tuple.Item1 + tuple.Item2 + (tuple.Item1 - tuple.Item3) / 2f));
        }

        public override void Draw(Painter painter, IRenderContext context, float size, float tsize, RenderOptions renderOptions, bool def, ChartOptions options)
        {
            ChartExporter.ncd exportItem = ChartExporter.ncd.dgsk(this.layoutResult, 1, (List<ChartExporter.ncd>)null);
            painter.gvym(exportItem, def, options);
        }

        public override void Render(IGraphicsBackend backend, IDocumentObject bounds, IRenderContext context)
        {
            // Save and Restore keep the translation below from affecting later drawing on the
            // shared context.
            context.Save();
            // The matrix has unit scale and no rotation, so it only moves the origin to the two
            // bounds values.
            context.GetState().__n892fece9082bb4022bf7ac5d(backend.__nd31ae36acb27250cd87455a7(1f, 0f, 0f, 1f, (float)bounds.GetFooter(), (float)bounds.GetBackground()));
            // Total is the number of laid-out items, compared with the visible row count to size
            // the thumb.
            drawScrollBar(backend, layoutResult.GetLayout().Count, visibleCount, context, (float)bounds.__n82ebfe51149e986c07e88cc6(), (float)bounds.__n075407b7edde781406566adf());
            context.Restore();
        }

        /// <summary>
        /// Draws a 12.75-wide strip at the right edge with an arrow cell of that height at each
        /// end; the down arrow turns black only when more items exist than rows are shown.
        /// </summary>
        private void drawScrollBar(IGraphicsBackend backend, float total, float visible, IRenderContext context, float width, float height)
        {
            context.AddRect(new RectangleF(width - 12.75f, 0f, 12.75f, height));
            context.GetState().__n75c958ce87f3a0126a221fba(backend.CreatePen(Color.WhiteSmoke));
            context.SetPen(DrawMode.Fill);
            // 6.375 is half of 12.75, which centres the arrow in its cell.
            drawArrow(backend, new PointF(width - 6.375f, 6.375f), true, Color.DarkGray, context);
            if (visible < total)
            {
                float num = visible / total;
                // Thumb length is the track between the two arrow cells scaled by the visible
                // share, for example height 100, 4 of 10 visible: (100 - 25.5) * 0.4 = 29.8.
                float num2 = (height - 2f * 12.75f) * num;
                // A thumb is never shorter than 10.75.
                if (num2 < 10.75f)
                {
                    num2 = 10.75f;
                }
                // When even the minimum thumb is longer than the track, as in a very short box, no
                // thumb is drawn.
                if (num2 <= height - 2f * 12.75f)
                {
                    // The thumb always starts at the top of the track, inset by 1 from the right
                    // edge, so it shows size but not scroll position.
                    context.AddRect(new RectangleF(width - 10.75f - 1f, 12.75f, 10.75f, num2));
                    context.GetState().__n75c958ce87f3a0126a221fba(backend.CreatePen(Color.DarkGray));
                    context.SetPen(DrawMode.Fill);
                }
                drawArrow(backend, new PointF(width - 6.375f, height - 6.375f), false, Color.Black, context);
            }
            else
            {
                // With everything visible both arrows are drawn in dark gray.
                drawArrow(backend, new PointF(width - 6.375f, height - 6.375f), false, Color.DarkGray, context); ;
            }
        }


        private void drawArrow(IGraphicsBackend backend, PointF p, bool upDown, Color color, IRenderContext context)
        {
            context.Save();
            // When upDown is true the y axis is negated, mirroring the triangle so the same points
            // draw the opposite arrow.
            context.GetState().__n892fece9082bb4022bf7ac5d(backend.__nd31ae36acb27250cd87455a7(1f, 0f, 0f, (float)((!upDown) ? 1 : (-1)), p.X, p.Y));
            context.GetState().__n75c958ce87f3a0126a221fba(backend.CreatePen(color));
            // The triangle has its base at y -2 and its tip at y 1 before any mirroring.
            context.MoveTo(new PointF(-3f, -2f));
            context.__n7cbac6873ccd8182fdc1d518(new PointF(3f, -2f));
            context.__n7cbac6873ccd8182fdc1d518(new PointF(0f, 1f));
            context.Flush();
            context.SetPen(DrawMode.Fill);
            context.Restore();
        }
    }

    /// <summary>
    /// Equality covers all seven fields; floats use Equals, so two NaN values count as equal, and
    /// the node list is compared with object.Equals, which for List&lt;T&gt; means the same list
    /// instance.
    /// </summary>
    internal struct LayoutKey : IEquatable<LayoutKey>
    {
        public int mapper;
        public int level;
        public FontBase2 fillStyle;
        public float top;
        public float left;
        public List<TreeNode3> nodes;
        public int count;

        public LayoutKey(float left, float top, int mapper, int level, FontBase2 fillStyle, List<TreeNode3> nodes, int count)
        {
            this.mapper = mapper;
            this.level = level;
            this.fillStyle = fillStyle;
            this.top = top;
            this.left = left;
            this.nodes = nodes;
            this.count = count;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            object obj2 = obj;
            // Rejects boxed values of any other type before unboxing.
            if (!(obj2 is LayoutKey))
            {
                return false;
            }

            return this.Equals((LayoutKey)obj);
        }

        public bool Equals(LayoutKey other)
        {
            return mapper == other.mapper && this.level == other.level && object.Equals((object)fillStyle, (object)other.fillStyle) && top.Equals(other.top) && left.Equals(other.left) && object.Equals((object)nodes, (object)other.nodes) && count == other.count;
        }

        public override int GetHashCode()
        {
            // Combines field hashes by multiplying by 397 and xoring; null references contribute
            // 0.
            return ((((((mapper.GetHashCode() * 397 ^ level.GetHashCode()) * 397 ^ ((fillStyle != null) ? fillStyle.GetHashCode() : 0)) * 397 ^ top.GetHashCode()) * 397 ^ left.GetHashCode()) * 397 ^ ((nodes != null) ? HashHelper.cibh<TreeNode3>(nodes) : 0)) * 397 ^ count.GetHashCode());
        }

        public override string ToString()
        {
            // Only the level is shown, so distinct keys can print the same text.
            return this.level.ToString();
        }
    }

    internal sealed class InstanceHolder : SingletonBase<CursorKind>
    {
        /// <summary>
        /// Created once when the type initializes; GetInstance returns this same object every time.
        /// </summary>
        private static readonly InstanceHolder instance = new InstanceHolder();

        internal static InstanceHolder GetInstance()
        {
            return InstanceHolder.instance;
        }
    }

    /// <summary>
    /// Each member casts the result of ezmc to IPlaybackStream and forwards to it, so that object
    /// must implement the interface or the cast throws.
    /// </summary>
    internal sealed class ForwardingElement : uzp, IPlaybackStream, IBindable, IDocumentObject, IDisposable
    {
        [SpecialName]
        public float GetSpeed()
        {
            return ((IPlaybackStream)ezmc()).GetSpeed();
        }

        [SpecialName]
        public void SetSpeed(float speed)
        {
            ((IPlaybackStream)ezmc()).SetSpeed(speed);
        }

        [SpecialName]
        public Tuple<float, float> GetRange()
        {
            return ((IPlaybackStream)ezmc()).GetRange();
        }

        [SpecialName]
        public void SetRange(Tuple<float, float> value)
        {
            ((IPlaybackStream)ezmc()).SetRange(value);
        }
    }

    /// <summary>
    /// Length and data are set independently, so length is not tied to the array's size after
    /// construction or field writes.
    /// </summary>
    internal sealed class ByteBuffer5 : MemberAccessor
    {
        public int length;
        public byte[] data;

        public ByteBuffer5(int a, byte[] b)
        {
            ByteBuffer5.Initialize(this, a, b);
        }

        protected static void Initialize(ByteBuffer5 a, int b, byte[] c)
        {
            a.length = b;
            a.data = c;
        }

        /// <summary>
        /// Returns a zero-filled buffer of the given length.
        /// </summary>
        public static ByteBuffer5 CreateEmpty(int a)
        {
            int length = a;
            return new ByteBuffer5(length, new byte[a]);
        }

        /// <summary>
        /// A null encoding means UTF-8; aghf 0 selects UTF-8 and 1 selects Encoding.Unicode, which
        /// is UTF-16 little-endian.
        /// </summary>
        public static ByteBuffer5 FromString(string text, Encoding2 encoding)
        {
            byte[] array = null;
            if (encoding == null)
            {
                array = Encoding.UTF8.GetBytes(text);
            }
            else
            {
                switch (encoding.aghf)
                {
                    case 0:
                        array = Encoding.UTF8.GetBytes(text);
                        break;
                    case 1:
                        array = Encoding.Unicode.GetBytes(text);
                        break;
                }
            }
            return new ByteBuffer5(array.Length, array);
        }

        public void CopyFrom(int offset, ByteBuffer5 source, int sourceOffset, int count)
        {
            // Rejects negative arguments and ranges past either buffer's length, for example
            // length 10, offset 8, count 3 gives 11 > 10 and throws.
            if (offset < 0 || sourceOffset < 0 || count < 0 || offset + count > this.length || sourceOffset + count > source.length)
            {
                throw (Exception)ExceptionWrapper.Wrap(ErrorCode2.fhzt);
            }
            // Array.Copy behaves as if through a temporary copy, so copying within the same buffer
            // works even when ranges overlap.
            Array.Copy(source.data, sourceOffset, this.data, offset, count);
        }

        /// <summary>
        /// Compares byte by byte as unsigned values and returns the difference, not just its sign:
        /// [1,2] against [1,5] gives -3, and [1,2] against [1,2,0] gives -1 because a shorter
        /// prefix sorts first.
        /// </summary>
        public int CompareTo(ByteBuffer5 other)
        {
            byte[] array = this.data;
            byte[] array2 = other.data;
            int num = (this.length < other.length) ? this.length : other.length;
            for (int num2 = 0; num2 < num; num2++)
            {
                int num3 = num2;
                if (array[num3] != array2[num3])
                {
                    return array[num3] - array2[num3];
                }
            }
            return this.length - other.length;
        }

        public string DecodeString(int offset, int count, Encoding2 encoding)
        {
            int length = count;
            // Uses the same range rule as CopyFrom against this buffer's length.
            if (offset < 0 || length < 0 || offset + length > this.length)
            {
                throw (Exception)ExceptionWrapper.Wrap(ErrorCode2.fhzt);
            }
            if (encoding == null)
            {
                return Encoding.UTF8.GetString(this.data, offset, length);
            }
            switch (encoding.aghf)
            {
                case 0:
                    return Encoding.UTF8.GetString(this.data, offset, length);
                case 1:
                    return Encoding.Unicode.GetString(this.data, offset, length);
                default:
                    // Encodings other than the two handled ones yield null rather than an
                    // exception.
                    return null;
            }
        }

        public string ToUtf8String()
        {
            // Decodes only the first length bytes, even if the array is longer.
            return Encoding.UTF8.GetString(this.data, 0, this.length);
        }

        public override double SetNumberField(string name, int id, double value, bool strict)
        {
            int index = id;
            if (index == 520590566)
            {
                // Only the length id is handled here; the double is truncated toward zero by the
                // int cast.
                this.length = (int)value;
                return value;
            }
            return base.SetNumberField(name, id, value, strict);
        }

        public override object __nccbf0bf152ed9c36c4ffae95(string name, int id, object value, bool strict)
        {
            int index = id;
            if (index != 98)
            {
                if (index == 520590566)
                {
                    this.length = ValueConverter2.cpzl(value);
                    return value;
                }
            }
            else
            {
                // Replacing the data does not change length, and a value that is not a byte array
                // throws on the cast.
                this.data = (byte[])value;
                return value;
            }
            return base.__nccbf0bf152ed9c36c4ffae95(name, id, value, strict);
        }

        /// <summary>
        /// Besides the data and length ids, the four other ids return accessors bound to this
        /// buffer with that same id, matching the method ids InvokeMethod dispatches.
        /// </summary>
        public override object GetField(string name, int id, bool visitable, bool visitedCache, bool ignoreNull)
        {
            int node = id;
            switch (node)
            {
                case 57219237:
                    return new PropertyAccessor(this, StringTable5.Lookup(-843742848), 57219237);
                case 98:
                    return this.data;
                case 226931207:
                    return new PropertyAccessor(this, StringTable5.Lookup(-843929538), 226931207);
                case 520590566:
                    return this.length;
                case 946786476:
                    return new PropertyAccessor(this, StringTable5.Lookup(-844386471), 946786476);
                case 1092171829:
                    return new PropertyAccessor(this, StringTable5.Lookup(-843929394), 1092171829);
                default:
                    return base.GetField(name, id, visitable, visitedCache, ignoreNull);
            }
        }

        public override double GetNumberField(string name, int id, bool visitable, bool visitedCache)
        {
            int node = id;
            if (node == 520590566)
            {
                return this.length;
            }
            return base.GetNumberField(name, id, visitable, visitedCache);
        }

        public override object InvokeMethod(string name, int id, object[] args)
        {
            switch (id)
            {
                case 57219237:
                    return this.CompareTo((ByteBuffer5)args[0]);
                case 226931207:
                    // Arguments are read by position; the encoding is optional and, when absent,
                    // null, which decodes as UTF-8.
                    return this.DecodeString(ValueConverter2.cpzl(args[0]), ValueConverter2.cpzl(args[1]), (Encoding2)((args.Length > 2) ? args[2] : null));
                case 946786476:
                    return this.ToUtf8String();
                case 1092171829:
                    // CopyFrom has no result, so the call yields null.
                    this.CopyFrom(ValueConverter2.cpzl(args[0]), (ByteBuffer5)args[1], ValueConverter2.cpzl(args[2]), ValueConverter2.cpzl(args[3]));
                    return null;
                default:
                    return base.InvokeMethod(name, id, args);
            }
        }

        public override void ListProperties(ElementList3<string> names)
        {
            // The two names are listed before those from the base class.
            names.Add(StringTable5.Lookup(-844752831));
            names.Add(StringTable5.Lookup(-844736312));
            base.ListProperties(names);
        }

        public override string ToString()
        {
            return this.ToUtf8String();
        }
    }

    internal sealed class AttributeItemProvider : NamedProvider, IValidationRule
    {
        public AttributeItemProvider() : base(StringTable5.Lookup(-845019840), StringTable5.Lookup(-845019819))
        {
            this.gqsr(StringTable5.Lookup(-845019796));
            this.SetAliases(new string[]
            {
                StringTable5.Lookup(-845019695),
                StringTable5.Lookup(-845019675)
            });
        }

        internal override IList<ElementBinding> GetItems(Context4 context)
        {
            List<ElementBinding> list = new List<ElementBinding>();
            // The selector is the aliases joined with a separator string, so one query finds
            // elements matching any alias.
            NodeListBase nodes = context.__n09ebcd1c293224793a4ebbe0(string.Join(StringTable5.Lookup(-844758424), this.GetAliases()));
            foreach (HtmlElement element in from node in nodes
            select node as HtmlElement)
            {
                // An element is kept when fgro finds any match, fgrg is true for one name and
                // false for another.
                if (element.fgro(StringTable5.Lookup(-845019671)).Any() && element.fgrg(StringTable5.Lookup(-845019652)) && !element.fgrg(StringTable5.Lookup(-845019763)))
                {
                    list.Add(new ElementBinding(this, this.gqss(), new ObjectKindWrapper(element)));
                }
            }
            return list;
        }
    }

    internal sealed class BoundingBoxElement : AttributeValue2
    {
        private Attribute3 box;

        public override void ApplyEntry(RenderContext2 a)
        {
            // Nothing is drawn until VisitNode has captured a bounding-box attribute.
            if (this.box != null)
            {
                float[] quad = AttributeValue2.GetFloatQuad(this.box);
                // The rectangle from the attribute's four values is clamped using a value taken
                // from the render context.
                RectangleF rect = AttributeValue2.GetClampedRectangle(quad, a.__nb905b5d755922750d24dffae());
                ((IDrawContext)a.__nb905b5d755922750d24dffae()).FillRectangle(rect, false);
            }
        }

        [SpecialName]
        public override string get_Name()
        {
            // The name is the hex form of 152, the same code written after the attribute when
            // emitting.
            return AttributeValue2.ToHexString(152);
        }

        public override void __ne615c8d6406eccdde53b4a9c(Emitter4 emitter)
        {
            // The attribute is written before code 152.
            AttributeValue2.WriteAttribute(this.box, emitter);
            emitter.godk(152);
        }

        protected internal override void VisitNode(Attribute3 attribute)
        {
            // Only the bounding-box attribute is stored; a later one replaces an earlier one.
            if (attribute.gfnf() == Aspose.Pcl.Creader.Attr.AttrName.BoundingBox)
            {
                this.box = attribute;
            }
        }

        public Attribute3 GetBox()
        {
            return this.box;
        }

        public void SetBox(Attribute3 attribute)
        {
            this.box = attribute;
        }
    }

    internal sealed class SolidColorFiller : ImageFilterBase
    {
        private Color color;
        private float alpha;

        /// <summary>
        /// The extent flag is not stored, and scale is kept as the alpha written for every pixel.
        /// </summary>
        internal SolidColorFiller(string str, Color color, float scale, bool extent) : base(str, false)
        {
            this.color = color;
            this.alpha = scale;
        }

        protected override void FillRegion(RenderContext6 context, Dimensions2 region, ImageSurface surface, CancellationToken cancellationToken)
        {
            // Channels are scaled to 0 to 1, for example R 128 becomes about 0.502.
            float num = (float)this.color.R / 255f;
            float num2 = (float)this.color.G / 255f;
            float num3 = (float)this.color.B / 255f;
            float num4 = this.alpha;
            // Both ranges are half-open, so an empty region writes no pixels.
            for (int i = region.catb(); i < region.casx(); i++)
            {
                for (int j = region.catc(); j < region.casy(); j++)
                {
                    surface.cubc(i, j, num, num2, num3, num4);
                }
            }
        }
    }
