/*
 * Groups several small internal types for reading, writing and rendering diagram data: binary
 * record readers that fill paragraph formatting from fixed byte offsets, geometry helpers for
 * bounds, rectangles and triangles, and element readers and writers that move document-sheet
 * sections to and from a markup source. ParaRecord decodes a paragraph block in two passes: raw
 * fields first, then unit formulas checked against a paragraph inherited through the master shape
 * or the style chain. BlockPadRemover wraps a reverse block transform and strips a
 * marker-and-separator header from each block it decodes. LimitedStream wraps another stream, caps
 * how many bytes may be read, and counts reads and writes through a ByteCounter that callers may
 * share.
 */
using System;


namespace Aspose.Diagram
{
    /// <summary>
    /// A labeled record with the fixed label "Normal" and id 16635. The buffer constructor builds
    /// it from existing bytes at the given index, and the parameterless one creates a fresh record,
    /// so a record that is read and a record that is newly created carry the same label and id.
    /// </summary>
    internal sealed class TypeIdRecord : LabeledRecord
    {
        public TypeIdRecord(byte[] buf, int index)
            : base(buf, index, @"Normal", 16635)
        {
        }
        public TypeIdRecord()
            : base(@"Normal", 16635)
        {
        }
        /// <summary>
        /// Every instance reports the same flag byte, 123, which is also the value ParaRecord
        /// passes to its base.
        /// </summary>
        protected override byte GetRecordFlags()
        {
            return 123;
        }
    }
    /// <summary>
    /// Fills a Para from a binary paragraph block. OnRead copies each field from a fixed offset in
    /// the segment's bytes. OnEndRead then resolves the unit formulas against a paragraph found
    /// through the master shape or the style chain.
    /// </summary>
    internal sealed class ParaRecord : FormulaRecordReader
    {
        private Para para;
        /// <summary>
        /// Holds the segment's byte array, fetched once in the constructor. Every offset in the
        /// Read methods below indexes into this array.
        /// </summary>
        private byte[] data;
        private BlockSegment segment;
        /// <summary>
        /// The base receives the same segment bytes, along with the paragraph's record id as it
        /// stands before ReadRecordId overwrites it.
        /// </summary>
        public ParaRecord(DocumentContext2 stream, Para para, BlockSegment p, LocalizedNameCollection doc)
            : base(stream, p.GetData(), para.RecordId(), 123, doc)
        {
            this.para = para;
            this.segment = p;
            this.data = p.GetData();
        }
        protected override void OnEndRead()
        {
            // Blocks shorter than 121 bytes have no mask at offsets 119–120, so all unit formulas
            // are kept exactly as OnRead left them.
            if (this.data.Length < 121)
            {
                return;
            }
            // Each call below passes a field index and the matching bit, 1 << index. For example,
            // index 9 goes with 512. A mask of 0x0005 has bits 1 and 4 set, which are the IndFirst
            // and IndRight entries.
            int mask = BinaryConverter.ReadInt16(this.data, 119);
            // The parent paragraph is looked up only once. When none is found, every call below
            // receives null as the inherited formula.
            Para apara = this.GetParentPara();
            this.ResolveUnitFormula(this.para.IndFirst.Ufe, apara == null ? null : apara.IndFirst.Ufe, 0, mask, 1);
            this.ResolveUnitFormula(this.para.IndLeft.Ufe, apara == null ? null : apara.IndLeft.Ufe, 1, mask, 2);
            this.ResolveUnitFormula(this.para.IndRight.Ufe, apara == null ? null : apara.IndRight.Ufe, 2, mask, 4);
            this.ResolveUnitFormula(this.para.SpLine.Ufe, apara == null ? null : apara.SpLine.Ufe, 3, mask, 8);
            this.ResolveUnitFormula(this.para.SpBefore.Ufe, apara == null ? null : apara.SpBefore.Ufe, 4, mask, 16);
            this.ResolveUnitFormula(this.para.SpAfter.Ufe, apara == null ? null : apara.SpAfter.Ufe, 5, mask, 32);
            this.ResolveUnitFormula(this.para.HorzAlign.Ufe, apara == null ? null : apara.HorzAlign.Ufe, 6, mask, 64);
            this.ResolveUnitFormula(this.para.Bullet.Ufe, apara == null ? null : apara.Bullet.Ufe, 7, mask, 128);
            // No call passes index 8 or bit 256, because the bullet string has no unit-formula
            // entry in this list.
            this.ResolveUnitFormula(this.para.BulletFont.Ufe, apara == null ? null : apara.BulletFont.Ufe, 9, mask, 512);
            this.ResolveUnitFormula(this.para.LocalizeBulletFont.Ufe, apara == null ? null : apara.LocalizeBulletFont.Ufe, 10, mask, 1024);
            this.ResolveUnitFormula(this.para.BulletFontSize.Ufe, apara == null ? null : apara.BulletFontSize.Ufe, 11, mask, 2048);
            this.ResolveUnitFormula(this.para.TextPosAfterBullet.Ufe, apara == null ? null : apara.TextPosAfterBullet.Ufe, 12, mask, 4096);
            this.ResolveUnitFormula(this.para.Flags.Ufe, apara == null ? null : apara.Flags.Ufe, 13, mask, 8192);
        }
        /// <summary>
        /// The fields up to offset 66 are read unconditionally. The length checks below gate only
        /// the later fields, so shorter blocks still load their leading fields.
        /// </summary>
        protected override void OnRead()
        {
            this.ReadIndFirst();
            this.ReadIndLeft();
            this.ReadIndRight();
            this.ReadSpLine();
            this.ReadSpBefore();
            this.ReadSpAfter();
            this.ReadHorzAlign();
            this.ReadBullet();
            this.ReadBulletStr();
            this.ReadBulletFont();
            this.ReadLocalizeBulletFont();
            // The bullet font size reads its unit byte at 67 and its value starting at 68, so it
            // is read only from blocks longer than 76 bytes.
            if (this.data.Length > 76)
            {
                this.ReadBulletFontSize();
            }
            // Only blocks longer than 85 bytes carry the text position (offsets 76 and 77), the
            // flags (offset 85) and the record id. Reading the record id last means the id from
            // the block replaces the paragraph's earlier id.
            if (this.data.Length > 85)
            {
                this.ReadTextPosAfterBullet();
                this.ReadFlags();
                this.ReadRecordId();
            }
        }
        /// <summary>
        /// Resolution order: the master shape's own paragraph rows first, then the master's text
        /// style chain, otherwise the style parent's chain, and finally the style fallback's chain.
        /// Returns null if nothing matches.
        /// </summary>
        private Para GetParentPara()
        {
            Para para = null;
            // If a master shape exists but its Paras collection is null, this test fails, and the
            // style parent and fallback branches are tried instead.
            if (this.GetMasterShape() != null && this.GetMasterShape().Paras != null)
            {
                // Rows are matched on this paragraph's IX, so a master row with the same index
                // becomes the parent.
                para = this.GetMasterShape().Paras.GetPara(this.para.IX);
                if (para == null)
                {
                    // The master has no row with this IX, so the search continues through the
                    // master's text style and each text style that style inherits.
                    para = this.FindPara(this.GetMasterShape().TextStyle);
                }
            }
            else if (this.GetShapeState().GetStyleParent() != null)
            {
                para = this.FindPara(this.GetShapeState().GetStyleParent().TextStyle);
            }
            else if (this.GetShapeState().GetStyleFallback() != null)
            {
                para = this.FindPara(this.GetShapeState().GetStyleFallback().TextStyle);
            }
            return para;
        }
        /// <summary>
        /// Walks from the given stylesheet along each TextStyle link and stops at the first
        /// stylesheet holding a paragraph with this IX. Returns null when the chain ends or the
        /// start is null.
        /// </summary>
        private Para FindPara(StyleSheet stylesheet)
        {
            Para para = null;
            while (stylesheet != null)
            {
                para = stylesheet.Paras.GetPara(this.para.IX);
                if (para != null)
                {
                    break;
                }
                stylesheet = stylesheet.TextStyle;
            }
            return para;
        }
        /// <summary>
        /// Each paired property stores a unit byte at offset n and its value starting at n+1. The
        /// pairs sit 9 bytes apart: 4, 13, 22, 31, 40 and 49.
        /// </summary>
        private void ReadIndFirst()
        {
            this.ReadValue(this.para.IndFirst.Ufe, 4);
            this.ReadValue(this.para.IndFirst, 5);
        }
        private void ReadIndLeft()
        {
            this.ReadValue(this.para.IndLeft.Ufe, 13);
            this.ReadValue(this.para.IndLeft, 14);
        }
        private void ReadIndRight()
        {
            this.ReadValue(this.para.IndRight.Ufe, 22);
            this.ReadValue(this.para.IndRight, 23);
        }
        private void ReadSpLine()
        {
            this.ReadValue(this.para.SpLine.Ufe, 31);
            this.ReadValue(this.para.SpLine, 32);
        }
        private void ReadSpBefore()
        {
            this.ReadValue(this.para.SpBefore.Ufe, 40);
            this.ReadValue(this.para.SpBefore, 41);
        }
        private void ReadSpAfter()
        {
            this.ReadValue(this.para.SpAfter.Ufe, 49);
            this.ReadValue(this.para.SpAfter, 50);
        }
        private void ReadHorzAlign()
        {
            // A C# enum cast accepts any byte, so values outside the enum's named members are kept
            // as raw numbers.
            this.para.HorzAlign.Value = (HorzAlignValue)this.data[58];
        }
        private void ReadBullet()
        {
            this.para.Bullet.Value = (BulletValue)this.data[59];
        }
        private void ReadBulletStr()
        {
            this.ReadValue(this.para.BulletStr, 60, 8);
        }
        private void ReadBulletFont()
        {
            // The bullet font is read raw from offset 64, with no separate unit byte in front of
            // it.
            this.ReadRawValue(this.para.BulletFont, 64);
        }
        private void ReadLocalizeBulletFont()
        {
            this.para.LocalizeBulletFont.Value = (LocalizeFontValue)this.data[66];
        }
        private void ReadBulletFontSize()
        {
            this.ReadValue(this.para.BulletFontSize.Ufe, 67);
            this.ReadValue(this.para.BulletFontSize, 68);
        }
        private void ReadTextPosAfterBullet()
        {
            this.ReadValue(this.para.TextPosAfterBullet.Ufe, 76);
            this.ReadValue(this.para.TextPosAfterBullet, 77);
        }
        private void ReadFlags()
        {
            this.ReadValue(this.para.Flags, 85);
        }
        private void ReadRecordId()
        {
            // Overwrites the paragraph's record id with the 32-bit integer in the block's first
            // four bytes.
            this.para.RecordId(BinaryConverter.ReadInt32(this.data, 0));
        }
    }
    /// <summary>
    /// Wraps another label provider and puts text in front of its label. That text is built from a
    /// start point, two vectors and the 2D cross product of those vectors.
    /// </summary>
    internal sealed class VectorPairFormula : ILabelProvider
    {
        private ILabelProvider inner;
        private System.Drawing.PointF start;
        private System.Drawing.PointF firstVector;
        private System.Drawing.PointF secondVector;
        private double crossProduct;
        public VectorPairFormula(ILabelProvider curveSeg, System.Drawing.PointF start, System.Drawing.PointF n1, System.Drawing.PointF n2)
        {
            this.inner = curveSeg;
            this.start = start;
            this.firstVector = n1;
            this.secondVector = n2;
            // The cross product is computed once at construction. The vectors are private and set
            // only in the constructor, so the cached value cannot go stale.
            this.crossProduct = this.ComputeCrossProduct();
        }
        /// <summary>
        /// Gives the z component of the 2D cross product. For example, firstVector (1,0) and
        /// secondVector (0,1) give 1·1 − 0·0 = 1, and swapping the two vectors gives −1.
        /// </summary>
        private double ComputeCrossProduct()
        {
            return firstVector.X * secondVector.Y - firstVector.Y * secondVector.X;
        }
        public string GetLabel()
        {
            // Numbers are formatted with "F10" and the invariant culture, so the text always has
            // ten decimals and a '.' separator whatever the thread culture. For example, 1.5
            // becomes "1.5000000000".
            string sX = StringTable.GetString2(-231421870) + start.X.ToString(@"F10", System.Globalization.CultureInfo.InvariantCulture) + StringTable.GetString2(-231343966);
            string sY = StringTable.GetString2(-231421870) + start.Y.ToString(@"F10", System.Globalization.CultureInfo.InvariantCulture) + StringTable.GetString2(-231343966);
            // minorX uses secondVector's Y and then X, while minorY uses firstVector's X and then
            // Y. Both end with the same cross product.
            string minorX = StringTable.GetString2(-231343946) + secondVector.Y.ToString(@"F10", System.Globalization.CultureInfo.InvariantCulture) +
                    StringTable.GetString2(-231343989) + secondVector.X.ToString(@"F10", System.Globalization.CultureInfo.InvariantCulture) +
                    StringTable.GetString2(-231343980) + crossProduct.ToString(@"F10", System.Globalization.CultureInfo.InvariantCulture) +
                    StringTable.GetString2(-231344284);
            string minorY = StringTable.GetString2(-231421870) + firstVector.X.ToString(@"F10", System.Globalization.CultureInfo.InvariantCulture) +
                    StringTable.GetString2(-231343989) + firstVector.Y.ToString(@"F10", System.Globalization.CultureInfo.InvariantCulture) +
                    StringTable.GetString2(-231343980) + crossProduct.ToString(@"F10", System.Globalization.CultureInfo.InvariantCulture) +
                    StringTable.GetString2(-231344284);

            // The pieces are joined in the order start X, start Y, minorX, minorY, with the
            // wrapped provider's label appended last.
            return StringTable.GetString2(-231343946) + sX + StringTable.GetString2(-231343946) + sY +
                    StringTable.GetString2(-231354185) + minorX + StringTable.GetString2(-231344264) + minorY +
                    StringTable.GetString2(-231421870) + inner.GetLabel() + StringTable.GetString2(-231421870);
        }
    }
    /// <summary>
    /// Geometry with a position, a size and two extra float values. Each value has an overloaded
    /// method pair, where the no-argument form reads it and the one-argument form sets it.
    /// </summary>
    internal sealed class BoundsRecord : GeometryBase
    {
        private float x;
        private float y;
        private float width;
        private float height;
        private float depth;
        private float weight;
        public BoundsRecord()
        {
        }
        public float X()
        {
            return this.x;
        }
        public void X(float left)
        {
            this.x = left;
        }
        public float Y()
        {
            return this.y;
        }
        public void Y(float top)
        {
            this.y = top;
        }
        public float Width()
        {
            return this.width;
        }
        public void Width(float width)
        {
            this.width = width;
        }
        public float Height()
        {
            return this.height;
        }
        public void Height(float height)
        {
            this.height = height;
        }
        public float Depth()
        {
            return this.depth;
        }
        public void Depth(float horizontalMargin)
        {
            this.depth = horizontalMargin;
        }
        public float Weight()
        {
            return this.weight;
        }
        public void Weight(float verticalMargin)
        {
            this.weight = verticalMargin;
        }
        public override GeometryKind GetShapeType()
        {
            return GeometryKind.Geometry;
        }
        /// <summary>
        /// Only x, y, width and height go into the rectangle, so depth and weight never change the
        /// bounds. The rectangle is then passed through the base's TransformBounds.
        /// </summary>
        public override System.Drawing.RectangleF GetBounds()
        {
            System.Drawing.RectangleF rc = new System.Drawing.RectangleF(
                    this.x, this.y, this.width, this.height);
            return this.TransformBounds(rc);
        }
    }
    /// <summary>
    /// Reads three vertex indices when constructed. Once a point array is supplied, it adds a
    /// solid-filled triangle to the builder's shape list.
    /// </summary>
    internal sealed class TriangleRecord : ShapeHandler
    {
        private long firstIndex;
        private long secondIndex;
        private long thirdIndex;
        private DrawingBuilder builder;
        internal TriangleRecord(ExtendedBinaryReader2 stream, DrawingBuilder shape)
        {
            // Each unsigned 32-bit index is kept in a long, so a value above int.MaxValue stays
            // positive and fails the range check in Process instead of turning negative.
            this.firstIndex = stream.ReadUInt32();
            this.secondIndex = stream.ReadUInt32();
            this.thirdIndex = stream.ReadUInt32();
            this.builder = shape;
        }
        internal override void Process(ColorEntry2[] points)
        {
            // A null array or any index past the end skips the whole triangle without an error,
            // and nothing is added.
            if (points == null
                    || this.firstIndex >= points.Length
                    || this.secondIndex >= points.Length
                    || this.thirdIndex >= points.Length)
            {
                return;
            }
            // Each point's left and top become the vertex's X and Y.
            System.Drawing.PointF pt1 = new System.Drawing.PointF(
                    (float)points[(int)this.firstIndex].left, (float)points[(int)this.firstIndex].top);
            System.Drawing.PointF pt2 = new System.Drawing.PointF(
                    (float)points[(int)this.secondIndex].left, (float)points[(int)this.secondIndex].top);
            System.Drawing.PointF pt3 = new System.Drawing.PointF(
                    (float)points[(int)this.thirdIndex].left, (float)points[(int)this.thirdIndex].top);
            ShapeGeometry cs = ShapeGeometry.FromTriangle(pt1, pt2, pt3);
            // The fill takes its color from the first vertex only, with alpha forced to 255, so
            // the triangle is opaque. The colors of the other two vertices are not used.
            cs.SetGeometryTarget(new SolidFillShape(ColorConverter.ToStoredColor(
                    System.Drawing.Color.FromArgb(255, points[(int)this.firstIndex].color))));
            // The transform is read from the builder's canvas when Process runs, not when the
            // record was read.
            cs.SetTransform(MatrixFormatter.FromMatrix(this.builder.GetCanvas().GetTransform()));
            this.builder.GetShapes().Add2(cs);
        }
    }
    /// <summary>
    /// A text node created with the fixed values 1, "Geometry" and 16602.
    /// </summary>
    internal sealed class EndMarkerRecord : TextNodeBase
    {
        public EndMarkerRecord()
            : base(1, @"Geometry", 16602)
        {
        }
    }
    /// <summary>
    /// A coded record whose code is always 13, whichever constructor built it.
    /// </summary>
    internal sealed class ControlRecord : CodedRecord
    {
        public ControlRecord(byte[] buf, int index, ShapeSheetLookup element)
            : base(buf, index, element)
        {
        }
        public ControlRecord(int headerId, ShapeSheetLookup element)
            : base(headerId, element)
        {
        }
        protected override int GetCode2()
        {
            return 13;
        }
    }
    /// <summary>
    /// Reads a style set's element. The Version attribute is read first, then each child element
    /// named "Shapes" is read as a nested entry.
    /// </summary>
    internal sealed class ChildElementReader : ProcessorBase
    {
        private ShapeStyleSet styleSet;
        public ChildElementReader(ShapeStyleSet stream, DisposableBase factory)
            : base(stream.GetStyleSource(), factory)
        {
            this.styleSet = stream;
        }
        protected override void OnProcess()
        {
            // The current flags are passed as the default, so a missing Version attribute leaves
            // them unchanged.
            this.styleSet.SetStyleFlags(this.GetSource().Read(@"Version", this.styleSet.GetStyleFlags()));
        }
        protected override void OnEnd()
        {
            // The name is reset before the loop. The loop runs while the source yields another
            // child inside the owner's tag, and children with other names are skipped.
            TokenReader subElement = new TokenReader();
            subElement.Name("");
            while (this.source.Read(subElement, this.GetOwner().GetTagName()))
            {
                if (subElement.Name() == @"Shapes")
                {
                    this.ReadNestedElement();
                }
            }
        }
        protected void RegisterListener()
        {
            this.GetOptions().Register(@"Shapes", new MethodInvoker[] { new MethodInvoker(this, "this.qf") });
        }
        /// <summary>
        /// The wrapper is filled by MarginUpdater before it is added. The value AddEntry returns is
        /// then stored back through FirstIndex, so adding must come after reading.
        /// </summary>
        public void ReadNestedElement()
        {
            IndexSet wrapper = new IndexSet(this.GetOwner());

            new MarginUpdater(wrapper, this.GetSource()).Run();

            wrapper.FirstIndex(this.styleSet.GetStyleEntries().AddEntry(wrapper));
        }
    }
    /// <summary>
    /// Writes a layout's Relationships and DisplayLevel properties, either as child elements or as
    /// plain properties.
    /// </summary>
    internal sealed class LayoutWriter : LayoutPlacement
    {
        private Layout layout;
        public LayoutWriter(Layout layout, DisposableBase2 page)
            : base(layout, page)
        {
            this.layout = layout;
        }
        public override void Begin()
        {
            base.Begin();
        }
        /// <summary>
        /// Nothing is written when the context says to skip. Otherwise the base output comes first,
        /// and the element is added only when at least one of the two properties is not default.
        /// For example, if only DisplayLevel is set, the element is still written with both
        /// children.
        /// </summary>
        public override void Process()
        {
            if (!this.GetContext().ShouldSkip())
            {
                base.Process();
                if (!this.layout.Relationships.IsDefault || !this.layout.DisplayLevel.IsDefault)
                {
                    this.GetList().Write(this.GetContext().GetTagName(), WriteMode.Element);
                    this.WriteRelationshipsElement(@"Relationships");
                    this.WriteDisplayLevelElement(@"DisplayLevel");
                    this.GetList().WriteOptional();
                }
            }
        }
        /// <summary>
        /// These two write the property with no element name, unlike the *Element variants below,
        /// which pass WriteMode.Element.
        /// </summary>
        public void WriteRelationships()
        {
            this.WriteProperty(this.layout.Relationships);
        }
        public void WriteDisplayLevel()
        {
            this.WriteProperty(this.layout.DisplayLevel);
        }
        public void WriteRelationshipsElement(string propName)
        {
            this.WriteProperty(propName, this.layout.Relationships, WriteMode.Element);
        }
        public void WriteDisplayLevelElement(string propName)
        {
            this.WriteProperty(propName, this.layout.DisplayLevel, WriteMode.Element);
        }
    }
    /// <summary>
    /// Keeps two independent lists, one of shapes and one of styles, with the same operations for
    /// each. Nothing ties their lengths together, so index i in one list need not match index i in
    /// the other.
    /// </summary>
    internal sealed class DualStack
    {
        private ObjectVector shapes = new ObjectVector();
        private ObjectVector styles = new ObjectVector();
        public DualStack()
        {
        }
        /// <summary>
        /// Every add, insert and exchange rejects null with ArgumentException before touching the
        /// list.
        /// </summary>
        public void PushShape(ShapeEntry shp)
        {
            if (shp == null)
            {
                throw new ArgumentException(@"Null Shape");
            }
            this.shapes.Apply((object)shp);
        }
        public void PushStyle(IDataArray pg)
        {
            if (pg == null)
            {
                throw new ArgumentException(@"Null Page");
            }
            this.styles.Apply((object)pg);
        }
        public void InsertShape(ShapeEntry shp, int index)
        {
            if (shp == null)
            {
                throw new ArgumentException(@"Null Shape");
            }
            this.shapes.Apply((object)shp, index);
        }
        public void InsertStyle(IDataArray pg, int index)
        {
            if (pg == null)
            {
                throw new ArgumentException(@"Null Page");
            }
            this.styles.Apply((object)pg, index);
        }
        public ShapeEntry ExchangeShape(ShapeEntry shp, int index)
        {
            if (shp == null)
            {
                throw new ArgumentException(@"Null Shape");
            }
            return (ShapeEntry)this.shapes.Update((object)shp, index);
        }
        public IDataArray ExchangeStyle(IDataArray pg, int index)
        {
            if (pg == null)
            {
                throw new ArgumentException(@"Null Page");
            }
            return (IDataArray)this.styles.Update((object)pg, index);
        }
        public ShapeEntry ShapeAt(int index)
        {
            return (ShapeEntry)this.shapes.ElementAt(index);
        }
        public IDataArray StyleAt(int index)
        {
            return (IDataArray)this.styles.ElementAt(index);
        }
        /// <summary>
        /// The counts come from the no-argument Update overload on ObjectVector. Which Apply or
        /// Update overload runs each operation depends only on the argument list.
        /// </summary>
        public int ShapeCount()
        {
            return this.shapes.Update();
        }
        public int StyleCount()
        {
            return this.styles.Update();
        }
        /// <summary>
        /// Removal by value is not null-checked, unlike the add, insert and exchange methods.
        /// </summary>
        public void RemoveShape(ShapeEntry shp)
        {
            this.shapes.Update((object)shp);
        }
        public void RemoveStyle(IDataArray pg)
        {
            this.styles.Update((object)pg);
        }
        public void RemoveShapeAt(int index)
        {
            this.shapes.RemoveAt(index);
        }
        public void RemoveStyleAt(int index)
        {
            this.styles.RemoveAt(index);
        }
        public void TruncateShapes(int i)
        {
            this.shapes.Update(i);
        }
        public void TruncateStyles(int i)
        {
            this.styles.Update(i);
        }
        public void ClearShapes()
        {
            this.shapes.Apply();
        }
        public void ClearStyles()
        {
            this.styles.Apply();
        }
    }
    /// <summary>
    /// Loads the whole package from the stream when constructed, then steps through its entries one
    /// at a time.
    /// </summary>
    internal sealed class PackageEnumerator
    {
        private readonly DocumentPart package;
        private readonly System.Collections.IEnumerator enumerator;
        public PackageEnumerator(System.IO.Stream stream)
        {
            this.package = DocumentPart.Load(stream);
            this.enumerator = ((System.Collections.IEnumerable)this.package).GetEnumerator();
        }
        /// <summary>
        /// Follows IEnumerator rules: Advance must return true before ReadContent or ReadStream is
        /// called. After it returns false, the current entry can no longer be read.
        /// </summary>
        public bool Advance()
        {
            return this.enumerator.MoveNext();
        }
        public string ReadContent()
        {
            return this.CurrentSource().GetContent();
        }
        public System.IO.Stream ReadStream()
        {
            // Each call returns a new MemoryStream owned by the caller. Its Position is not reset
            // here after Save.
            System.IO.Stream stream = new System.IO.MemoryStream();
            this.CurrentSource().Save(stream);
            return stream;
        }
        private ContentSource CurrentSource()
        {
            // Throws InvalidCastException if the current entry is not a ContentSource.
            return (ContentSource)this.enumerator.Current;
        }
    }
    /// <summary>
    /// A double-precision rectangle held as origin plus size. Top is y and Bottom is y + height.
    /// Because it is a struct, calling a setter on a copy does not change the original.
    /// </summary>
    internal struct Rect2D
    {
        private double x;
        private double y;
        private double width;
        private double height;

