/*
 * Holds the state of one writer: its worksheet collection and parent, a record list created with
 * the writer, and optional raw byte blocks and an image item list that the GetOrCreate methods
 * create on first use. Size and offset queries go to the record list.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;
using System;
using System.Collections;

namespace Aspose.Cells{
internal sealed class CellWriter {
[FieldFlag]private WorksheetCollection worksheets;
internal Aspose.Cells.ImageItemList recordSet;
private Aspose.Cells.RecordList records;
private ArrayList blocks;
private ParentContainer parent;
internal CellWriter (WorksheetCollection worksheets,ParentContainer parent) {
this.worksheets=worksheets;
records=new RecordList(this);
this.parent=parent;
}
/// <summary>
/// Each block is copied into a new array, and the image list is copied through its own CopyFrom. A
/// null member in the source makes the same member here null. The record list, worksheets and
/// parent stay as they are.
/// </summary>
internal void CopyFrom(Aspose.Cells.CellWriter source) {
if (source.blocks!=null) {
blocks=new ArrayList();
foreach (byte[]block in source.blocks) {
byte[]copy=new byte[block.Length];System.Array.Copy((System.Array)(block),0,(System.Array)(copy),0,block.Length);blocks.Add(copy);}}else {blocks=null;}
if (source.recordSet!=null) {
recordSet=new Aspose.Cells.ImageItemList();
recordSet.CopyFrom(source.recordSet);}else {recordSet=null;}}
internal Aspose.Cells.ParentContainer GetParent() {
return parent;}
internal Aspose.Cells.ImageItemList GetOrCreateRecordSet() {
if (recordSet==null) {recordSet=new Aspose.Cells.ImageItemList();}
return recordSet;}
internal Aspose.Cells.RecordList GetBlockIndex(){
return records;}
internal Aspose.Cells.ObjectRecord3 FindShapeLayout(Aspose.Cells.Drawing.ShapeCollection shapes, CellWriter writer){
return GetBlockIndex().AddShape(shapes,writer);}
internal int GetIndexValue(int id){
return GetBlockIndex().FindOffset(id);}
internal System.Collections.ArrayList GetOrCreateBlocks() {
if (blocks==null) {blocks=new ArrayList();}
return blocks;}
/// <summary>
/// May return null, unlike GetOrCreateBlocks.
/// </summary>
internal System.Collections.ArrayList GetBlocks() {
return blocks;}
/// <summary>
/// The size is 8, plus the record list's byte size, plus every block's length; when there are no
/// blocks, 50 is added instead. A record size of 20 with blocks of 100 and 30 gives 158; with no
/// blocks it gives 78.
/// </summary>
internal int GetSize () {
int size=8+GetBlockIndex().GetByteSize();
if (blocks ==null||blocks.Count==0) {size+=50;}
else {foreach (byte[]block in blocks) {size+=block.Length;}}
return size;}
internal int WriteEntry(byte[]data, string name) {
return GetOrCreateRecordSet().AddEntry(data,name);}
internal WorksheetCollection GetWorksheets(){
return worksheets;}
}
}
