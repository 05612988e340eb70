/*
 * Holds a set of loosely related engine types for layout, drawing, resources and an expression
 * evaluator. ShapeLayer3 reads its handles, counts and layouts from a ParseContext, works out
 * whether nesting is allowed from the depths of three node kinds, and then checks commands against
 * that flag. SegmentCollection3 builds a path of relative steps while keeping a running absolute
 * offset. ArcThroughPointsPainter draws the circular arc through three points of a BezierSegment.
 * ResourceSource2 opens named entries from an archive built on an embedded resource. The rest are
 * small value holders, factories, rules and no-op handlers used elsewhere in the engine.
 */
#nullable disable
using System;
using System.Collections.Generic;

#nullable disable
namespace Com.DraneZo.Implementation
{
    /// <summary>
    /// Node whose state is filled once by ReadIdentity and then read through getters.
    /// RegisterIdentity must run after ReadIdentity: it sets nestingAllowed, and HandleCommand
    /// relies on that flag.
    /// </summary>
    internal class ShapeLayer3 : LinkBase
    {
        private BlockValue fixedHandle;
        private int firstCount;
        private BlockValue secondHandle;
        private int secondCount;
        private BlockValue thirdHandle;
        private int thirdCount;
        /// <summary>
        /// Set only when HandleCommand accepts a value, and never cleared again.
        /// </summary>
        private bool commandSeen;
        private Value2 bodyLayout;
        private BlockValue firstEvaluator;
        private BlockValue secondEvaluator;
        private Value2 headLayout;
        private Value2 tailLayout;
        private int counter;
        private BlockValue secondaryHandle;
        private RecordLayout config;
        private BlockValue tertiaryHandle;
        private int anchorCount;
        private int limitCount;
        /// <summary>
        /// Starts true and is only ever set to false, in RegisterIdentity, so once cleared it stays
        /// cleared for the life of the object.
        /// </summary>
        private bool nestingAllowed = true;
        public ShapeLayer3(Node10 node)
            : base(node)
        {
        }

        internal BlockValue GetSecondaryHandle()
        {
            return secondaryHandle;
        }

        internal BlockValue GetTertiaryHandle()
        {
            return tertiaryHandle;
        }

        public Value2 GetBodyLayout()
        {
            return bodyLayout;
        }

        /// <summary>
        /// Needs ReadIdentity to have stored firstEvaluator, and that value must implement
        /// ITimingValues, or the cast fails.
        /// </summary>
        public int EvaluateFirst(Argument2 argument)
        {
            return ((ITimingValues)firstEvaluator).GetSlot(argument);
        }

        /// <summary>
        /// Same preconditions as EvaluateFirst, applied to secondEvaluator.
        /// </summary>
        public int EvaluateSecond(Argument2 argument)
        {
            return ((ITimingValues)secondEvaluator).GetSlot(argument);
        }

        public Value2 GetTailLayout()
        {
            return tailLayout;
        }

        public Value2 GetHeadLayout()
        {
            return headLayout;
        }

        public BlockValue GetThirdHandle()
        {
            return thirdHandle;
        }

        internal int GetAnchorCount()
        {
            return anchorCount;
        }

        internal int GetLimitCount()
        {
            return limitCount;
        }

