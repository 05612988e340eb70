/*
 * Holds several independent helpers. ConvertCommand reads a command line, finds a loader for the
 * command name in the document's registry, optionally opens an archive entry named after a
 * separator token, and hands the split arguments to that loader. ElementInfo and ListItemValidator
 * read XML attributes and HTML list structure, NameMatchFilter matches elements by name, and
 * PdfConverterFactory binds one converter per file. PathShape2 keeps geometry that copies share,
 * and TableConverter walks a layout tree (segments, staves, rows, cells, fragments) into absorbed
 * tables. LayoutContext turns attributes and slot values into margins, then uses them to place
 * content when the measured height exceeds the available height.
 */
using System;
using System.Collections.Generic;
using System.Linq;
/// <summary>
/// Every step of Execute reads the command mode, registry, archive and settings from the document
/// passed in here.
/// </summary>
internal sealed class ConvertCommand{private readonly Document7 _document;internal ConvertCommand(Document7 document){_document=document;}
/// <summary>
/// Always returns one status line built from the three-slot format, plus a second line that stays
/// null unless the target entry has no stream or the loader throws a ToolException. The command
/// name is the text before the first space, and the target is whatever follows the separator token,
/// which must sit after position 0 of the remaining text. For example, "  cmd  a  b " trims to "cmd
/// a  b", giving name "cmd", rest "a  b" and arguments ["a","b"] with no target. The entry stream
/// is disposed in a finally block, even when ApplyArguments throws.
/// </summary>
internal string[]Execute(string commandLine){string rest;int index;string[]result;ArchiveEntry entry;string format=StringTable5.Lookup(-843655667);string name,target;string[]output;string suffix=_document.GetCommandMode()==CommandMode.Basic?StringTable5.Lookup(-843655634):string.Empty;if(_document.GetCommandMode()==CommandMode.None){return new string[]{string.Format(format,(object)commandLine,(object)StringTable5.Lookup(-845002871),(object)suffix)};}rest=commandLine.Trim();index=rest.IndexOf(' ');name=index>0?rest.Substring(0,index):rest;if(name==string.Empty){return new string[]{string.Format(format,(object)string.Empty,(object)StringTable5.Lookup(-843655622),(object)string.Empty)};}if(name.StartsWith(StringTable5.Lookup(-844753855))){return new string[2]{string.Format(format,(object)commandLine,(object)StringTable5.Lookup(-843655454),(object)string.Empty),StringTable5.Lookup(-843655437)};}string[]arguments;System.IO.Stream stream;ResourceLoader3 loader;if(!_document.GetCommandRegistry().TryGetLoader(name,out loader)&&_document.GetCommandMode()<=CommandMode.Basic){return new string[]{string.Format(format,(object)commandLine,(object)StringTable5.Lookup(-845002871),(object)suffix)};}rest=index<0?string.Empty:rest.Substring(index+1).Trim();index=rest.IndexOf(StringTable5.Lookup(-844753855));target=index>0?rest.Substring(index+1).Trim():null;rest=index>0?rest.Substring(0,index).Trim():rest;result=new string[]{string.Format(format,(object)commandLine,(object)StringTable5.Lookup(-843655454),(object)string.Empty),null};entry=null;if(target!=null){entry=_document.GetArchive().OpenEntry(target);if(entry.GetStream()==null){result[1]=string.Format(StringTable5.Lookup(-843655515),(object)entry.GetName());}}arguments=SplitArguments(rest);try{if(target==null||entry.GetStream()==null){loader.Initialize(_document.GetArchive(),_document.GetSettings(),null).ApplyArguments(arguments);output=result;}else{stream=entry.GetStream();try{loader.Initialize(_document.GetArchive(),_document.GetSettings(),entry.GetStream()).ApplyArguments(arguments);}finally{if(stream!=null){((IDisposable)stream).Dispose();}}output=result;}}catch(ToolException exception){result[1]=string.Format(StringTable5.Lookup(-844758426),(object)result[1],(object)exception.Message);output=result;}return output;}
/// <summary>
/// Splits on single spaces, so repeated spaces give empty pieces, and these are dropped. For
/// example, "a  b" splits to ["a","","b"] and returns ["a","b"]. An empty string returns an empty
/// array.
/// </summary>
private string[]SplitArguments(string text){string[]parts=text.Split(new char[]{' '});List<string>arguments=new List<string>();foreach(string part in parts){string trimmed=part.Trim();if(trimmed!=string.Empty){arguments.Add(trimmed);}}return arguments.ToArray();}}
/// <summary>
/// Takes exactly one argument and rounds it down toward negative infinity, so -2.5 gives -3 and 2.9
/// gives 2.
/// </summary>
internal sealed class FormulaFunctionTwo:ExpressionBase{public override int ArgumentCount(){return 1;}public override IBlendResult Evaluate(IBlendResult[]arguments,RenderContext5 context){double value=(double)arguments[0].GetNumber();return IOutlineSource.FromNumber(System.Math.Floor(value));}}
/// <summary>
/// Id defaults to 0 and style to the enum's default until a matching attribute sets them.
/// </summary>
internal sealed class ElementInfo{private uint _id;private ElementStyle _style;
internal uint GetId(){return _id;}
internal void SetId(uint id){_id=id;}
internal ElementStyle GetStyle(){return _style;}
internal void SetStyle(ElementStyle style){_style=style;}
/// <summary>
/// Attributes with other names are ignored, so a node without the expected attributes yields the
/// default id and style.
/// </summary>
internal static ElementInfo Parse(System.Xml.XmlNode node){ElementInfo info=new ElementInfo();ParseAttributes(node,info);return info;}
/// <summary>
/// Compares the value case-insensitively against four known names. A value matching none of them
/// leaves the current style as it is.
/// </summary>
private static void ParseStyle(ElementInfo info,System.Xml.XmlAttribute attribute){if(attribute.Value.Equals(StringTable5.Lookup(-844457375),System.StringComparison.OrdinalIgnoreCase)){info.SetStyle(ElementStyle.Normal);return;}if(attribute.Value.Equals(StringTable5.Lookup(-844457354),System.StringComparison.OrdinalIgnoreCase)){info.SetStyle(ElementStyle.Bold);return;}if(attribute.Value.Equals(StringTable5.Lookup(-844457349),System.StringComparison.OrdinalIgnoreCase)){info.SetStyle(ElementStyle.Italic);return;}if(attribute.Value.Equals(StringTable5.Lookup(-844457457),System.StringComparison.OrdinalIgnoreCase)){info.SetStyle(ElementStyle.BoldItalic);}}
/// <summary>
/// If the id value is not a valid uint (negative, non-numeric or too large), it is skipped and the
/// earlier id is kept. With duplicate attributes, the last valid one wins.
/// </summary>
private static void ParseAttributes(System.Xml.XmlNode node,ElementInfo info){foreach(System.Xml.XmlAttribute attribute in node.Attributes){if(attribute.LocalName.Equals(StringTable5.Lookup(-844457454),System.StringComparison.OrdinalIgnoreCase)){uint id;if(!uint.TryParse(attribute.Value,out id)){continue;}info.SetId(id);continue;}if(attribute.LocalName.Equals(StringTable5.Lookup(-844457439),System.StringComparison.OrdinalIgnoreCase)){ParseStyle(info,attribute);}}}}
/// <summary>
/// Registers the rule's name and code, a description and three aliases. All are string-table
/// lookups, and the first alias is also the list tag that GetItems scans.
/// </summary>
internal sealed class ListItemValidator:NamedProvider,IItemProvider{public ListItemValidator():base(StringTable5.Lookup(-844760109),StringTable5.Lookup(-844760103)){SetDescription(StringTable5.Lookup(-844760084));SetAliases(new string[]{StringTable5.Lookup(-844760178),StringTable5.Lookup(-844760171),StringTable5.Lookup(-844760164)});}
/// <summary>
/// Makes two passes. For each item element, it first adds a binding unless the element sits in an
/// ignored context. It then picks the next sibling when the element's own name matches the compared
/// tag, otherwise the previous one, and adds a second binding when that sibling is missing or is
/// neither of the two accepted tags. The second pass flags each list element that lacks either of
/// the two descendant tags. The enumerator is disposed in finally, even if a binding throws.
/// </summary>
internal override IList<ElementBinding>GetItems(Context4 context){IEnumerator<HtmlElement>elements;List<ElementBinding>items=new List<ElementBinding>();HtmlElement element;ObjectKindWrapper wrapper;HtmlElement sibling;DocumentItemProvider provider=new DocumentItemProvider();NodeListBase nodes=context.GetElementsByTagName(StringTable5.Lookup(-844760157));elements=Enumerable.Select<Node3,HtmlElement>(nodes,node=>node as HtmlElement).GetEnumerator();try{while(elements.MoveNext()){element=elements.Current;wrapper=new ObjectKindWrapper(element);if(!provider.IsInIgnoredContext(element)){items.Add(new ElementBinding(this,StringTable5.Lookup(-844760138),wrapper));}sibling=(HtmlElement)(element.NodeName==StringTable5.Lookup(-845020092)?element.NextElementSibling:element.PreviousElementSibling);if(sibling==null){items.Add(new ElementBinding(this,StringTable5.Lookup(-845020085),wrapper));}else if(sibling.NodeName!=StringTable5.Lookup(-845020092)&&sibling.NodeName!=StringTable5.Lookup(-845020072)){items.Add(new ElementBinding(this,StringTable5.Lookup(-845020085),wrapper));}}}finally{if(elements!=null){elements.Dispose();}}foreach(HtmlElement list in Enumerable.Select<Node3,HtmlElement>(context.GetElementsByTagName(StringTable5.Lookup(-844760178)),node=>node as HtmlElement)){ObjectKindWrapper listWrapper=new ObjectKindWrapper(list);if(!Enumerable.Any<Node3>(list.GetElementsByTagName(StringTable5.Lookup(-845020092)))||!Enumerable.Any<Node3>(list.GetElementsByTagName(StringTable5.Lookup(-845020072)))){items.Add(new ElementBinding(this,StringTable5.Lookup(-844760103),listWrapper));}}return items;}}
internal sealed class NameMatchFilter:Filter2{private readonly AttributeKey3[]_keys;public NameMatchFilter(params AttributeKey3[]keys){_keys=keys;}
/// <summary>
/// Node type 1 is an element, so every other node type falls through to 3. A key matches in two
/// ways: the element is in the HTML namespace and its local name matches the key's lowercased name,
/// or the local name equals the key directly. The first key that matches returns 1.
/// </summary>
public override short Match(Node3 node){if(node.NodeType==1){ResolvedName name;AttributeKey3 key;Element6 element=(Element6)node;int count=_keys.Length;for(int index=0;index<count;index++){key=_keys[index];name=element.GetQualifiedName().Resolve();if(name.NamespaceUri.Equals(AttributeNames.StandardKeys.HtmlNamespace)&&name.LocalName.Matches(key.GetName().ToLowerInvariant())){return 1;}if(name.LocalName.Equals(key)){return 1;}}}return 3;}}
/// <summary>
/// A null file list is treated as empty, so the base receives a count of 0 and _files is never
/// null.
/// </summary>
internal sealed class PdfConverterFactory:ConverterFactoryBase{private readonly string[]_files;public PdfConverterFactory(params string[]files):base(files!=null?files.Length:0){_files=files!=null?files:new string[0];}
/// <summary>
/// The index must lie within the file list. Each call creates a new converter bound to that one
/// file.
/// </summary>
protected override DraneZo.Facades.PdfConverter CreateConverter(int index){DraneZo.Facades.PdfConverter converter=new DraneZo.Facades.PdfConverter();converter.BindPdf(_files[index]);return converter;}}
/// <summary>
/// _source points to the shape this one was copied from, and _useCount counts how many copies were
/// made from this one.
/// </summary>
internal sealed class PathShape2:IResultSink{private float _left;private float _top;private float _width;private float _height;private float _lineWidth;private float _padding;internal PathShape2 _source;private int _useCount;private Alignment _brush;private List<TextStyle2>_segments=new List<TextStyle2>();private List<PathPoint>_points=new List<PathPoint>();internal bool IsVisible=true;public float Offset;
public PathShape2(){}
/// <summary>
/// The new shape shares the same point list object as the original, so a point added through either
/// shape shows up in both. Segments and brush are not carried over (segments start as a new empty
/// list), Offset is not copied, and the original's use count rises by one.
/// </summary>
public PathShape2(PathShape2 other){_left=other._left;_top=other._top;_width=other._width;_height=other._height;_lineWidth=other.GetLineWidth();_padding=other._padding;IsVisible=other.IsVisible;_points=other._points;_source=other;other._useCount++;}
public List<PathPoint>GetPoints(){return _points;}
public int GetUseCount(){return _useCount;}
public void SetUseCount(int useCount){_useCount=useCount;}
public void AddPoint(float x,float y){PathPoint point=new PathPoint(x,y);_points.Add(point);}
public float GetLeft(){return _left;}
public void SetLeft(float left){_left=left;}
public float GetTop(){return _top;}
public void SetTop(float top){_top=top;}
public float GetWidth(){return _width;}
public void SetWidth(float width){_width=width;}
public float GetHeight(){return _height;}
public void SetHeight(float height){_height=height;}
public float GetLineWidth(){return _lineWidth;}
public void SetLineWidth(float lineWidth){_lineWidth=lineWidth;}
public float GetPadding(){return _padding;}
/// <summary>
/// Negative padding is clamped to 0, so padding is never below zero.
/// </summary>
public void SetPadding(float padding){if(padding<0f){_padding=0f;return;}_padding=padding;}
public Alignment GetBrush(){return _brush;}
public void SetBrush(Alignment brush){_brush=brush;}
public List<TextStyle2>GetSegments(){return _segments;}
public void Accept(IShapeVisitor visitor){visitor.Visit(this);}
/// <summary>
/// Joins the text of each segment in order, returning an empty string when there are none.
/// </summary>
public override string ToString(){System.Text.StringBuilder builder=new System.Text.StringBuilder();foreach(TextStyle2 segment in GetSegments()){builder.Append(segment.ToString());}return builder.ToString();}
/// <summary>
/// Coordinates are fixed at construction and have no setters.
/// </summary>
internal sealed class PathPoint{private float _x;private float _y;public PathPoint(float x,float y){_x=x;_y=y;}public float GetY(){return _y;}public float GetX(){return _x;}}}
/// <summary>
/// Leading blank rows are dropped, because a blank row is added only once the table already has a
/// row. Blank rows after the first added row are kept.
/// </summary>
internal sealed class TableConverter{private static DraneZo.Text.AbsorbedTable BuildTable(Staff staff){DraneZo.Text.AbsorbedTable table=new DraneZo.Text.AbsorbedTable(new List<DraneZo.Text.AbsorbedRow>());table.SetRectangle(new DraneZo.Rectangle(staff.Right,staff.Bottom,staff.Left,staff.Top,true));table.SetPageNumber(staff.Section.Page.GetPageNumber());for(int index=0;index<staff.Voices.Count;index++){BindingInfo row=(BindingInfo)staff.Voices.GetItem(index);if(!row.IsBlank||table.RowList.Count!=0){table.AddRow(BuildRow(row));}}return table;}
/// <summary>
/// Pinned cells are left out of the row, so a row's cell count can be lower than the source's.
/// </summary>
private static DraneZo.Text.AbsorbedRow BuildRow(BindingInfo source){DraneZo.Text.AbsorbedRow row=new DraneZo.Text.AbsorbedRow(new List<DraneZo.Text.AbsorbedCell>());row.SetRectangle(new DraneZo.Rectangle(source.Right,source.Bottom,source.Left,source.Top,true));for(int index=0;index<source.Cells.Count;index++){PriceBand cell=(PriceBand)source.Cells.GetItem(index);if(!cell.IsPinned){row.AddCell(BuildCell(cell));}}return row;}
/// <summary>
/// Flattens markers, then their children, then each child's segments, adding fragments in that
/// nested order.
/// </summary>
private static DraneZo.Text.AbsorbedCell BuildCell(PriceBand source){int groupIndex,blockIndex,segmentIndex;DraneZo.Text.AbsorbedCell cell=new DraneZo.Text.AbsorbedCell(new DraneZo.Rectangle(source.Right,source.Bottom,source.Left,source.Top,true),source.Scale,BuildBorderInfo(source));for(groupIndex=0;groupIndex<source.Markers.Count;groupIndex++){ExtentGroup group=(ExtentGroup)source.Markers.GetItem(groupIndex);for(blockIndex=0;blockIndex<group.Children.Count;blockIndex++){Block block=(Block)group.Children.GetItem(blockIndex);for(segmentIndex=0;segmentIndex<block.Segments.Count;segmentIndex++){SegmentNode segment=(SegmentNode)block.Segments.GetItem(segmentIndex);cell.AddTextFragment(BuildFragment(segment));}}}return cell;}
/// <summary>
/// Font size and underline are set only for a segment that is not blank, not a header and not
/// suppressed. Any other segment keeps the fragment's default text state.
/// </summary>
private static DraneZo.Text.TextFragment BuildFragment(SegmentNode segment){DraneZo.Text.TextFragment fragment=new DraneZo.Text.TextFragment(segment.Text);fragment.SetRectangle(new DraneZo.Rectangle(segment.Right,segment.Bottom,segment.Left,segment.Top,true));if(!segment.ComputeIsBlank()){if(!segment.IsHeader&&!segment.IsSuppressed){fragment.TextState.FontSize=(float)segment.GetValueAsDouble();fragment.TextState.Underline=FlagTests.IsSet(segment.GetValueAsInt());}}return fragment;}
/// <summary>
/// Visits every staff of every body segment. Tables left with no rows, for example a staff whose
/// rows are all blank, are not returned.
/// </summary>
public static List<DraneZo.Text.AbsorbedTable>ExtractTables(ExcelPageWriter writer){int segmentIndex,staffIndex;DebugFlags workbook=writer.GetWorkbook();List<DraneZo.Text.AbsorbedTable>tables=new List<DraneZo.Text.AbsorbedTable>();for(segmentIndex=0;segmentIndex<workbook.Body.Segments.Count;segmentIndex++){LayoutSegment segment=(LayoutSegment)workbook.Body.Segments.GetItem(segmentIndex);for(staffIndex=0;staffIndex<segment.Staves.Count;staffIndex++){DraneZo.Text.AbsorbedTable table=BuildTable((Staff)segment.Staves.GetItem(staffIndex));if(table.RowList.Count!=0){tables.Add(table);}}}return tables;}
/// <summary>
/// A null state returns null, leaving that border side unset. The color moves its first two
/// characters to the end after the prefix, so "AABBCCDD" becomes prefix + "BBCCDDAA". The color
/// must therefore be at least two characters long, or Substring throws.
/// </summary>
private static DraneZo.GraphInfo BuildGraphInfo(SaveState state){if(state==null){return null;}DraneZo.GraphInfo info=new DraneZo.GraphInfo();string prefix=StringTable5.Lookup(-844751025);info.Color=DraneZo.Color.Parse(prefix+state.color.Substring(2)+state.color.Substring(0,2));info.LineWidth=(float)state.scale;info.IsDoubled=state.isDouble;info.SetOffsetX(state.lowerBound);info.SetOffsetY(state.upperBound);return info;}
/// <summary>
/// Anchors are mapped to sides as written: Top comes from LeftAnchor, Right from TopAnchor, Bottom
/// from BottomAnchor and Left from RightAnchor.
/// </summary>
public static DraneZo.BorderInfo BuildBorderInfo(PriceBand band){DraneZo.BorderInfo border=new DraneZo.BorderInfo();border.Top=BuildGraphInfo(band.LeftAnchor);border.Right=BuildGraphInfo(band.TopAnchor);border.Bottom=BuildGraphInfo(band.BottomAnchor);border.Left=BuildGraphInfo(band.RightAnchor);return border;}}
/// <summary>
/// Carries a settable integer error code alongside the base exception's message.
/// </summary>
internal sealed class ConversionException:DraneZo.PdfException{private int _errorCode;public ConversionException(int errorCode,string message):base(message){_errorCode=errorCode;}
public int GetErrorCode(){return _errorCode;}
public void SetErrorCode(int errorCode){_errorCode=errorCode;}}
internal sealed class LayoutContext:ActionBase3{public bool IsStretched;public bool UseAttributes;public LayoutRenderer Renderer;public int LeftOffset;public int ColumnCount;public int HeaderHeight;public int Gap;public int Spacing;public int AlignmentMode;public int PageHeight;public int BodyTop;public bool IsFixed;public int ContentTop;public int BottomPadding;public int StartIndex;public string Title;public int ExtraHeight;public int Depth;public int RowCount;
/// <summary>
/// Resets fields to their defaults before calling ReadOptions, which may override them. That call
/// reads Attributes and Slots, so the base constructor must already have stored them. AlignmentMode
/// is still 0 at this point unless the base sets it.
/// </summary>
public LayoutContext(ActionBase3 parent,AttributeMap attributes,string name):base(parent,attributes,name){Depth=0;LeftOffset=0;IsStretched=false;UseAttributes=true;StartIndex=-1;ContentTop=0;HeaderHeight=0;BodyTop=0;BottomPadding=0;IsFixed=false;ExtraHeight=0;ReadOptions();}
public int GetStartIndex(){return StartIndex;}
/// <summary>
/// Renderer must be assigned before this is called. For example, a renderer height of 100,
/// ExtraHeight 10 and BottomPadding 4 give 106.
/// </summary>
public int GetAvailableHeight(){return Renderer.GetHeight()+ExtraHeight-BottomPadding;}
/// <summary>
/// Returns the same looked-up name whatever name was passed to the constructor.
/// </summary>
public override string GetName(){return StringTable5.Lookup(-844717399);}
public int GetRowCount(){return RowCount;}
public int GetColumnCount(){return ColumnCount;}
public void SetGap(int gap){Gap=gap;}
public override void SetParentContext(ChangeArgs parentContext){ParentContext=parentContext;}
public void SetPageHeight(int pageHeight){PageHeight=pageHeight;}
/// <summary>
/// The attribute branch changes margins only when the header key is present, and it leaves
/// BottomPadding untouched. It takes the larger of two header sizes and splits it into header/2 and
/// header-header/2, so odd sizes lose nothing: for a size of 7, 3 goes into HeaderHeight and 4 into
/// BodyTop. The other branch halves raw slot values instead, so a top of 5 and a bottom of 3 give
/// BottomPadding 4.
/// </summary>
private void ComputeMargins(SlotTable slots){if(UseAttributes){if(Attributes.ContainsKey(StringTable5.Lookup(-844885712))){int header=Formatter.ParseSize(StringTable5.Lookup(-844885712),Attributes[StringTable5.Lookup(-844885712)]as string);int alternate=Formatter.ParseSize(StringTable5.Lookup(-844885525),Attributes[StringTable5.Lookup(-844885525)]as string);if(alternate>header){header=alternate;}HeaderHeight=header/2+slots.ReadSlotThree(false)+slots.ReadPackedThree(false);BodyTop=HeaderHeight+header-header/2+slots.ReadSlotOne(false)+slots.ReadPackedOne(false);ExtraHeight=Formatter.ParseSize(StringTable5.Lookup(-844885607),Attributes[StringTable5.Lookup(-844885607)]as string);int extra=Formatter.ParseSize(StringTable5.Lookup(-844885419),Attributes[StringTable5.Lookup(-844885419)]as string);if(extra>ExtraHeight){ExtraHeight=extra;}ContentTop=ExtraHeight/2+slots.ReadSlotZero(false)+slots.ReadPackedZero(false);}}else{int header=slots.ReadSlotThree(false);int body=slots.ReadSlotOne(false);int top=slots.ReadSlotZero(false);int bottom=slots.ReadSlotTwo(false);HeaderHeight=header/2+slots.ReadPackedThree(false);BodyTop=HeaderHeight+body/2+slots.ReadPackedOne(false);ContentTop=top/2+slots.ReadPackedZero(false);BottomPadding=(top+bottom)/2;}}
/// <summary>
/// StartIndex is clamped to at least 0, and RowCount and ColumnCount to at least 1. UseAttributes
/// is decided before ComputeMargins because it selects the margin branch, and it becomes true only
/// when its attribute equals 102. Mode 8 turns on stretching and may then be replaced by an
/// attribute value.
/// </summary>
public void ReadOptions(){if(Attributes.Contains(StringTable5.Lookup(-844726364))){StartIndex=System.Convert.ToInt32(Attributes[StringTable5.Lookup(-844726364)]);}if(StartIndex<0){StartIndex=0;}if(Attributes.Contains(StringTable5.Lookup(-844717067))){RowCount=System.Convert.ToInt32(Attributes[StringTable5.Lookup(-844717067)]);}if(RowCount<1){RowCount=1;}if(Attributes.Contains(StringTable5.Lookup(-844717176))){ColumnCount=System.Convert.ToInt32(Attributes[StringTable5.Lookup(-844717176)]);}if(ColumnCount<1){ColumnCount=1;}Title=Attributes[StringTable5.Lookup(-844728622)]as string;if(Attributes.Contains(StringTable5.Lookup(-844737029))){UseAttributes=System.Convert.ToInt32(Attributes[StringTable5.Lookup(-844737029)])==102;}ComputeMargins(Slots);if(AlignmentMode==8){IsStretched=true;if(Attributes.Contains(StringTable5.Lookup(-844676435))){AlignmentMode=System.Convert.ToInt32(Attributes[StringTable5.Lookup(-844676435)]);}}else{IsStretched=false;}}
/// <summary>
/// The extra amount is the measured height minus the available height. Stretching passes it on even
/// when it is negative, while the other modes act only when it is positive. Mode 2 pushes
/// everything down, mode 10 adds only to packed slot 2, and mode 16 centers: an extra of 7 shifts
/// by 3, adds 3 to packed slot 0 and 4 to packed slot 2. Other modes change nothing.
/// </summary>
public void ApplyAlignment(int height){int extra=height-GetAvailableHeight();if(IsStretched){Renderer.Stretch(extra);return;}if(extra>0){SlotTable slots=Renderer.GetSlots();switch(AlignmentMode){case 2:slots.AddToPacked(0,slots.ReadPackedZero(false)+extra);Renderer.Shift(extra);return;case 10:slots.AddToPacked(2,slots.ReadPackedTwo(false)+extra);return;case 16:Renderer.Shift(extra/2);slots.AddToPacked(0,slots.ReadPackedZero(false)+extra/2);slots.AddToPacked(2,slots.ReadPackedTwo(false)+extra-extra/2);return;}}}
/// <summary>
/// Hands this context to the base scheduler instead of laying out immediately.
/// </summary>
public override void Process(){Schedule(this);}}
