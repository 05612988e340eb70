/*
 * Turns style, layout and table data into keyed properties, and re-encodes outline data into three
 * byte streams. CacheWriter is stateless: each static method reads a StyleSpec, layer, vector or
 * small value and stores the result on a LayoutBox7 through SetProperty under a TypeRegistry5
 * slot, usually skipping zero, null or empty results. HeaderBuilder keeps state across calls:
 * EncodeTableEntries walks every entry of an offset table, cuts each fragment from a block source
 * and appends its encoding to the main, list and extra buffers, which GetMainBytes, GetListBytes
 * and GetExtraBytes copy out afterwards.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Style indices map to fixed slots in every method here: sizes for 0, 1, 2 and 3 go to Slot21,
/// Slot22, Slot19 and Slot20, and kind keys go to Slot17, Slot18, Slot15 and Slot16.
/// EmitCountProperties stores only positive sizes, and only indices 2 and 3 honour the caller's
/// include flags; 0 and 1 always pass false.
/// </summary>
internal sealed class CacheWriter
{public static void EmitCountProperties(LayoutBox7 box,StyleSpec style,bool includeTwo,bool includeThree,Argument2 argument){var size=style.GetSizedValue(2,includeTwo,argument);if ((size>0)){box.SetProperty(TypeRegistry5.Slot19,size);
}size=style.GetSizedValue(3,includeThree,argument);
if ((size>0)){box.SetProperty(TypeRegistry5.Slot20,size);
}size=style.GetSizedValue(0,false,argument);
if ((size>0)){box.SetProperty(TypeRegistry5.Slot21,size);
}size=style.GetSizedValue(1,false,argument);
if ((size>0)){box.SetProperty(TypeRegistry5.Slot22,size);
}EmitKindKey(box,style,includeTwo,2,TextStyleKey.KindNone,TypeRegistry5.Slot15);
EmitKindKey(box,style,includeThree,3,TextStyleKey.KindNone,TypeRegistry5.Slot16);
EmitKindKey(box,style,false,0,TextStyleKey.KindNone,TypeRegistry5.Slot17);
EmitKindKey(box,style,false,1,TextStyleKey.KindNone,TypeRegistry5.Slot18);
}private static void EmitKindKey(LayoutBox7 box,StyleSpec style,bool include,int index,int kind,int key){
// A key is emitted only when the kind value is strictly positive; a zero or negative value leaves
// the slot untouched.
var value=style.GetKindValue(index,include);
if ((value>0)){box.SetProperty(key,new TextStyleKey(style.GetKind(index),value,style.GetColor(index),kind,style.GetBinding(index),0,0));
}}public static void EmitPrimaryProperties(LayoutBox7 box,StyleSpec style,Argument2 argument){var entry=CreateKindKey(style,0);
// Uses CreateKindKey, so a key is stored even when the value is zero, as long as the index has a
// binding. After the four keys it stores all four sizes with the include flags off.
if ((entry!=null)){box.SetProperty(TypeRegistry5.Slot17,entry);
}entry=CreateKindKey(style,1);
if ((entry!=null)){box.SetProperty(TypeRegistry5.Slot18,entry);
}entry=CreateKindKey(style,2);
if ((entry!=null)){box.SetProperty(TypeRegistry5.Slot15,entry);
}entry=CreateKindKey(style,3);
if ((entry!=null)){box.SetProperty(TypeRegistry5.Slot16,entry);
}EmitLevelProperties(box,style,argument);
}public static void EmitPrimaryPropertiesUnlessFlagged(LayoutBox7 box,StyleSpec style,bool skipZero,bool skipOne,bool skipTwo,bool skipThree,Argument2 argument){var entry=CreateKindKey(style,0);
// Same construction as EmitPrimaryProperties, but each skip flag suppresses its slot, and no level
// sizes are emitted afterwards.
if ((entry!=null)){if (!skipZero){box.SetProperty(TypeRegistry5.Slot17,entry);
}}
entry=CreateKindKey(style,1);
if ((entry!=null)){if (!skipOne){box.SetProperty(TypeRegistry5.Slot18,entry);
}}
entry=CreateKindKey(style,2);
if ((entry!=null)){if (!skipTwo){box.SetProperty(TypeRegistry5.Slot15,entry);
}}
entry=CreateKindKey(style,3);
if (((entry!=null)&&!skipThree)){box.SetProperty(TypeRegistry5.Slot16,entry);
}}
/// <summary>
/// Despite the name, this removes the property under key; a null box is ignored.
/// </summary>
public static void EmitRawInt(LayoutBox7 box,int key){if ((box!=null)){box.RemoveProperty(key);
}}
/// <summary>
/// Nothing is stored when the count is zero or negative.
/// </summary>
public static void EmitListInfo(LayoutBox7 box,ColorSpaceKey key,Argument2 argument){if ((key.GetCount()>0)){var entry=new StyleKey4(key.GetIndex(),key.GetCount(),key.GetColor());
box.SetProperty(TypeRegistry5.Slot44,entry);
}}
/// <summary>
/// Flags must hold at least four elements, one per layer in argument order; true selects KindRight
/// and false selects KindLeft. A layer whose component size is zero produces no key.
/// </summary>
public static void EmitPiaProperties(LayoutBox7 box,StyleSpec.StyleLayer first,StyleSpec.StyleLayer second,StyleSpec.StyleLayer third,StyleSpec.StyleLayer fourth,bool[]flags){var entry=CreateLayerKey(first,flags[0]);
if ((entry!=null)){box.SetProperty(TypeRegistry5.Slot17,entry);
}entry=CreateLayerKey(second,flags[1]);
if ((entry!=null)){box.SetProperty(TypeRegistry5.Slot18,entry);
}entry=CreateLayerKey(third,flags[2]);
if ((entry!=null)){box.SetProperty(TypeRegistry5.Slot15,entry);
}entry=CreateLayerKey(fourth,flags[3]);
if ((entry!=null)){box.SetProperty(TypeRegistry5.Slot16,entry);
}}
/// <summary>
/// Passes every include flag as false.
/// </summary>
private static void EmitLevelProperties(LayoutBox7 box,StyleSpec style,Argument2 argument){EmitLevelProperties(box,style,false,false,false,false,argument);
}public static void EmitLevelProperties(LayoutBox7 box,StyleSpec style,bool includeZero,bool includeOne,bool includeTwo,bool includeThree,Argument2 argument){var size=style.GetSizedValue(0,includeZero,argument);
// Any non-zero size is stored, negatives included, while EmitCountProperties keeps only positive
// ones.
if ((size!=0)){box.SetProperty(TypeRegistry5.Slot21,size);
}size=style.GetSizedValue(1,includeOne,argument);
if ((size!=0)){box.SetProperty(TypeRegistry5.Slot22,size);
}size=style.GetSizedValue(2,includeTwo,argument);
if ((size!=0)){box.SetProperty(TypeRegistry5.Slot19,size);
}size=style.GetSizedValue(3,includeThree,argument);
if ((size!=0)){box.SetProperty(TypeRegistry5.Slot20,size);
}
}
/// <summary>
/// Null means the index has neither a value nor a binding. Callers test for null and leave the slot
/// unset.
/// </summary>
private static TextStyleKey CreateKindKey(StyleSpec style,int index){var value=style.GetKindValue(index,false);
if (((value!=0)||(style.GetBinding(index)!=null))){return new TextStyleKey(style.GetKind(index),value,style.GetColor(index),TextStyleKey.KindNone,style.GetBinding(index),style.GetLayer(index).Order,style.GetLayer(index).Priority);
}return null;
}private static TextStyleKey CreateLayerKey(StyleSpec.StyleLayer layer,bool right){
var size=layer.GetComponentSize();
if ((size!=0)){return new TextStyleKey(layer.GetKind(),size,layer.GetTint(),right?TextStyleKey.KindRight:TextStyleKey.KindLeft,layer.Binding,0,0);
}return null;
}public static void EmitNumberingWithOffsets(LayoutBox7 box,StyleSpec style,Argument2 argument,int widthOffset,int heightOffset,int availableWidth,int availableHeight){
// When nothing is visible the slot keeps its previous value rather than being cleared.
if (!style.HasVisibleContent())
{return;
}TypeRegistry5.ItemOptions options=new TypeRegistry5.ItemOptions();options.SetTint(style.FillColor);
options.isVisible=style.IsBold;options.SetPicture(style.GetFill());
if ((style.GetLayout()!=null)){options.SetLabel(style.SourceName);
options.SetDataSource(style.GetLayout());
options.SetKind(style.Size);
// Width is recomputed only for size kinds 96 and 114, and only when the box has a positive width;
// other kinds keep the default width.
if ((style.Leading!=null)){if ((options.GetKind()==96)||(options.GetKind()==114)){
// The value passed to Leading is the space left after the layout frame. For example,
// availableWidth 200 with a frame width of 120 passes 80 under tag 9, and the slot result is added
// to widthOffset.
if ((box.GetWidth()>0)){var widthArgument=new ChainLink2(argument,9,availableWidth-options.GetDataSource().GetFrame().GetWidth());
options.SetWidth(widthOffset+((ITimingValues)style.Leading).GetSlot(widthArgument));
}}}
if ((style.Trailing!=null)){if ((options.GetKind()==96)||(options.GetKind()==113)){
if ((box.GetHeight()>0)){var heightArgument=new ChainLink2(argument,10,availableHeight-options.GetDataSource().GetFrame().GetHeight());
options.SetOffset(heightOffset+((ITimingValues)style.Trailing).GetSlot(heightArgument));
}}}
}box.SetProperty(TypeRegistry5.Slot9,options);
}public static void EmitNumbering(LayoutBox7 box,StyleSpec style,Argument2 argument){
// Without visible content no options object is created and Slot9 is not written.
if (!style.HasVisibleContent())
{return;
}TypeRegistry5.ItemOptions options=new TypeRegistry5.ItemOptions();options.SetTint(style.FillColor);
// Unlike EmitNumberingWithOffsets, this also copies the lock, selection, anchor, pivot and border
// state into the options.
options.isVisible=style.IsBold;options.SetPicture(style.GetFill());options.Assign(style.IsLocked(),style.IsSelected(),style.GetAnchor(),style.GetPivot(),style.HasBorder());
if ((style.GetLayout()!=null)){options.SetLabel(style.SourceName);
if (style.HasText()){options.SetSourceText(style.GetText());
}options.SetDataSource(style.GetLayout());
options.SetKind(style.Size);
if (((style.Leading!=null)&&(box.GetWidth()>0))){
// Free width counts the box width plus the sized kind-two and kind-three values, minus the frame
// width. For example, 100 + 10 + 5 − 40 passes 75 under tag 9. The result is not offset.
var totalWidth=box.GetWidth()+style.SizedKindTwo(false,argument)+style.SizedKindThree(false,argument);
var usedWidth=options.GetDataSource().GetFrame().GetWidth();var freeWidth=totalWidth-usedWidth;
var widthArgument=new ChainLink2(argument,9,freeWidth);var width=((ITimingValues)style.Leading).GetSlot(widthArgument);
options.SetWidth(width);
}if (((style.Trailing!=null)&&(box.GetHeight()>0))){
// Height is built the same way from kind zero and kind one. Tag 10 separates it from the width
// call.
var totalHeight=box.GetHeight()+style.SizedKindZero(false,argument)+style.SizedKindOne(false,argument);
var usedHeight=options.GetDataSource().GetFrame().GetHeight();var freeHeight=totalHeight-usedHeight;
var heightArgument=new ChainLink2(argument,10,freeHeight);var offset=((ITimingValues)style.Trailing).GetSlot(heightArgument);
options.SetOffset(offset);
}}box.SetProperty(TypeRegistry5.Slot9,options);
}public static void EmitDeltaIndents(LayoutBox7 box,StyleSpec style,int first,int second,Argument2 argument){if ((first!=0)){box.SetProperty(TypeRegistry5.Slot27,first);
}var firstDelta=first-style.CountKindTwo(false)-style.SizedKindTwo(false,argument);if ((firstDelta!=0)){box.SetProperty(TypeRegistry5.Slot23,firstDelta);
}if ((second!=0)){box.SetProperty(TypeRegistry5.Slot28,second);
}var secondDelta=second-style.CountKindThree(false)-style.SizedKindThree(false,argument);if ((secondDelta!=0)){box.SetProperty(TypeRegistry5.Slot24,secondDelta);
}}
/// <summary>
/// EmitDeltaIndents stores the raw values in Slot27 and Slot28 and the deltas in Slot23 and Slot24,
/// each only when non-zero. Each delta subtracts the count and sized value of kind two or kind
/// three. For example, first 50 with count 10 and sized 15 gives 25. Here both raw values are read
/// from the range's Color and Border slots.
/// </summary>
public static void EmitIndentsFromRange(LayoutBox7 box,StyleSpec style,DocumentMetadata range,Argument2 argument){var first=((ITimingValues)range.Color).GetSlot(argument);var second=((ITimingValues)range.Border).GetSlot(argument);
// The same argument is used both to read the range and to size the style.
EmitDeltaIndents(box,style,first,second,argument);
}public static int ComputeScaledValue(double factor,IntVector3 vector){if ((vector==null)){return 0;
}var result=vector.GetY();if ((factor>0)){result+=(int)(factor*vector.ZMinusY());
}else{result+=(int)(factor*vector.YMinusX());
}return result;
}public static void EmitScaledValues(LayoutBox7 box,double factor,IntVector3 first,IntVector3 second){EmitScaledValue(box,TypeRegistry5.Slot29,first,factor);
// ComputeScaledValue returns 0 for a null vector. Otherwise it starts from Y and adds factor × (Z
// − Y) when the factor is positive, or factor × (Y − X) when it is not, truncated toward zero.
// With X 0, Y 10 and Z 30, factor 0.5 gives 20 and factor −0.5 gives 5. A zero result leaves the
// slot unset.
EmitScaledValue(box,TypeRegistry5.Slot30,second,factor);
}private static void EmitScaledValue(LayoutBox7 box,int key,IntVector3 vector,double factor){var value=ComputeScaledValue(factor,vector);if ((value!=0)){box.SetProperty(key,value);
}}
public static void EmitReserved(LayoutBox7 box,int first,int second){
}public static void EmitColorProperties(LayoutBox7 box,GlyphMetrics metrics){box.SetProperty(TypeRegistry5.Slot3,metrics.GetFontSpec());box.SetProperty(TypeRegistry5.Slot4,metrics.GetSize());
}public static void EmitBorderProperties(LayoutBox7 box,CellBorders borders){if ((borders==null)){return;
}if (borders.HasPrimary()){box.SetProperty(TypeRegistry5.Slot10,true);box.SetProperty(TypeRegistry5.Slot34,borders.PrimaryColor());
}if (borders.HasSecondary()){box.SetProperty(TypeRegistry5.Slot11,true);box.SetProperty(TypeRegistry5.Slot35,borders.SecondaryColor());
}if (borders.HasTertiary()){box.SetProperty(TypeRegistry5.Slot12,true);box.SetProperty(TypeRegistry5.Slot36,borders.TertiaryColor());
}if (borders.HasQuaternary()){box.SetProperty(TypeRegistry5.Slot33,true);
}}
/// <summary>
/// Borders set a boolean flag and a colour for each present edge, with the fourth edge setting only
/// its flag. The scope here is stored as given, and null is ignored.
/// </summary>
public static void EmitImageProperty(LayoutBox7 box,ElementScope scope){
if ((scope==null)){return;
}box.SetProperty(TypeRegistry5.Slot37,scope);
}public static void EmitStringProperty(LayoutBox7 box,string text){
// Null and zero-length text are both skipped. EmitNonEmptyString applies the same test but writes
// Slot54 instead of Slot8.
if (((text==null)||(text.Length<=0))){return;
}box.SetProperty(TypeRegistry5.Slot8,text);
}public static void EmitNonEmptyString(LayoutBox7 box,string text){if (string.IsNullOrEmpty(text)){return;
}box.SetProperty(TypeRegistry5.Slot54,text);
}public static void EmitExpressionProperty(LayoutBox7 box,ITimingValues values){if ((values==null)){return;
}box.SetProperty(TypeRegistry5.Slot43,values);
}public static void EmitListData(LayoutBox7 box,RecordList2 records){var source=new ItemSource2(records);box.SetProperty(TypeRegistry5.Slot55,source);
}public static void EmitTableData(LayoutBox7 box,HandlePair pair){if ((pair==null)){return;
}var endpoints=new EndpointPair2(pair);box.SetProperty(TypeRegistry5.Slot56,endpoints);
}public static void EmitCharacterCode(LayoutBox7 box,int code){if ((code==95)){return;
}box.SetProperty(TypeRegistry5.Slot46,code);
}public static void EmitTextRunCode(LayoutBox7 box,Value2 value){if (((value==null)||(value.GetCount()==95))){return;
}box.SetProperty(TypeRegistry5.Slot46,value.GetCount());
}public static void EmitFormulaProperty(LayoutBox7 box,ITimingValues values){if ((values==null)){return;
}box.SetProperty(TypeRegistry5.Slot47,values);
}public static void EmitWidthProperty(LayoutBox7 box,int width){box.SetProperty(TypeRegistry5.Slot48,width);
}public static void EmitHeightProperty(LayoutBox7 box,int height){box.SetProperty(TypeRegistry5.Slot49,height);
}public static void EmitMarginLeft(LayoutBox7 box,Value2 value){if (((value==null)||(value.GetCount()!=149))){return;
}box.SetProperty(TypeRegistry5.Slot50,PropertyId.PR_MARGIN_LEFT);
}public static void EmitMarginLeftAlternate(LayoutBox7 box,Value2 value){if (((value==null)||(value.GetCount()!=149))){return;
}box.SetProperty(TypeRegistry5.Slot51,PropertyId.PR_MARGIN_LEFT);
}public static void EmitAbsoluteValue(LayoutBox7 box,int value){if ((value==0)){return;
}box.SetProperty(TypeRegistry5.Slot45,new EnumValue(value));
}
}
/// <summary>
/// The three buffers collect separate parts of the encoded output for every glyph passed in, so the
/// order of calls decides the byte layout.
/// </summary>
internal sealed class HeaderBuilder
{private readonly bool splitInstructions;
/// <summary>
/// Receives contour counts, point counts, flag bytes, coordinates, composite records and
/// instruction lengths.
/// </summary>
private readonly System.IO.StreamWriter mainWriter;
/// <summary>
/// Receives only the values parsed from leading push instructions when instructions are split.
/// </summary>
private readonly System.IO.StreamWriter listWriter;
/// <summary>
/// Receives the raw instruction bytes that were not turned into push values.
/// </summary>
private readonly System.IO.StreamWriter extraWriter;public HeaderBuilder(bool split){splitInstructions=split;
// AutoFlush is set, but every write in this class goes straight to BaseStream as bytes, so the
// text encoder is never used.
mainWriter=new System.IO.StreamWriter(new System.IO.MemoryStream());
mainWriter.AutoFlush=true;
listWriter=new System.IO.StreamWriter(new System.IO.MemoryStream());
listWriter.AutoFlush=true;
extraWriter=new System.IO.StreamWriter(new System.IO.MemoryStream());
extraWriter.AutoFlush=true;
}public void EncodeTableEntries(FontTable table){var offsets=(SparseOffsetTable)table.FindEntry(FontTableTags.LocaTag);var count=offsets.GetMaxIndex();
var source=(BlockSource)table.FindEntry(FontTableTags.GlyfTag);
for(int index=0;index<count;index++){int offset=offsets.GetOffset(index);var size=offsets.GetSize(index);
// Each fragment is cut from the block source at the offset and size recorded for that index.
var block=source.CreateFragment(offset,size);
EncodeGlyph(block);
}}private void EncodeGlyph(ProfileBlock block){
try{if ((block==null)||(block.GetDataLength()==0)){WriteShort(0);
return;
}if (block is SingleBlock){var simple=(SingleBlock)block;EncodeSimpleGlyph(simple);
return;
}if (block is CompositeGlyph){EncodeCompositeGlyph((CompositeGlyph)block);
return;
}}catch(System.IO.IOException exception){throw new System.Exception(StringDecoder2.GetString(1580486144),exception);
}}
/// <summary>
/// In the unsplit form the main stream gets a zero value count and then the byte length, and the
/// whole bytecode goes to the extra stream.
/// </summary>
private void EncodeInstructions(ProfileBlock block){if (splitInstructions){EncodeInstructionsSplit(block);
return;
}var length=block.ComputeLength();WriteUnsigned255(mainWriter,0);
WriteUnsigned255(mainWriter,length);
if ((length>0)){var source=block.GetSource();
source.Write(extraWriter);
}}
private void EncodeSimpleGlyph(SingleBlock glyph){int contour,point,index;
// The count is written as a big-endian short, followed by one variable-length point count per
// contour.
int contourCount=glyph.GetBaseOffset();
WriteShort(contourCount);
for(index=0;index<contourCount;index++){WriteUnsigned255(mainWriter,glyph.GetContourPointCount(index)-(index==0?1:0));
}var coordinates=new System.IO.StreamWriter(new System.IO.MemoryStream());
coordinates.AutoFlush=true;
// Points are stored as deltas from the previous point, carried across contour boundaries and
// starting from the origin.
int lastX=0;int lastY=0;
for(contour=0;contour<contourCount;contour++){int pointCount=glyph.GetContourPointCount(contour);
for(point=0;point<pointCount;point++){int x=glyph.GetPointX(contour,point);int y=glyph.GetPointY(contour,point);
WriteTriplet(coordinates,glyph.IsOnCurve(contour,point),x-lastX,y-lastY);
lastX=x;lastY=y;
}}var bytes=((System.IO.MemoryStream)coordinates.BaseStream).ToArray();
mainWriter.BaseStream.Write(bytes,0,bytes.Length);
// Instructions are encoded only when the glyph has at least one contour.
if ((contourCount>0)){EncodeInstructions(glyph);
}}
private void EncodeCompositeGlyph(CompositeGlyph glyph){bool hasInstructions=false;
// A count of −1 (bytes 0xFF 0xFF) marks a composite record, followed by four header shorts.
WriteShort(-1);
WriteShort(glyph.ReadValue2());
WriteShort(glyph.ReadValue4());
WriteShort(glyph.ReadValue6());
WriteShort(glyph.ReadValue8());
for(int index=0;index<glyph.GetComponentCount();index++){int flags=glyph.GetFlags(index);
WriteShort(flags);
// Only the last component's flags decide whether instructions follow.
hasInstructions=(flags&CompositeGlyph.FlagInstructions)!=0;
WriteShort(glyph.GetGlyphIndex(index));
// Without the word-argument flag each argument is truncated to one byte; with it, each is written
// as a two-byte short.
if ((flags&CompositeGlyph.FlagWordArgs)==0){mainWriter.BaseStream.WriteByte((byte)glyph.GetArgument1(index));
mainWriter.BaseStream.WriteByte((byte)glyph.GetArgument2(index));
}else{WriteShort(glyph.GetArgument1(index));
WriteShort(glyph.GetArgument2(index));
}if ((glyph.GetScaleLength(index)!=0)){try{var scale=glyph.GetScaleData(index);
mainWriter.BaseStream.Write(scale,0,scale.Length);
}catch(System.IO.IOException){}}}if (hasInstructions){EncodeInstructions(glyph);
}}
/// <summary>
/// Writes the low 16 bits big-endian. For example, −1 becomes 0xFF 0xFF.
/// </summary>
private void WriteShort(int value){mainWriter.BaseStream.WriteByte((byte)(value>>8));
mainWriter.BaseStream.WriteByte((byte)value);
}private static void WriteUnsigned255(System.IO.StreamWriter writer,int value){
// Negative input throws, so callers must pass counts and lengths of zero or more.
if (value<0){throw new System.InvalidOperationException();
}if (value<253){writer.BaseStream.WriteByte((byte)value);
}else if (value<506){writer.BaseStream.WriteByte(255);
writer.BaseStream.WriteByte((byte)(value-253));
}else if (value<762){writer.BaseStream.WriteByte(254);
writer.BaseStream.WriteByte((byte)(value-506));
}else{writer.BaseStream.WriteByte(253);
writer.BaseStream.WriteByte((byte)(value>>8));
writer.BaseStream.WriteByte((byte)value);
}}
private static void WriteSigned255(System.IO.StreamWriter writer,int value){int magnitude=System.Math.Abs(value);
// A negative value gets a 250 prefix before its magnitude. The magnitude uses the same bands
// shifted to 250, 500 and 756, so −300 becomes 250, 255, 50.
if (value<0){writer.BaseStream.WriteByte(250);
}if (magnitude<250){writer.BaseStream.WriteByte((byte)(magnitude));
}else if (magnitude<500){writer.BaseStream.WriteByte(255);
writer.BaseStream.WriteByte((byte)(magnitude-250));
}else if (magnitude<756){writer.BaseStream.WriteByte(254);
writer.BaseStream.WriteByte((byte)(magnitude-500));
}else{writer.BaseStream.WriteByte(253);
writer.BaseStream.WriteByte((byte)(magnitude>>8));
writer.BaseStream.WriteByte((byte)magnitude);
}}
/// <summary>
/// Each point writes one flag byte to the main stream and one to four coordinate bytes to the given
/// writer. 128 is added to the flag for off-curve points, and a sign bit of 1 means non-negative.
/// </summary>
private void WriteTriplet(System.IO.StreamWriter writer,bool onCurve,int deltaX,int deltaY){int absX=System.Math.Abs(deltaX);
// Zero deltas take the first branch, so an unchanged point costs a flag of 1 and one zero byte.
int absY=System.Math.Abs(deltaY);int curveBase=onCurve?0:128;
int signs;var xSign=deltaX>=0?1:0;var ySign=deltaY>=0?1:0;
// A vertical-only move keeps the high bits of |dy| in the flag. For example, dy = 5 on-curve gives
// flag 1 and byte 5.
signs=xSign+2*ySign;if (((deltaX==0)&&(absY<1280))){mainWriter.BaseStream.WriteByte((byte)((curveBase+((absY&3840)>>7))+ySign));
writer.BaseStream.WriteByte((byte)(absY));
}else if (((deltaY==0)&&(absX<1280))){mainWriter.BaseStream.WriteByte((byte)((curveBase+10+((absX&3840)>>7))+xSign));
writer.BaseStream.WriteByte((byte)(absX));
}else if (((absX<65)&&(absY<65))){mainWriter.BaseStream.WriteByte((byte)((((curveBase+20)+((absX-1)&48))+(((absY-1)&48)>>2))+signs));
// For small deltas both magnitudes minus one share the flag and a packed byte. For example, dx 3
// and dy −2 give flag 21 and byte 33.
writer.BaseStream.WriteByte((byte)((((absX-1)&15)<<4)|((absY-1)&15)));
}else if (((absX<769)&&(absY<769))){mainWriter.BaseStream.WriteByte((byte)((((curveBase+84)+12*(((absX-1)&768)>>8))+(((absY-1)&768)>>6))+signs));
// In this band the low eight bits of each magnitude minus one follow, with the two high bits
// folded into the flag.
writer.BaseStream.WriteByte((byte)((absX-1)));
writer.BaseStream.WriteByte((byte)((absY-1)));
}else if (((absX<4096)&&(absY<4096))){mainWriter.BaseStream.WriteByte((byte)(((curveBase+120)+signs)));
// Twelve bits per axis are packed into three bytes: the high eight bits of x, then the low nibble
// of x with the high nibble of y, then the low byte of y.
writer.BaseStream.WriteByte((byte)((absX>>4)));
writer.BaseStream.WriteByte((byte)((((absX&15)<<4)|(absY>>8))));
writer.BaseStream.WriteByte((byte)(absY));
}else{mainWriter.BaseStream.WriteByte((byte)(((curveBase+124)+signs)));
// The fallback writes each magnitude as a full big-endian 16-bit value.
writer.BaseStream.WriteByte((byte)((absX>>8)));
writer.BaseStream.WriteByte((byte)(absX));
writer.BaseStream.WriteByte((byte)((absY>>8)));
writer.BaseStream.WriteByte((byte)(absY));
}}
/// <summary>
/// Leading push instructions are turned into plain values, and the bytecode from the first other
/// instruction onward is kept raw.
/// </summary>
private void EncodeInstructionsSplit(ProfileBlock block){int next;int opcode,position;
BigEndianTable source;int valueSize;List<int> values;
int length=block.ComputeLength();source=block.GetSource();position=0;
// Parsing stops once fewer than two bytes remain, at the first opcode outside the push forms, or
// when the values would run past the end.
values=new List<int>();for(;(position+1)<length;position=next){next=position;int count;
opcode=source.ReadUnsignedByte(next++);
// Opcodes 64 and 65 read an explicit count byte, and the low bit selects one- or two-byte values.
// Opcodes 176 to 191 carry count − 1 in bits 0–2 and the value size in bit 3.
if (((opcode==64)||(opcode==65))){count=source.ReadUnsignedByte(next++);
valueSize=(opcode&0x01)+1;}else if (((opcode<176)||(opcode>=192))){break;
}
else{count=1+(opcode&0x07);valueSize=((opcode&0x08)>>3)+1;
}
// On overrun, position still points at this instruction, so it and everything after it go to the
// extra stream unchanged.
if (((next+(valueSize*count))>length)){break;
}
// Two-byte values are read signed, one-byte values unsigned.
for(int item=0;item<count;item++){if ((valueSize==1)){values.Add(source.ReadUnsignedByte(next));
}else{values.Add(source.ReadInt16(next));
}next+=valueSize;}}int remaining;var valueCount=values.Count;remaining=length-position;
// The main stream gets the value count and the raw remainder length; the values themselves go to
// the list stream.
WriteUnsigned255(mainWriter,valueCount);WriteUnsigned255(mainWriter,remaining);WritePushValues(listWriter,values);
if ((remaining>0)){((BigEndianTable)source.Skip(position)).Write(extraWriter);
}}private static void WritePushValues(System.IO.StreamWriter writer,List<int> values){
// hop is a bitmask of upcoming indices to skip. A value equal to the ones two before and two after
// is written as 251, and the value two ahead is skipped. If it also equals the one four ahead, 252
// is written and both i + 2 and i + 4 are skipped. Intermediate values are written normally.
var count=values.Count;int hop=0;for(
int index=0;index<count;index++){if ((hop&1)==0){
// hop == 0 stops a new run from starting while an earlier run's skips are pending, and index >= 2
// ensures a value two back exists.
var value=values[index];if (((hop==0)&&(index>=2))&&((index+2)<count)&&(value==values[index-2])&&(value==values[index+2])){
if ((((index+4)<count)&&(value==values[index+4]))){writer.BaseStream.WriteByte(252);hop=20;
}else{writer.BaseStream.WriteByte(251);hop=4;
}}else{WriteSigned255(writer,values[index]);
}}hop>>=1;}}
/// <summary>
/// Returns a copy of the buffer accumulated so far, so it can be read after any number of encode
/// calls, as can the list and extra buffers.
/// </summary>
public byte[]GetMainBytes(){var bytes=((System.IO.MemoryStream)mainWriter.BaseStream).ToArray();
return bytes;
}public byte[]GetListBytes(){var bytes=((System.IO.MemoryStream)listWriter.BaseStream).ToArray()
;
return bytes;
}public byte[]GetExtraBytes(){var bytes=((System.IO.MemoryStream)extraWriter.BaseStream).ToArray()
;
return bytes;
}
}