        /// <summary>
        /// Runs the base read first, then pulls each field from a numbered slot of the context.
        /// Handle fields go through one conversion and count fields through another, while the
        /// three layout fields keep the raw slot value. The order of the slot reads has no effect
        /// on the result, because each one targets a different field.
        /// </summary>
        public override void ReadIdentity(ParseContext context)
        {
            base.ReadIdentity(context);
            config = context.albr();
            fixedHandle = context.alau(3).__na0ba9654c4432c8d4b8ad9cf();
            firstCount = context.alau(4).__n89fb19598f301a1da5586b5c();
            secondHandle = context.alau(15).__na0ba9654c4432c8d4b8ad9cf();
            secondCount = context.alau(88).__n89fb19598f301a1da5586b5c();
            thirdCount = context.alau(257).__n89fb19598f301a1da5586b5c();
            thirdHandle = context.alau(264).__na0ba9654c4432c8d4b8ad9cf();
            counter = context.alau(266).__n89fb19598f301a1da5586b5c();
            bodyLayout = context.alau(281);
            firstEvaluator = context.alau(283).__na0ba9654c4432c8d4b8ad9cf();
            secondEvaluator = context.alau(284).__na0ba9654c4432c8d4b8ad9cf();
            tailLayout = context.alau(286);
            headLayout = context.alau(287);
            secondaryHandle = context.alau(151).__na0ba9654c4432c8d4b8ad9cf();
            tertiaryHandle = context.alau(149).__na0ba9654c4432c8d4b8ad9cf();
            anchorCount = context.alau(95).__n89fb19598f301a1da5586b5c();
            limitCount = context.alau(70).__n89fb19598f301a1da5586b5c();
        }

        public int GetCounter()
        {
            return counter;
        }

        /// <summary>
        /// Computes the depth of three node kinds and clears nestingAllowed when this node's own
        /// depth is negative or deeper than the governing kind. The primary kind takes precedence,
        /// and the secondary kind is checked only when the primary depth is not positive. For
        /// example, primary 2 and own 3 clears the flag, primary 2 and own 1 keeps it, and primary
        /// 0 with secondary 0 keeps it whatever the own depth is. The node then registers itself
        /// with the shared registry.
        /// </summary>
        internal override void RegisterIdentity()
        {
            base.RegisterIdentity();
            int primaryDepth = DepthOfKind(39);
            int secondaryDepth = DepthOfKind(24);
            int ownDepth = DepthOfKind(36);
            if (primaryDepth > 0)
            {
                // Because primaryDepth is positive here, ownDepth > primaryDepth already implies
                // ownDepth > 0. The rule therefore reduces to: negative, or deeper than the
                // primary.
                if (ownDepth < 0 || ownDepth > 0 && ownDepth > primaryDepth)
                {
                    nestingAllowed = false;
                }
            }
            else if (secondaryDepth > 0)
            {
                if (ownDepth < 0 || ownDepth > secondaryDepth)
                {
                    nestingAllowed = false;
                }
            }

            // Registration comes after the base call and the flag computation, and Detach undoes
            // it with the matching removal call.
            __n9b823cb2a60f4f427c8a53f5().__n89f357a05dd5c91022df5f43(this);
        }

        internal override void Detach()
        {
            // The base detach runs before this node is removed from the same registry it joined in
            // RegisterIdentity.
            base.Detach();
            __n9b823cb2a60f4f427c8a53f5().__n2bc3e6f7cb3600f9fd1867d2(this);
        }

        /// <summary>
        /// Ignores every command name except one. For that name, one special value is rejected once
        /// an earlier value has been accepted, and the special value itself never sets commandSeen.
        /// Any other value must match a known kind. It must also, when nesting is disallowed, not
        /// be a primary-kind value unless it is also a tertiary-kind value. Only a value that
        /// passes these checks marks the command as seen.
        /// </summary>
        internal override void HandleCommand(IViewportInfo viewport, string name, string value)
        {
            if (StringDecoder2.GetString(1580666737).Equals(name))
            {
                if (value.Equals(StringDecoder2.GetString(1580666699)))
                {
                    if (commandSeen)
                    {
                        ajwu(viewport, StringDecoder2.GetString(1579542035), StringDecoder2.GetString(1579542234));
                        return;
                    }
                }
                else
                {
                    if (!MatchesAnyKind(name, value))
                    {
                        ajwv(viewport, name, value);
                        return;
                    }

                    // Example: with nestingAllowed false, a value that matches the primary kind
                    // but not the tertiary kind is reported and not recorded, whereas a value
                    // matching both kinds passes on.
                    if (!nestingAllowed && MatchesPrimaryKind(name, value) && !MatchesTertiaryKind(name, value))
                    {
                        ajwv(viewport, ajxd(), name, value, StringDecoder2.GetString(1579540970));
                        return;
                    }

                    commandSeen = true;
                }
            }
        }

