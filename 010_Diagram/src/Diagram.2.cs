 /// <summary>
 /// Gathers several small internal helpers for reading, writing and laying out diagrams. Record
 /// classes pass fixed constructor arguments to their bases. A writer emits a text shape's geometry
 /// and per-character glyph data, wrapped between an opening and a closing header call. Two
 /// property-set streams are read from and written to a package folder. A radial layout puts each
 /// connected component on concentric rings around its root, and a name-keyed dispatcher copies
 /// miscellaneous shape settings onto a target object.
 /// </summary>
 internal sealed class FirstRecord : TextNodeBase
 {
   public FirstRecord() : base(1, StringTable.GetString2(-231418781), 16474)
   {
   }
 }
 /// <summary>
 /// Owns a style collection that is tied to a child context node, plus two plain integers (an index
 /// and flags) that callers read and write freely.
 /// </summary>
 internal sealed class ShapeStyleSet
 {
   /// <summary>
   /// Created before the collection in the constructor, because the collection is built from
   /// GetStyleSource, which returns this field.
   /// </summary>
   private ParentContext context;
   private int styleIndex;
   private int styleFlags;
   private StyleCollection styles;
   internal ShapeStyleSet(ParentContext e)
   {
     // The order matters: context must exist before the next line, or the collection would receive
     // null as its source.
     context = new ShapeStyleSetNode(this, e);
     styles = new StyleCollection(GetStyleSource());
   }
   public int GetStyleIndex()
   {
     return styleIndex;
   }
   public void SetStyleIndex(int e)
   {
     styleIndex = e;
   }
   public int GetStyleFlags()
   {
     return styleFlags;
   }
   public void SetStyleFlags(int e)
   {
     styleFlags = e;
   }
   public StyleCollection GetStyleEntries()
   {
     return styles;
   }
   /// <summary>
   /// Maps style code e to an entry index and metric selector f to one of four accessors. Codes
   /// 100..103 map to entries 0..3, and any other code falls back to entry 0. A selector outside
   /// 0..3 returns 1 without touching the collection. Example: e=102, f=3 reads entry 2's nrs();
   /// e=7, f=0 reads entry 0's nrp().
   /// </summary>
   public int GetStyleMetric(int e, int f)
   {
     int index;
     if (e >= 100 && e <= 103)
     {
       index = e - 100;
     }
     else
     {
       index = 0;
     }
     switch (f)
     {
     case 0:
       return GetStyleEntries()[index].nrp();
     case 2:
       return GetStyleEntries()[index].nrr();
     case 3:
       return GetStyleEntries()[index].nrs();
     case 1:
       return GetStyleEntries()[index].nrq();
     default:
       return 1;
     }
   }
   /// <summary>
   /// Always reports unlocked, because it returns a constant.
   /// </summary>
   internal bool IsStyleLocked()
   {
     return false;
   }
   internal ParentContext GetStyleSource()
   {
     return context;
   }
   internal string GetStyleName()
   {
     return StringTable.GetString2(-231283039);
   }
   /// <summary>
   /// Context node that keeps a back reference to its style set and takes its name from the owner's
   /// GetStyleName.
   /// </summary>
   internal sealed class ShapeStyleSetNode : ParentContext
   {
     private ShapeStyleSet owner;
     /// <summary>
     /// e.GetStyleName() is evaluated before owner is assigned, so it must not depend on this node.
     /// </summary>
     internal ShapeStyleSetNode(ShapeStyleSet e, ParentContext f) : base(e.GetStyleName(), f)
     {
       owner = e;
     }
     /// <summary>
     /// Builds a node with no parent context.
     /// </summary>
     internal ShapeStyleSetNode(ShapeStyleSet e) : this(e, (ParentContext)null)
     {
     }
   }
 }
 internal sealed class MarkerRecord6 : LabeledRecord
 {
   public MarkerRecord6(byte[] e, int f) : base(e, f, StringTable.GetString2(-231465575), 16629)
   {
   }
   public MarkerRecord6() : base(StringTable.GetString2(-231465575), 16629)
   {
   }
   /// <summary>
   /// Overrides the base's flag byte with a fixed constant for this record kind.
   /// </summary>
   protected override byte GetRecordFlags()
   {
     return 123;
   }
 }
 internal sealed class EndRecord : TextNodeBase
 {
   public EndRecord() : base(0, StringTable.GetString2(-231447336), 16565)
   {
   }
   /// <summary>
   /// Overrides the base's byte value with a fixed constant for this record.
   /// </summary>
   protected override byte GetOpacity()
   {
     return 122;
   }
 }
 /// <summary>
 /// Untyped ArrayList with a typed indexer, so callers get PropertySection items without casting.
 /// </summary>
 internal sealed class ShapeList3 : System.Collections.ArrayList
 {
   public ShapeList3()
   {
   }
   /// <summary>
   /// IndexerName exposes the indexer as "Section" to languages that call indexers by name, and
   /// DebuggerBrowsable.Never hides it in debugger views.
   /// </summary>
   [System.Runtime.CompilerServices.IndexerName("Section")]
   [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
   public PropertySection this[int e]
   {
     get
     {
       // The as-cast yields null for any element that is not a PropertySection, instead of
       // throwing.
       return base[e] as PropertySection;
     }
     set
     {
       // The setter stores whatever it is given, so a null or a value of another type can be added
       // through base[e].
       base[e] = value;
     }
   }
 }
 internal sealed class GeometryWriter3 : DocumentWrapper
 {
   public GeometryWriter3(PageWriter2 e) : base(e)
   {
   }
   /// <summary>
   /// Writes one text shape as a geometry entry. The first yuh() call opens the header and the
   /// final yuh(TextGeometry) call closes it, so every write in between belongs to this entry.
   /// Coordinates go through PointsToTwentieths before they are written. Per-character glyph
   /// indices and scaled widths are gathered first, because their sums must be written before the
   /// per-character pairs.
   /// </summary>
   public void WriteGeometry(TextShape e, short f)
   {
     RecordHeaderWriter headerWriter = new RecordHeaderWriter(GetWrapped());
     headerWriter.yuh();
     GetOwner().iid((int)f);
     // Bounds are written in left, right, top, bottom order, each converted from points.
     GetOwner().iic(UnitConverter2.PointsToTwentieths((double)e.GetBounds().Left), UnitConverter2.PointsToTwentieths((double)e.GetBounds().Right), UnitConverter2.PointsToTwentieths((double)e.GetBounds().Top), UnitConverter2.PointsToTwentieths((double)e.GetBounds().Bottom));
     TransformMatrix matrix = new TransformMatrix();
     // The transform holds only a translation to the shape's location, prepended to the identity
     // matrix.
     matrix.ymf(UnitConverter2.PointsToTwentieths((double)e.GetLocation().X), (float)UnitConverter2.PointsToTwentieths((double)e.GetLocation().Y), System.Drawing.Drawing2D.MatrixOrder.Prepend);
     GetOwner().iic(matrix);
     FontFace fontFace = e.GetTextStyle().yef();
     GlyphMetrics glyphMetrics = GetWrapped().GetStyleObject(fontFace);
     int[] charIndices = new int[e.GetText().Length];
     int[] charWidths = new int[e.GetText().Length];
     // Both arrays run parallel to the text, and each width is scaled by the style value yeq() for
     // its character.
     for (int i = 0; i < e.GetText().Length; i++)
     {
       int charIndex = glyphMetrics.IndexOfChar(e.GetText()[i]);
       charIndices[i] = charIndex;
       charWidths[i] = glyphMetrics.GetScaledWidth(e.GetText()[i], e.GetTextStyle().yeq());
     }
     // Sums over each array. The (byte) casts below keep only the low 8 bits, so a sum of 300 is
     // written as 44.
     int indexSum = SumHelper.iic(charIndices);
     int widthSum = SumHelper.iic(charWidths);
     GetOwner().iic((int)((byte)indexSum));
     GetOwner().iic((int)((byte)widthSum));
     // Fixed field values written in a set order, each with an explicit second argument; the
     // reader expects exactly this sequence.
     GetOwner().iid(1, 1, false);
     GetOwner().iid(0, 3, false);
     GetOwner().iid(1, 1, false);
     GetOwner().iid(1, 1, false);
     GetOwner().iid(0, 1, false);
     GetOwner().iid(0, 1, false);
     GetOwner().iid((int)GetWrapped().GetStyleId(fontFace));
     GetOwner().iic(e.GetForeColor());
     // The size value is converted to twentieths, then cast to short; the cast drops any fraction.
     GetOwner().iid((int)((short)UnitConverter2.PointsToTwentieths((double)e.GetTextStyle().yeq())));
     // The character count is written as a byte, so a 260-character text writes 4 while the loop
     // below still writes all 260 pairs.
     GetOwner().iic((int)((byte)charIndices.Length));
     // Each character writes its index and width together with the matching sum computed above.
     for (int j = 0; j < charIndices.Length; j++)
     {
       GetOwner().iid(charIndices[j], indexSum, false);
       GetOwner().iic(charWidths[j], widthSum, false);
     }
     GetOwner().iid(0, 8, false);
     GetOwner().iic();
     headerWriter.yuh(EntryFlag2.TextGeometry);
   }
 }
 internal sealed class SecondRecord : TextNodeBase
 {
   public SecondRecord() : base(2, StringTable.GetString2(-231465214), 16448)
   {
   }
 }
 /// <summary>
 /// Reads a fixed little-endian header of 18 bytes (three ushorts, a uint, a ushort, a uint and a
 /// ushort). Only the record count is exposed.
 /// </summary>
 internal sealed class FileHeader2
 {
   private ushort word0;
   private ushort word1;
   private ushort word2;
   private uint dword0;
   private ushort recordCount;
   private uint dword1;
   private ushort word3;
   internal FileHeader2()
   {
   }
   /// <summary>
   /// The fields are read in their on-disk order; reordering these calls would shift every later
   /// field. A stream shorter than 18 bytes makes BinaryReader throw EndOfStreamException.
   /// </summary>
   internal void ReadHeader(System.IO.BinaryReader e)
   {
     word0 = e.ReadUInt16();
     word1 = e.ReadUInt16();
     word2 = e.ReadUInt16();
     dword0 = e.ReadUInt32();
     recordCount = e.ReadUInt16();
     dword1 = e.ReadUInt32();
     word3 = e.ReadUInt16();
   }
   internal int GetRecordCount()
   {
     return (int)recordCount;
   }
 }
 /// <summary>
 /// Moves document properties between the object model and two property-set streams in a package
 /// folder. The same two stream names serve both reading and writing.
 /// </summary>
 internal sealed class DocumentPropertiesWriter3
 {
   private Aspose.Diagram.DocumentProperties properties;
   private Aspose.Diagram.CustomPropCollection customProps;
   private PropertySection summarySection;
   private PropertySection documentSummarySection;
   public DocumentPropertiesWriter3()
   {
   }
   private static readonly System.DateTime FileTimeEpoch = new System.DateTime(1601, 1, 1);
   /// <summary>
   /// Stores the target properties, then parses each of the two named streams that is present. A
   /// missing stream is skipped. Any exception is caught and discarded, so a failure partway
   /// through leaves the properties updated only up to that point.
   /// </summary>
   internal void ReadProperties(PackageFolder e, Aspose.Diagram.DocumentProperties f)
   {
     try
     {
       properties = f;
       customProps = f.CustomProps;
       System.IO.Stream stream = e.GetStream(StringTable.GetString2(-231439679));
       if (stream != null)
       {
         this.ReadSummary(stream);
       }
       System.IO.Stream stream2 = e.GetStream(StringTable.GetString2(-231439701));
       if (stream2 != null)
       {
         this.ReadDocumentSummary(stream2);
       }
     }
     catch
     {
     }
   }
   /// <summary>
   /// Only the first section of the stream is applied; a stream with no sections changes nothing.
   /// </summary>
   private void ReadSummary(System.IO.Stream e)
   {
     SummaryInformation info = new SummaryInformation(e);
     if (info.Sections().Count > 0)
     {
       ItemList items = info.Sections()[0].yue();
       ApplySection(items, this.properties, PropertyOwner.Summary);
     }
   }
   /// <summary>
   /// The first section is applied as document-summary data, and a second section is fetched when
   /// present.
   /// </summary>
   private void ReadDocumentSummary(System.IO.Stream e)
   {
     SummaryInformation info = new SummaryInformation(e);
     if (info.Sections().Count > 0)
     {
       ItemList items = info.Sections()[0].yue();
       ApplySection(items, this.properties, PropertyOwner.DocumentSummary);
     }
     if (info.Sections().Count > 1)
     {
       info.Sections()[1].yue();
     }
   }
   /// <summary>
   /// Walks every item. An owner value outside the three known cases throws, even for an empty list
   /// this never happens because the loop does not run.
   /// </summary>
   [ConditionalWrite(true)]
   private static void ApplySection(ItemList e, Aspose.Diagram.DocumentProperties f, PropertyOwner i)
   {
     for (int j = 0; j < e.Count; j++)
     {
       LabeledValue value = e[j];
       switch (i)
       {
       case PropertyOwner.Summary:
         break;
       case PropertyOwner.DocumentSummary:
         break;
       case PropertyOwner.UserDefined:
         _ = value.text;
         break;
       default:
         throw new System.Exception(StringTable.GetString2(-231289684));
       }
     }
   }
   /// <summary>
   /// Returns the string as UTF-16 little-endian bytes followed by two zero bytes as a terminator.
   /// Example: "AB" gives 4 bytes plus 2, so 6 bytes in all.
   /// </summary>
   internal static byte[] ToUnicodeBytes(string e)
   {
     byte[] bytes = System.Text.Encoding.Unicode.GetBytes(e);
     byte[] result = new byte[bytes.Length + 2];
     // The last two bytes of result stay at their default of zero, which forms the terminator.
     System.Array.Copy(bytes, result, bytes.Length);
     return result;
   }
   [ConditionalWrite(true)]
   internal void WriteProperties(Aspose.Diagram.DocumentProperties e, PackageFolder f)
   {
     SummaryInformation summary = new SummaryInformation();
     // The sections go into fields before the Fill calls, because those methods add items through
     // the fields and ignore their SummaryInformation argument.
     this.summarySection = new PropertySection(PropertySection.yua);
     summary.Sections().Add(this.summarySection);
     SummaryInformation documentSummary = new SummaryInformation();
     this.documentSummarySection = new PropertySection(PropertySection.yub);
     documentSummary.Sections().Add(this.documentSummarySection);
     this.FillSummary(summary, e);
     this.FillDocumentSummary(documentSummary, e);
     System.IO.MemoryStream summaryStream = new System.IO.MemoryStream();
     summary.Save(summaryStream);
     // Stores or replaces the folder entry under this stream name. The stream position is left at
     // its end after Save.
     f[(object)StringTable.GetString2(-231439679)] = (object)summaryStream;
     System.IO.MemoryStream documentSummaryStream = new System.IO.MemoryStream();
     documentSummary.Save(documentSummaryStream);
     f[(object)StringTable.GetString2(-231439701)] = (object)documentSummaryStream;
   }
   [ConditionalWrite(true)]
   private void FillSummary(SummaryInformation e, Aspose.Diagram.DocumentProperties f)
   {
     this.summarySection.yue().Add(new LabeledValue(2, null, f.Title));
     this.summarySection.yue().Add(new LabeledValue(3, null, f.Subject));
     this.summarySection.yue().Add(new LabeledValue(4, null, f.Creator));
     this.summarySection.yue().Add(new LabeledValue(5, null, f.Keywords));
     this.summarySection.yue().Add(new LabeledValue(6, null, f.Desc));
     this.summarySection.yue().Add(new LabeledValue(7, null, f.Template));
     this.summarySection.yue().Add(new LabeledValue(12, null, f.TimeCreated));
     this.summarySection.yue().Add(new LabeledValue(9, null, f.BuildNumberEdited));
     this.summarySection.yue().Add(new LabeledValue(11, null, f.TimePrinted));
     this.summarySection.yue().Add(new LabeledValue(13, null, f.TimeSaved));
     this.summarySection.yue().Add(new LabeledValue(10, null, f.TimeEdited));
   }
   [ConditionalWrite(true)]
   private void FillDocumentSummary(SummaryInformation e, Aspose.Diagram.DocumentProperties f)
   {
     this.documentSummarySection.yue().Add(new LabeledValue(2, null, f.Category));
     this.documentSummarySection.yue().Add(new LabeledValue(14, null, f.Manager));
     this.documentSummarySection.yue().Add(new LabeledValue(15, null, f.Company));
   }
 }
 /// <summary>
 /// Radial tree layout: every component's root sits at the origin, and each deeper level sits on a
 /// wider ring. The components are then packed in rows.
 /// </summary>
 internal sealed class RadialLayout : LayoutEngineBase
 {
   public RadialLayout(Aspose.Diagram.AutoLayout.LayoutOptions e) : base(e)
   {
   }
   /// <summary>
   /// Connectors between the laid-out shapes use right-angle routing.
   /// </summary>
   protected override Aspose.Diagram.RouteStyleValue GetRouteStyle()
   {
     return Aspose.Diagram.RouteStyleValue.RightAngle;
   }
   /// <summary>
   /// Lays out every component around its root, wraps the nodes in a LayoutGroup, and arranges the
   /// groups in rows. Roots() must run parallel to Components(), because index i picks the root for
   /// component i.
   /// </summary>
   protected override void ArrangeShapes()
   {
     System.Collections.Generic.List<LayoutGroup> groups = new System.Collections.Generic.List<LayoutGroup>();
     for (int i = 0; i < this.graph.Components().Count; i++)
     {
       System.Collections.Generic.List<LayoutNode3> component = this.graph.Components()[i];
       this.LayoutComponent(component, this.graph.Roots()[i]);
       LayoutGroup group = new LayoutGroup();
       group.jpp.AddRange(component);
       group.jpw();
       groups.Add(group);
     }
     this.ArrangeInRows(groups);
   }
   /// <summary>
   /// Computes weights first, because the ring radii and angular shares read each node's vem. The
   /// root's vem is the total weight, which sets each node's fraction of the full circle. The root
   /// is placed at (0,0), and the children are placed relative to it.
   /// </summary>
   private void LayoutComponent(System.Collections.Generic.List<LayoutNode3> e, LayoutNode3 f)
   {
     ShapeGraph.ComputeWeights(e);
     System.Collections.Generic.List<System.Collections.Generic.List<LayoutNode3>> levels = GroupByLevel(e);
     double[] radii = this.ComputeRingRadii(levels, f.vem);
     f.vec = 0.0;
     f.ved = 0.0;
     this.PlaceChildren(f, radii);
   }
   /// <summary>
   /// Buckets nodes by their level vel into a list indexed by level, from 0 up to the largest level
   /// found. A level with no nodes gets an empty list. vel must not be negative, or the indexing
   /// throws.
   /// </summary>
   private static System.Collections.Generic.List<System.Collections.Generic.List<LayoutNode3>> GroupByLevel(System.Collections.Generic.List<LayoutNode3> e)
   {
     int maxLevel = 0;
     for (int i = 0; i < e.Count; i++)
     {
       maxLevel = System.Math.Max(maxLevel, e[i].vel);
     }
     System.Collections.Generic.List<System.Collections.Generic.List<LayoutNode3>> levels = new System.Collections.Generic.List<System.Collections.Generic.List<LayoutNode3>>();
     for (int j = 0; j <= maxLevel; j++)
     {
       levels.Add(new System.Collections.Generic.List<LayoutNode3>());
     }
     for (int k = 0; k < e.Count; k++)
     {
       levels[e[k].vel].Add(e[k]);
     }
     return levels;
   }
   /// <summary>
   /// Ring 0 has radius 0. Each later ring takes the larger of two bounds: a radial one that keeps
   /// rings apart by the spacing, and an angular one that leaves room for the nodes around the
   /// ring. Example: spacing 10, largest node 40 on level 0 and 20 on level 1 gives 0 + 20 + 10 +
   /// 10 = 40 for ring 1.
   /// </summary>
   private double[] ComputeRingRadii(System.Collections.Generic.List<System.Collections.Generic.List<LayoutNode3>> e, int f)
   {
     double spacing = this.GetShapeSpacing();
     double[] radii = new double[e.Count];
     radii[0] = 0.0;
     for (int i = 1; i < e.Count; i++)
     {
       double byDistance = radii[i - 1] + RadialLayout.MaxNodeSize(e[i - 1]) / 2.0 + spacing + RadialLayout.MaxNodeSize(e[i]) / 2.0;
       double byAngle = RadialLayout.MinRadiusForLevel(e[i], f, spacing);
       radii[i] = System.Math.Max(byDistance, byAngle);
     }
     return radii;
   }
   /// <summary>
   /// Returns the largest ven() size in the level, or 0 for an empty level.
   /// </summary>
   private static double MaxNodeSize(System.Collections.Generic.List<LayoutNode3> e)
   {
     double maxSize = 0.0;
     for (int i = 0; i < e.Count; i++)
     {
       maxSize = System.Math.Max(maxSize, e[i].ven());
     }
     return maxSize;
   }
   /// <summary>
   /// For each node, 2π·vem/total is its angular share, and the chord across that angle must fit
   /// size plus spacing: r = (size + spacing) / (2·sin(angle/2)). Example: vem 1 of 4 gives π/2,
   /// and with size 20 and spacing 10 this is 30 / (2·0.7071) ≈ 21.2. A non-positive total returns
   /// 0, and nodes with zero weight are skipped.
   /// </summary>
   private static double MinRadiusForLevel(System.Collections.Generic.List<LayoutNode3> e, int f, double i)
   {
     if (f <= 0)
     {
       return 0.0;
     }
     double radius = 0.0;
     for (int j = 0; j < e.Count; j++)
     {
       LayoutNode3 node = e[j];
       double angle = 6.2831853071795862 * (double)node.vem / (double)f;
       if (angle > 0.0)
       {
         // Capping half the angle at π/2 keeps sin at or below 1, so a node's share can never
         // shrink the radius below (size + spacing) / 2.
         double halfAngle = System.Math.Min(angle / 2.0, 1.5707963267948966);
         radius = System.Math.Max(radius, (node.ven() + i) / (2.0 * System.Math.Sin(halfAngle)));
       }
     }
     return radius;
   }
   /// <summary>
   /// Breadth-first walk. The queue list grows as it is read, and startAngles and sweeps run
   /// parallel to it, holding each node's wedge. The root owns the full circle starting at π/2.
   /// Each node splits its wedge among its children and places each one at its wedge's midpoint on
   /// the ring for the child's level.
   /// </summary>
   private void PlaceChildren(LayoutNode3 e, double[] f)
   {
     double spacing = this.GetShapeSpacing();
     System.Collections.Generic.List<LayoutNode3> queue = new System.Collections.Generic.List<LayoutNode3>();
     System.Collections.Generic.List<double> startAngles = new System.Collections.Generic.List<double>();
     System.Collections.Generic.List<double> sweeps = new System.Collections.Generic.List<double>();
     queue.Add(e);
     startAngles.Add(1.5707963267948966);
     sweeps.Add(6.2831853071795862);
     for (int i = 0; i < queue.Count; i++)
     {
       LayoutNode3 node = queue[i];
       double startAngle = startAngles[i];
       double sweep = sweeps[i];
       int childCount = node.vei.Count;
       if (childCount != 0)
       {
         int childLevel = node.vel + 1;
         // Children deeper than the computed rings are neither placed nor queued, so their whole
         // subtrees keep their previous coordinates.
         if (childLevel < f.Length)
         {
           double radius = f[childLevel];
           double totalWeight = 0.0;
           for (int j = 0; j < childCount; j++)
           {
             totalWeight += (double)node.vei[j].vem;
           }
           // If all child weights are zero or negative, the divisor becomes the child count.
           if (totalWeight <= 0.0)
           {
             totalWeight = (double)childCount;
           }
           double[] shares = new double[childCount];
           double shareSum = 0.0;
           for (int k = 0; k < childCount; k++)
           {
             LayoutNode3 child = node.vei[k];
             double weightShare = sweep * (double)child.vem / totalWeight;
             // Each child's angle is the larger of its weight share and the angle its size plus
             // spacing covers as arc length at this radius.
             double sizeShare = (radius > 0.0) ? ((child.ven() + spacing) / radius) : weightShare;
             shares[k] = System.Math.Max(weightShare, sizeShare);
             shareSum += shares[k];
           }
           // Rescales the shares so they sum exactly to the parent's sweep. Example: sweep 2π,
           // weights 1 and 3 at radius 100, size 20, spacing 10 give shares π/2 and 3π/2 (the 0.3
           // size angles are smaller), so scale is 1 and the first child sits at π/2 + π/4.
           double scale = (shareSum > 0.0) ? (sweep / shareSum) : 0.0;
           double angle = startAngle;
           for (int l = 0; l < childCount; l++)
           {
             LayoutNode3 child = node.vei[l];
             double share = shares[l] * scale;
             double mid = angle + share / 2.0;
             child.vec = radius * System.Math.Cos(mid);
             child.ved = radius * System.Math.Sin(mid);
             queue.Add(child);
             startAngles.Add(angle);
             sweeps.Add(share);
             angle += share;
           }
         }
       }
     }
   }
 }
 /// <summary>
 /// Abstract IDisposable base; each subclass must supply Dispose.
 /// </summary>
 internal abstract class DisposableBase2 : System.IDisposable
 {
   [ConditionalWrite(true)]
   public abstract void Dispose();
   protected DisposableBase2()
   {
   }
 }
 internal sealed class ThirdRecord : TextNodeBase
 {
   public ThirdRecord() : base(3, StringTable.GetString2(-231447979), 16589)
   {
   }
 }
 /// <summary>
 /// Fixed token type that passes a constant name id and code to LabeledIntToken.
 /// </summary>
 internal sealed class ZeroRecord : LabeledIntToken
 {
   public ZeroRecord() : base(0, StringTable.GetString2(-231434068), 1073741997)
   {
   }
   /// <summary>
   /// Overrides the base's type byte with a fixed constant.
   /// </summary>
   protected override byte TypeCode()
   {
     return 122;
   }
 }
 internal sealed class EncodingHelper
 {
   public EncodingHelper()
   {
   }
   /// <summary>
   /// Casting to unsigned before shifting fills with zeros rather than the sign bit. Example: -8
   /// &gt;&gt; 1 gives 2147483644, not -4.
   /// </summary>
   public static int UnsignedShiftRight(int e, int f)
   {
     return (int)((uint)e >> f);
   }
   public static long UnsignedShiftRight(long e, int f)
   {
     return (long)((ulong)e >> f);
   }
   /// <summary>
   /// Reads up to v chars from e into a scratch buffer at offset i and keeps the low byte of each
   /// one in f at the same offsets. It returns the count read, or -1 when the reader yields
   /// nothing. An empty f returns 0 without reading.
   /// </summary>
   public static int ReadBytes(System.IO.TextReader e, byte[] f, int i, int v)
   {
     if (f.Length == 0)
     {
       return 0;
     }
     // The scratch buffer has the same length as f, so i + v must fit within f.Length or Read
     // throws.
     char[] chars = new char[f.Length];
     int count = e.Read(chars, i, v);
     if (count == 0)
     {
       return -1;
     }
     for (int j = i; j < i + count; j++)
     {
       // The (byte) cast drops the high byte of each char, so characters above 255 are not
       // preserved.
       f[j] = (byte)chars[j];
     }
     return count;
   }
   internal static byte[] ToUtf8Bytes(string e)
   {
     return System.Text.Encoding.UTF8.GetBytes(e);
   }
   internal static char[] ToUtf8Chars(byte[] e)
   {
     return System.Text.Encoding.UTF8.GetChars(e);
   }
 }
 /// <summary>
 /// Copies Misc shape settings by property name. SetProperty maps a name to a setter through a
 /// shared lookup table built once. RegisterProperties registers the same 21 names with the
 /// processor's options, each with a MethodInvoker bound to a method name.
 /// </summary>
 internal sealed class MiscPropertyMap : ProcessorBase
 {
   private Aspose.Diagram.Misc misc;
   public MiscPropertyMap(Aspose.Diagram.Misc e, DisposableBase f) : base(e.aela(), f)
   {
     this.misc = e;
   }
   /// <summary>
   /// A null name and a name missing from the table both do nothing. A known name runs exactly one
   /// setter.
   /// </summary>
   public void SetProperty(string e)
   {
     string key;
     if ((key = e) != null)
     {
       // The table is built lazily and then reused by every instance through the static field.
       if (LookupTables.LookupTable066 == null)
       {
         System.Collections.Generic.Dictionary<string, int> table = new System.Collections.Generic.Dictionary<string, int>(21);
         table.Add(StringTable.GetString2(-231440436), 0);
         table.Add(StringTable.GetString2(-231440417), 1);
         table.Add(StringTable.GetString2(-231440471), 2);
         table.Add(StringTable.GetString2(-231440460), 3);
         table.Add(StringTable.GetString2(-231440507), 4);
         table.Add(StringTable.GetString2(-231440494), 5);
         table.Add(StringTable.GetString2(-231440784), 6);
         table.Add(StringTable.GetString2(-231440799), 7);
         table.Add(StringTable.GetString2(-231440830), 8);
         table.Add(StringTable.GetString2(-231440849), 9);
         table.Add(StringTable.GetString2(-231440840), 10);
         table.Add(StringTable.GetString2(-231440887), 11);
         table.Add(StringTable.GetString2(-231420257), 12);
         table.Add(StringTable.GetString2(-231440865), 13);
         table.Add(StringTable.GetString2(-231440662), 14);
         table.Add(StringTable.GetString2(-231440649), 15);
         table.Add(StringTable.GetString2(-231412722), 16);
         table.Add(StringTable.GetString2(-231420599), 17);
         table.Add(StringTable.GetString2(-231440701), 18);
         table.Add(StringTable.GetString2(-231440721), 19);
         table.Add(StringTable.GetString2(-231384194), 20);
         LookupTables.LookupTable066 = table;
       }
       int index;
       if (LookupTables.LookupTable066.TryGetValue(key, out index))
       {
         switch (index)
         {
         default:
           return;
         case 0:
           this.SetNoObjHandles();
           return;
         case 1:
           this.SetNonPrinting();
           return;
         case 2:
           this.SetNoCtlHandles();
           return;
         case 3:
           this.SetNoAlignBox();
           return;
         case 4:
           this.SetUpdateAlignBox();
           return;
         case 5:
           this.SetHideText();
           return;
         case 6:
           this.SetDynFeedback();
           return;
         case 7:
           this.SetGlueType();
           return;
         case 8:
           this.SetWalkPreference();
           return;
         case 9:
           this.SetBegTrigger();
           return;
         case 10:
           this.SetEndTrigger();
           return;
         case 11:
           this.SetObjType();
           return;
         case 12:
           this.SetComment();
           return;
         case 13:
           this.SetIsDropSource();
           return;
         case 14:
           this.SetNoLiveDynamics();
           return;
         case 15:
           this.SetLocalizeMerge();
           return;
         case 16:
           this.SetCalendar();
           return;
         case 17:
           this.SetLangId();
           return;
         case 18:
           this.SetShapeKeywords();
           return;
         case 19:
           this.SetDropOnPageScale();
           return;
         case 20:
           // Index 20 leaves the switch through break rather than return, so it reaches the call
           // after the switch.
           break;
         }
         this.SetIsReplaceLockShapeData();
       }
     }
   }
   /// <summary>
   /// Its names match the SetProperty table keys one for one, so each property can be reached
   /// through either path.
   /// </summary>
   protected void RegisterProperties()
   {
     this.GetOptions().Register(StringTable.GetString2(-231440436), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231384255)) });
     this.GetOptions().Register(StringTable.GetString2(-231440417), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231384280)) });
     this.GetOptions().Register(StringTable.GetString2(-231440471), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231384266)) });
     this.GetOptions().Register(StringTable.GetString2(-231440460), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231384291)) });
     this.GetOptions().Register(StringTable.GetString2(-231440507), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231384086)) });
     this.GetOptions().Register(StringTable.GetString2(-231440494), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231384077)) });
     this.GetOptions().Register(StringTable.GetString2(-231440784), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231384098)) });
     this.GetOptions().Register(StringTable.GetString2(-231440799), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231384156)) });
     this.GetOptions().Register(StringTable.GetString2(-231440830), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231384137)) });
     this.GetOptions().Register(StringTable.GetString2(-231440849), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231384168)) });
     this.GetOptions().Register(StringTable.GetString2(-231440840), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231384475)) });
     this.GetOptions().Register(StringTable.GetString2(-231440887), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231384462)) });
     this.GetOptions().Register(StringTable.GetString2(-231420257), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420563)) });
     this.GetOptions().Register(StringTable.GetString2(-231440865), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231384484)) });
     this.GetOptions().Register(StringTable.GetString2(-231440662), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231384533)) });
     this.GetOptions().Register(StringTable.GetString2(-231440649), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231384564)) });
     this.GetOptions().Register(StringTable.GetString2(-231412722), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231454991)) });
     this.GetOptions().Register(StringTable.GetString2(-231420599), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420578)) });
     this.GetOptions().Register(StringTable.GetString2(-231440701), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231384556)) });
     this.GetOptions().Register(StringTable.GetString2(-231440721), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231384324)) });
     this.GetOptions().Register(StringTable.GetString2(-231384194), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231384378)) });
   }
   public void SetNoObjHandles()
   {
     this.ApplyValue(this.misc.NoObjHandles);
   }
   public void SetNonPrinting()
   {
     this.ApplyValue(this.misc.NonPrinting);
   }
   public void SetNoCtlHandles()
   {
     this.ApplyValue(this.misc.NoCtlHandles);
   }
   public void SetNoAlignBox()
   {
     this.ApplyValue(this.misc.NoAlignBox);
   }
   public void SetUpdateAlignBox()
   {
     this.ApplyValue(this.misc.UpdateAlignBox);
   }
   public void SetHideText()
   {
     this.ApplyValue(this.misc.HideText);
   }
   /// <summary>
   /// Applies the cell's Ufe part, then reads the value attribute and casts it to the enum.
   /// int.MinValue is passed as the fallback for a missing attribute. SetGlueType,
   /// SetWalkPreference, SetObjType and SetCalendar follow the same pattern.
   /// </summary>
   public void SetDynFeedback()
   {
     this.ApplyValue(this.misc.DynFeedback.Ufe);
     this.misc.DynFeedback.Value = (Aspose.Diagram.DynFeedbackValue)this.GetSource().dsr(StringTable.GetString2(-231423295), -2147483648);
   }
   public void SetGlueType()
   {
     this.ApplyValue(this.misc.GlueType.Ufe);
     this.misc.GlueType.Value = (Aspose.Diagram.GlueTypeValue)this.GetSource().dsr(StringTable.GetString2(-231423295), -2147483648);
   }
   public void SetWalkPreference()
   {
     this.ApplyValue(this.misc.WalkPreference.Ufe);
     this.misc.WalkPreference.Value = (Aspose.Diagram.WalkPreferenceValue)this.GetSource().dsr(StringTable.GetString2(-231423295), -2147483648);
   }
   public void SetBegTrigger()
   {
     this.ApplyValue(this.misc.BegTrigger);
   }
   public void SetEndTrigger()
   {
     this.ApplyValue(this.misc.EndTrigger);
   }
   public void SetIsReplaceLockShapeData()
   {
     this.ApplyValue(this.misc.IsReplaceLockShapeData);
   }
   public void SetObjType()
   {
     this.ApplyValue(this.misc.ObjType.Ufe);
     this.misc.ObjType.Value = (Aspose.Diagram.ObjTypeValue)this.GetSource().dsr(StringTable.GetString2(-231423295), -2147483648);
   }
   public void SetComment()
   {
     this.ApplyValue(this.misc.Comment);
   }
   public void SetIsDropSource()
   {
     this.ApplyValue(this.misc.IsDropSource);
   }
   public void SetNoLiveDynamics()
   {
     this.ApplyValue(this.misc.NoLiveDynamics);
   }
   public void SetLocalizeMerge()
   {
     this.ApplyValue(this.misc.LocalizeMerge);
   }
   public void SetCalendar()
   {
     this.ApplyValue(this.misc.Calendar.Ufe);
     this.misc.Calendar.Value = (Aspose.Diagram.CalendarValue)this.GetSource().dsr(StringTable.GetString2(-231423295), -2147483648);
   }
   /// <summary>
   /// The language id is read as text with an empty-string fallback, then converted with
   /// ValueChecks.xcx before it is stored.
   /// </summary>
   public void SetLangId()
   {
     this.ApplyValue(this.misc.LangID.Ufe);
     string langText = this.GetSource().dsr(StringTable.GetString2(-231423295), string.Empty);
     this.misc.LangID.Value = ValueChecks.xcx(langText);
   }
   public void SetShapeKeywords()
   {
     this.ApplyValue(this.misc.ShapeKeywords);
   }
   public void SetDropOnPageScale()
   {
     this.ApplyValue(this.misc.DropOnPageScale);
   }
 }
