/*
 * Holds independent helpers for reflection lookup, temporary files, layout, script binding, markup
 * output, binary records, text sections and a code table. The type resolver searches several
 * assembly sources for a name. It stores each outcome, null included, in
 * CompilationHost.TypeCache, so a repeated lookup skips the search. The layout wraps children into
 * rows and places them mirrored from the right edge. The record and the entry list turn fixed
 * fields into bytes or markup text.
 */
using System;using System.Collections.Generic;using System.IO;using System.IO.Compression;using System.Globalization;using System.Drawing;
using System.Reflection;using System.Text;using System.Xml;using System.Text.RegularExpressions;using System.Security;
/// <summary>
/// Substitute joins typeName, a table separator and the member's text, then resolves that name.
/// ResolveType tries these sources in order. First comes the host's TypeCache, where a cached null
/// short-circuits to a fresh unresolved reference. Next come the calling and executing assemblies.
/// Then, for each loader assembly, it tries the exact name and then the outer type (the name cut at
/// the last separator), scanning that type's public nested types with '+' read as '.'. Type.GetType
/// comes last. A nested match is cached under the dotted name, and a miss caches null.
/// </summary>
internal sealed class DeferredTypeReference : ResultValue2,IFunctionApplier{private readonly string typeName;public DeferredTypeReference(EvaluationContext2 context
,string typeName):base(context){this.typeName=typeName;}public override bool CanAssign(ScriptValue value,ValueWrapper2 wrapper
){return false;}public override bool IsConstructed(ScriptValue value){return false;}public override ScriptValue Substitute(ScriptValue member,ScriptValue argument
){return ResolveType(string.Concat(this.typeName,StringTable2.GetString2(2122308553),member?.ToString()));}public ScriptValue ResolveType(string name
){if(CompilationHost.TypeCache.TryGetValue(name,out Type type)){if(type==null){return new DeferredTypeReference(CompilationHost,name);}return ComponentResolver.Create(CompilationHost,type);}Assembly[] candidates=new Assembly[2]{Assembly.GetCallingAssembly(),Assembly.GetExecutingAssembly()};foreach
(Assembly candidate in candidates){Type found=(type=candidate.GetType(name));if(found!=null){CompilationHost.TypeCache.Add(name,found);return ComponentResolver.Create(CompilationHost,found);}}string dottedName=name.Replace('+','.');foreach(Assembly assembly in CompilationHost.GetOptions().GetAssemblyLoader().GetAssemblies())
{if((type=assembly.GetType(name))!=null){CompilationHost.TypeCache.Add(name,type);return ComponentResolver.Create(CompilationHost,type);}string outerName=name.Substring(0,name.LastIndexOf(StringTable2.GetString2(2122308553),StringComparison.Ordinal))
;if((type=FindTypeByDottedName(assembly,outerName))!=null){Type[] nestedTypes=GetAllNestedTypes(type);foreach(Type nested in nestedTypes){if(nested.FullName.Replace('+','.').Equals(dottedName)){CompilationHost.TypeCache.Add(dottedName,nested)
;return ComponentResolver.Create(CompilationHost,nested);}}}}Type systemType=Type.GetType(name);if(systemType!=null){CompilationHost.TypeCache.Add(name,systemType);return ComponentResolver.Create(CompilationHost,systemType);}CompilationHost.TypeCache.Add(name,null);return new DeferredTypeReference(CompilationHost,name);}
/// <summary>
/// Returns the first type whose full name, after one separator string is swapped for another,
/// equals the name with '+' turned into '.'. Returns null when nothing matches. Assembly.GetTypes
/// throws ReflectionTypeLoadException when some types in the assembly cannot load; the types that
/// did load are then searched.
/// </summary>
private static Type FindTypeByDottedName(Assembly assembly,string name){string dotted=name.Replace('+','.');Type[] types;try{types=assembly.GetTypes();}catch(ReflectionTypeLoadException ex){types=ex.Types;}foreach(Type type in types){if(type?.FullName?.Replace(StringTable2.GetString2(2122282886),
StringTable2.GetString2(2122308553))==dotted){return type;}}return null;}private static Type[] GetAllNestedTypes(Type type){List<Type> list=new List<Type>();CollectNestedTypes(list,type);return list.ToArray();
}private static void CollectNestedTypes(List<Type> list,Type type){Type[] nestedTypes=type.GetNestedTypes(BindingFlags.Public);for(int i=0;i<nestedTypes.Length;i++){Type item=nestedTypes[i];
// CollectNestedTypes walks depth first, adding each public nested type before recursing into it,
// so parents precede their own nested types at every depth. Non-public nested types, and anything
// beneath them, are never reached.
list.Add(item);CollectNestedTypes(list,item);}}public override ValueWrapper2 GetAccess(ScriptValue value){return ValueWrapper2.Default;}public override string ToString(){return StringTable2.GetString2(2121095776)+this.typeName+StringTable2.GetString2(2122303913);
}}
/// <summary>
/// Path.GetTempFileName creates an empty file and returns its path, so both pathless constructors
/// open a file that already exists. FileMode.Create truncates it, and read mode opens it empty.
/// With a caller's path, write mode appends, and any other mode opens for reading, which fails if
/// the file is missing. Dispose lets the base close the handle before File.Delete runs. Deletion
/// happens whether or not disposing is true, and any exception from File.Delete is swallowed.
/// </summary>
internal sealed class TempFileStream : FileStream
{private bool deleteOnDispose;public TempFileStream():base(CreateTempPath(),FileMode.Create,FileAccess.ReadWrite,FileShare.None){this.deleteOnDispose=true;}public TempFileStream(StreamAccessMode mode,bool deleteOnDispose
):base(CreateTempPath(),(mode!=StreamAccessMode.Write)?FileMode.Open:FileMode.Create,(mode!=StreamAccessMode.Write)?FileAccess.Read:FileAccess.Write){this.deleteOnDispose=deleteOnDispose;}public
 TempFileStream(string path,StreamAccessMode mode,bool deleteOnDispose):base(path,(mode!=StreamAccessMode.Write)?FileMode.Open:FileMode.Append,(mode!=StreamAccessMode.Write)?FileAccess.Read:FileAccess.Write)
{this.deleteOnDispose=deleteOnDispose;}public sealed override void Write(byte[] buffer,int offset,int count){base.Write(buffer,offset,count);}protected override void Dispose
(bool disposing){base.Dispose(disposing);if(!deleteOnDispose){return;}try{File.Delete(Name);}catch{}}private static string CreateTempPath(){return Path.GetTempFileName();
}}
/// <summary>
/// The private Arrange recurses once per child, so its depth grows with Children.Count. A child
/// joins the current row if it fits in GetAvailableWidth or if the row is empty, so an over-wide
/// child takes a row alone. x is the offset from the row start, and the location mirrors it from
/// the client width, filling rows right to left. Example: width 100, no padding, children 40×10,
/// 40×20 and 40×15. The first two share row 0 at x 60 and 20, the third wraps to y 20 at x 60, and
/// ContentHeight is 20 + 15 = 35.
/// </summary>
internal sealed class FlowLayout : LayoutPanel{internal override void Arrange(){this.RowsHeight=0f;this.RowHeight=0f;this.RowWidth=0f;Arrange(0,0f,0f);this.ContentHeight=this.RowsHeight+this.RowHeight;if(this.Padding
!=null){this.ContentHeight+=this.Padding.GetTop();}UpdateBounds();}private void Arrange(int index,float x,float y
){if(index>=this.Children.Count){return;}LayoutElement element=this.Children[index];if(element is LayoutContainer container){container.Arrange();}SizeF size;if(this.RowWidth+(size=element.GetSize()).Width<=this.GetAvailableWidth()||this.RowWidth
==0f){this.RowWidth+=element.GetSize().Width;this.ContentWidth=Math.Max(this.RowWidth,this.ContentWidth);this.RowHeight=Math.Max(this.RowHeight,element.GetSize().Height);}else{this.RowsHeight+=this.RowHeight;y+=this.RowHeight;this.RowHeight
=element.GetSize().Height;this.RowWidth=element.GetSize().Width;this.ContentWidth=Math.Max(this.RowWidth,this.ContentWidth);x=0f;}index++;Arrange(index,x+element.GetSize().Width,y);element.SetLocation(new PointF(this.GetClientSize().Width-x-element.GetSize().Width
+(this.Padding!=null?this.Padding.GetLeft():0f),y+(this.Padding!=null?this.Padding.GetTop():0f)));}}
internal sealed partial class CallSiteBinding:FunctionBase,IPathCombiner{private readonly Func<ServiceHub,ResultValue2> factory;private readonly ResultValue innerBinder;internal CallSiteBinding(EvaluationContext2 context,CellReference cell,ResultValue2 target,ResultValue2 innerTarget,StringValue name,Func<ServiceHub,ResultValue2> factory):base(context,cell,name)
{this.factory=factory;this.BoundTarget=target;this.innerBinder=new ResultValue(context,cell,this,innerTarget,name);this.LengthSlot=new ValueWrapper2(NumberValue.Zero,ValueKind2.LengthAttributes);this.PrototypeSlot=new ValueWrapper2(GetInnerBinder(),ValueKind2.PrototypeAttributes);
}public ResultValue GetInnerBinder(){return this.innerBinder;}public override ScriptValue BindCall(ScriptValue thisValue,ScriptValue[] arguments){return BindWithTarget(arguments,this);}public ResultValue2 BindWithTarget(ScriptValue[] arguments
){return BindWithTarget(arguments,this);}ResultValue2 IPathCombiner.Combine(ScriptValue[] arguments,ScriptValue target){return BindWithTarget(arguments,target);}private ScriptValue GetOwnerValue(){ResourceStore store=CompilationHost.GetResourceStore();if(store==null)return ScriptValue.Undefined;BindingRegistry bindings=CompilationHost.Bindings;FunctionBase owner=bindings.TryGetCurrent(out BindingEntry entry)?entry.Owner:null;
// The second argument is 1 when the registry's current entry is owned by this very function, and 0
// otherwise, including when no entry is current. Without a resource store the method returns
// Undefined and never consults the registry.
return(ScriptValue)bindings.GetValue(store.Key,owner==this?1:0);}}
/// <summary>
/// Builds the whole text in one StringBuilder from table strings. Name, title and target pass
/// through SecurityElement.Escape, which turns &lt;, &gt;, &amp;, quotes and apostrophes into
/// entities, and each is left out entirely when null. Numbers pass through XmlConvert.ToString,
/// which formats them independently of the current culture.
/// </summary>
internal sealed class XmlEntryList : List<XmlEntry>{public string ToXml(){StringBuilder stringBuilder=new StringBuilder(StringTable2.GetString2(2122160477));stringBuilder.Append(StringTable2.GetString2(2122160554));foreach(XmlEntry item in this)
{stringBuilder.Append(StringTable2.GetString2(2122160173));if(item.GetName()!=null){stringBuilder.Append(StringTable2.GetString2(2122160134)+SecurityElement.Escape(item.GetName())+StringTable2.GetString2(2122160224));}stringBuilder.Append(StringTable2.GetString2(2122160219)+XmlConvert.ToString(item.GetIndex())+StringTable2.GetString2(2122160313));
// Title is optional like the name, but start is written for every entry, even when it is zero.
if(item.GetTitle()!=null){stringBuilder.Append(StringTable2.GetString2(2122160280)+SecurityElement.Escape(item.GetTitle())+StringTable2.GetString2(2122160261));}stringBuilder.Append(StringTable2.GetString2(2122160371)+XmlConvert.ToString(item.GetStart())+StringTable2.GetString2(2122160361));
// End and level are also unconditional, so every entry carries index, start, end and level.
stringBuilder.Append(StringTable2.GetString2(2122160320)+XmlConvert.ToString(item.GetEnd())+StringTable2.GetString2(2122160945));stringBuilder.Append(StringTable2.GetString2(2122160931)+XmlConvert.ToString(item.GetLevel())+StringTable2.GetString2(2122160922));
// Two fixed pieces close each entry after the optional target, so an empty list yields only the
// opening pieces and the final closing one.
if(item.GetTarget()!=null){stringBuilder.Append(StringTable2.GetString2(2122161010)+SecurityElement.Escape(item.GetTarget())+StringTable2.GetString2(2122160995));}stringBuilder.Append(StringTable2.GetString2(2122160981));stringBuilder.Append(StringTable2.GetString2(2122160974));}
stringBuilder.Append(StringTable2.GetString2(2122161064));return stringBuilder.ToString();}}
/// <summary>
/// ReadFields and WriteFields cover 28 bytes: an int32 id, a uint32 flags value, nine int16 counts,
/// one flag byte and one reserved byte. The items array is not part of that form. Reading only
/// sizes it from the flag byte and leaves every slot null, and writing ignores it.
/// </summary>
internal sealed class PersistedRecord:RecordBase
{private int recordId;private uint flags;private short[] counts;private bool hasSingle;private bool isEnabled;private bool isHidden;private byte reserved;private
 LevelFormat[] items;public bool GetIsEnabled(){return this.isEnabled;}public void SetIsEnabled(bool value){isEnabled=value;}public LevelFormat[] GetItems(){return items;}public void SetItems(LevelFormat[] value){items=value;
}public int GetRecordId(){return recordId;}public void SetRecordId(int value){recordId=value;}public uint GetFlags(){return flags;}public void SetFlags(uint value){flags=value;
}public short[] GetCounts(){return counts;}public void SetCounts(short[] value){counts=value;}public bool GetHasSingle(){return this.hasSingle;}public void SetHasSingle(bool value){hasSingle=value;
}public bool GetIsHidden(){return this.isHidden;}public void SetIsHidden(bool value){isHidden=value;}protected override void ReadFields(BinaryReader reader){recordId=reader.ReadInt32();
// Counts are always read as nine values. Of the flag byte, only bit values 1 (single item), 4
// (enabled) and 16 (hidden) are kept. Example: byte 0x15 is 1 + 4 + 16, so all three flags are
// true and items gets one slot. Byte 0x04 gives nine slots with only enabled set.
flags=reader.ReadUInt32();counts=new short[9];for(int i=0;i<counts.Length;i++){counts[i]=reader.ReadInt16();}byte b=reader.ReadByte();hasSingle=(b&1)==1;if(hasSingle){items=new LevelFormat[1];
}else{items=new LevelFormat[9];}isEnabled=(b&4)==4;isHidden=(b&0x10)==16;reserved=reader.ReadByte();}protected override void WriteFields(BinaryWriter writer){writer.Write(recordId);
// Counts are written at whatever length the array has, so only a nine-entry array stays readable
// by ReadFields, and a null array throws here. The flag byte is rebuilt from the three booleans,
// so other bits present at read time are dropped; enabled alone writes 4.
writer.Write(flags);short[] array=counts;foreach(short val in array){writer.Write(val);}writer.Write((byte)((hasSingle?1:0)| (isEnabled ? 4 : 0) | (isHidden ? 16 : 0)));
// The reserved byte round-trips unchanged from ReadFields, and is 0 for a record that was never
// read.
writer.Write(reserved);}}
/// <summary>
/// offset holds the total length of every section added before currentSection, because AddSection
/// adds the outgoing section's length before switching. Example: adding sections of length 5, 3 and
/// 4 leaves offset at 0, then 5, then 8. A null section throws before any state changes.
/// </summary>
internal class SegmentChain{private List<TextSection> sections;private int offset;protected TextSection currentSection;public SegmentChain(){this.sections=new List<TextSection>();}public virtual void AddSection(TextSection
 section){if(section==null)throw new NullReferenceException(StringTable2.GetString2(2121169120));if(this.currentSection!=null){this.offset+=this.currentSection.GetLength();}this.currentSection=section;
// The end index is the absolute position of the current section's last character, offset + length
// - 1. With offset 5 and length 3 it is 7, and a zero-length section gives offset - 1. AddSection
// must run first, since currentSection starts null.
this.sections.Add(this.currentSection);}public virtual void ApplyCurrentSection(GlyphLayout layout){this.currentSection.Apply(layout);layout.SetEndIndex(this.offset+this.currentSection.GetLength()-1);
// ApplyLabel, OnReset and ApplyCulture do nothing here and are left for subclasses to override.
// Section numbers in the lookups that follow are 1-based: number 1 reads sections[0]. Zero, a
// negative number or a number above GetSectionCount throws ArgumentOutOfRangeException.
layout.SetSection(this.currentSection);}public virtual void ApplyLabel(IHasLabel label){}public virtual void OnReset(){}public TextSection GetCurrentSection(){return
 this.currentSection;}public int GetSectionCount(){return this.sections.Count;}public int GetSectionLength(int sectionNumber){return this.sections[sectionNumber - 1].GetLength();}public GlyphLayout GetSectionEntry(int sectionNumber,int entryIndex
){return this.sections[sectionNumber - 1].GetEntry(entryIndex);}public virtual void ApplyCulture(CultureInfo culture){}}
/// <summary>
/// BuildEntries returns a new 100-entry array on each call, in ascending code order from 1315 to
/// 1568, each entry keyed by a single code or a CodeRange. Linked entries carry the codes they
/// point to. The even codes 1316 through 1326 link to the code just above, and 1329 through 1366
/// link to the code 48 higher, inside the 1377–1414 range entry. 1415 links to both 1381 and 1410.
/// </summary>
internal sealed class AttributeTable : CodeTableBase<AttributeTable>
{protected override AttributeEntry[] BuildEntries(){return new AttributeEntry[100]{
new AttributeEntry(new SingleCode(1315), AttributeKind.Plain), new AttributeEntry(new SingleCode(1316), AttributeKind.Linked, new int[1]{1317}), new AttributeEntry(new SingleCode(1317), AttributeKind.Plain), new AttributeEntry(new SingleCode(1318), AttributeKind.Linked, new int[1]{1319}), new AttributeEntry(new SingleCode(1319), AttributeKind.Plain),
new AttributeEntry(new SingleCode(1320), AttributeKind.Linked, new int[1]{1321}), new AttributeEntry(new SingleCode(1321), AttributeKind.Plain), new AttributeEntry(new SingleCode(1322), AttributeKind.Linked, new int[1]{1323}), new AttributeEntry(new SingleCode(1323), AttributeKind.Plain), new AttributeEntry(new SingleCode(1324), AttributeKind.Linked, new int[1]{1325}),
new AttributeEntry(new SingleCode(1325), AttributeKind.Plain), new AttributeEntry(new SingleCode(1326), AttributeKind.Linked, new int[1]{1327}), new AttributeEntry(new SingleCode(1327), AttributeKind.Plain), new AttributeEntry(new SingleCode(1328), AttributeKind.Grouped), new AttributeEntry(new SingleCode(1329), AttributeKind.Linked, new int[1]{1377}),
new AttributeEntry(new SingleCode(1330), AttributeKind.Linked, new int[1]{1378}), new AttributeEntry(new SingleCode(1331), AttributeKind.Linked, new int[1]{1379}), new AttributeEntry(new SingleCode(1332), AttributeKind.Linked, new int[1]{1380}), new AttributeEntry(new SingleCode(1333), AttributeKind.Linked, new int[1]{1381}), new AttributeEntry(new SingleCode(1334), AttributeKind.Linked, new int[1]{1382}),
new AttributeEntry(new SingleCode(1335), AttributeKind.Linked, new int[1]{1383}), new AttributeEntry(new SingleCode(1336), AttributeKind.Linked, new int[1]{1384}), new AttributeEntry(new SingleCode(1337), AttributeKind.Linked, new int[1]{1385}), new AttributeEntry(new SingleCode(1338), AttributeKind.Linked, new int[1]{1386}), new AttributeEntry(new SingleCode(1339), AttributeKind.Linked, new int[1]{1387}),
new AttributeEntry(new SingleCode(1340), AttributeKind.Linked, new int[1]{1388}), new AttributeEntry(new SingleCode(1341), AttributeKind.Linked, new int[1]{1389}), new AttributeEntry(new SingleCode(1342), AttributeKind.Linked, new int[1]{1390}), new AttributeEntry(new SingleCode(1343), AttributeKind.Linked, new int[1]{1391}), new AttributeEntry(new SingleCode(1344), AttributeKind.Linked, new int[1]{1392}),
new AttributeEntry(new SingleCode(1345), AttributeKind.Linked, new int[1]{1393}), new AttributeEntry(new SingleCode(1346), AttributeKind.Linked, new int[1]{1394}), new AttributeEntry(new SingleCode(1347), AttributeKind.Linked, new int[1]{1395}), new AttributeEntry(new SingleCode(1348), AttributeKind.Linked, new int[1]{1396}), new AttributeEntry(new SingleCode(1349), AttributeKind.Linked, new int[1]{1397}),
new AttributeEntry(new SingleCode(1350), AttributeKind.Linked, new int[1]{1398}), new AttributeEntry(new SingleCode(1351), AttributeKind.Linked, new int[1]{1399}), new AttributeEntry(new SingleCode(1352), AttributeKind.Linked, new int[1]{1400}), new AttributeEntry(new SingleCode(1353), AttributeKind.Linked, new int[1]{1401}), new AttributeEntry(new SingleCode(1354), AttributeKind.Linked, new int[1]{1402}),
new AttributeEntry(new SingleCode(1355), AttributeKind.Linked, new int[1]{1403}), new AttributeEntry(new SingleCode(1356), AttributeKind.Linked, new int[1]{1404}), new AttributeEntry(new SingleCode(1357), AttributeKind.Linked, new int[1]{1405}), new AttributeEntry(new SingleCode(1358), AttributeKind.Linked, new int[1]{1406}), new AttributeEntry(new SingleCode(1359), AttributeKind.Linked, new int[1]{1407}),
new AttributeEntry(new SingleCode(1360), AttributeKind.Linked, new int[1]{1408}), new AttributeEntry(new SingleCode(1361), AttributeKind.Linked, new int[1]{1409}), new AttributeEntry(new SingleCode(1362), AttributeKind.Linked, new int[1]{1410}), new AttributeEntry(new SingleCode(1363), AttributeKind.Linked, new int[1]{1411}), new AttributeEntry(new SingleCode(1364), AttributeKind.Linked, new int[1]{1412}),
new AttributeEntry(new SingleCode(1365), AttributeKind.Linked, new int[1]{1413}), new AttributeEntry(new SingleCode(1366), AttributeKind.Linked, new int[1]{1414}), new AttributeEntry(new CodeRange(1367, 1368), AttributeKind.Grouped), new AttributeEntry(new SingleCode(1369), AttributeKind.Plain), new AttributeEntry(new CodeRange(1370, 1375), AttributeKind.Plain, AttributeScope.Default),
new AttributeEntry(new SingleCode(1376), AttributeKind.Grouped), new AttributeEntry(new CodeRange(1377, 1414), AttributeKind.Plain), new AttributeEntry(new SingleCode(1415), AttributeKind.Linked, new int[2]{1381, 1410}), new AttributeEntry(new SingleCode(1416), AttributeKind.Grouped), new AttributeEntry(new SingleCode(1417), AttributeKind.Plain, AttributeScope.Default),
new AttributeEntry(new SingleCode(1418), AttributeKind.Plain, AttributeScope.Default), new AttributeEntry(new CodeRange(1419, 1420), AttributeKind.Grouped), new AttributeEntry(new CodeRange(1421, 1422), AttributeKind.Plain, AttributeScope.Default), new AttributeEntry(new SingleCode(1423), AttributeKind.Plain, AttributeScope.Default), new AttributeEntry(new SingleCode(1424), AttributeKind.Grouped),
new AttributeEntry(new CodeRange(1425, 1441), AttributeKind.Plain), new AttributeEntry(new SingleCode(1442), AttributeKind.Plain), new AttributeEntry(new CodeRange(1443, 1455), AttributeKind.Plain), new AttributeEntry(new CodeRange(1456, 1465), AttributeKind.Plain), new AttributeEntry(new SingleCode(1466), AttributeKind.Plain),
new AttributeEntry(new CodeRange(1467, 1469), AttributeKind.Plain), new AttributeEntry(new SingleCode(1470), AttributeKind.Plain, AttributeScope.Default), new AttributeEntry(new SingleCode(1471), AttributeKind.Plain), new AttributeEntry(new SingleCode(1472), AttributeKind.Plain, AttributeScope.Default), new AttributeEntry(new CodeRange(1473, 1474), AttributeKind.Plain),
new AttributeEntry(new SingleCode(1475), AttributeKind.Plain, AttributeScope.Default), new AttributeEntry(new SingleCode(1476), AttributeKind.Plain), new AttributeEntry(new SingleCode(1477), AttributeKind.Plain), new AttributeEntry(new SingleCode(1478), AttributeKind.Plain, AttributeScope.Default), new AttributeEntry(new SingleCode(1479), AttributeKind.Plain),
new AttributeEntry(new CodeRange(1480, 1487), AttributeKind.Grouped), new AttributeEntry(new CodeRange(1488, 1514), AttributeKind.Plain), new AttributeEntry(new CodeRange(1515, 1519), AttributeKind.Grouped), new AttributeEntry(new CodeRange(1520, 1524), AttributeKind.Plain), new AttributeEntry(new CodeRange(1525, 1535), AttributeKind.Grouped),
new AttributeEntry(new CodeRange(1536, 1539), AttributeKind.Grouped), new AttributeEntry(new SingleCode(1540), AttributeKind.Grouped), new AttributeEntry(new SingleCode(1541), AttributeKind.Grouped), new AttributeEntry(new CodeRange(1542, 1546), AttributeKind.Plain, AttributeScope.Default), new AttributeEntry(new SingleCode(1547), AttributeKind.Plain, AttributeScope.Default),
new AttributeEntry(new SingleCode(1548), AttributeKind.Plain, AttributeScope.Default), new AttributeEntry(new CodeRange(1549, 1551), AttributeKind.Plain, AttributeScope.Default), new AttributeEntry(new CodeRange(1552, 1557), AttributeKind.Plain), new AttributeEntry(new CodeRange(1558, 1562), AttributeKind.Plain), new AttributeEntry(new SingleCode(1563), AttributeKind.Plain, AttributeScope.Default),
new AttributeEntry(new SingleCode(1564), AttributeKind.Grouped), new AttributeEntry(new SingleCode(1565), AttributeKind.Grouped), new AttributeEntry(new SingleCode(1566), AttributeKind.Plain, AttributeScope.Default), new AttributeEntry(new SingleCode(1567), AttributeKind.Plain, AttributeScope.Default), new AttributeEntry(new SingleCode(1568), AttributeKind.Plain)};}}