        public BlockValue GetFixedHandle()
        {
            return fixedHandle;
        }

        public int GetFirstCount()
        {
            return firstCount;
        }

        public BlockValue GetSecondHandle()
        {
            return secondHandle;
        }

        public int GetSecondCount()
        {
            return secondCount;
        }

        public RecordLayout GetConfig()
        {
            return config;
        }

        public int GetThirdCount()
        {
            return thirdCount;
        }

        public override string __n3fabb84777053298af0acb1f()
        {
            return StringDecoder2.GetString(1580698015);
        }

        public override int GetTypeCode()
        {
            return 35;
        }
    }

    /// <summary>
    /// Ordered list of segments in which each segment keeps both its relative step and the absolute
    /// position reached after it. The position is kept in offsetX and offsetY across calls.
    /// </summary>
    internal sealed class SegmentCollection3 : IEnumerable<RangeInfo>, System.Collections.IEnumerable
    {
        private int offsetX;
        private int offsetY;
        private readonly List<RangeInfo> segments;
        private readonly float scale;
        public SegmentCollection3(float scale)
        {
            segments = new List<RangeInfo>();
            this.scale = scale;
        }

        [System.Runtime.CompilerServices.IndexerName("Segment")]
        internal RangeInfo this[int index]
        {
            get
            {
                if (index < 0 || index >= segments.Count)
                {
                    return null;
                }

                return segments[index];
            }
        }

        /// <summary>
        /// Advances the running offset before deciding whether to keep the segment. A skipped
        /// segment's step therefore still moves the positions of later segments. Example: after
        /// SetOffset(10, 0), AddSegment(5, 2, ...) stores absolute (15, 2). Two terminal segments
        /// in a row are collapsed by dropping the second one.
        /// </summary>
        public void AddSegment(int deltaX, int deltaY, bool firstFlag, bool secondFlag)
        {
            offsetX += deltaX;
            offsetY += deltaY;
            RangeInfo segment = new RangeInfo(deltaX, deltaY, offsetX, offsetY, firstFlag, secondFlag);
            if (GetLastSegment() != null)
            {
                if (GetLastSegment().IsTerminal() && segment.IsTerminal())
                {
                    return;
                }
            }

            segments.Add(segment);
        }

        internal int GetSegmentCount()
        {
            return segments.Count;
        }

        /// <summary>
        /// Moves the running position without adding a segment, so the next AddSegment adds its
        /// deltas to (x, y).
        /// </summary>
        public void SetOffset(int x, int y)
        {
            offsetX = x;
            offsetY = y;
        }

        private RangeInfo GetLastSegment()
        {
            return this[segments.Count - 1];
        }

