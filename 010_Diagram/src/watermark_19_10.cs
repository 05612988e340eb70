/*
 * Supports reading and writing a diagram through six pieces: a static table of looked-up strings
 * and scale values, a writer that emits the diagram's document properties as XML, a byte holder, a
 * step that rebuilds a shape's geometry rows from sections, a page-layout writer and a record
 * list. GeometryBuilder walks its sections in order. It creates a Geom for each geometry section
 * and attaches each later row to the most recent Geom. It runs a formula reader for each item and
 * keeps that reader in the shared readers list. DocumentPropsWriter2 writes one element per custom
 * property with a running index, then five built-in properties unless a custom property already
 * carries one of their names.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Aspose.Diagram;

/// <summary>
/// Holds only static data; the public constructor makes an instance with no state of its own. Each
/// string is fetched through StringTable.GetString2 once, when the type's static fields are
/// initialized.
/// </summary>
internal sealed class StringResources{
    public StringResources(){}
    
    public static string ResourceText01 = StringTable.GetString2(-231427727);
    
    public static string EmptyText = string.Empty;
    
    public static string ResourceText03 = StringTable.GetString2(-231427775);
    
    public static string ResourceText04 = StringTable.GetString2(-231427758);
    
    /// <summary>
    /// A mutable static field rather than a constant, so a change made anywhere is seen by every
    /// later reader.
    /// </summary>
    public static int DefaultLimit=40;
    
    public static string ResourceText06 = StringTable.GetString2(-231413438);
    
    public static string ResourceText07 = StringTable.GetString2(-231413468);
    
    /// <summary>
    /// Read with the same key as ResourceText81, so both hold equal text.
    /// </summary>
    public static string ResourceText08 = StringTable.GetString2(-231417702);
    
    public static string ResourceText09 = StringTable.GetString2(-231419467);
    
    public static string ResourceText10 = StringTable.GetString2(-231427809);
    
    public static string ResourceText11 = StringTable.GetString2(-231427604);
    
    public static string ResourceText12 = StringTable.GetString2(-231427615);
    
    public static string ResourceText13 = StringTable.GetString2(-231427594);
    
    public static string ResourceText14 = StringTable.GetString2(-231427639);
    
    public static string ResourceText15 = StringTable.GetString2(-231427620);
    
    public static string ResourceText16 = StringTable.GetString2(-231427629);
    
    public static string ResourceText17 = StringTable.GetString2(-231427673);
    
    public static string ResourceText18 = StringTable.GetString2(-231427657);
    
    public static string ResourceText19 = StringTable.GetString2(-231427707);
    
    public static string ResourceText20 = StringTable.GetString2(-231427688);
    
    public static string ResourceText21 = StringTable.GetString2(-231427986);
    
    public static string ResourceText22 = StringTable.GetString2(-231427998);
    
    public static string ResourceText23 = StringTable.GetString2(-231427977);
    
    public static string ResourceText24 = StringTable.GetString2(-231428031);
    
    public static string ResourceText25 = StringTable.GetString2(-231428015);
    
    public static string ResourceText26 = StringTable.GetString2(-231428064);
    
    public static string ResourceText27 = StringTable.GetString2(-231428042);
    
    public static string ResourceText28 = StringTable.GetString2(-231428092);
    
    public static string ResourceText29 = StringTable.GetString2(-231428070);
    
    public static string ResourceText30 = StringTable.GetString2(-231427864);
    
    public static string ResourceText31 = StringTable.GetString2(-231427851);
    
    public static string ResourceText32 = StringTable.GetString2(-231427894);
    
    public static string ResourceText33 = StringTable.GetString2(-231427873);
    
    public static string ResourceText34 = StringTable.GetString2(-231427924);
    
    public static string ResourceText35 = StringTable.GetString2(-231427935);
    
    public static string ResourceText36 = StringTable.GetString2(-231427955);
    
    public static string ResourceText37 = StringTable.GetString2(-231427967);
    
    public static string ResourceText38 = StringTable.GetString2(-231427947);
    
    public static string ResourceText39 = StringTable.GetString2(-231428251);
    
    public static string ResourceText40 = StringTable.GetString2(-231428235);
    
    public static string ResourceText41 = StringTable.GetString2(-231428284);
    
    public static string ResourceText42 = StringTable.GetString2(-231428268);
    
    public static string ResourceText43 = StringTable.GetString2(-231428310);
    
    public static string ResourceText44 = StringTable.GetString2(-231428290);
    
    public static string ResourceText45 = StringTable.GetString2(-231428302);
    
    public static string ResourceText46 = StringTable.GetString2(-231428322);
    
    public static string ResourceText47 = StringTable.GetString2(-231428118);
    
    public static string ResourceText48 = StringTable.GetString2(-231428101);
    
    public static string ResourceText49 = StringTable.GetString2(-231428145);
    
    public static string ResourceText50 = StringTable.GetString2(-231428142);
    
    public static string ResourceText51 = StringTable.GetString2(-231428190);
    
    public static string ResourceText52 = StringTable.GetString2(-231428215);
    
    public static string ResourceText53 = StringTable.GetString2(-231428200);
    
    public static string ResourceText54 = StringTable.GetString2(-231428500);
    
    public static string ResourceText55 = StringTable.GetString2(-231428511);
    
    public static string ResourceText56 = StringTable.GetString2(-231428494);
    
    public static string ResourceText57 = StringTable.GetString2(-231428514);
    
    public static string ResourceText58 = StringTable.GetString2(-231428568);
    
    public static string ResourceText59 = StringTable.GetString2(-231428549);
    
    public static string ResourceText60 = StringTable.GetString2(-231428604);
    
    public static string ResourceText61 = StringTable.GetString2(-231428587);
    
    public static string ResourceText62 = StringTable.GetString2(-231428379);
    
    public static string ResourceText63 = StringTable.GetString2(-231428363);
    
    public static string ResourceText64 = StringTable.GetString2(-231428409);
    
    public static string ResourceText65 = StringTable.GetString2(-231428399);
    
    public static string ResourceText66 = StringTable.GetString2(-231428446);
    
    public static string ResourceText67 = StringTable.GetString2(-231428466);
    
    public static string ResourceText68 = StringTable.GetString2(-231428452);
    
    public static string ResourceText69 = StringTable.GetString2(-231428755);
    
    public static string ResourceText70 = StringTable.GetString2(-231428767);
    
    public static string ResourceText71 = StringTable.GetString2(-231428747);
    
    public static string ResourceText72 = StringTable.GetString2(-231428792);
    
    public static string ResourceText73 = StringTable.GetString2(-231428797);
    
    public static string ResourceText74 = StringTable.GetString2(-231428781);
    
    public static string ResourceText75 = StringTable.GetString2(-231428825);
    
    public static string ResourceText76 = StringTable.GetString2(-231428810);
    
    public static string ResourceText77 = StringTable.GetString2(-231428858);
    
    public static string ResourceText78 = StringTable.GetString2(-231428625);
    
    public static string ResourceText79 = StringTable.GetString2(-231428639);
    
    public static string ResourceText80 = StringTable.GetString2(-231418136);
    
    public static string ResourceText81 = StringTable.GetString2(-231417702);
    
    /// <summary>
    /// Seven ascending values in a list that is mutable and shared by the whole process.
    /// </summary>
    public static List<double> PageScaleValues = new List<double>{
        2d, 
        3d, 
        5d, 
        7d, 
        9d, 
        22d, 
        45d};
    
    /// <summary>
    /// Maps the whole numbers 0 through 45 to label text. Keys are doubles, so only an exact value
    /// matches: 3d finds an entry, 3.0000001 does not. Static fields initialize in textual order,
    /// so the ResourceText fields read here must stay declared above this table, or they would
    /// still be null when it is built. Many entries prefix ResourceText81 to another string. Entry
    /// 21 reads the same key as ResourceText20, and entries 25 and 26 share one key.
    /// </summary>
    public static Dictionary<double, string> ScaleLabelTable = new Dictionary<double, string>{
        {
            0d, 
            ResourceText13}, 
        {
            1d, 
            ResourceText14}, 
        {
            2d, 
            ResourceText17}, 
        {
            3d, 
            ResourceText14}, 
        {
            4d, 
            ResourceText16}, 
        {
            5d, 
            ResourceText18}, 
        {
            6d, 
            ResourceText16}, 
        {
            7d, 
            ResourceText14}, 
        {
            8d, 
            ResourceText18}, 
        {
            9d, 
            StringTable.GetString2(-231428614)}, 
        {
            10d, 
            ResourceText19}, 
        {
            11d, 
            ResourceText20}, 
        {
            12d, 
            ResourceText14}, 
        {
            13d, 
            ResourceText16}, 
        {
            14d, 
            ResourceText81 + ResourceText16}, 
        {
            15d, 
            ResourceText81 + ResourceText16}, 
        {
            16d, 
            ResourceText81 + ResourceText16}, 
        {
            17d, 
            ResourceText81 + ResourceText18}, 
        {
            18d, 
            ResourceText81 + ResourceText16}, 
        {
            19d, 
            ResourceText81 + ResourceText18}, 
        {
            20d, 
            ResourceText81 + ResourceText19}, 
        {
            21d, 
            ResourceText81 + StringTable.GetString2(-231427688)}, 
        {
            22d, 
            ResourceText81 + ResourceText20}, 
        {
            23d, 
            StringTable.GetString2(-231428662)}, 
        {
            24d, 
            StringTable.GetString2(-231428643)}, 
        {
            25d, 
            StringTable.GetString2(-231428655)}, 
        {
            26d, 
            StringTable.GetString2(-231428655)}, 
        {
            27d, 
            StringTable.GetString2(-231428703)}, 
        {
            28d, 
            StringTable.GetString2(-231428682)}, 
        {
            29d, 
            StringTable.GetString2(-231428736)}, 
        {
            30d, 
            StringTable.GetString2(-231428717)}, 
        {
            31d, 
            ResourceText81 + ResourceText19}, 
        {
            32d, 
            ResourceText81 + ResourceText19}, 
        {
            33d, 
            ResourceText81 + ResourceText19}, 
        {
            34d, 
            ResourceText81 + ResourceText19}, 
        {
            35d, 
            ResourceText19}, 
        {
            36d, 
            ResourceText19}, 
        {
            37d, 
            ResourceText19}, 
        {
            38d, 
            ResourceText19}, 
        {
            39d, 
            ResourceText16}, 
        {
            40d, 
            ResourceText81 + ResourceText16}, 
        {
            41d, 
            ResourceText81 + ResourceText19}, 
        {
            42d, 
            ResourceText19}, 
        {
            43d, 
            ResourceText14}, 
        {
            44d, 
            ResourceText14}, 
        {
            45d, 
            ResourceText14}};
}
/// <summary>
/// Writes the diagram's document properties as one XML element; the diagram and the writer are
/// fixed at construction.
/// </summary>
internal sealed class DocumentPropsWriter2{
    private Aspose.Diagram.Diagram diagram;
    private XmlStreamWriter writer;
    internal DocumentPropsWriter2(Aspose.Diagram.Diagram target, XmlStreamWriter wrtr) : base() {
        this.diagram = target;
        this.writer = wrtr;
    }
    
    /// <summary>
    /// Emits the root element with two attributes, then one child per written property with a
    /// running index. Three kept custom properties get 2, 3 and 4, and the built-in ones then get 5
    /// through 9. Ends by closing the root, writing a line break when indenting, and flushing the
    /// writer.
    /// </summary>
    internal void WriteDocumentProps(){
        int len0;
        Aspose.Diagram.CustomProp prop;
        int i;
        bool altFound = false;
        
        writer.WriteBoolLiteral(true);
        writer.StartElement(StringTable.GetString2(-231420478));
        
        writer.WriteNonEmptyAttribute(StringTable.GetString2(-231420461), null, StringTable.GetString2(-231388536));
        writer.WriteQualifiedAttribute(StringTable.GetString2(-231420461), StringTable.GetString2(-231388566), null, StringTable.GetString2(-231388573));
        
        Aspose.Diagram.CustomPropCollection props = diagram.DocumentProps.CustomProps;
        // The index starts at 2 and rises by one for each child actually written.
        len0 = 2;
        
        for(i=0;i<props.Count;i++){
            prop = props[i];
            // A custom property whose upper-cased name equals this value is skipped and uses no
            // index.
            if(prop.Name != null && prop.Name.ToUpper() == StringTable.GetString2(-231388834)){
                continue;
            }
            
            // When a custom property's upper-cased name equals one of these five names, the whole
            // built-in set below is left out, even if only one of the five matched. A property
            // with a null name is not compared and is still written.
            if(prop.Name != null && 
                    (prop.Name.ToUpper() == StringTable.GetString2(-231438917) || 
                      prop.Name.ToUpper() == StringTable.GetString2(-231439257).ToUpper() ||
                      prop.Name.ToUpper() == StringTable.GetString2(-231439315).ToUpper() ||
                      prop.Name.ToUpper() == StringTable.GetString2(-231439113).ToUpper() || 
                      prop.Name.ToUpper() == StringTable.GetString2(-231439335).ToUpper()) ){
                altFound = true;
            }
            
            WriteProperty(writer, prop, len0++);
        }
        
        if(!altFound){
            // These values go through the overload that picks the element type from the value's
            // runtime type.
            WriteProperty(writer, StringTable.GetString2(-231438917), diagram.DocumentProps.AlternateNames, len0++);
            
            WriteProperty(writer, StringTable.GetString2(-231439257), DiagramValueConverter.ParsePackedId(diagram.DocumentProps.BuildNumberCreated), len0++);
            
            WriteProperty(writer, StringTable.GetString2(-231439315), DiagramValueConverter.ParsePackedId(diagram.DocumentProps.BuildNumberEdited), len0++);
            
            WriteProperty(writer, StringTable.GetString2(-231439113), diagram.Metric, len0++);
            
            WriteProperty(writer, StringTable.GetString2(-231439335), diagram.DocumentProps.TimeEdited, len0++);
        }
      
        writer.EndEmptyOrFullElement();
        writer.WriteLineIfIndented();
        writer.Flush();
    }
    
    
    /// <summary>
    /// Writes one property element with a fixed attribute, its running index and the name. Inside
    /// it goes a typed child whose element name is a fixed prefix joined with the type string,
    /// holding the escaped value. String properties and any PropType not handled keep the default
    /// type; an unhandled PropType also leaves the value null.
    /// </summary>
    private void WriteProperty(XmlStreamWriter wrtr, Aspose.Diagram.CustomProp prop, int len0){
        wrtr.StartElement(StringTable.GetString2(-231438909));
        wrtr.WriteNonEmptyAttribute(StringTable.GetString2(-231388886), StringTable.GetString2(-231388866));
        
        wrtr.WriteNonEmptyAttribute(StringTable.GetString2(-231388909), ElementBase.FormatInteger(len0));

        // Name
        bool old = wrtr.GetEscapeInvalidChars();
        // Escaping of invalid characters is switched off only for the name attribute and restored
        // right after, so later writes keep the caller's setting.
        wrtr.SetEscapeInvalidChars(false);
        wrtr.WriteQualifiedAttribute(null, StringTable.GetString2(-231423706), null, prop.Name, true);
        wrtr.SetEscapeInvalidChars(old);

        String propType  = StringTable.GetString2(-231439151);
        String propValue = null;
        
        switch(prop.PropType){
            case PropType.Bool:
                propType = StringTable.GetString2(-231439218);
                propValue = (prop.CustomValue.ValueBool) ? StringTable.GetString2(-231429954) : StringTable.GetString2(-231345144);
                break;
            case PropType.Date:
                propType = StringTable.GetString2(-231439169);
                // The invariant culture keeps the date text independent of the thread's culture.
                propValue = prop.CustomValue.ValueDate.ToString(StringTable.GetString2(-231385052), CultureInfo.InvariantCulture);
                break;
            case PropType.Number:
                double num = prop.CustomValue.ValueNumber;        
                // Values below int.MaxValue take the number type, e.g. 1.5; larger ones, e.g. 3e9,
                // keep the default type. Both are still written as invariant number text.
                if(num < 2147483647d){
                    propType = StringTable.GetString2(-231439194);
                }
                propValue = DiagramValueConverter.FormatInvariantNumber(num);
                break;
            case PropType.String:
                propValue = prop.CustomValue.ValueString;
                break;
        }
        
        // The first EndEmptyOrFullElement closes the typed child; the second closes the property
        // element.
        wrtr.StartElement(StringTable.GetString2(-231388699) + propType);
        wrtr.WriteEscapedText(propValue);
        wrtr.EndEmptyOrFullElement();
        wrtr.EndEmptyOrFullElement();
    }

    /// <summary>
    /// Same layout as the other overload, but the type comes from testing val against string, BOOL,
    /// long and DateTime in that order. A null or any other type keeps the default type and a null
    /// value.
    /// </summary>
    private void WriteProperty(XmlStreamWriter wrtr, String name, object val, int len0){
        wrtr.StartElement(StringTable.GetString2(-231438909));
        wrtr.WriteNonEmptyAttribute(StringTable.GetString2(-231388886), StringTable.GetString2(-231388866));

        wrtr.WriteNonEmptyAttribute(StringTable.GetString2(-231388909), ElementBase.FormatInteger(len0));
        
        // Name
        bool old = wrtr.GetEscapeInvalidChars();
        wrtr.SetEscapeInvalidChars(false);
        wrtr.WriteQualifiedAttribute(null, StringTable.GetString2(-231423706), null, name, true);
        wrtr.SetEscapeInvalidChars(old);

        String propType = StringTable.GetString2(-231439151);
        String propValue = null;
        
        if(val is string){
            propValue = (String) val;
        }else if(val is BOOL){
            propType = StringTable.GetString2(-231439218);
            // Only BOOL.True maps to the first literal; every other BOOL value maps to the second.
            propValue = (BOOL)val == BOOL.True ? StringTable.GetString2(-231429954) : StringTable.GetString2(-231345144);
        }else if(val is long){
            propType = StringTable.GetString2(-231439194);
            propValue = DiagramValueConverter.FormatInvariantNumber((long)val);
        }else if(val is System.DateTime){
            propType = StringTable.GetString2(-231439169);
            propValue = ((System.DateTime) val).ToString(StringTable.GetString2(-231385052), CultureInfo.InvariantCulture);
        }
        
        wrtr.StartElement(StringTable.GetString2(-231388699) + propType);
        wrtr.WriteEscapedText(propValue);
        wrtr.EndEmptyOrFullElement();
        wrtr.EndEmptyOrFullElement();
    }
}

/// <summary>
/// Holds a private copy of a byte range.
/// </summary>
internal class ByteBuffer
{
	private byte[] rawData;

	/// <summary>
	/// Copies length bytes starting at index, so later changes to barr do not reach this buffer.
	/// Array.Copy throws when the range runs past the end of barr.
	/// </summary>
	internal ByteBuffer(byte[] barr, int index, int length)
	{
		rawData = new byte[length];
		Array.Copy(barr, index, rawData, 0, length);
	}

	/// <summary>
	/// Places the given bytes in front of the existing data. With rawData {1,2} and bytes {3}, the
	/// result is {3,1,2}.
	/// </summary>
	protected void AppendBytes(byte[] bytes)
	{
		byte[] combined = new byte[rawData.Length + bytes.Length];
		Array.Copy(bytes, 0, combined, 0, bytes.Length);
		Array.Copy(rawData, 0, combined, bytes.Length, rawData.Length);
		rawData = combined;
	}

	/// <summary>
	/// Does nothing here; subclasses may override it.
	/// </summary>
	internal virtual void Reset() {
	}

	/// <summary>
	/// Returns the internal array itself, so writes into the result change this buffer.
	/// </summary>
	public byte[] ToBytes()
	{
		return rawData;
	}
}

/// <summary>
/// Marks constructors, methods or properties, at most once per member, and is inherited by
/// overriding members.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Constructor | System.AttributeTargets.Method | System.AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
internal sealed class MarkerAttribute3 : System.Attribute
{
	public MarkerAttribute3() { }
}

/// <summary>
/// When executed, rebuilds a shape's geometry from a list of sections. Every reader it creates goes
/// into the readers list supplied by the caller.
/// </summary>
internal sealed class GeometryBuilder : ExecutableStep
{
  private Aspose.Diagram.Shape shape;
  private ShapeList4 sections;
  private DocumentContext2 context;
  private ItemList2 readers;

  /// <summary>
  /// The base step is built with the shape's context.
  /// </summary>
  public GeometryBuilder(DocumentContext2 context, Aspose.Diagram.Shape shape, ShapeList4 sections, ItemList2 readers) : base(shape.GetContext())
  {
    this.shape = shape;
    this.sections = sections;
    this.context = context;
    this.readers = readers;
  }

  /// <summary>
  /// Handles sections in list order, which matters because each row attaches to the last Geom
  /// present when its section is reached. A Geom section must therefore come before the rows meant
  /// for it. Section types without a case here are ignored.
  /// </summary>
  protected override void Execute2()
  {
    for (int index = 0; index < sections.Count; index++)
    {
      BlockSegment segment = sections[index];
      switch (segment.GetChunkObject())
      {
        case VisioSectionType.Geom:
          AddGeometry(segment);
          break;
        case VisioSectionType.MoveTo:
          // A MoveTo that arrives before any Geom section gets an implicit Geom with IX 0, so
          // AddMoveTo has one to use. Other row types have no such step and need a Geom already in
          // place.
          if (shape.Geoms != null && shape.Geoms.Count == 0)
          {
            Aspose.Diagram.Geom geom = new Aspose.Diagram.Geom(shape.GetContext());
            geom.IX = shape.Geoms.Count;
            shape.Geoms.Add(geom);
          }
          AddMoveTo(segment);
          break;
        case VisioSectionType.LineTo:
          AddLineTo(segment);
          break;
        case VisioSectionType.ArcTo:
          AddArcTo(segment);
          break;
        case VisioSectionType.InfiniteLine:
          AddInfiniteLine(segment);
          break;
        case VisioSectionType.Ellipse:
          AddEllipse(segment);
          break;
        case VisioSectionType.EllipticalArcTo:
          AddEllipticalArcTo(segment);
          break;
        case VisioSectionType.SplineStart:
          AddSplineStart(segment);
          break;
        case VisioSectionType.SplineKnot:
          AddSplineKnot(segment);
          break;
        case VisioSectionType.PolylineTo:
          AddPolylineTo(segment);
          break;
        case VisioSectionType.NURBSTo:
          AddNurbsTo(segment);
          break;
      }
    }
  }

  /// <summary>
  /// Geom IX is zero-based and equals the count before the add, so the third geometry gets 2. The
  /// record is processed before the Geom joins the shape, and it is then kept in readers.
  /// </summary>
  public void AddGeometry(BlockSegment segment)
  {
    Aspose.Diagram.Geom geom = new Aspose.Diagram.Geom(shape.GetContext());
    geom.IX = shape.Geoms.Count;
    GeomRecord record = new GeomRecord(context, geom, segment.GetData());
    record.ProcessMode(ExecutionMode.Default);
    shape.Geoms.Add(geom);
    readers.Add(record);
  }

  /// <summary>
  /// Row IX is one-based, computed as the count plus one before the add: the first row in a Geom
  /// gets 1, the fourth gets 4. The reader is processed before the row is added to the Geom.
  /// </summary>
  public void AddMoveTo(BlockSegment segment)
  {
    Aspose.Diagram.Geom geom = shape.Geoms[shape.Geoms.Count - 1];
    Aspose.Diagram.MoveTo moveTo = new Aspose.Diagram.MoveTo(geom.GetContext());
    moveTo.IX = geom.CoordinateCol.Count + 1;
    FormulaRecordReader reader = new MoveToFormulas(context, geom, moveTo, segment.GetData());
    reader.ProcessMode(ExecutionMode.Default);
    geom.CoordinateCol.Add(moveTo);
    readers.Add(reader);
  }

  /// <summary>
  /// Follows the same steps as AddMoveTo; this reader also receives only the segment's data.
  /// </summary>
  public void AddLineTo(BlockSegment segment)
  {
    Aspose.Diagram.Geom geom = shape.Geoms[shape.Geoms.Count - 1];
    Aspose.Diagram.LineTo lineTo = new Aspose.Diagram.LineTo(geom.GetContext());
    lineTo.IX = geom.CoordinateCol.Count + 1;
    FormulaRecordReader reader = new LineToRecord(context, geom, lineTo, segment.GetData());
    reader.ProcessMode(ExecutionMode.Default);
    geom.CoordinateCol.Add(lineTo);
    readers.Add(reader);
  }

  /// <summary>
  /// Unlike MoveTo, LineTo and EllipticalArcTo, this reader receives the whole segment rather than
  /// its data.
  /// </summary>
  public void AddArcTo(BlockSegment segment)
  {
    Aspose.Diagram.Geom geom = shape.Geoms[shape.Geoms.Count - 1];
    Aspose.Diagram.ArcTo arcTo = new Aspose.Diagram.ArcTo(geom.GetContext());
    arcTo.IX = geom.CoordinateCol.Count + 1;
    FormulaRecordReader reader = new ArcToRow(context, geom, arcTo, segment);
    reader.ProcessMode(ExecutionMode.Default);
    geom.CoordinateCol.Add(arcTo);
    readers.Add(reader);
  }

  /// <summary>
  /// Same steps and IX rule as AddArcTo; the reader receives the whole segment.
  /// </summary>
  public void AddInfiniteLine(BlockSegment segment)
  {
    Aspose.Diagram.Geom geom = shape.Geoms[shape.Geoms.Count - 1];
    Aspose.Diagram.InfiniteLine line = new Aspose.Diagram.InfiniteLine(geom.GetContext());
    line.IX = geom.CoordinateCol.Count + 1;
    FormulaRecordReader reader = new InfiniteLineRecord(context, geom, line, segment);
    reader.ProcessMode(ExecutionMode.Default);
    geom.CoordinateCol.Add(line);
    readers.Add(reader);
  }

  /// <summary>
  /// Same steps and IX rule as AddArcTo; the reader receives the whole segment.
  /// </summary>
  public void AddEllipse(BlockSegment segment)
  {
    Aspose.Diagram.Geom geom = shape.Geoms[shape.Geoms.Count - 1];
    Aspose.Diagram.Ellipse ellipse = new Aspose.Diagram.Ellipse(geom.GetContext());
    ellipse.IX = geom.CoordinateCol.Count + 1;
    FormulaRecordReader reader = new EllipseRowSection(context, geom, ellipse, segment);
    reader.ProcessMode(ExecutionMode.Default);
    geom.CoordinateCol.Add(ellipse);
    readers.Add(reader);
  }

  /// <summary>
  /// Same steps and IX rule as AddMoveTo; the reader receives only the segment's data.
  /// </summary>
  public void AddEllipticalArcTo(BlockSegment segment)
  {
    Aspose.Diagram.Geom geom = shape.Geoms[shape.Geoms.Count - 1];
    Aspose.Diagram.EllipticalArcTo arc = new Aspose.Diagram.EllipticalArcTo(geom.GetContext());
    arc.IX = geom.CoordinateCol.Count + 1;
    FormulaRecordReader reader = new EllipticalArcRow(context, geom, arc, segment.GetData());
    reader.ProcessMode(ExecutionMode.Default);
    geom.CoordinateCol.Add(arc);
    readers.Add(reader);
  }

  /// <summary>
  /// Same steps and IX rule as AddArcTo; the reader receives the whole segment.
  /// </summary>
  public void AddSplineStart(BlockSegment segment)
  {
    Aspose.Diagram.Geom geom = shape.Geoms[shape.Geoms.Count - 1];
    Aspose.Diagram.SplineStart start = new Aspose.Diagram.SplineStart(geom.GetContext());
    start.IX = geom.CoordinateCol.Count + 1;
    FormulaRecordReader reader = new SplineStartSection(context, geom, start, segment);
    reader.ProcessMode(ExecutionMode.Default);
    geom.CoordinateCol.Add(start);
    readers.Add(reader);
  }

  /// <summary>
  /// Same steps and IX rule as AddArcTo; the reader receives the whole segment.
  /// </summary>
  public void AddSplineKnot(BlockSegment segment)
  {
    Aspose.Diagram.Geom geom = shape.Geoms[shape.Geoms.Count - 1];
    Aspose.Diagram.SplineKnot knot = new Aspose.Diagram.SplineKnot(geom.GetContext());
    knot.IX = geom.CoordinateCol.Count + 1;
    FormulaRecordReader reader = new SplineKnotRecord(context, geom, knot, segment);
    reader.ProcessMode(ExecutionMode.Default);
    geom.CoordinateCol.Add(knot);
    readers.Add(reader);
  }

  /// <summary>
  /// Same steps and IX rule as AddArcTo; the reader receives the whole segment.
  /// </summary>
  public void AddPolylineTo(BlockSegment segment)
  {
    Aspose.Diagram.Geom geom = shape.Geoms[shape.Geoms.Count - 1];
    Aspose.Diagram.PolylineTo polyline = new Aspose.Diagram.PolylineTo(geom.GetContext());
    polyline.IX = geom.CoordinateCol.Count + 1;
    FormulaRecordReader reader = new PolylineRowWriter(context, geom, polyline, segment);
    reader.ProcessMode(ExecutionMode.Default);
    geom.CoordinateCol.Add(polyline);
    readers.Add(reader);
  }

  /// <summary>
  /// Same steps and IX rule as AddArcTo; the reader receives the whole segment.
  /// </summary>
  public void AddNurbsTo(BlockSegment segment)
  {
    Aspose.Diagram.Geom geom = shape.Geoms[shape.Geoms.Count - 1];
    Aspose.Diagram.NURBSTo nurb = new Aspose.Diagram.NURBSTo(geom.GetContext());
    nurb.IX = geom.CoordinateCol.Count + 1;
    FormulaRecordReader reader = new NurbsRowBinder(context, geom, nurb, segment);
    reader.ProcessMode(ExecutionMode.Default);
    geom.CoordinateCol.Add(nurb);
    readers.Add(reader);
  }
}

/// <summary>
/// Writes a page layout and may add one extra element for AvoidPageBreaks after the base body.
/// </summary>
internal sealed class PageLayoutWriter2 : PageLayoutWriter
{
  private Aspose.Diagram.PageLayout fld_objLayout;

  public PageLayoutWriter2(Aspose.Diagram.PageLayout layout, DisposableBase2 writer) : base(layout, writer)
  {
    fld_objLayout = layout;
  }

	public override void Prepare() {
		base.Prepare();
	}

	/// <summary>
	/// Writes nothing at all when the target is excluded. The extra element appears only when
	/// AvoidPageBreaks differs from its default, so a default value leaves the base output
	/// unchanged.
	/// </summary>
	public override void WriteBody() {
		if (!GetTarget().IsExcluded()) {
			base.WriteBody();
			if (!fld_objLayout.AvoidPageBreaks.IsDefault) {
				GetWriter().StartElement(GetTarget().GetContext(), WriteMode.Schema);
				this.WriteKeepTogetherNamed(StringTable.GetString2(-231441852));
				GetWriter().EndElement();
			}
		}
	}

    /// <summary>
    /// Writes AvoidPageBreaks without a local name or write mode, unlike WriteKeepTogetherNamed.
    /// </summary>
    public void WriteKeepTogether()
    {
        Write(fld_objLayout.AvoidPageBreaks);
    }

    /// <summary>
    /// Writes AvoidPageBreaks under the given local name in schema mode.
    /// </summary>
    public void WriteKeepTogetherNamed(string useLocalName)
    {
        Write(useLocalName, fld_objLayout.AvoidPageBreaks, WriteMode.Schema);
    }
}

/// <summary>
/// A record collection whose add returns the new item's position.
/// </summary>
internal sealed class ItemCollection3 : Aspose.Diagram.Collection<RecordBase>
{
  	public ItemCollection3() { }

  	/// <summary>
  	/// Returns the count minus one after the add; with two items already held it returns 2. Adding
  	/// an item that is already held stores it again at a new index.
  	/// </summary>
  	public int AddItem(RecordBase item)
  	{
  		InnerList.Add(item);
  		int index = InnerList.Count - 1;
  		return index;
  	}

  	public void RemoveItem(RecordBase item)
  	{
  		InnerList.Remove(item);
  	}
}