        public Rect2D(double vx, double vy, double width, double height)
        {
            // Assigning a default instance to this sets every field to zero first, which C# allows
            // in struct constructors.
            this = new Rect2D();
            this.x = vx;
            this.y = vy;
            this.width = width;
            this.height = height;
        }
        public double X()
        {
            return this.x;
        }
        public void X(double left)
        {
            this.x = left;
        }
        public double Y()
        {
            return this.y;
        }
        public void Y(double top)
        {
            this.y = top;
        }
        public double Width()
        {
            return this.width;
        }
        public void Width(double width)
        {
            this.width = width;
        }
        public double Height()
        {
            return this.height;
        }
        public void Height(double height)
        {
            this.height = height;
        }
        public double Bottom()
        {
            return this.y + this.height;
        }
        public double Left()
        {
            return this.x;
        }
        public double Right()
        {
            return this.x + this.width;
        }
        public double Top()
        {
            return this.y;
        }
        /// <summary>
        /// Builds the smallest rectangle covering both inputs. For example, a = (0,0,2,2) and b =
        /// (1,1,3,1) give min x 0, min y 0, max right 4 and max bottom 2, so the result is
        /// (0,0,4,2).
        /// </summary>
        internal static Rect2D Union(Rect2D a, Rect2D b)
        {
            double num = System.Math.Min(a.X(), b.X());
            double num1 = System.Math.Min(a.Y(), b.Y());
            return new Rect2D(num, num1, System.Math.Max(a.Right(), b.Right()) - num, System.Math.Max(a.Bottom(), b.Bottom()) - num1);
        }
    }
    /// <summary>
    /// Wraps a reverse block transform and removes a header from each decoded block. The header is
    /// a type byte, a run of non-zero bytes, and a zero separator.
    /// </summary>
    internal sealed class BlockPadRemover : IBlockTransform, System.IDisposable
    {
        private FallbackTransform transform;
        private byte[] buffer;
        private readonly int inputSize;
        private readonly int outputSize;
        public BlockPadRemover(FallbackTransform transform)
        {
            // Null transforms are rejected, and forward transforms are rejected with
            // NotSupportedException, so only reverse transforms are ever wrapped.
            if (transform == null)
            {
                throw new ArgumentNullException();
            }
            if (transform.IsForward())
            {
                throw new NotSupportedException();
            }
            this.transform = transform;
            // This one-block scratch buffer is reused by every Unpad call, so a single instance
            // must not decode two blocks at the same time.
            this.buffer = new byte[transform.GetBlockSize()];
            // Both sizes are computed once in the constructor. Later changes inside the wrapped
            // transform are not seen.
            this.inputSize = this.ReadInputBlockSize();
            this.outputSize = this.ComputeOutputBlockSize();
        }
        private int ReadInputBlockSize()
        {
            return this.transform.ProcessBlock();
        }
        private int ComputeOutputBlockSize()
        {
            // Subtracting 10 matches the smallest header Unpad accepts: the type byte at index 0,
            // eight non-zero bytes, and the separator at index 9.
            return this.transform.GetBlockSize() - 10;
        }
        public int ProcessBlock()
        {
            return this.inputSize;
        }
        public int GetBlockSize()
        {
            return this.outputSize;
        }
        public int ProcessBlock(byte[] input, int inOffset, int inLength, byte[] outBuf, int outOffset, System.Security.Cryptography.RandomNumberGenerator rand)
        {
            return this.Unpad(input, inOffset, inLength, outBuf, outOffset, rand);
        }
        private int Unpad(byte[] input, int inOff, int length, byte[] outBuf, int outOff, System.Security.Cryptography.RandomNumberGenerator random)
        {
            int outputBlockSize = this.transform.GetBlockSize();
            byte[] block = this.buffer;
            this.transform.ProcessBlock(input, inOff, length, block, 0, random);
            // The type byte must be 2. The result is stored here but is only acted on after the
            // separator scan, and both failures raise the same exception.
            byte type = block[0];
            bool check = type != 2;
            //skip the marker and any padding bytes
            int start = FindSeparator(type, block, 0, outputBlockSize);
            // Moves past the separator. When no zero is found, FindSeparator returns −1, so start
            // becomes 0 and the check below fails.
            start++;

            // Requires the separator at index 9 or later. For example, a separator at index 5
            // gives start 6, which throws.
            bool failed = (check || start < 10);
            if (failed)
            {
                throw new InvalidOperationException(StringTable.GetString2(-231418365));
            }
            // The payload runs from start to the end of the block. For example, with a 128-byte
            // block and the separator at index 20, start is 21 and 107 bytes are copied, so outBuf
            // needs that much room after outOff.
            int pLen = outputBlockSize - start;
            System.Buffer.BlockCopy(block, start, outBuf, outOff, pLen);
            return pLen;
        }
        private static int FindSeparator(byte type, byte[] block, int off, int len)
        {
            // The scan starts one byte after off, skipping the type byte, and stops before off +
            // len. It returns the index of the first zero byte, or −1 if there is none.
            for (int i = off + 1; i != off + len; i++)
            {
                if (block[i] == 0)
                {
                    return i;
                }
            }
            return -1;
        }
        public void Dispose()
        {
            // Disposing twice is harmless, because the transform is cleared after the first call.
            if (this.transform != null)
            {
                this.transform.Dispose();
                this.transform = null;
            }
        }
    }
    /// <summary>
    /// Moves a document sheet to and from the markup part. OnLoad reads its attributes and OnFinish
    /// dispatches each child section to a section-specific reader. WriteHeader and WriteFooter do
    /// the reverse, using the same section names in the same order.
    /// </summary>
    internal sealed class DiagramDocumentReader : DocumentProcessorBase {
        private Diagram diagram;
        private DocumentSheet documentSheet;
        private DisposableBase2 part;
        public DiagramDocumentReader(Diagram d, DisposableBase2 file)
            : base(d.DocumentSheet.GetRoot(), file) {
            this.diagram = d;
            this.documentSheet = d.DocumentSheet;
            this.part = file;
        }
        protected override void OnFinish() {
            TokenReader reader_DocShtReader = new TokenReader();
            // Each child of "Sheet" is matched by name. Unknown names fall to the default case and
            // are skipped without an error.
            while (this.GetSheet().Read(reader_DocShtReader, @"Sheet"))
            {
                switch (reader_DocShtReader.Name())
                {
                    case "DocProps":
                        this.ProcessDocProps();
                        break;
                    case "Scratch":
                        this.ProcessScratches();
                        break;
                    case "Connect":
                        this.ProcessConnections();
                        break;
                    case "ConnectAbcd":
                        this.ProcessConnectionABCDs();
                        break;
                    case "User":
                        this.ProcessUsers();
                        break;
                    case "Prop":
                        this.ProcessProps();
                        break;
                    case "Hyperlink":
                        this.ProcessHyperlinks();
                        break;
                    case "Reviewer":
                        this.ProcessReviewers();
                        break;
                    case "Annotation":
                        this.ProcessAnnotations();
                        break;
                    case "Parabola":
                        this.ProcessForeignData();
                        break;
                    default:
                        break;
                }
            }
        }
        protected override void WriteFooter() {
            // Every section is handled in a fixed order, and each stored item gets its own
            // Validate call.
            this.ProcessDocPropsElement(@"DocProps");
            this.ProcessScratchesElement(@"Scratch");
            this.ProcessConnectionsElement(@"Connect");
            this.ProcessConnectionABCDsElement(@"ConnectAbcd");
            this.ProcessUsersElement(@"User");
            this.ProcessPropsElement(@"Prop");
            this.ProcessHyperlinksElement(@"Hyperlink");
            this.ProcessReviewersElement(@"Reviewer");
            this.ProcessAnnotationsElement(@"Annotation");
            this.ProcessForeignDataElement(@"Parabola");
        }
        protected override void OnLoad() {
            // The current values are passed as defaults, so attributes missing from the part leave
            // the existing name and id unchanged.
            this.documentSheet.Name = this.GetSheet().Read(@"Name", this.documentSheet.Name);
            this.documentSheet.NameU = this.GetSheet().Read(@"NameU", this.documentSheet.NameU);
            this.documentSheet.UniqueID = this.GetSheet().Read(@"UniqueID", this.documentSheet.UniqueID);
            // A missing style attribute gives −1, and that id is passed straight to GetStyleSheet.
            int num = this.GetSheet().Read(@"FillStyle", -1);
            int num1 = this.GetSheet().Read(@"LineStyle", -1);
            int num2 = this.GetSheet().Read(@"TextStyle", -1);
            this.documentSheet.FillStyle = this.diagram.StyleSheets.GetStyleSheet(num);
            this.documentSheet.LineStyle = this.diagram.StyleSheets.GetStyleSheet(num1);
            this.documentSheet.TextStyle = this.diagram.StyleSheets.GetStyleSheet(num2);
        }
        protected override void WriteHeader() {
            this.GetList().WriteOptional(@"Name", this.documentSheet.Name);
            this.GetList().WriteOptional(@"NameU", this.documentSheet.NameU);
            // UniqueID is always written, while Name, NameU and the style ids go through
            // WriteOptional, with −1 as the default for the style ids.
            this.GetList().Write(@"UniqueID", this.documentSheet.UniqueID);
            if (this.documentSheet.FillStyle != null) {
                this.GetList().WriteOptional(@"FillStyle", this.documentSheet.FillStyle.ID, -1);
            }
            if (this.documentSheet.LineStyle != null) {
                this.GetList().WriteOptional(@"LineStyle", this.documentSheet.LineStyle.ID, -1);
            }
            if (this.documentSheet.TextStyle != null) {
                this.GetList().WriteOptional(@"TextStyle", this.documentSheet.TextStyle.ID, -1);
            }
        }
        public void ProcessDocProps() {
            new DocPropsSync(this.documentSheet.DocProps, this.part).Execute();
        }
        public void ProcessScratches() {
            // A missing IX gives int.MinValue. A valid index reuses the existing scratch row, and
            // anything else appends a new row before it is filled.
            int id = this.GetSheet().Read(@"IX", int.MinValue);
            Scratch scratch;
            if (this.documentSheet.Scratchs.IsValidIndex(id)) {
                scratch = this.documentSheet.Scratchs[id];
            }
            else {
                scratch = new Scratch(this.documentSheet.GetRoot());
                this.documentSheet.Scratchs.Add(scratch);
            }
            new ChildShapeReader(scratch, this.part).Execute();
        }
        public void ProcessConnections() {
            // Connections, ConnectionABCDs, hyperlinks, reviewers and annotations are always
            // created fresh and added after reading, so repeated elements become separate entries.
            Connection connection = new Connection(this.documentSheet.GetRoot());
            new ConnectionBinding(connection, this.part).Execute();
            this.documentSheet.Connections.Add(connection);
        }
        public void ProcessConnectionABCDs() {
            ConnectionABCD conn = new ConnectionABCD(this.documentSheet.GetRoot());
            new ConnectionReader(conn, this.part).Execute();
            this.documentSheet.ConnectionABCDs.Add(conn);
        }
        public void ProcessUsers() {
            int id = this.GetSheet().Read(@"IX", int.MinValue);
            // Users and props are looked up by IX. A row with a matching IX is updated in place,
            // and a new row is added only when the lookup returns null.
            User user = this.documentSheet.Users.GetUser(id);
            if (null == user) {
                user = new User(this.documentSheet.GetRoot());
                this.documentSheet.Users.Add(user);
            }
            new UserSerializer(user, this.part).Execute();
        }
        public void ProcessProps() {
            int id = this.GetSheet().Read(@"IX", int.MinValue);
            Prop prop = this.documentSheet.Props.GetProp(id);
            if (null == prop) {
                prop = new Prop(this.documentSheet.GetRoot());
                this.documentSheet.Props.Add(prop);
            }
            new PropRowBinding(prop, this.part).Execute();
        }
        public void ProcessHyperlinks() {
            Hyperlink hyperlink = new Hyperlink(this.documentSheet.GetRoot());
            new HyperlinkSerializer(hyperlink, this.part).Execute();
            this.documentSheet.Hyperlinks.Add(hyperlink);
        }
        public void ProcessReviewers() {
            Reviewer reviewer = new Reviewer(this.documentSheet.GetRoot());
            new ReviewerSerializer(reviewer, this.part).Execute();
            this.documentSheet.Reviewers.Add(reviewer);
        }
        public void ProcessAnnotations() {
            Annotation annotation = new Annotation(this.documentSheet.GetRoot());
            new AnnotationRecord(annotation, this.part).Execute();
            this.documentSheet.Annotations.Add(annotation);
        }
        public void ProcessForeignData() {
            new ForeignDataSection(this.documentSheet.ForeignData, this.part).Execute();
        }
        public void ProcessDocPropsElement(string propName) {
            new DocPropsSync(this.documentSheet.DocProps, this.part).Validate();
        }
        public void ProcessScratchesElement(string propName) {
            foreach (Scratch task in this.documentSheet.Scratchs) {
                new ChildShapeReader(task, this.part).Validate();
            }
        }
        public void ProcessConnectionsElement(string propName) {
            foreach (Connection task in this.documentSheet.Connections) {
                new ConnectionBinding(task, this.part).Validate();
            }
        }
        public void ProcessConnectionABCDsElement(string propName) {
            foreach (ConnectionABCD abc in this.documentSheet.ConnectionABCDs) {
                new ConnectionReader(abc, this.part).Validate();
            }
        }
        public void ProcessUsersElement(string propName) {
            foreach (User user in this.documentSheet.Users) {
                new UserSerializer(user, this.part).Validate();
            }
        }
        public void ProcessPropsElement(string propName) {
            foreach (Prop prop in this.documentSheet.Props) {
                new PropRowBinding(prop, this.part).Validate();
            }
        }
        public void ProcessHyperlinksElement(string propName) {
            foreach (Hyperlink hl in this.documentSheet.Hyperlinks) {
                new HyperlinkSerializer(hl, this.part).Validate();
            }
        }
        public void ProcessReviewersElement(string propName) {
            foreach (Reviewer rv in this.documentSheet.Reviewers) {
                new ReviewerSerializer(rv, this.part).Validate();
            }
        }
        public void ProcessAnnotationsElement(string propName) {
            foreach (Annotation ann in this.documentSheet.Annotations) {
                new AnnotationRecord(ann, this.part).Validate();
            }
        }
        public void ProcessForeignDataElement(string propName) {
            new ForeignDataSection(this.documentSheet.ForeignData, this.part).Validate();
        }
    }
    internal sealed class LimitedStream : System.IO.Stream, System.IDisposable
    {
        /// <summary>
        /// inner is the wrapped stream that all reads and writes are passed to.
        /// </summary>
        internal System.IO.Stream inner;
        private ByteCounter counter;
        /// <summary>
        /// −99 marks "no limit". The public constructors that take a length reject negative values,
        /// so only the constructors without a length produce an unlimited stream.
        /// </summary>
        private static readonly long Unlimited = -99l;
        private long limit = LimitedStream.Unlimited;
        private bool leaveOpen;
        public LimitedStream(System.IO.Stream srcStream)
            : this(true, LimitedStream.Unlimited, srcStream, null)
        {
        }
        public LimitedStream(System.IO.Stream srcStream, bool keepOpenFlag)
            : this(keepOpenFlag, LimitedStream.Unlimited, srcStream, null)
        {
        }
        public LimitedStream(System.IO.Stream srcStream, long readLen)
            : this(true, readLen, srcStream, null)
        {
            // This check runs after the chained constructor has already set the fields. The
            // exception still means the caller never receives the instance.
            if (readLen < 0)
            {
                throw new ArgumentException(@"Negative stream length");
            }
        }
        public LimitedStream(System.IO.Stream srcStream, long readLen, bool keepOpenFlag)
            : this(keepOpenFlag, readLen, srcStream, null)
        {
            if (readLen < 0)
            {
                throw new ArgumentException(@"Negative stream length");
            }
        }
        public LimitedStream(System.IO.Stream srcStream, long readLen, bool keepOpenFlag, ByteCounter counter)
            : this(keepOpenFlag, readLen, srcStream, counter)
        {
            if (readLen < 0)
            {
                throw new ArgumentException(@"Negative stream length");
            }
        }
        private LimitedStream(bool keepOpenFlag, long readLen, System.IO.Stream srcStream, ByteCounter counter)
        {
            this.inner = srcStream;
            // A supplied counter is used as is, so streams that share it share one position.
            // Without one, each stream starts a fresh ByteCounter.
            this.counter = counter ?? new ByteCounter();
            this.limit = readLen;
            this.leaveOpen = keepOpenFlag;
        }
        public long CurrentPosition()
        {
            return this.counter.GetPosition();
        }
        public int CurrentOffset()
        {
            return this.counter.GetOffset();
        }
        public bool GetLeaveOpen()
        {
            return this.leaveOpen;
        }
        public void SetLeaveOpen(bool v)
        {
            this.leaveOpen = v;
        }
        /// <summary>
        /// Reads are cut to the bytes left before the limit. For example, with limit 100, position
        /// 90 and count 32, only 10 bytes are requested, and once position reaches 100 every call
        /// returns 0.
        /// </summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            int readLen = count;
            if (this.limit != LimitedStream.Unlimited)
            {
                if (this.counter.GetPosition() >= this.limit)
                {
                    return 0;
                }
                long leftLen = this.limit - this.counter.GetPosition();
                if (leftLen < count)
                {
                    readLen = (int)leftLen;
                }
            }
            int bytesRead = this.inner.Read(buffer, offset, readLen);
            if (bytesRead > 0)
            {
                // The position advances by the bytes actually returned by the inner stream, not by
                // the number requested.
                this.counter.position += bytesRead;
            }
            return bytesRead;
        }
        public override void Write(byte[] buffer, int offset, int count)
        {
            // Writes are counted through the counter's Update only when count is positive, and no
            // limit is applied to writes.
            if (count > 0)
            {
                this.counter.Update(buffer, offset, count);
            }
            this.inner.Write(buffer, offset, count);
        }
        public override bool CanRead {
            get { return inner.CanRead; }
        }
        public override bool CanSeek {
            // Seeking is never supported, so the Position setter, Seek and SetLength all throw
            // NotSupportedException.
            get { return false; }
        }
        public override bool CanWrite {
            get { return inner.CanWrite; }
        }
        public override void Flush()
        {
            this.inner.Flush();
        }
        public override long Length {
            get
            {
                // Length reports the limit itself, not the bytes still left to read. Only an
                // unlimited stream asks the inner stream for its length.
                if (this.limit == LimitedStream.Unlimited)
                {
                    return this.inner.Length;
                }
                return this.limit;
            }
        }
        public override long Position {
            get { return this.counter.GetPosition(); }
            set { throw new System.NotSupportedException(); }
        }
        public override long Seek(long offset, System.IO.SeekOrigin origin)
        {
            throw new System.NotSupportedException();
        }
        public override void SetLength(long value)
        {
            throw new System.NotSupportedException();
        }
        /// <summary>
        /// Because the class re-declares IDisposable, a using statement reaches this explicit
        /// Dispose, which goes through Close.
        /// </summary>
        void System.IDisposable.Dispose()
        {
            this.Close();
        }
        public override void Close()
        {
            // The base close runs first. The inner stream is closed only when leaveOpen is false,
            // and the constructors without the flag leave it open.
            base.Close();
            if (!this.leaveOpen)
            {
                this.inner.Close();
            }
        }
    }
}