        public IEnumerator<RangeInfo> GetEnumerator()
        {
            return (IEnumerator<RangeInfo>)segments.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Config node type whose ParentNode returns a fresh instance of itself, and whose child names
    /// combine two names taken from other node types.
    /// </summary>
    internal sealed class DescriptorProvider3 : ContainerNode2
    {
        internal override ConfigNode ParentNode()
        {
            return new DescriptorProvider3();
        }

        internal static string GetTypeName()
        {
            return StringDecoder2.GetString(1580716602);
        }

        internal override string __nb54bbfe4de0a2a37b40b0702()
        {
            return GetTypeName();
        }

        internal override string[] GetChildNames()
        {
            return new string[] { CharacterTable.byvy(), ChoiceFieldBase.GetKindName() };
        }
    }

    /// <summary>
    /// Pairs an XML document with a path and an optional element builder. The path-only constructor
    /// leaves the document null until SetDocument is called.
    /// </summary>
    internal sealed class XmlDocumentHolder : LayoutBox7
    {
        private System.Xml.XmlDocument document;
        internal XmlElementBuilder context;
        private string path;
        public XmlDocumentHolder(System.Xml.XmlDocument document, string path)
        {
            this.document = document;
            this.path = path;
        }

        public XmlDocumentHolder(System.Xml.XmlDocument document, string path, XmlElementBuilder context)
        {
            this.document = document;
            this.path = path;
            this.context = context;
        }

        public XmlDocumentHolder(string path)
        {
            this.path = path;
        }

        public void SetDocument(System.Xml.XmlDocument document)
        {
            this.document = document;
        }

        public System.Xml.XmlDocument GetDocument()
        {
            return document;
        }

        public string GetPath()
        {
            return path;
        }
    }

    /// <summary>
    /// Draws the circular arc that passes through the segment's start, control and end points. It
    /// finds the circle's center and radius, turns the three point angles into degrees in [0, 360),
    /// picks a start angle and a sweep whose arc contains the middle point, and hands the resulting
    /// path to the drawing state.
    /// </summary>
    internal sealed class ArcThroughPointsPainter : GuardedOperation
    {
        protected override void Execute()
        {
            System.Drawing.PointF start;
            System.Drawing.PointF middle;
            BezierSegment segment = GetContext() as BezierSegment;
            System.Drawing.PointF startPoint = segment.GetStartPoint();
            System.Drawing.PointF controlPoint = segment.GetControlPoint();
            System.Drawing.PointF endPoint = segment.GetEndPoint();
            start = startPoint;
            middle = controlPoint;
            double startAngle, endAngle, middleAngle, radius, sweep;
            bool reversed;
            GraphicsPath2 path;
            System.Drawing.PointF end = endPoint;
            System.Drawing.PointF center = Geometry.CircleCenter(start, middle, end);
            // A non-finite center has no usable circle, so nothing is drawn and the state is left
            // untouched.
            if (float.IsNaN(center.X) || float.IsNaN(center.Y) || float.IsInfinity(center.X) || float.IsInfinity(center.Y))
            {
                return;
            }

            radius = Geometry.Distance(start, center);
            // Square bounding box of the circle. For example, center (10, 10) and radius 5 give x
            // 5, y 5, width 10, height 10.
            System.Drawing.RectangleF bounds = new System.Drawing.RectangleF((float)(center.X - radius), (float)(center.Y - radius), (float)(2.0 * radius), (float)(2.0 * radius));
            startAngle = System.Math.Atan2((double)(start.Y - center.Y), (double)(start.X - center.X));
            endAngle = System.Math.Atan2((double)(end.Y - center.Y), (double)(end.X - center.X));
            middleAngle = System.Math.Atan2((double)(middle.Y - center.Y), (double)(middle.X - center.X));
            startAngle = AngleConverter.ToDegrees(startAngle);
            // Atan2 returns angles in the range (-180°, 180°] once converted, and adding 360 to
            // negative values moves them into [0, 360). The same rule is applied to the end and
            // middle angles.
            if (startAngle < 0.0)
            {
                startAngle = 360.0 + startAngle;
            }

            endAngle = AngleConverter.ToDegrees(endAngle);
            if (endAngle < 0.0)
            {
                endAngle = 360.0 + endAngle;
            }

            middleAngle = AngleConverter.ToDegrees(middleAngle);
            if (middleAngle < 0.0)
            {
                middleAngle = 360.0 + middleAngle;
            }

            reversed = false;
            // When the middle point does not lie on the arc running from start to end in
            // increasing angle, the two ends are swapped. Example: start 0°, end 180°, middle 270°
            // takes the second branch, so the arc becomes start 180° with sweep 180°, which passes
            // through 270°. With middle 90°, nothing is swapped and the arc runs 0° to 180°.
            if (middleAngle < startAngle)
            {
                reversed = true;
            }
            else if (middleAngle > endAngle && startAngle < endAngle)
            {
                reversed = true;
            }

            if (reversed)
            {
                double swap = startAngle;
                startAngle = endAngle;
                endAngle = swap;
            }

            // Wraps a negative difference into a positive sweep. For example, start 180° and end
            // 0° give -180°, which becomes 180°.
            sweep = endAngle - startAngle;
            if (sweep < 0.0)
            {
                sweep = 360.0 + sweep;
            }

            path = ShapeGeometry.CreateRectangleOutline(bounds, (float)startAngle, (float)sweep);
            // The fill comes from the current state, and the finished path is passed back to that
            // same state.
            path.SetFillPaint(GetState().bcrf());
            GetState().__n58e73a33f98dd035696287e7(path);
        }
    }

    /// <summary>
    /// Wraps an archive connection and opens its entries by name. Dispose releases the archive, so
    /// the source owns it.
    /// </summary>
    internal class ResourceSource2 : IDisposable
    {
        private IConnectionFactory archive;
        private string fileName;
        private string shortName;
        public ResourceSource2(IConnectionFactory archive, string fileName)
        {
            this.archive = archive;
            this.fileName = fileName;
            // Computed once from the constructor argument. For example, a file name of
            // "dir/data.bin" gives "data".
            shortName = System.IO.Path.GetFileNameWithoutExtension(this.fileName);
        }

        /// <summary>
        /// Each factory opens the same embedded resource. They differ only in the name given to
        /// ArchiveReader2 and the file name stored as the default entry.
        /// </summary>
        internal static ResourceSource2 CreateSource()
        {
            System.IO.Stream stream = Environment2.OpenResource(StringDecoder2.GetString(1579611815), StringDecoder2.GetString(1579582985), ResourceContext2.cavo);
            ResourceSource2 source = new ResourceSource2(new ArchiveReader2(stream, StringDecoder2.GetString(1579610438)), StringDecoder2.GetString(1580224385));
            return source;
        }

        internal static ResourceSource2 CreateAlternateSource()
        {
            System.IO.Stream stream = Environment2.OpenResource(StringDecoder2.GetString(1579611815), StringDecoder2.GetString(1579582985), ResourceContext2.cavo);
            ResourceSource2 source = new ResourceSource2(new ArchiveReader2(stream, StringDecoder2.GetString(1579610455)), StringDecoder2.GetString(1580224385));
            return source;
        }

        public static ResourceSource2 CreateDefault()
        {
            System.IO.Stream stream = Environment2.OpenResource(StringDecoder2.GetString(1579611815), StringDecoder2.GetString(1579582985), ResourceContext2.cavo);
            ResourceSource2 source = new ResourceSource2(new ArchiveReader2(stream, StringDecoder2.GetString(1579610455)), StringDecoder2.GetString(1579610455));
            return source;
        }

        public static ResourceSource2 CreateFallback()
        {
            System.IO.Stream stream = Environment2.OpenResource(StringDecoder2.GetString(1579611815), StringDecoder2.GetString(1579582985), ResourceContext2.cavo);
            ResourceSource2 source = new ResourceSource2(new ArchiveReader2(stream, StringDecoder2.GetString(1579610471)), StringDecoder2.GetString(1579610471));
            return source;
        }

        internal string GetFileName()
        {
            string name = fileName;
            return name;
        }

        internal string GetShortName()
        {
            string name = shortName;
            return name;
        }

        /// <summary>
        /// A null name falls back to the stored file name. A name without an extension, for which
        /// Path.GetExtension returns an empty string, gets a fixed suffix appended before lookup.
        /// The entry is requested as required.
        /// </summary>
        internal virtual System.IO.Stream OpenStream(string name)
        {
            string entryName = name == null ? GetFileName() : name;
            bool hasNoExtension = System.IO.Path.GetExtension(entryName) == string.Empty;
            if (hasNoExtension)
            {
                entryName += StringDecoder2.GetString(1579608558);
            }

            System.IO.Stream stream = GetEntry(entryName, true).GetStream();
            return stream;
        }

        /// <summary>
        /// Unlike OpenStream, this uses the name exactly as given, with no fallback and no added
        /// suffix. It returns null when the entry yields no stream.
        /// </summary>
        internal System.IO.StreamReader OpenReader(string name)
        {
            System.IO.Stream stream = GetEntry(name, true).GetStream();
            System.IO.StreamReader reader;
            if (stream != null)
            {
                reader = new System.IO.StreamReader(stream);
            }
            else
            {
                reader = null;
            }

            return reader;
        }

        internal StreamEntry GetEntry(string name, bool required)
        {
            StreamEntry entry = archive.Open(name, required);
            return entry;
        }

        public void Dispose()
        {
            archive.Dispose();
        }

        /// <summary>
        /// Reader over an empty stream whose ReadLine ignores that stream. It alternates between
        /// returning one fixed line and returning null. Because endReached starts true, the first
        /// call returns the line, the second returns null, the third returns the line again, and so
        /// on.
        /// </summary>
        internal sealed class AlternatingLineReader : System.IO.StreamReader
        {
            private bool endReached = true;
            internal AlternatingLineReader()
                : base(new System.IO.MemoryStream())
            {
            }

            public override string ReadLine()
            {
                endReached = !endReached;
                string line;
                if (endReached)
                {
                    line = null;
                }
                else
                {
                    line = StringDecoder2.GetString(1579611792);
                }

                return line;
            }
        }
    }

    internal sealed class PointArrayShape : Pair6
    {
        private System.Drawing.PointF[] points;
        /// <summary>
        /// Stores the caller's array reference, so later changes to that array show through
        /// GetPoints.
        /// </summary>
        public PointArrayShape(System.Drawing.PointF[] points)
            : base(4, 3)
        {
            this.points = points;
        }

        public System.Drawing.PointF[] GetPoints()
        {
            return points;
        }
    }

    [Serializable]
    internal sealed class EqualityOperator : ProviderRegistry4
    {
        public override string GetKindName()
        {
            return StringDecoder2.GetString(1580236464);
        }

        /// <summary>
        /// Pushes the value taken from the binding table onto the execution context and always
        /// reports success.
        /// </summary>
        public override bool Process(ExecutionContext context)
        {
            context.Append((ProtocolMessage)context.GetBindingTable().__nf09b51a2d1e9586cf2a748f1());
            return true;
        }
    }

    [Serializable]
    internal sealed class ComparableEqualityOperator : ProcessorSet
    {
        private bool initialized = false;
        public ComparableEqualityOperator()
        {
            if (!initialized)
            {
                InitializeAllowedTypes();
                initialized = true;
            }
        }

        public ComparableEqualityOperator(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext streamingContext)
        {
        }

        public override string GetKindName()
        {
            return StringDecoder2.GetString(1580571927);
        }

        /// <summary>
        /// Two entries, one for each of the two operands Process pops.
        /// </summary>
        private void InitializeAllowedTypes()
        {
            allowedTypes = new System.Type[] { typeof(ProtocolMessage), typeof(ProtocolMessage) };
        }

        /// <summary>
        /// Pops the right operand first and then the left, because the left was pushed earlier. Two
        /// numeric operands are equal when CompareTo returns 0. If the left is an integer or long
        /// and the right is a NumericValue5 or a LongValue, the comparison is called on the right
        /// operand. In every other numeric case it is called on the left. Operands that are not
        /// both numeric fall back to Equals, and the result is pushed as a boolean.
        /// </summary>
        public override bool Process(ExecutionContext context)
        {
            ProtocolMessage right = context.PopTyped();
            ProtocolMessage left = context.PopTyped();
            bool bothNumeric = right is NumericValue3 && left is NumericValue3;
            if (bothNumeric)
            {
                bool integerAgainstDecimal = (left is IntegerValue6 || left is LongValue) && right is NumericValue5;
                if (integerAgainstDecimal)
                {
                    context.Append(((NumericValue3)right).CompareTo(left) == 0);
                }
                else
                {
                    bool integerAgainstLong = (left is IntegerValue6 || left is LongValue) && right is LongValue;
                    if (integerAgainstLong)
                    {
                        context.Append(((NumericValue3)right).CompareTo(left) == 0);
                    }
                    else
                    {
                        context.Append(((NumericValue3)left).CompareTo(right) == 0);
                    }
                }
            }
            else
            {
                context.Append(left.Equals(right));
            }

            return true;
        }
    }

    /// <summary>
    /// Mutable bag of brush settings. Arrays and the matrix are stored and returned by reference,
    /// with no copying.
    /// </summary>
    internal sealed class BrushSettings
    {
        private string name;
        private string label;
        private string title;
        private int order;
        private string description;
        private string tag;
        private int[] indices;
        private float[] weights;
        private float[] positions;
        private System.Drawing.Drawing2D.Matrix transform;
        public string GetName()
        {
            string value = name;
            return value;
        }

        public void SetName(string value)
        {
            name = value;
        }

        public string GetLabel()
        {
            string value = label;
            return value;
        }

        public void SetLabel(string value)
        {
            label = value;
        }

        public string GetTitle()
        {
            string value = title;
            return value;
        }

        public void SetTitle(string value)
        {
            title = value;
        }

        public int GetOrder()
        {
            int value = order;
            return value;
        }

        public void SetOrder(int value)
        {
            order = value;
        }

        public string GetDescription()
        {
            string value = description;
            return value;
        }

        public void SetDescription(string value)
        {
            description = value;
        }

        public string GetTag()
        {
            string value = tag;
            return value;
        }

        public void SetTag(string value)
        {
            tag = value;
        }

        public int[] GetIndices()
        {
            return indices;
        }

        public void SetIndices(int[] value)
        {
            indices = value;
        }

        public float[] GetWeights()
        {
            return weights;
        }

        public void SetWeights(float[] value)
        {
            weights = value;
        }

        public float[] GetPositions()
        {
            return positions;
        }

        public void SetPositions(float[] value)
        {
            positions = value;
        }

        internal System.Drawing.Drawing2D.Matrix GetTransform()
        {
            return transform;
        }

        internal void SetTransform(System.Drawing.Drawing2D.Matrix value)
        {
            transform = value;
        }
    }

    internal sealed class ColorMapper
    {
        internal static ColorValue9 ConvertColor(System.Drawing.Color color)
        {
            ColorValue9 value = ColorValue9.FromDrawingColor(color);
            return value;
        }
    }

    /// <summary>
    /// Implements the log sink with empty handlers, so every transition, error, character, message
    /// and warning sent to it is discarded.
    /// </summary>
    internal sealed class DiagnosticLogSink : ILogSink2, Component2
    {
        public void OnTransition(object sender, SymbolInfo from, SymbolInfo to)
        {
        }

        public void OnError(object sender, string message, Exception exception)
        {
        }

        public void OnCharacter(object sender, char character, string text)
        {
        }

        public void __nadc08cd8ee116a8b49797469(object sender, string message)
        {
        }

        public void OnWarning(object sender, string message)
        {
        }
    }

    internal sealed class MinimumLevelRule : ValueComparisonRule
    {
        /// <summary>
        /// True when the resolver's threshold is at least the value read from the context under
        /// Option15. For example, threshold 3 passes values 2 and 3 but fails value 4.
        /// </summary>
        public override bool Evaluate(ValueContext context)
        {
            double threshold = GetResolver().dbbp();
            bool result = threshold >= context.__n888e33ca9800498dc758a322().ccuy().bbms(TagKind.Option15);
            return result;
        }
    }

    internal abstract class TypedValueReader : PropertyHandlerBase
    {
        /// <summary>
        /// Reads a unit code first. Codes 28, 29 and 30 read a single-precision number and build a
        /// length with unit argument 11, 13 and 12 respectively. Code 66 hands the measurement to
        /// the general value parser. Any other code throws.
        /// </summary>
        public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine)
        {
            short unitType = measurement.GetInt16();
            switch (unitType)
            {
                case 28:
                   return new CssLength3(measurement.GetSingle(), 11);
                case 29:
                   return new CssLength3(measurement.GetSingle(), 13);
                case 30:
                   return new CssLength3(measurement.GetSingle(), 12);
                case 66:
                   break;
                default:
                   throw CharUtils.InvalidValue(measurement.GetInt16());
            }

            return CssValue2.ParseValue(measurement);
        }
    }

    internal static class BlobFactory
    {
        /// <summary>
        /// Forwards directly to TokenList.Create with the same element and text.
        /// </summary>
        public static TokenList CreateBlob(Element6 element, NullableText text)
        {
            TokenList list = TokenList.Create(element, text);
            return list;
        }
    }
}
