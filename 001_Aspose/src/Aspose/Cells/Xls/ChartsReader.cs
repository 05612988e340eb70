/*
 * Reads one chart's binary record stream into a Chart object. ReadChart loops over 2-byte record
 * ids and hands each id to a handler. Nested blocks open with the id handled by ReadBegin and
 * close with the one handled by ReadEnd. Handlers count the nesting level and return when it falls
 * back to zero. All handlers share the stream position and the fields id, length and recordData,
 * which every read overwrites. A handler that peeks at an id and finds it is not its own rewinds 2
 * bytes, so the caller's loop sees that id again. State gathered along the way is resolved in
 * DoAfterReading once the end-of-stream record arrives: the series lists, object links, default
 * text readers, readedGroups and the trendline count.
 */
using System; using Aspose.Cells.Charts; using Aspose.Cells.Drawing; using Aspose.Cells.Record; using System.IO; using System.Collections; using System.Drawing; using Aspose.Cells.OpenXML; using Aspose.Cells.Xml; using Aspose.Cells.Xls;using System.Collections.Generic;using Aspose.Cells.Internal.Porting;
namespace Aspose.Cells.Xls{internal class ChartsReader{const string FileCorrupted="File is corrupted";int chartWidth;int chartHeight;[CXXRawPointerMember]ChartCollection charts;[CXXRawPointerMember]Aspose.Cells.Charts.Chart chart;[CXXRawPointerMember]XlsWorkbookReader workbookReader;internal byte[]tempData;[CXXRawPointerMember]internal DataInStream stream;internal ushort id;internal byte[]recordData;internal ushort length;[CXXRawPointerMember]Palette palette;[CXXRawPointerMember]WorksheetCollection sheets;[CXXRawPointerMember]Worksheet sheet;bool hasPlotArea=false;bool hasSecondAxis;int seriesValueCount;int countOfTrendLines=0;ArrayList fbi0851;ArrayList objlinkList;ArrayList seriesRecordList;bool walls=false;Hashtable defaultTextRecords;byte defaultDataLabesOption;[CXXRawPointerMember]TextRecordReader defaultDataLabelsRecords;bool[]readedGroups;DataImpWorksheet dataImpWorksheet;List<object>_seriesListIsNoSerToCrt=new List<object>();internal ChartsReader(XlsWorkbookReader workbookReader,DataInStream stream,WorksheetCollection sheets,Worksheet sheet,Aspose.Cells.Charts.Chart chart){this.workbookReader=workbookReader;this.stream=stream;this.sheets=sheets;this.sheet=sheet;palette=sheets.Palette;charts=sheet.m_Charts;tempData=new byte[2];fbi0851=new ArrayList();seriesRecordList=new ArrayList();this.chart=chart;}internal void ReadChart(){chart.OriginalFileType=Aspose.Cells.Charts.FileType.File2003;walls=false;countOfTrendLines=0;chart.ShowLegend=false;hasPlotArea=false;hasSecondAxis=false;chart.FBIList.Clear();ArrayList ids=new ArrayList();while(true){id=stream.ReadUShort(tempData);ids.Add(id);switch(id){case 0x809:ReadBOF();break;case 0x866:workbookReader.ReadDrawing0866(stream,chart.PageSetup);break;case 0x14:workbookReader.ReadHF(stream,chart.PageSetup,true);break;case 0x15:workbookReader.ReadHF(stream,chart.PageSetup,false);break;case 0x26:ReadRecordData(0);if(recordData!=null&&recordData.Length>0){chart.PageSetup.LeftMarginInch=BitConverter.ToDouble(recordData,0);}
// Each margin record carries one 8-byte double in inches. An empty payload leaves the existing
// margin untouched; the top and bottom cases below follow the same rule.
break;case 0x27:ReadRecordData(0);if(recordData!=null&&recordData.Length>0){chart.PageSetup.RightMarginInch=BitConverter.ToDouble(recordData,0);}
break;case 40:ReadRecordData(0);if(recordData!=null&&recordData.Length>0){chart.PageSetup.TopMarginInch=BitConverter.ToDouble(recordData,0);}
break;case 41:ReadRecordData(0);if(recordData!=null&&recordData.Length>0){chart.PageSetup.BottomMarginInch=BitConverter.ToDouble(recordData,0);}
// The first 2 bytes of the payload are read as grbit before anything else. If grbit is nonzero or
// the BIFF version is below 8, the record is skipped with length-2, because those 2 bytes were
// already consumed.
break;case 77:length=stream.ReadUShort(tempData);int grbit=stream.ReadUShort(tempData);if(grbit!=0||workbookReader.BiffVersion<8){stream.SeekFromCurrent(length-2);break;}
// Printer settings may continue across several records. Further records with this same id add
// their payload minus their own 2-byte grbit, while 0x3c records add their whole payload. The
// first other id is rewound so that ReadChart dispatches it.
byte[]data=new byte[length-2];stream.ReadData(data);ArrayList list=new ArrayList();list.Add(data);int len=data.Length;do{id=stream.ReadUShort(tempData);if(id==0x4d){length=stream.ReadUShort(tempData);grbit=stream.ReadUShort(tempData);data=new byte[length-2];stream.ReadData(data);list.Add(data);len+=data.Length;}
else if(id==0x3c){ReadRecordData(0);list.Add(recordData);len+=length;}
else{stream.SeekFromCurrent(-2);break;}}while(true);byte[]cuts=new byte[len];len=0;for(int i=0;i<list.Count;i++){data=(byte[])list[i];Array.Copy(data,0,cuts,len,data.Length);len+=data.Length;}
// The pieces are joined in the order read; for example, 100 bytes followed by a 50-byte
// continuation give a 150-byte PrinterSettings array. Page setup data from 0xa1 is passed on only
// when the payload is non-empty.
chart.PageSetup.PrinterSettings=cuts;break;case 0xa1:ReadRecordData(0);if(recordData!=null&&recordData.Length>0){chart.PageSetup.GetSetting(recordData);}
// Byte 0 sets the print size: 3 gives Full, 2 Fit and 1 Custom. Any other value leaves PrintSize
// unchanged.
break;case 0x33:ReadRecordData(2);switch(recordData[0]){case 3:chart.PrintSize=PrintSizeType.Full;break;case 2:chart.PrintSize=PrintSizeType.Fit;break;case 1:chart.PrintSize=PrintSizeType.Custom;break;}
// A new Series is created here but joins NSeries only when ReadSeries meets its 0x1045 record.
// Before 0x1044 is read, ProcessTrendLineErrorBar resolves trendlines and error bars that were
// deferred because their parent series came later. A top-level text record with LinkObj 1 becomes
// the chart title, and one with LinkObj 4 becomes data labels.
break;case 0xe9:ReadBackgroundBitMap(stream);break;case 0x1060:case 0x1068:ReadRecordFBI(chart.FBIList);break;case 0xec:MsoDrawingReader msodrawingReader=new MsoDrawingReader(workbookReader,stream,sheets,sheet,chart);msodrawingReader.ReadMSODrawingRecords();break;case 0x1002:ReadRecordChart();break;case 0x1033:ReadBegin();break;case 0x851:ReadDisplayUnitFont();break;case 0x85A:ReadFrtFontList();break;case 0x858:ReadRecord0858();break;case 0x1064:ReadChartArea();break;case 0x1032:ReadChartAreaNoPlotGrowth(ids);break;case 0x1003:Aspose.Cells.Charts.Series currentSeries=new Aspose.Cells.Charts.Series(chart.NSeries,chart.NSeries.Count);ReadSeries(currentSeries);break;case 0x1044:ProcessTrendLineErrorBar();ReadRecordSHTPROPS();break;case 0x1024:ReadDefaultText();break;case 0x1046:ReadRecordAxesUsed();break;case 0x1041:ReadTotalAixes();break;case 0x1063:ReadDataTable();break;case 0x1025:TextRecordReader textRecords=new TextRecordReader(sheets,chart);ReadTextRecords(textRecords,true);if(textRecords.GetInternalObjLink()!=null){switch(textRecords.ObjLink.LinkObj){case 1:textRecords.ToTitle(chart.Title);break;case 4:textRecords.ToDataLabels(chart,seriesRecordList,objlinkList);break;}}
// The id here is 0x86a rather than 0x857, so ReadTextRecord08xx skips this record's body before
// walking the wrapped records. The result is applied as data labels only when it produced an
// ObjLink.
break;case 0x86a:TextRecordReader defaultTextRecord=ReadTextRecord08xx(null,false);if(defaultTextRecord.GetInternalObjLink()!=null){defaultTextRecord.ToDataLabels(chart,seriesRecordList,null);}
// The end-of-stream id is the only way out of the loop, and DoAfterReading must run after every
// record has been seen. For 0x23e on a chart sheet, a nonzero value in bits 1 to 2 of byte 1 (mask
// 6) makes this sheet the active one; other sheet types skip the record.
break;case 0x1034:ReadEnd();break;case 0x1065:ReadSiIndex();break;case 0xa:ReadEOF();DoAfterReading();return;case 0x23e:if(sheet.Type==SheetType.Chart){ReadRecordData(2);if((recordData[1]&6)!=0){sheets.ActiveSheetIndex=sheet.Index;}}
else{length=stream.ReadUShort(tempData);stream.SeekFromCurrent(length);}
// Zoom is the ratio of two ushorts, given in percent and rounded: 3/4 gives 75.5, which truncates
// to 75, and 2/3 gives 67.17, which becomes 67. Non-chart sheets skip 6 bytes without reading the
// length: the 2-byte length field plus a 4-byte payload.
break;case 160:if(sheet.Type==SheetType.Chart){ReadRecordData(4);sheet.Zoom=(int)(BitConverter.ToUInt16(recordData,0)*100.0f/BitConverter.ToUInt16(recordData,2)+0.5);}
else{stream.SeekFromCurrent(6);}
// The code name is read only for chart sheets; otherwise the record is skipped by its length.
break;case 0x1bA:if(sheet.Type==SheetType.Chart){ReadRecordCodeName();}
else{length=stream.ReadUShort(tempData);stream.SeekFromCurrent(length);}
// Records 0x89C, 0x89E and 0x8A5 are kept as opaque byte arrays on PlotArea, each holding exactly
// length bytes of the payload. The default branch skips any unhandled id by its length, so unknown
// records never stop the loop.
break;case 0x862:ReadTabColor();break;case 0x89C:ReadRecordData(8);chart.PlotArea.HeaderFooter=new byte[length];Array.Copy(recordData,0,chart.PlotArea.HeaderFooter,0,length);break;case 0x89E:ReadRecordData(20);chart.PlotArea.CrtMlFrt=new byte[length];Array.Copy(recordData,0,chart.PlotArea.CrtMlFrt,0,length);break;case 0x8A5:ReadRecordData(20);chart.PlotArea.TextPropsStream=new byte[length];Array.Copy(recordData,0,chart.PlotArea.TextPropsStream,0,length);break;case 0x8a7:ReadCrtLayout12A(stream);break;default:length=stream.ReadUShort(tempData);stream.SeekFromCurrent(length);break;}}}
/// <summary>
/// Delegates to workbookReader and then mirrors its RecordData and RecordLength into the shared
/// fields. Every later handler reads from those fields, so a handler must take what it needs before
/// calling another reader.
/// </summary>
void ReadRecordData(int minSize){workbookReader.ReadRecordData(stream,minSize);recordData=workbookReader.RecordData;length=workbookReader.RecordLength;}
/// <summary>
/// Reads a whole record for a known id into recordData. The FRT font list and its continuation
/// records are read this way.
/// </summary>
void ReadWholeRecord(int id){workbookReader.ReadWholeRecord(stream,id);recordData=workbookReader.RecordData;length=workbookReader.RecordLength;}
/// <summary>
/// Used after rewinding 2 bytes, so the record is read with its header. ReadBackgroundBitMap relies
/// on this: it takes the id from offset 0 and subtracts 4 header bytes per record.
/// </summary>
void ReadWholeRecord(){workbookReader.ReadWholeRecord(stream);recordData=workbookReader.RecordData;length=workbookReader.RecordLength;}
/// <summary>
/// The color index is the int at offset 16. Only values up to 65 are applied; larger values leave
/// the tab color alone.
/// </summary>
void ReadTabColor(){ReadRecordData(20);int color=BitConverter.ToInt32(recordData,16);if(color<=65){sheet.SetTabColorIndex(BitConverter.ToInt32(recordData,16));}}
/// <summary>
/// Keeps the layout record as raw bytes on PlotArea, copying length bytes. The minimum size of 68
/// is passed to ReadRecordData.
/// </summary>
void ReadCrtLayout12A(DataInStream stream){ReadRecordData(68);PlotArea plotArea=chart.PlotArea;plotArea.CrtLayout12A=new byte[length];Array.Copy(recordData,0,plotArea.CrtLayout12A,0,length);}
/// <summary>
/// The int at offset 8 is the total byte count of the image. The first record contributes its
/// length minus 12, and each continuation contributes its length minus its 4-byte header. Example:
/// a total of 10000 with a first record of 8236 leaves 1776, and a 1780-byte continuation brings it
/// to 0. Any id other than the bitmap id or 0x3c throws IOException; all raw records are kept in
/// order.
/// </summary>
void ReadBackgroundBitMap(DataInStream stream){ArrayList list=new ArrayList();stream.SeekFromCurrent(-2);ReadWholeRecord();list.Add(recordData);int size=recordData.Length-12;int length=BitConverter.ToInt32(recordData,8);length-=size;while(length>0){ReadWholeRecord();int id=BitConverter.ToInt16(recordData,0);if(id!=0xe9&&id!=0x3c)
{throw new IOException(FileCorrupted);}
list.Add(recordData);length-=(recordData.Length-4);}
sheet.ReadBackgroundBitmaps=list;}
/// <summary>
/// Byte 2 picks the encoding: 0 means 8-bit characters, anything else UTF-16. The name runs from
/// offset 3 to the end of the payload.
/// </summary>
void ReadRecordCodeName(){ReadRecordData(3);if(recordData[2]==0){sheet.m_CodeName=BiffStringHelper.GetASCIIString(recordData,3,recordData.Length-3);}
else{sheet.m_CodeName=System.Text.Encoding.Unicode.GetString(recordData,3,recordData.Length-3);}}
/// <summary>
/// The pivot source is UTF-16 text from offset 8, trimmed. A leading bracketed prefix is removed,
/// so "[Book1]Sheet1!P" becomes "Sheet1!P". When nothing follows the closing bracket the value
/// becomes null, and PivotSource is then not set.
/// </summary>
void ReadRecord0858(){ReadRecordData(8);string dataSource=System.Text.Encoding.Unicode.GetString(recordData,8,recordData.Length-8);if(dataSource!=null&&dataSource.Length>0){dataSource=dataSource.Trim();if(dataSource[0]=='['){int endpos=dataSource.IndexOf(']');if(endpos!=-1){if(dataSource.Length>endpos+1)dataSource=dataSource.Substring(endpos+1);else dataSource=null;}}}
// Peeks at the next id. If it is 0x859, a nonzero byte 4 hides the pivot field buttons; any other
// id is rewound for ReadChart.
if(dataSource!=null&&dataSource.Length>0)chart.PivotSource=dataSource;id=stream.ReadUShort(tempData);if(id==0x859){ReadRecordData(6);chart.HidePivotFieldButtons=recordData[4]!=0;}
else{stream.SeekFromCurrent(-2);}}
/// <summary>
/// rc[1] selects the series slot and rc[0] the point index. A slot outside the array, which is
/// sized to seriesRecordList.Count, throws InvalidData.
/// </summary>
void AddNumbers(ArrayList[]strArray,int[]rc,object value){if(rc[1]<0||rc[1]>=(strArray.Length)){throw new CellsException(ExceptionType.InvalidData,"Index out of range.");}
// Slots are created lazily, so series that get no cached cells stay null and are skipped by
// SiRecordsToValues.
if(strArray[rc[1]]==null){strArray[rc[1]]=new ArrayList();}
strArray[rc[1]].Add(new SiLabelValue((ushort)rc[0],false,true,value));}
/// <summary>
/// Collects cached cell values after an index record. Byte 0 chooses the target: 1 for values, 2
/// for X values, 3 for bubble sizes. Cells are bucketed per series until the next index record or a
/// terminating id arrives. Error and boolean cells arrive as error text, numbers as doubles and
/// labels as strings.
/// </summary>
void ReadSiIndex(){ReadRecordData(2);byte siIndex=recordData[0];ArrayList[]strArray=new ArrayList[seriesRecordList.Count];int[]rc=new int[2];while(true){id=stream.ReadUShort(tempData);switch(id){case 0x205:object boolValue=(ReadRecordBoolErr(rc));AddNumbers(strArray,rc,boolValue);break;case 0x203:double numberValue=(ReadRecordNumber(rc));
// A NaN number is stored as null, so it reads as an empty point rather than a value.
if(double.IsNaN(numberValue)){AddNumbers(strArray,rc,null);}
else{AddNumbers(strArray,rc,numberValue);}
// A blank cell stores an empty string at its position. Another index record flushes the current
// batch and starts a new one under the new index. 0x89E records are kept verbatim in
// chart.m_03unknown with a rebuilt 4-byte header of id and length. The ids 0xa, 0x1BA and 0x850
// flush the batch and are rewound so that ReadChart still dispatches them.
break;case 0x204:object strValue=(ReadRecordLabel(rc));AddNumbers(strArray,rc,strValue);break;case 0x201:ReadRecordData(4);ushort indexX=BitConverter.ToUInt16(recordData,0);ushort indexY=BitConverter.ToUInt16(recordData,2);rc[0]=indexX;rc[1]=indexY;AddNumbers(strArray,rc,"");break;case 0x1065:SiRecordsToValues(strArray,siIndex);ReadRecordData(2);siIndex=recordData[0];strArray=new ArrayList[seriesRecordList.Count];break;case 0x89E:ReadRecordData(20);byte[]buffer=new byte[length+4];Array.Copy(BitConverter.GetBytes(id),0,buffer,0,2);Array.Copy(BitConverter.GetBytes(length),0,buffer,2,2);Array.Copy(recordData,0,buffer,4,length);if(chart.m_03unknown==null)chart.m_03unknown=new System.Collections.Generic.List<byte[]>();chart.m_03unknown.Add(buffer);break;case 0xa:case 0x1BA:case 0x850:SiRecordsToValues(strArray,siIndex);stream.SeekFromCurrent(-2);return;default:length=stream.ReadUShort(tempData);stream.SeekFromCurrent(length);break;}}}
/// <summary>
/// Turns each series' sparse cell list into a dense NumberList and attaches it to the series or
/// error bar chosen by siIndex.
/// </summary>
void SiRecordsToValues(ArrayList[]strArray,byte siIndex){int index=0;SiLabelValue slb=null;for(int i=0;i<strArray.Length;i++){if(strArray[i]==null||strArray[i].Count==0){continue;}
// The entries are sorted with SiLabelValueComparer, and the gap filling below walks them in that
// order. If any entry that is not an error is also not a number, the whole list counts as string
// data.
CellsSeries fcSeries=(CellsSeries)seriesRecordList[i];ChartData chData=new ChartData(chart);bool isStr=false;index=-1;strArray[i].Sort(new SiLabelValueComparer());ArrayList numberList=new ArrayList();for(int j=0;j<strArray[i].Count;j++){slb=(SiLabelValue)strArray[i][j];if(slb.IsError){continue;}
if(!(slb.IsNumber)){isStr=true;break;}}
// index starts at -1. For entries at points 0 and 3, point 0 is added directly; point 3 then adds
// fillers for points 1 and 2 before its value, giving [v0, f, f, v3]. Fillers are null for string
// data and 0.0 for numeric data.
for(int j=0;j<strArray[i].Count;j++){slb=(SiLabelValue)strArray[i][j];if(slb.XIndex-index!=1){for(;index<slb.XIndex-1;index++){if(isStr){numberList.Add(null);}
else{numberList.Add(0.0d);}}}
numberList.Add(slb.LabelValue);index=slb.XIndex;}
// Entries of type 0 are series. siIndex 2 sets X values, 1 sets values and 3 sets bubble sizes;
// any other index is ignored. Existing parse data keeps its object and has only its NumberList
// replaced. Type 2 entries are error bars, filled on the plus or minus side according to IsPlus;
// type 1 trendline entries get nothing.
chData.NumberList=numberList;if(fcSeries.Type==0){Aspose.Cells.Charts.Series serRecord=(Aspose.Cells.Charts.Series)fcSeries.Series;switch(siIndex){case 2:if(serRecord.XValuesParseData==null){serRecord.XValuesParseData=chData;}
else{serRecord.XValuesParseData.NumberList=numberList;}
break;case 1:if(serRecord.ValuesParseData==null){serRecord.ValuesParseData=chData;}
else{serRecord.ValuesParseData.NumberList=numberList;}
break;case 3:if(serRecord.BubbleSizesParseData==null){serRecord.BubbleSizesParseData=chData;}
else{serRecord.BubbleSizesParseData.NumberList=numberList;}
break;}}
else if(fcSeries.Type==2){ErrorBar bar=(ErrorBar)fcSeries.Series;if(fcSeries.IsPlus){if(bar.PlusValueParseData==null){bar.PlusValueParseData=chData;}
else{bar.PlusValueParseData.NumberList=numberList;}}
else{if(bar.MinusValueParseData==null){bar.MinusValueParseData=chData;}
else{bar.MinusValueParseData.NumberList=numberList;}}}}}
/// <summary>
/// The ushort at 0 becomes rc[0], the point index, and the ushort at 2 becomes rc[1], the series
/// slot. The double value starts at offset 6.
/// </summary>
double ReadRecordNumber(int[]rc){ReadRecordData(14);rc[0]=BitConverter.ToUInt16(recordData,0);rc[1]=BitConverter.ToUInt16(recordData,2);return BitConverter.ToDouble(recordData,6);}
/// <summary>
/// Byte 6 is mapped to error text, and any unlisted code yields "#N/A". The result is stored as a
/// label value, not as a number.
/// </summary>
string ReadRecordBoolErr(int[]rc){ReadRecordData(8);rc[0]=BitConverter.ToUInt16(recordData,0);rc[1]=BitConverter.ToUInt16(recordData,2);switch(recordData[6]){case 0x00:return"#NULL!";case 0x07:return"#DIV/0!";case 0x0F:return"#VALUE!";case 0x17:return"#REF!";case 0x1D:return"#NAME?";case 0x24:return"#NUM!";case 0x2A:return"#N/A";default:return"#N/A";}}
/// <summary>
/// Same position layout as a number cell. The text at offset 6 is decoded by GetBiff8String.
/// </summary>
string ReadRecordLabel(int[]rc){ReadRecordData(8);rc[0]=BitConverter.ToUInt16(recordData,0);rc[1]=BitConverter.ToUInt16(recordData,2);return BiffStringHelper.GetBiff8String(recordData,6);}
/// <summary>
/// Turns on the data table and reads its border flags first. Text and frame records inside the
/// nested block gather in one TextRecordReader, which is applied to ChartDataTable only when the
/// outermost block closes. Meeting the end-of-stream or 0x23e id first throws IOException.
/// </summary>
void ReadDataTable(){chart.ShowDataTable=true;ReadRecordDat();int frameLevel=0;Aspose.Cells.Charts.ChartDataTable cdt=chart.ChartDataTable;TextRecordReader tbrrDataTable=new TextRecordReader(sheets,chart);while(true){id=stream.ReadUShort(tempData);switch(id){case 0x1033:frameLevel++;ReadBegin();break;case 0x1025:ReadTextRecords(tbrrDataTable,false);break;case 0x1032:ReadFrame(tbrrDataTable);break;case 0x1034:ReadEnd();frameLevel--;if(frameLevel==0){tbrrDataTable.ToDataTable(cdt);return;}
break;case 0xa:case 0x23e:throw new IOException(FileCorrupted);default:length=stream.ReadUShort(tempData);stream.SeekFromCurrent(length);break;}}}
/// <summary>
/// Bits 0x1, 0x2, 0x4 and 0x8 of byte 0 set horizontal border, vertical border, outline and legend
/// key. For example, 0x05 turns on the horizontal border and the outline.
/// </summary>
void ReadRecordDat(){ReadRecordData(2);chart.ChartDataTable.HasHorizontalBorder=(recordData[0]&0x0001)!=0;chart.ChartDataTable.HasVerticalBorder=(recordData[0]&0x0002)!=0;chart.ChartDataTable.HasOutlineBorder=(recordData[0]&0x0004)!=0;chart.ChartDataTable.ShowLegendKey=(recordData[0]&0x0008)!=0;}
/// <summary>
/// The list is attached to the chart before it is filled. Consecutive 0x851, 0x854 and 0x855
/// records are added whole; the first other id is rewound and ends the run.
/// </summary>
void ReadFrtFontList(){ReadWholeRecord(id);ArrayList frtFontList=new ArrayList();chart.FrtFontList=frtFontList;frtFontList.Add(recordData);while(true){id=stream.ReadUShort(tempData);switch(id){case 0x851:case 0x854:case 0x855:ReadWholeRecord(id);frtFontList.Add(recordData);continue;default:break;}
stream.SeekFromCurrent(-2);return;}}
/// <summary>
/// Rewinds so the 0x851 header is read again inside the loop. Each wrapper gives its payload size,
/// and after skipping 4 bytes the wrapped record's id follows. Ids 0x852 to 0x855 are skipped
/// whole, and any other top-level id is rewound and ends the method.
/// </summary>
void ReadDisplayUnitFont(){stream.SeekFromCurrent(-2);int size=0;while(true){id=stream.ReadUShort(tempData);switch(id){case 0x851:size=stream.ReadUShort(tempData);stream.SeekFromCurrent(4);break;case 0x852:case 0x853:case 0x854:case 0x855:length=stream.ReadUShort(tempData);stream.SeekFromCurrent(length);continue;default:stream.SeekFromCurrent(-2);return;}
// A wrapped 0x1060 is an auto-scale font entry kept in fbi0851 for display-unit labels. A stream
// end inside a wrapper throws.
id=stream.ReadUShort(tempData);switch(id){case 0x1060:ReadRecordFBI(fbi0851);break;case 0xa:case 0x23e:throw new IOException(FileCorrupted);
// Other wrapped records are skipped by size-6: the 4 skipped bytes plus the 2-byte inner id. For
// example, size 24 leaves 18 bytes to skip.
default:stream.SeekFromCurrent(size-6);break;}}}
/// <summary>
/// Five ushorts at offsets 0 to 8 fill an AutoScaleFont, which is appended to the given list.
/// GetAutoScaleFont later looks up chart.FBIList by FontIndex.
/// </summary>
void ReadRecordFBI(ArrayList fbiList){ReadRecordData(10);AutoScaleFont autoScaleFont=new AutoScaleFont(chart,0,false);autoScaleFont.DmiXBasis=BitConverter.ToUInt16(recordData,0);autoScaleFont.DmiYBasie=BitConverter.ToUInt16(recordData,2);autoScaleFont.HeightBasis=BitConverter.ToUInt16(recordData,4);autoScaleFont.Scale=BitConverter.ToUInt16(recordData,6);autoScaleFont.FontIndex=BitConverter.ToUInt16(recordData,8);fbiList.Add(autoScaleFont);}
/// <summary>
/// The index 65535, or a workbook read without styles, falls back to font index 0.
/// </summary>
int ReadRecordFontX(){ReadRecordData(2);int index=BitConverter.ToUInt16(recordData,0);if(index==65535||!workbookReader.readStyle){index=0;}
return index;}
/// <summary>
/// If no series reached NSeries through a 0x1045 record, the parked series join chart group 0, in
/// the order they were read. Each is also added to seriesRecordList as a type 0 entry.
/// </summary>
void DoAfterReading(){if(chart.NSeries.Count==0){ChartGroup fcGroup=GetChartGroup(0);foreach(Aspose.Cells.Charts.Series ser in _seriesListIsNoSerToCrt){ser.ChartGroup=fcGroup;chart.NSeries.AddReadSeries(ser);seriesRecordList.Add(new CellsSeries(ser,0));}}
// Chart groups never met by ReadChartFormat are removed from the end backwards, so RemoveAt does
// not shift indexes still to be visited. Series pointing at a removed group move to the first
// group that was read.
if(chart.chartGroups.Count>0&&readedGroups!=null){ChartGroup firstReadGroup=null;for(int i=0;i<=readedGroups.Length;i++){if(readedGroups[i]){firstReadGroup=(ChartGroup)chart.chartGroups[i];break;}}
for(int i=readedGroups.Length-1;i>=0;i--){if(readedGroups[i]){continue;}
ChartGroup cg=(ChartGroup)chart.chartGroups[i];chart.chartGroups.RemoveAt(i);foreach(Aspose.Cells.Charts.Series ser in chart.NSeries){if(ser.ChartGroup==cg){ser.ChartGroup=firstReadGroup;}}}}
// Without a plot area record, the plot area has no fill and no visible border.
if(!(hasPlotArea)){chart.PlotArea.Area.Formatting=FormattingType.None;chart.PlotArea.Border.IsVisible=false;}
// Stock types are derived from the shape of the chart. Three series in one line group with
// high-low lines give High-Low-Close. Four series in one line group with up/down bars give
// Open-High-Low-Close; four series in a primary column group plus a secondary line group give
// Volume-High-Low-Close. Five series in that column-plus-line layout, with up/down bars on the
// line group, give Volume-Open-High-Low-Close.
ChartType chartType=chart.ChartGroups.FirstChartGroup(false).ChartType;int chartGroupCount=chart.ChartGroups.Count;if(chart.NSeries.Count==3&&chartGroupCount==1&&chartType==ChartType.Line){if(((ChartGroup)chart.chartGroups[0]).HasHiLoLines){chartType=ChartType.StockHighLowClose;}}
else if(chart.NSeries.Count==4){if(chartGroupCount==1){if(chartType==ChartType.Line&&((ChartGroup)chart.ChartGroups[0]).HasUpDownBars){chartType=ChartType.StockOpenHighLowClose;}}
else if(chartGroupCount==2&&!(((ChartGroup)chart.ChartGroups[0]).PlotOnSecondAxis)&&((ChartGroup)chart.ChartGroups[1]).PlotOnSecondAxis){if(chartType==ChartType.Column&&((ChartGroup)chart.ChartGroups[1]).ChartType==ChartType.Line){chartType=ChartType.StockVolumeHighLowClose;}}}
else if(chart.NSeries.Count==5&&chartGroupCount==2&&!(((ChartGroup)chart.ChartGroups[0]).PlotOnSecondAxis)&&((ChartGroup)chart.ChartGroups[1]).PlotOnSecondAxis){if(chartType==ChartType.Column&&((ChartGroup)chart.ChartGroups[1]).ChartType==ChartType.Line&&((ChartGroup)chart.ChartGroups[1]).HasUpDownBars){chartType=ChartType.StockVolumeOpenHighLowClose;}}
// The derived type, or the first group's own type, is always stored. For every shape whose
// Placement0 is not MoveAndSize, its anchor becomes MoveAndSize while Placement0 becomes Move.
chart.SetInternalType(chartType);if(chart.GetInternalShapes()!=null&&chart.GetInternalShapes().Count>0){foreach(Aspose.Cells.Drawing.Shape sp in chart.Shapes){if(!(sp.Placement0==PlacementType.MoveAndSize)){sp.SpContainer.ClientAnchor.PlacementType=PlacementType.MoveAndSize;sp.Placement0=PlacementType.Move;}}}
// Series-wide default labels come from the group-level 0x86A reader first, then from default text
// entries 0 and 1. Option bits from each later source are ORed into the first reader's ObjLink.
// The block runs only when at least one of the three sources exists.
if(defaultDataLabelsRecords!=null||defaultDataLabesOption!=0||defaultTextRecords!=null){TextRecordReader allSeriesReader=defaultDataLabelsRecords;if(defaultTextRecords!=null){if(defaultTextRecords[0]!=null){if(allSeriesReader==null){allSeriesReader=(TextRecordReader)defaultTextRecords[0];}
else{allSeriesReader.ObjLink.dataLabelsOption|=((TextRecordReader)defaultTextRecords[0]).ObjLink.dataLabelsOption;}}
if(defaultTextRecords[1]!=null){if(allSeriesReader==null){allSeriesReader=(TextRecordReader)defaultTextRecords[1];}
else{allSeriesReader.ObjLink.dataLabelsOption|=((TextRecordReader)defaultTextRecords[1]).ObjLink.dataLabelsOption;}}}
// Only type 0 entries, which are series, are considered. A series is skipped when any object link
// has LinkVar1 equal to its position i in seriesRecordList and LinkVar2 equal to 65535, because it
// already has its own series-wide label settings.
for(int i=0;i<seriesRecordList.Count;i++){CellsSeries sr=(CellsSeries)seriesRecordList[i];if(sr.Type!=0){continue;}
Aspose.Cells.Charts.Series fonts=(Aspose.Cells.Charts.Series)sr.Series;bool process=false;if(objlinkList!=null){for(int j=0;j<objlinkList.Count;j++){ObjLink link=(ObjLink)objlinkList[j];if(link.LinkVar1==i&&link.LinkVar2==65535){process=true;break;}}}
// The merged reader is applied with index -1 when there is one. Otherwise the raw option bits are
// used: 0x01 value, 0x02 percentage, 0x10 category name, 0x20 bubble size. Set bits only turn
// labels on; for example, 0x11 shows the value and the category name.
if(!(process)){DataLabels data=fonts.DataLabels;if(allSeriesReader!=null){allSeriesReader.ToDataLabels(data,-1,objlinkList);}
else{bool isShown=(defaultDataLabesOption&0x0001)!=0;if(isShown){data.SetInternalShown(LabelSetType.Value,isShown);}
isShown=(defaultDataLabesOption&0x0002)!=0;if(isShown){data.SetInternalShown(LabelSetType.Percentage,isShown);}
isShown=(defaultDataLabesOption&0x0010)!=0;if(isShown){data.SetInternalShown(LabelSetType.CategoryName,isShown);}
isShown=(defaultDataLabesOption&0x0020)!=0;if(isShown){data.SetInternalShown(LabelSetType.BubbleSize,isShown);}}}}}
// Legend indexes are reassigned only when trendlines exist. For 3D types, walls not formatted
// through an axis line record become automatic, and the inner side wall copies the walls.
chart.CountOfTrendLines=countOfTrendLines;if(countOfTrendLines!=0){SetLegendEntries();}
if(ChartObjUtil.Is3D(chart.Type)){if(!walls){chart.Walls.Formatting=FormattingType.Automatic;}
chart.InnerSideWall.Copy(chart.Walls,null);}}
/// <summary>
/// Series entries are numbered first in list order, and each series takes a number even when it has
/// no LegendEntry.
/// </summary>
void SetLegendEntries(){int legendIndex=0;for(int i=0;i<seriesRecordList.Count;i++){CellsSeries sr=(CellsSeries)seriesRecordList[i];if(sr.Type==0){if(sr.LegendEntry!=null){sr.LegendEntry.Index=legendIndex;}
legendIndex++;}}
// Trendlines are numbered after all series. FileRelativeIndex counts from the number of series:
// with 3 series and 1 trendline, the trendline gets legend index 3 and FileRelativeIndex 0. Error
// bar entries get no number.
int count=chart.NSeries.Count;for(int i=0;i<seriesRecordList.Count;i++){CellsSeries sr=(CellsSeries)seriesRecordList[i];if(sr.Type==1){if(sr.LegendEntry!=null){sr.LegendEntry.Index=legendIndex;}
Trendline tline=(Trendline)sr.Series;tline.FileRelativeIndex=legendIndex-count;legendIndex++;}}}
/// <summary>
/// Byte 0 equal to 1 marks the secondary axis set. The four int16 values are divided by 4000 before
/// SetInnerPlotArea; for example, 1000 becomes 0.25. In files that are not BIFF 8, a width and
/// height both above 2000 turn off plot area auto-size.
/// </summary>
void ReadTotalAixes(){ReadRecordData(16);bool isSecondAixs=false;if(recordData[0]==1)isSecondAixs=true;int left=BitConverter.ToInt16(recordData,2);int top=BitConverter.ToInt16(recordData,6);int width=BitConverter.ToInt16(recordData,10);int height=BitConverter.ToInt16(recordData,14);chart.PlotArea.SetInnerPlotArea(left/4000.0f,top/4000.0f,width/4000.0f,height/4000.0f);if(workbookReader.BiffVersion!=8&&width>2000&&height>2000){chart.PlotArea.IsAutoSize=false;}
// The axis record sets the current axis: byte 0 is 0 for category, 1 for value and 2 for series,
// primary or secondary by the set being read. It also resets the tick label color, and category
// and value axes start with a cross major tick mark until the tick record overrides it. Later
// records apply to the current axis.
Axis axis=null;int level=0;Color fontColor=Color.Empty;bool isAutoColor=true;TextRecordReader tbrrTitle=null;while(true){id=stream.ReadUShort(tempData);switch(id){case 0x1033:level++;ReadBegin();break;case 0x104F:ReadRecordPos(chart.PlotArea,!isSecondAixs);break;case 0x101D:ReadRecordData(2);isAutoColor=true;fontColor=Color.Empty;switch(recordData[0]){case 0:if(isSecondAixs){axis=chart.SecondCategoryAxis;}
else{axis=chart.CategoryAxis;}
axis.MajorTickMark=TickMarkType.Cross;break;case 1:if(isSecondAixs){axis=chart.SecondValueAxis;}
else{axis=chart.ValueAxis;}
axis.MajorTickMark=TickMarkType.Cross;break;case 2:axis=chart.SeriesAxis;break;}
// The tick record's font color is applied only when it differs from the font's own color, checked
// with IsSameColor. Auto-scale is flagged when chart.FBIList has an entry with the same font
// index.
axis.IsVisible=true;break;case 0x1020:ReadRecordCatserRange(axis);break;case 0x1062:ReadRecordAxceXt(axis);break;case 0x1021:ReadAxisLine(axis);break;case 0x101F:ReadRecordValueRange(axis);break;case 0x104E:ReadRecordIFMT(axis);break;case 0x101E:fontColor=ReadRecordTick(axis,out isAutoColor);break;case 0x1026:int fontIndex=ReadRecordFontX();Font font=sheets.Fonts.GetByFontIndex(fontIndex);if(font!=null){axis.TickLabels.FontIndex=fontIndex;AutoScaleFont autoScaleFont=GetAutoScaleFont(fontIndex);axis.TickLabels.SetInternalAutoScaleFont(autoScaleFont!=null);Font originalFont=GetFont(fontIndex);if(originalFont==null||!IsSameColor(originalFont,fontColor)){axis.TickLabels.Font.Color=fontColor;}}
// The plot area record is read here, and a text record becomes the title of this axis set's axis.
break;case 0x1035:ReadPlotArea();break;case 0x1025:tbrrTitle=new TextRecordReader(sheets,chart);ReadTextRecords(tbrrTitle,true);if(tbrrTitle.GetInternalObjLink()!=null){tbrrTitle.ToAxisTilte(chart,isSecondAixs);}
// Chart format records inside this axis set place their chart group on the secondary axis when the
// set is secondary. 0x857 reads display-unit settings and the label's text into the current axis.
break;case 0x1014:ReadChartFormat(isSecondAixs);break;case 0x856:ReadCatLab(axis);break;case 0x857:tbrrTitle=ReadTextRecord08xx(axis,false);if(tbrrTitle.ObjLink!=null){tbrrTitle.ToDisplayUnitLabel(axis,axis.DisplayUnitLabel,fbi0851);}
// 0x89E chunks are kept only when exactly two begin records are open; at any other depth they are
// skipped.
break;case 0x89E:if(level==2){if(axis.XmlChains==null){axis.XmlChains=new ArrayList();}
byte[]cut=Read089E();if(cut!=null){axis.XmlChains.Add(cut);}}
else{length=stream.ReadUShort(tempData);stream.SeekFromCurrent(length);}
// Shape property streams are appended to a per-axis list that is created on first use.
break;case 0x8A4:byte[]prop=ReadShapePropsStream();if(prop!=null){if(axis.ShapePropsStreamChains==null){axis.ShapePropsStreamChains=new ArrayList();}
axis.ShapePropsStreamChains.Add(prop);}
// The block ends when the level count returns to 0. A stream end inside it throws IOException.
break;case 0x8A5:axis.TextPropsStream=ReadTextPropsStream();break;case 0x1034:ReadEnd();level--;if(level==0){return;}
break;case 0xa:case 0x23e:throw new IOException(FileCorrupted);default:length=stream.ReadUShort(tempData);
stream.SeekFromCurrent(length);break;}}}
/// <summary>
/// The int32 at 12 plus 4 gives the chunk size, which is copied from offset 16. For example, a
/// length of 40 and an int of 20 give 24 bytes, which fit in the 24 available. null is returned
/// when the record is too short.
/// </summary>
byte[]Read089E(){ReadRecordData(20);int size=BitConverter.ToInt32(recordData,12)+4;if(length-16<size)return null;byte[]cut=new byte[size];Array.Copy(recordData,16,cut,0,size);return cut;}
/// <summary>
/// An empty color means automatic, so it matches only when the font's color index is -1 or above
/// 56. Any other color is compared with Color.Equals.
/// </summary>
internal static bool IsSameColor(Font font,Color color){if(color.IsEmpty){bool isAuto;int colorIndex=font.GetColorIndex(false,out isAuto);return colorIndex==-1||colorIndex>56;}
else{return font.Color.Equals(color);}}
Font GetFont(int fontIndex){return sheets.Fonts.GetByFontIndex(fontIndex);}
/// <summary>
/// Linear search of chart.FBIList that returns the first entry with the font index, or null when
/// none matches.
/// </summary>
AutoScaleFont GetAutoScaleFont(int fontIndex){foreach(AutoScaleFont fb in chart.FBIList){if(fb.FontIndex==fontIndex){return fb;}}
return null;}
/// <summary>
/// When the current id is 0x857, the display-unit record is read into the axis first; any other
/// header record has its body skipped. After that, the loop walks 0x851 wrappers that each carry
/// one inner record.
/// </summary>
TextRecordReader ReadTextRecord08xx(Axis axis,bool isDefaultText){if(id==0x857){ReadRecord0857(axis);}
else{length=stream.ReadUShort(tempData);stream.SeekFromCurrent(length);}
// 0x86B records stand alone and fill the label options of the reader's ObjLink. Any other
// top-level id is rewound and ends the read.
int size=0;TextRecordReader tbrrDataLabel=new TextRecordReader(sheets,chart);tbrrDataLabel.IsDefaultText=isDefaultText;int frameLevel=0;while(true){id=stream.ReadUShort(tempData);switch(id){case 0x851:size=stream.ReadUShort(tempData);stream.SeekFromCurrent(4);break;case 0x852:case 0x853:case 0x854:case 0x855:length=stream.ReadUShort(tempData);
stream.SeekFromCurrent(length);continue;case 0x86B:ReadRecord086B(tbrrDataLabel.GetInternalObjLink());continue;default:stream.SeekFromCurrent(-2);return tbrrDataLabel;}
// Nested begin and end markers are counted through frameLevel, and the reader returns when the
// count returns to 0. Each marker skips size-6 bytes of its wrapper.
id=stream.ReadUShort(tempData);switch(id){case 0x1025:ReadRecordText(tbrrDataLabel);break;case 0x1033:stream.SeekFromCurrent(size-6);frameLevel++;break;case 0x1034:stream.SeekFromCurrent(size-6);frameLevel--;if(frameLevel==0){return tbrrDataLabel;}
// A wrapper holds its 4 skipped bytes, the inner id, the inner length and the inner payload, which
// is 8 bytes plus length. Extra bytes are skipped: with size 14 and an inner length of 2, 4 bytes
// remain.
break;case 0x104F:ReadRecordPos(tbrrDataLabel,true);break;case 0x1026:tbrrDataLabel.FontIndex=ReadRecordFontX();tbrrDataLabel.AutoScale=GetAutoScaleFont(tbrrDataLabel.FontIndex);if(length+8<size){stream.SeekFromCurrent(size-8-length);}
// Data-label links (LinkObj 4) from non-default text go into objlinkList, which ToDataLabels and
// DoAfterReading consult.
break;case 0x1027:ReadRecordObjLink(tbrrDataLabel.ObjLink);if(tbrrDataLabel.ObjLink.LinkObj==4&&!(tbrrDataLabel.IsDefaultText)){if(objlinkList==null){objlinkList=new ArrayList();}
objlinkList.Add(tbrrDataLabel.ObjLink);}
// Unknown wrapped records are skipped using the wrapper's size. A stream end inside a wrapper
// throws.
break;case 0x1051:ReadRecordAI(tbrrDataLabel);break;case 0x100D:tbrrDataLabel.SetReadText(ReadRecordSeriesText());break;case 0x1032:ReadRecordFrame(tbrrDataLabel);break;case 0x1007:ReadRecordLineFormat(tbrrDataLabel.Border);break;case 0x100A:ReadRecordAreaFormat(tbrrDataLabel.Area);break;case 0x1066:ReadRecordGelFrame0851(tbrrDataLabel.Area);break;case 0xa:case 0x23e:throw new IOException(FileCorrupted);default:stream.SeekFromCurrent(size-6);break;}}}
/// <summary>
/// Reads a fill chain that is split across 0x851 wrappers. After each piece it peeks at the next
/// wrapper, skips its length and 4 bytes, and checks the inner id. If that id is not 0x1066 or
/// 0x3c, it rewinds all 10 bytes so the outer loop sees the wrapper again.
/// </summary>
void ReadRecordGelFrame0851(Area area){ArrayList gel=new ArrayList();while(true){ReadRecordData(0);gel.Add(recordData);id=stream.ReadUShort(tempData);if(id!=0x851){stream.SeekFromCurrent(-2);break;}
stream.SeekFromCurrent(6);id=stream.ReadUShort(tempData);if(id!=0x1066&&id!=0x3c){stream.SeekFromCurrent(-10);break;}}
// All collected pieces are loaded into the fill format together.
area.FillFormat.InitRead(area.FillFormat.Load(gel),false);}
/// <summary>
/// Applies only when the area already has a texture fill. Byte 0 chooses the fill mode: 1 stretch,
/// 2 stack, 3 stack and scale, and any other value stretch.
/// </summary>
void ReadRecordPICT(Area area){ReadRecordData(6);TextureFill texFill=area.FillFormat.TextureFill;if(texFill==null)return;PicFormatOption option=new PicFormatOption();switch(recordData[0]){case 1:option.Type=FillPictureType.Stretch;break;case 2:option.Type=FillPictureType.Stack;break;case 3:option.Type=FillPictureType.StackAndScale;break;default:option.Type=FillPictureType.Stretch;break;}
// The image type and option come from offsets 2 and 4. The scale double at 6 is read only for
// stack and scale.
option.ImageType=BitConverter.ToUInt16(recordData,2);option.Option=BitConverter.ToUInt16(recordData,4);if(option.Type==FillPictureType.StackAndScale){option.Scale=BitConverter.ToDouble(recordData,6);}
texFill.PicFormatOption=option;}
/// <summary>
/// Reads 0x1066 pieces and 0x3c continuations until another id appears, which is rewound.
/// GelFrameStream is overwritten by each piece, while all pieces are loaded into the fill.
/// </summary>
void ReadRecordGelFrame(Area area){ArrayList gel=new ArrayList();while(true){ReadRecordData(0);area.GelFrameStream=new byte[length];Array.Copy(recordData,0,area.GelFrameStream,0,length);gel.Add(recordData);id=stream.ReadUShort(tempData);if(id!=0x1066&&id!=0x3c){stream.SeekFromCurrent(-2);break;}}
area.FillFormat.InitRead(area.FillFormat.Load(gel),false);}
/// <summary>
/// Bit 0x2 of byte 14 shows the display-unit label. Byte 4 values 1 to 9 select hundreds up to
/// trillions, and 255 selects a custom unit with its double at offset 6. Other values leave
/// DisplayUnit unchanged.
/// </summary>
void ReadRecord0857(Axis axis){ReadRecordData(16);axis.IsDisplayUnitLabelShown=(recordData[14]&0x2)!=0;switch(recordData[4]&0xff){case 1:axis.DisplayUnit=DisplayUnitType.Hundreds;break;case 2:axis.DisplayUnit=DisplayUnitType.Thousands;break;case 3:axis.DisplayUnit=DisplayUnitType.TenThousands;break;case 4:axis.DisplayUnit=DisplayUnitType.HundredThousands;break;case 5:axis.DisplayUnit=DisplayUnitType.Millions;
break;case 6:axis.DisplayUnit=DisplayUnitType.TenMillions;break;case 7:axis.DisplayUnit=DisplayUnitType.HundredMillions;break;case 8:axis.DisplayUnit=DisplayUnitType.Billions;break;case 9:axis.DisplayUnit=DisplayUnitType.Trillions;break;case 255:axis.DisplayUnit=DisplayUnitType.Custom;axis.m_customUnit=BitConverter.ToDouble(recordData,6);break;}}
/// <summary>
/// Only category axes are affected. The ushort at 4 is the label offset, and the auto-spacing bit
/// is read only while the label spacing is 1.
/// </summary>
void ReadCatLab(Axis axis){ReadRecordData(10);if(axis.Type==AxisType.Category){axis.TickLabels.Offset=BitConverter.ToUInt16(recordData,4);if(axis.TickLabelSpacing==1){axis.IsAutoTickLabelSpacing=(recordData[8]&0x1)!=0;}}}
/// <summary>
/// Bytes 0 and 1 set the major and minor tick marks: 0 none, 1 inside, 2 outside, 3 cross. Byte 2
/// sets the label position: 0 none, 1 low, 2 high, 3 next to axis.
/// </summary>
Color ReadRecordTick(Axis axis,out bool isAutoFontColor){ReadRecordData(26);switch(recordData[0]){case 0:axis.MajorTickMark=TickMarkType.None;break;case 1:axis.MajorTickMark=TickMarkType.Inside;break;case 2:axis.MajorTickMark=TickMarkType.Outside;break;case 3:axis.MajorTickMark=TickMarkType.Cross;break;}
switch(recordData[1]){case 0:axis.MinorTickMark=TickMarkType.None;break;case 1:axis.MinorTickMark=TickMarkType.Inside;break;
case 2:axis.MinorTickMark=TickMarkType.Outside;break;case 3:axis.MinorTickMark=TickMarkType.Cross;break;}
switch(recordData[2]){case 0:axis.TickLabelPosition=TickLabelPositionType.None;break;case 1:axis.TickLabelPosition=TickLabelPositionType.Low;break;case 2:axis.TickLabelPosition=TickLabelPositionType.High;break;case 3:axis.TickLabelPosition=TickLabelPositionType.NextToAxis;break;}
// Bit 0x2 of byte 24 means an automatic background. Otherwise byte 3 gives 1 for transparent or 2
// for opaque.
if((recordData[24]&0x2)!=0){axis.TickLabels.BackgroundMode=BackgroundMode.Automatic;}
else{switch(recordData[3]){case 1:axis.TickLabels.BackgroundMode=BackgroundMode.Transparent;break;case 2:axis.TickLabels.BackgroundMode=BackgroundMode.Opaque;break;}}
// Rotation is read only while bit 0x20 of byte 24 is clear. Long records use byte 28, where values
// above 90 other than 255 become 90 minus the value (135 gives -45) and 255 means stacked text.
// Short records use bits 2 to 4 of byte 24: 1 gives 255, 2 gives 90 and 3 gives -90; for example,
// 0x08 yields 2, which is 90.
if((recordData[24]&0x20)==0){if(length>26){if(recordData[28]>90&&recordData[28]!=255){axis.TickLabels.RotationAngle=(short)(90-recordData[28]);}
else{if(recordData[28]==255){axis.TickLabels.IsStackedText=true;}
axis.TickLabels.RotationAngle=recordData[28];}}
else{int value=(recordData[24]&0x1C)>>2;switch(value){case 1:axis.TickLabels.RotationAngle=255;break;case 2:axis.TickLabels.RotationAngle=90;break;case 3:axis.TickLabels.RotationAngle=-90;break;}}}
// Bits 64 and 128 of byte 25 set left-to-right or right-to-left reading. With neither set, the
// order is unchanged.
if((recordData[25]&64)!=0){axis.TickLabels.ReadingOrder=TextDirectionType.LeftToRight;}
else if((recordData[25]&128)!=0){axis.TickLabels.ReadingOrder=TextDirectionType.RightToLeft;}
// Bit 0x1 of byte 24 means an automatic color, returned as Color.Empty. Otherwise long records
// give a palette index at 26 and short ones give RGB bytes at 4 to 6.
isAutoFontColor=(recordData[24]&0x1)!=0;if(!(isAutoFontColor)){if(length>26){return GetColorInPalete(recordData,26);}
else{return GetColor(recordData,4);}}
else{return Color.Empty;}}
/// <summary>
/// When the index has no custom format string, it is kept as a built-in number with IsNumberAuto
/// off. The link to the source format is always turned off.
/// </summary>
void ReadRecordIFMT(Axis axis){ReadRecordData(2);TickLabels tickLabels=axis.TickLabels;tickLabels.NumberFormatLinked=false;int index=BitConverter.ToUInt16(recordData,0);string numberFormat=GetNumberFormat(index);if(numberFormat==null||numberFormat==""){tickLabels.number=index;tickLabels.IsNumberAuto=false;}
else{tickLabels.NumberFormat=numberFormat;}}
/// <summary>
/// The ushort at 18 names the chart group. readedGroups is sized to the current group count and
/// grows, keeping its flags, when a later index lies beyond it. DoAfterReading uses it to drop
/// groups that were never read.
/// </summary>
void ReadChartFormat(bool isScecondAxis){ReadRecordData(20);int groupIndex=BitConverter.ToUInt16(recordData,18);Aspose.Cells.Charts.ChartGroup chartGroup=chart.ChartGroups.GetChartGroup(groupIndex);if(readedGroups==null){readedGroups=new bool[chart.ChartGroups.Count];}
else if(groupIndex>=readedGroups.Length){bool[]tmp=new bool[chart.ChartGroups.Count];Array.Copy(readedGroups,0,tmp,0,readedGroups.Length);readedGroups=tmp;}
// Bit 0x1 of byte 16 varies colors by point. The chart type record inside the block sets the base
// type, a 3D record converts it, and DoWithChartGroup refines it from the data format when the
// block closes.
readedGroups[groupIndex]=true;chartGroup.SetInternalPlotOnSecondAxis(isScecondAxis);chartGroup.IsColorVaried=(recordData[16]&0x1)!=0;int level=0;while(true){id=stream.ReadUShort(tempData);switch(id){case 0x1033:level++;ReadBegin();break;case 0x1017:ReadRecordBar(chartGroup);break;case 0x1018:ReadRecordLine(chartGroup);break;case 0x1019:ReadRecordPie(chartGroup);break;case 0x1061:ReadRecordBopPop(chartGroup);break;case 0x1067:chartGroup.SecondPlotPoints=ReadRecordBopPopCustom();break;case 0x101B:ReadRecordScatter(chartGroup);break;case 0x101A:ReadRecordArea(chartGroup);break;case 0x103E:ReadRecordRadar(chartGroup);break;case 0x1040:ReadRecordRadarArea(chartGroup);break;case 0x103F:ReadRecordSurface(chartGroup);break;case 0x1022:ReadRecordChartFormatLink(chartGroup);break;case 0x103A:ReadRecord3D(chartGroup);break;case 0x1015:ReadLegend();break;case 0x1024:ReadDefaultText();break;case 0x86A:defaultDataLabelsRecords=ReadTextRecord08xx(null,true);break;case 0x103D:ReadDropBar(chartGroup);break;case 0x101C:ReadRecordChartLine(chartGroup);break;case 0x1006:ReadDataFormat(chartGroup);break;case 0x1034:ReadEnd();level--;if(level==0){DoWithChartGroup(chartGroup);return;}
break;case 0xa:case 0x23e:throw new IOException(FileCorrupted);default:length=stream.ReadUShort(tempData);stream.SeekFromCurrent(length);break;}}}
/// <summary>
/// Marks the group as having up/down bars, then reads formatting into UpBars. After each block
/// closes it peeks: another 0x103D is consumed and the loop goes on, while any other id is rewound
/// and ends the method.
/// </summary>
void ReadDropBar(Aspose.Cells.Charts.ChartGroup chartGroup){ReadRecordData(2);chartGroup.SetInternalHasUpDownBars(true);DropBars bar=chartGroup.UpBars;int frameLevel=0;while(true){id=stream.ReadUShort(tempData);switch(id){case 0x1033:frameLevel++;ReadBegin();break;case 0x1007:ReadRecordLineFormat(bar.Border);break;case 0x100A:ReadRecordAreaFormat(bar.Area);break;case 0x1066:ReadRecordGelFrame(bar.Area);break;case 0x1034:ReadEnd();
frameLevel--;if(frameLevel==0){id=stream.ReadUShort(tempData);if(id==0x103D){ReadRecordData(0);}
else{stream.SeekFromCurrent(-2);return;}}
break;case 0xa:case 0x23e:throw new IOException(FileCorrupted);default:length=stream.ReadUShort(tempData);stream.SeekFromCurrent(length);break;}}}
/// <summary>
/// Bit 0x1 gives a filled surface, otherwise wireframe. ReadRecord3D may later turn either into its
/// contour form.
/// </summary>
void ReadRecordSurface(Aspose.Cells.Charts.ChartGroup chartGroup){ReadRecordData(2);if((recordData[0]&0x0001)!=0){chartGroup.SetInternalType(ChartType.Surface3D);}
else{chartGroup.SetInternalType(ChartType.SurfaceWireframe3D);}
chartGroup.Has3DShading=(recordData[0]&0x0002)!=0;}
/// <summary>
/// Bit 0x1 shows the radar axis labels, and the group becomes a filled radar.
/// </summary>
void ReadRecordRadarArea(Aspose.Cells.Charts.ChartGroup chartGroup){ReadRecordData(2);chartGroup.HasRadarAxisLabels=(recordData[0]&0x0001)!=0;chartGroup.SetInternalType(ChartType.RadarFilled);}
/// <summary>
/// Starts as radar with markers. DoWithChartGroupRadar removes the markers if the data format's
/// marker style is None.
/// </summary>
void ReadRecordRadar(Aspose.Cells.Charts.ChartGroup chartGroup){ReadRecordData(2);chartGroup.HasRadarAxisLabels=(recordData[0]&0x0001)!=0;chartGroup.Has3DShading=(recordData[0]&0x0002)!=0;chartGroup.SetInternalType(ChartType.RadarWithDataMarkers);}
/// <summary>
/// Bit 0x1 means stacked, 0x2 means 100 percent and 0x4 means 3D shading. The percent bit counts
/// only when stacked is also set.
/// </summary>
void ReadRecordArea(Aspose.Cells.Charts.ChartGroup chartGroup){ReadRecordData(2);bool isStack=(recordData[0]&0x0001)!=0;bool isPercent=(recordData[0]&0x0002)!=0;chartGroup.Has3DShading=(recordData[0]&0x0004)!=0;if(isStack){if(isPercent){chartGroup.SetInternalType(ChartType.Area100PercentStacked);}
else{chartGroup.SetInternalType(ChartType.AreaStacked);}}
else{chartGroup.SetInternalType(ChartType.Area);}}
/// <summary>
/// Byte 0 chooses the line: 0 drop lines, 1 high-low lines, 2 series lines, 3 leader lines, which
/// set no flag. Other values return. A line format record is read only if it follows directly;
/// otherwise its id is rewound.
/// </summary>
void ReadRecordChartLine(Aspose.Cells.Charts.ChartGroup chartGroup){ReadRecordData(2);Line frameLine=null;switch(recordData[0]){case 0:chartGroup.SetInternalHasDropLines(true);frameLine=chartGroup.DropLines;break;case 1:chartGroup.SetInternalHasHiLoLines(true);frameLine=chartGroup.HiLoLines;break;case 2:chartGroup.SetInternalHasSeriesLines(true);frameLine=chartGroup.SeriesLines;
break;case 3:frameLine=chartGroup.LeaderLines;break;}
if(frameLine==null){return;}
id=stream.ReadUShort(tempData);if(id==0x1007){ReadRecordLineFormat(frameLine);}
else{stream.SeekFromCurrent(-2);}}
/// <summary>
/// Bit 0x1 of byte 4 marks a bubble chart: its scale is the ushort at 0, and byte 2 gives 1 for
/// area or 2 for width. Plain scatter starts with lines and markers and is refined by
/// DoWithChartGroupScatter.
/// </summary>
internal virtual void ReadRecordScatter(Aspose.Cells.Charts.ChartGroup chartGroup){ReadRecordData(6);bool isBuble=(recordData[4]&0x0001)!=0;if(isBuble){chartGroup.Has3DShading=(recordData[4]&0x0004)!=0;chartGroup.ShowNegativeBubbles=(recordData[4]&0x0002)!=0;chartGroup.SetInternalType(ChartType.Bubble);chartGroup.BubbleScale=BitConverter.ToUInt16(recordData,0);switch(recordData[2]){case 1:chartGroup.SizeRepresents=BubbleSizeRepresents.SizeIsArea;break;case 2:chartGroup.SizeRepresents=BubbleSizeRepresents.SizeIsWidth;break;}}
else{chartGroup.SetInternalType(ChartType.ScatterConnectedByLinesWithDataMarker);}}
/// <summary>
/// Byte 0 equal to 0 leaves the group untouched; 1 gives pie of pie and 2 gives bar of pie. The
/// split comes from byte 2: 0 is a position from the int16 at 4, 1 a value from the double at 12, 2
/// a percent from the int16 at 6, and 3 custom.
/// </summary>
void ReadRecordBopPop(Aspose.Cells.Charts.ChartGroup chartGroup){ReadRecordData(22);switch(recordData[0]){case 0:return;case 1:chartGroup.SetInternalType(ChartType.PiePie);break;case 2:chartGroup.SetInternalType(ChartType.PieBar);break;}
chartGroup._isAutoSplit=recordData[1]==1;switch(recordData[2]){case 0:chartGroup.SplitType=ChartSplitType.Position;chartGroup.SplitValue=BitConverter.ToInt16(recordData,4);
break;case 1:chartGroup.SplitType=ChartSplitType.Value;chartGroup.SplitValue=BitConverter.ToDouble(recordData,12);break;case 2:chartGroup.SplitType=ChartSplitType.PercentValue;chartGroup.SplitValue=BitConverter.ToInt16(recordData,6);break;case 3:chartGroup.SplitType=ChartSplitType.Custom;break;}
// The second plot size is at 8, the gap width at 10, and shading is bit 0x1 of byte 20.
chartGroup.SecondPlotSize=(BitConverter.ToUInt16(recordData,8));chartGroup.GapWidth=(BitConverter.ToUInt16(recordData,10));chartGroup.Has3DShading=(recordData[20]&1)!=0;}
/// <summary>
/// Byte 0 holds the bit count, and the index runs down from count-1 while bytes are walked from the
/// last down to byte 1. A zero byte drops the index by 8.
/// </summary>
int[]ReadRecordBopPopCustom(){ReadRecordData(2);int value=recordData[0];int idx=value-1;ArrayList list=new ArrayList();for(int i=recordData.Length-1;(i>0)&&(idx>=0);i--){if(recordData[i]==0){idx-=8;continue;}
// Within each byte, bit 0x01 maps to the current index, 0x02 to the one below, and so on up to
// 0x80. For example, payload {16, 0x00, 0x01} yields [15]. The indexes are returned sorted, or
// null when no bit is set.
if(i!=0){if((recordData[i]&0x01)!=0){list.Add(idx);}
idx--;}
if((recordData[i]&0x02)!=0){list.Add(idx);}
idx--;if((recordData[i]&0x04)!=0){list.Add(idx);}
idx--;if((recordData[i]&0x08)!=0){list.Add(idx);}
idx--;if((recordData[i]&0x10)!=0){list.Add(idx);}
idx--;if((recordData[i]&0x20)!=0){list.Add(idx);}
idx--;if((recordData[i]&0x40)!=0){list.Add(idx);}
idx--;if((recordData[i]&0x80)!=0){list.Add(idx);}
idx--;}
if(list.Count>0){int[]indexes=new int[list.Count];list.Sort();for(int i=0;i<list.Count;i++){indexes[i]=(int)list[i];}
return indexes;}
return null;}
/// <summary>
/// The first slice angle is at 0 and the hole size at 2; flags are read only when the record is
/// longer than 4 bytes. A hole size of 0 makes a pie and any other value a doughnut.
/// </summary>
void ReadRecordPie(Aspose.Cells.Charts.ChartGroup chartGroup){ReadRecordData(4);chartGroup.FirstSliceAngle=(BitConverter.ToUInt16(recordData,0));chartGroup.DoughnutHoleSize=(BitConverter.ToUInt16(recordData,2));if(length>4){chartGroup.Has3DShading=(recordData[4]&0x1)!=0;chartGroup.HasLeaderLines=(recordData[4]&0x2)!=0;}
if(chartGroup.DoughnutHoleSize==0){chartGroup.SetInternalType(ChartType.Pie);}
else{chartGroup.SetInternalType(ChartType.Doughnut);}}
/// <summary>
/// The data-marker variant is always chosen here. DoWithChartGroupLine drops the markers when the
/// marker style is None.
/// </summary>
void ReadRecordLine(Aspose.Cells.Charts.ChartGroup chartGroup){ReadRecordData(2);bool isStack=(recordData[0]&0x0001)!=0;bool isPercent=(recordData[0]&0x0002)!=0;chartGroup.Has3DShading=(recordData[0]&0x0004)!=0;ChartType ct=ChartType.LineWithDataMarkers;if(isStack){if(isPercent){ct=ChartType.Line100PercentStackedWithDataMarkers;}
else{ct=ChartType.LineStackedWithDataMarkers;}}
chartGroup.SetInternalType(ct);}
/// <summary>
/// Skips 12 bytes without reading them: the 2-byte length plus a 10-byte payload.
/// </summary>
void ReadRecordChartFormatLink(Aspose.Cells.Charts.ChartGroup chartGroup){stream.SeekFromCurrent(12);}
/// <summary>
/// The stored perspective is halved, so 60 becomes 30. The height percent is taken when flag 0x10
/// is set or when it lies between 5 and 500. Flag 0x4 turns on auto-scaling, 0x20 gives 2D walls
/// and gridlines, a clear 0x1 gives right-angle axes, and 0x2 means clustered.
/// </summary>
void ReadRecord3D(Aspose.Cells.Charts.ChartGroup chartGroup){ReadRecordData(14);chart.RotationAngle=BitConverter.ToInt16(recordData,0);chart.Elevation=BitConverter.ToInt16(recordData,2);chart.Perspective=(short)(BitConverter.ToInt16(recordData,4)/2);int heightPercent=BitConverter.ToUInt16(recordData,6);if((recordData[12]&0x10)!=0){chart.heightPercent=heightPercent;}
else if(heightPercent>=5&&heightPercent<=500){chart.heightPercent=heightPercent;}
// Converts the group's 2D type, which must already be set, to its 3D form. Columns honor the
// clustered flag, bars always become clustered, all line variants become Line3D, and a surface
// seen from straight above (elevation 90, rotation 0) becomes a contour.
chart.DepthPercent=BitConverter.ToInt16(recordData,8);chart.GapDepth=BitConverter.ToInt16(recordData,10);chart.AutoScaling=(recordData[12]&0x4)!=0;chart.WallsAndGridlines2D=(recordData[12]&0x20)!=0;chart.RightAngleAxes=(recordData[12]&0x1)==0;bool isClustered=(recordData[12]&0x2)!=0;switch(chartGroup.ChartType){case ChartType.Column:if(isClustered){chartGroup.SetInternalType(ChartType.Column3DClustered);}
else{chartGroup.SetInternalType(ChartType.Column3D);}
break;case ChartType.Column100PercentStacked:chartGroup.SetInternalType(ChartType.Column3D100PercentStacked);break;case ChartType.ColumnStacked:chartGroup.SetInternalType(ChartType.Column3DStacked);break;case ChartType.Bar:chartGroup.SetInternalType(ChartType.Bar3DClustered);break;case ChartType.Bar100PercentStacked:chartGroup.SetInternalType(ChartType.Bar3D100PercentStacked);break;case ChartType.BarStacked:chartGroup.SetInternalType(ChartType.Bar3DStacked);break;case ChartType.Line:case ChartType.LineStacked:case ChartType.Line100PercentStacked:case ChartType.LineWithDataMarkers:case ChartType.LineStackedWithDataMarkers:case ChartType.Line100PercentStackedWithDataMarkers:chartGroup.SetInternalType(ChartType.Line3D);break;case ChartType.Pie:chartGroup.SetInternalType(ChartType.Pie3D);break;case ChartType.PieExploded:chartGroup.SetInternalType(ChartType.Pie3DExploded);break;case ChartType.Area:chartGroup.SetInternalType(ChartType.Area3D);break;case ChartType.Area100PercentStacked:chartGroup.SetInternalType(ChartType.Area3D100PercentStacked);break;case ChartType.AreaStacked:chartGroup.SetInternalType(ChartType.Area3DStacked);break;case ChartType.SurfaceWireframe3D:if(chart.Elevation==90&&chart.RotationAngle==0){chartGroup.SetInternalType(ChartType.SurfaceContourWireframe);}
break;case ChartType.Surface3D:if(chart.Elevation==90&&chart.RotationAngle==0){chartGroup.SetInternalType(ChartType.SurfaceContour);}
break;}}
/// <summary>
/// The stored overlap is negated: -50 becomes 50. Bits 0x1, 0x2, 0x4 and 0x8 of byte 4 give
/// horizontal, stacked, percent and shading. The percent bit counts only when stacked is also set.
/// </summary>
void ReadRecordBar(Aspose.Cells.Charts.ChartGroup chartGroup){ReadRecordData(6);chartGroup.Overlap=(-BitConverter.ToInt16(recordData,0));chartGroup.GapWidth=(BitConverter.ToInt16(recordData,2));bool isHorizontal=(recordData[4]&0x0001)!=0;bool isStack=(recordData[4]&0x0002)!=0;bool isPercent=(recordData[4]&0x0004)!=0;chartGroup.Has3DShading=(recordData[4]&0x0008)!=0;ChartType type;if(isHorizontal){type=ChartType.Bar;if(isStack){if(isPercent){type=ChartType.Bar100PercentStacked;}
else{type=ChartType.BarStacked;}}}
else{type=ChartType.Column;if(isStack){if(isPercent){type=ChartType.Column100PercentStacked;}
else{type=ChartType.ColumnStacked;}}}
chartGroup.SetInternalType(type);}
/// <summary>
/// Shows the legend and reads its fixed record. Position, text, frame and raw layout, text property
/// and chunk records gather in one TextRecordReader, which is applied to the legend when the outer
/// block closes.
/// </summary>
void ReadLegend(){chart.ShowLegend=true;Aspose.Cells.Charts.Legend legend=chart.Legend;ReadRecordLegend(legend);int level=0;TextRecordReader tbrrLegend=new TextRecordReader(sheets,chart);while(true){id=stream.ReadUShort(tempData);switch(id){case 0x1033:level++;ReadBegin();break;case 0x104F:ReadRecordPos(legend);break;case 0x1025:ReadTextRecords(tbrrLegend,false);break;case 0x1032:ReadFrame(tbrrLegend);break;case 0x89D:ReadRecordData(60);tbrrLegend.CrtLayout12=new byte[length];Array.Copy(recordData,0,tbrrLegend.CrtLayout12,0,length);break;case 0x8A5:ReadRecordData(20);tbrrLegend.TextPropsStream=new byte[length];Array.Copy(recordData,0,tbrrLegend.TextPropsStream,0,length);break;case 0x89E:ReadRecordData(20);tbrrLegend.CrtMlFrt=new byte[length];Array.Copy(recordData,0,tbrrLegend.CrtMlFrt,0,length);
break;case 0x1034:ReadEnd();level--;if(level==0){tbrrLegend.ToLegend(legend,true);return;}
break;case 0xa:case 0x23e:throw new IOException(FileCorrupted);default:length=stream.ReadUShort(tempData);stream.SeekFromCurrent(length);break;}}}
/// <summary>
/// Bit 0x10 of byte 18 makes the legend vertical. Coordinates are int32 values passed to the
/// 4000-unit setters, and they are applied only when x and y are both non-negative. A zero width or
/// height keeps the current value.
/// </summary>
void ReadRecordLegend(Aspose.Cells.Charts.Legend legend){ReadRecordData(20);legend.IsVertical=(recordData[18]&0x10)!=0;int x=BitConverter.ToInt32(recordData,0);int y=BitConverter.ToInt32(recordData,4);if(x>=0&&y>=0){legend.SetInternalX4000(x);legend.SetInternalY4000(y);int legendWidth=BitConverter.ToInt32(recordData,8);if(legendWidth!=0){legend.SetInternalWidth4000(legendWidth);}
legendWidth=BitConverter.ToInt32(recordData,12);if(legendWidth!=0){legend.SetInternalHeight4000(legendWidth);}
legend.IsAutoXPos=(recordData[18]&0x4)!=0;legend.IsAutoYPos=(recordData[18]&0x8)!=0;}
// Byte 16 sets the docking: 0 bottom, 1 corner, 2 top, 3 right, 4 left. 7 becomes right when the
// position is automatic and not docked otherwise.
switch(recordData[16]){case 0:legend.SetInternalPosition(LegendPositionType.Bottom);break;case 1:legend.SetInternalPosition(LegendPositionType.Corner);break;case 2:legend.SetInternalPosition(LegendPositionType.Top);break;case 3:legend.SetInternalPosition(LegendPositionType.Right);break;case 4:legend.SetInternalPosition(LegendPositionType.Left);break;case 7:if(legend.IsAutoPos){legend.SetInternalPosition(LegendPositionType.Right);}
else{legend.SetInternalPosition(LegendPositionType.NotDocked);}
break;}}
/// <summary>
/// Skips the 2-byte length field of the plot area record. A frame record must follow; anything else
/// throws IOException.
/// </summary>
void ReadPlotArea(){hasPlotArea=true;stream.SeekFromCurrent(2);ushort realId=stream.ReadUShort(tempData);if(realId!=0x1032){throw new IOException(FileCorrupted);}
ReadFrame(chart.PlotArea);}
/// <summary>
/// In flag byte 40, each of the bits 0x01 to 0x10 marks automatic; a clear bit applies the double
/// at 0, 8, 16, 24 or 32 in turn. On a log scale these doubles are exponents, so 2 gives 100.
/// </summary>
void ReadRecordValueRange(Axis axis){ReadRecordData(42);byte flag=recordData[40];bool isLog=(flag&0x20)!=0;axis.IsLogarithmic=isLog;if((flag&0x01)==0){if(isLog){axis.MinValue=Math.Pow(10,BitConverter.ToDouble(recordData,0));}
else{axis.MinValue=BitConverter.ToDouble(recordData,0);}}
if((flag&0x02)==0){if(isLog){axis.MaxValue=Math.Pow(10,BitConverter.ToDouble(recordData,8));}
else{axis.MaxValue=(BitConverter.ToDouble(recordData,8));}}
if((flag&0x04)==0){if(isLog){axis.MajorUnit=Math.Pow(10,BitConverter.ToDouble(recordData,16));}
else{axis.MajorUnit=(BitConverter.ToDouble(recordData,16));}}
if((flag&0x08)==0){if(isLog){axis.MinorUnit=Math.Pow(10,BitConverter.ToDouble(recordData,24));}
else{axis.MinorUnit=(BitConverter.ToDouble(recordData,24));}}
if((flag&0x10)==0){if(isLog){axis.SetInternalCrossAt(Math.Pow(10,BitConverter.ToDouble(recordData,32)));}
else{axis.SetInternalCrossAt((BitConverter.ToDouble(recordData,32)));}}
// Bit 0x40 reverses the plot order, and bit 0x80 makes the axis cross at its maximum.
axis.IsPlotOrderReversed=(flag&0x40)!=0;if((flag&0x80)!=0){axis.CrossType=CrossType.Maximum;}}
/// <summary>
/// Byte 0 says what the next line format record describes: 0 the axis line, 1 major gridlines, 2
/// minor gridlines, 3 walls or floor. If no line format follows, the id is rewound and nothing is
/// read. Any other byte value throws.
/// </summary>
void ReadAxisLine(Axis axis){ReadRecordData(2);byte axisLineFlag=recordData[0];ushort realId=stream.ReadUShort(tempData);if(realId!=0x1007){stream.SeekFromCurrent(-2);}
else switch(axisLineFlag){case 0:ReadRecordAxisLineFormat(axis);break;case 1:Line majorLine=new Line(chart,axis);ReadRecordLineFormat(majorLine);axis.SetInternalMajorGridLines(majorLine);break;case 2:Line minorLine=new Line(chart,axis);ReadRecordLineFormat(minorLine);axis.SetInternalMinorGridLines(minorLine);break;case 3:if(axis.Type==AxisType.Category){walls=true;ReadRecordLineFormat(chart.InnerWalls.Border);
}
else if(axis.Type==AxisType.Value){ReadRecordLineFormat(chart.InnerFloor.Border);}
else{walls=true;ReadRecordLineFormat(chart.InnerWalls.Border);}
// For walls and floor, Search skips to the area format record. Value axes format the floor, and
// all other axes format the walls; those also set the walls flag used in DoAfterReading. A fill
// chain is read only if it follows directly.
realId=stream.ReadUShort(tempData);Search(realId,0x100A);Area area=null;switch(axis.Type){case AxisType.Category:area=chart.InnerWalls;break;case AxisType.Value:area=chart.InnerFloor;break;default:area=chart.InnerWalls;break;}
ReadRecordAreaFormat(area);realId=stream.ReadUShort(tempData);if(realId!=0x1066){stream.SeekFromCurrent(-2);}
else{ReadRecordGelFrame(area);}
break;default:throw new IOException(FileCorrupted);}}
/// <summary>
/// id is the id just read. The method skips whole records until that id equals endId and leaves the
/// stream at endId's length field. Skip, below, also consumes endId's body.
/// </summary>
void Search(int id,int endId){while(id!=endId){length=stream.ReadUShort(tempData);stream.SeekFromCurrent(length);id=stream.ReadUShort(tempData);}}
void Skip(int endId){do{length=stream.ReadUShort(tempData);stream.SeekFromCurrent(length);id=stream.ReadUShort(tempData);}while(id!=endId);length=stream.ReadUShort(tempData);stream.SeekFromCurrent(length);}
/// <summary>
/// Bits of byte 6: 0x4 reverses the plot order, 0x1 places the axis between categories, 0x2 crosses
/// at the maximum; otherwise the axis crosses at the ushort at 0. A label spacing of 1 keeps the
/// current value.
/// </summary>
void ReadRecordCatserRange(Axis axis){ReadRecordData(8);axis.IsPlotOrderReversed=(recordData[6]&0x04)!=0;axis.AxisBetweenCategories=(recordData[6]&0x0001)!=0;bool isMaxCross=(recordData[6]&0x02)!=0;if(isMaxCross){axis.CrossType=CrossType.Maximum;}
else{axis.CrossAt=BitConverter.ToUInt16(recordData,0);}
ushort labelSpacing=BitConverter.ToUInt16(recordData,2);if(labelSpacing!=1){axis.TickLabelSpacing=(labelSpacing);}
axis.TickMarkSpacing=BitConverter.ToUInt16(recordData,4);}
/// <summary>
/// Days use the serial-date conversion with the workbook's 1904 setting. Months and years count
/// from 1 January 1900, so 14 months gives 1 March 1901.
/// </summary>
DateTime ConvertTimeUnit(int value,TimeUnit unitScale){DateTime date;switch(unitScale){case TimeUnit.Days:default:date=CellsHelper.GetDateTimeFromDouble(value,sheets.Workbook.Settings.Date1904);break;case TimeUnit.Months:date=new DateTime(1900,1,1);date=date.AddMonths(value);break;case TimeUnit.Years:date=new DateTime(1900,1,1);date=date.AddYears(value);break;}
return date;}
/// <summary>
/// In byte 16, bit 0x10 makes a date axis and bit 0x80 automatic scaling. The base unit comes from
/// byte 12.
/// </summary>
void ReadRecordAxceXt(Axis axis){ReadRecordData(18);bool isDateZero=(recordData[16]&0x10)!=0;bool isAutoZero=(recordData[16]&0x80)!=0;if(isDateZero){axis.SetReadCategoryType(CategoryType.TimeScale);}
else{if(isAutoZero){axis.SetReadCategoryType(CategoryType.AutomaticScale);}
else{axis.SetReadCategoryType(CategoryType.CategoryScale);}}
// Bits 0x1 to 0x8 mark min, max, major and minor as automatic, and the empty branches keep those
// values. Min and max are ushorts at 0 and 2, converted to dates on a date axis.
axis.BaseUnitScale=GetTimeUnit(recordData[12]);axis.IsBaseUnitAuto=(recordData[16]&0x20)!=0;if(((recordData[16]&0x1)==0x1)){}
else{int value=BitConverter.ToUInt16(recordData,0);if(isDateZero){axis.MinValue=ConvertTimeUnit(value,axis.BaseUnitScale);}
else axis.MinValue=value;}
if(((recordData[16]&0x2)==0x2)){}
else{int value=BitConverter.ToUInt16(recordData,2);if(isDateZero){axis.MaxValue=ConvertTimeUnit(value,axis.BaseUnitScale);}
else axis.MaxValue=value;}
// A fixed major unit is the ushort at 4 with its unit in byte 6. A fixed minor unit is the ushort
// at 8 with its unit in byte 10.
if(((recordData[16]&0x4)==0x4)){}
else{axis.SetInternalMajorUnit(BitConverter.ToUInt16(recordData,4));axis.IsAutomaticMajorUnit=false;axis.SetInternalMajorUnitScale(GetTimeUnit(recordData[6]));axis.HasMajorUnitScale=true;}
if(((recordData[16]&0x8)==0x8)){}
else{axis.SetInternalMinorUnit(BitConverter.ToUInt16(recordData,8));axis.IsAutomaticMinorUnit=false;axis.SetInternalMinorUnitScale(GetTimeUnit(recordData[10]));}
// With bit 0x40 set, the default crossing is recorded, and a date axis becomes automatic unless it
// already crosses at the maximum. Otherwise it crosses at the ushort at 14.
if((recordData[16]&0x40)==0x40){if(isDateZero&&axis.CrossType!=CrossType.Maximum){axis.CrossType=CrossType.Automatic;}
axis.IsDefaultCrossAtInFile=true;}
else{axis.CrossAt=BitConverter.ToUInt16(recordData,14);}}
/// <summary>
/// A value of 2 in byte 0 records that a secondary axis set is used.
/// </summary>
void ReadRecordAxesUsed(){ReadRecordData(2);hasSecondAxis=(recordData[0]==2);}
/// <summary>
/// The raw flags are kept. When bits 0x08 and 0x10 are both set, the plot area position and size
/// become manual. Byte 2 sets how empty cells are plotted, and unknown values leave it unchanged.
/// </summary>
void ReadRecordSHTPROPS(){ReadRecordData(3);chart.Shtprops=recordData[0];if((recordData[0]&24)==24){chart.PlotArea.IsAutoXPos=false;chart.PlotArea.IsAutoYPos=false;chart.PlotArea.IsAutoSize=false;}
switch(recordData[2]){case 0:chart.PlotEmptyCellsType=PlotEmptyCellsType.NotPlotted;break;case 1:chart.PlotEmptyCellsType=PlotEmptyCellsType.Zero;break;case 2:chart.PlotEmptyCellsType=PlotEmptyCellsType.Interpolated;break;default:break;}
return;}
/// <summary>
/// Reads a 16.16 fixed-point value in points: the ushort at offset+2 is the whole part and the one
/// at offset is the fraction. It converts to pixels at UnitHelper.DPI, rounding; for example, 72
/// points at 96 DPI gives 96 pixels.
/// </summary>
int FixedPtsToPixel(byte[]record,int offset){double result=BitConverter.ToUInt16(record,offset+2)+BitConverter.ToUInt16(record,offset)/65536.0f;return(int)(result*UnitHelper.DPI/72+0.5);}
/// <summary>
/// X, y, width and height are fixed-point values at offsets 0, 4, 8 and 12. The location is set
/// only on a chart sheet's first chart, while the width and height in points are always kept.
/// </summary>
internal void ReadRecordChart(){const int widthOffset=8,topOffset=4,heightOffset=12,heightIntegerOffset=14;ReadRecordData(16);chartWidth=FixedPtsToPixel(recordData,widthOffset);chartHeight=FixedPtsToPixel(recordData,heightOffset);if(sheet.Type==SheetType.Chart&&chart==sheet.m_Charts[0]){chart.ChartObject.SetLocation(PlacementType.FreeFloating,false,FixedPtsToPixel(recordData,0),FixedPtsToPixel(recordData,topOffset),chartWidth,chartHeight);}
double width=BitConverter.ToUInt16(recordData,10)+BitConverter.ToUInt16(recordData,widthOffset)/65536.0f;double height=BitConverter.ToUInt16(recordData,heightIntegerOffset)+BitConverter.ToUInt16(recordData,heightOffset)/65536.0f;chart.WidthPtReadFromChartRecord=width;chart.HeightPtReadFromChartRecord=height;}
/// <summary>
/// Plot growth values are fixed-point pairs. Without a following frame record, the chart area loses
/// its border and fill and the id is rewound. With one, the rectangular-corner flag is the inverse
/// of the area's InvertIfNegative.
/// </summary>
void ReadChartArea(){const int yFractionOffset=4,yIntegerOffset=6;ReadRecordData(8);chart.PlotGrowthX=BitConverter.ToUInt16(recordData,2)+BitConverter.ToUInt16(recordData,0)/65536.0f;chart.PlotGrowthY=BitConverter.ToUInt16(recordData,yIntegerOffset)+BitConverter.ToUInt16(recordData,yFractionOffset)/65536.0f;id=stream.ReadUShort(tempData);if(id!=0x1032){chart.ChartArea.Border.IsVisible=false;chart.ChartArea.Area.Formatting=FormattingType.None;stream.SeekFromCurrent(-2);}
else{ReadFrame(chart.ChartArea);chart.IsRectangularCornered=!(chart.ChartArea.Area.InvertIfNegative);}}
/// <summary>
/// listIds ends with this frame's id. The frame is read as the chart area only when the three ids
/// before it are the chart record, a begin marker and the record handled as zoom; otherwise it is
/// skipped.
/// </summary>
internal virtual void ReadChartAreaNoPlotGrowth(ArrayList listIds){int size=listIds.Count;if(size>=3&&(ushort)listIds[size-2]==0x00a0&&(ushort)listIds[size-3]==0x1033&&(ushort)listIds[size-4]==0x1002){ReadFrame(chart.ChartArea);chart.IsRectangularCornered=!(chart.ChartArea.Area.InvertIfNegative);}
else{length=stream.ReadUShort(tempData);stream.SeekFromCurrent(length);}}
/// <summary>
/// Reads the frame flags, then peeks. With no begin marker next, only the flags apply. Otherwise
/// line, area, fill chain and shape property records are read until the block closes.
/// </summary>
void ReadFrame(ChartFrame chartFrame){ReadRecordFrame(chartFrame);id=stream.ReadUShort(tempData);stream.SeekFromCurrent(-2);if(id!=0x1033){return;}
int frameLevel=0;while(true){id=stream.ReadUShort(tempData);switch(id){case 0x1033:frameLevel++;ReadBegin();break;case 0x1007:ReadRecordLineFormat(chartFrame.Border);break;case 0x100A:ReadRecordAreaFormat(chartFrame.Area);break;case 0x1066:ReadRecordGelFrame(chartFrame.Area);break;case 0x8A4:chartFrame.ShapePropsStream=ReadShapePropsStream();break;case 0x1034:ReadEnd();
frameLevel--;if(frameLevel==0){return;}
break;case 0xa:case 0x23e:throw new IOException(FileCorrupted);default:length=stream.ReadUShort(tempData);stream.SeekFromCurrent(length);break;}}}
/// <summary>
/// Byte 0 says what the default text applies to, and the text record that follows is read whole.
/// Types 0 and 1 are kept only when their ObjLink carries 0x86B options; Hashtable.Add throws if
/// the same type comes twice. Type 2 formats the chart area text, and type 3 sets its font index
/// when one was read.
/// </summary>
void ReadDefaultText(){ReadRecordData(2);byte idType=recordData[0];id=stream.ReadUShort(tempData);TextRecordReader tbrrDefaultText=new TextRecordReader(sheets,chart);tbrrDefaultText.IsDefaultText=true;ReadTextRecords(tbrrDefaultText,false);switch(idType){case 0:case 1:if(tbrrDefaultText.ObjLink!=null&&tbrrDefaultText.ObjLink.has086B){if(defaultTextRecords==null){defaultTextRecords=new System.Collections.Hashtable();}
defaultTextRecords.Add((int)idType,tbrrDefaultText);}
break;case 2:tbrrDefaultText.ToChartFrame(chart.ChartArea,false,false);break;case 3:if(tbrrDefaultText.FontIndex!=-1){chart.ChartArea.FontIndex3=(tbrrDefaultText.FontIndex);}
break;}}
/// <summary>
/// The text record is read first, because its id was already consumed. hasPos decides whether a
/// position record is parsed or skipped. Data-label links from non-default text go into
/// objlinkList.
/// </summary>
void ReadTextRecords(TextRecordReader textRecords,bool hasPos){ReadRecordText(textRecords);int frameLevel=0;while(true){id=stream.ReadUShort(tempData);switch(id){case 0x1033:ReadBegin();frameLevel++;break;case 0x104F:ReadRecordPos(textRecords,hasPos);break;case 0x1026:textRecords.FontIndex=ReadRecordFontX();textRecords.AutoScale=GetAutoScaleFont(textRecords.FontIndex);break;case 0x1050:ReadRecordALRuns(textRecords);break;case 0x1051:ReadRecordAI(textRecords);break;case 0x100D:textRecords.SetReadText(ReadRecordSeriesText());break;case 0x1032:textRecords.HasChartFrame=true;ReadFrame(textRecords);break;case 0x1027:ReadRecordObjLink(textRecords.ObjLink);if(textRecords.ObjLink.LinkObj==4&&!(textRecords.IsDefaultText)){if(objlinkList==null){objlinkList=new ArrayList();}
objlinkList.Add(textRecords.ObjLink);}
// Layout, text property, rich text and chunk records are kept as raw copies of length bytes.
break;case 0x86b:ReadRecord086B(textRecords.GetInternalObjLink());break;case 0x89D:ReadRecordData(60);textRecords.CrtLayout12=new byte[length];Array.Copy(recordData,0,textRecords.CrtLayout12,0,length);break;case 0x8A5:ReadRecordData(20);textRecords.TextPropsStream=new byte[length];Array.Copy(recordData,0,textRecords.TextPropsStream,0,length);break;case 0x8A6:ReadRecordData(20);textRecords.RichTextStream=new byte[length];Array.Copy(recordData,0,textRecords.RichTextStream,0,length);break;case 0x89E:ReadRecordData(20);textRecords.CrtMlFrt=new byte[length];Array.Copy(recordData,0,textRecords.CrtMlFrt,0,length);break;case 0x1034:ReadEnd();frameLevel--;if(frameLevel==0){return;}
// Unlike the other handlers, a stream end here throws CellsException rather than IOException.
break;case 0xa:case 0x23e:throw new CellsException(ExceptionType.IO,FileCorrupted);default:length=stream.ReadUShort(tempData);stream.SeekFromCurrent(length);break;}}}
/// <summary>
/// Pairs of 4 bytes start at offset 2, each holding a character start and a font index. Each run
/// goes from the previous start to the next pair's start and uses the current pair's font. With
/// pairs (0,f1), (5,f2), (9,f3) and length 14, the runs are 0 to 5 with f1 and 5 to 9 with f2.
/// </summary>
void ReadRecordALRuns(TextRecordReader textRecords){ReadRecordData(2);textRecords.CharsList=new ArrayList();int last=0;int next=0;for(int i=2;i<(length-4);i+=4){last=next;next=BitConverter.ToUInt16(recordData,i+4);FontSetting fontSetting=new FontSetting(last,next-last,sheets,chart);fontSetting.Font.Copy(sheets.Fonts.GetByFontIndex(BitConverter.ToUInt16(recordData,i+2)),null);textRecords.CharsList.Add(fontSetting);}}
/// <summary>
/// The record is consumed even when there is no ObjLink. Byte 12 holds the label options, and the
/// ushort at 14 is the separator length. Byte 16 chooses ASCII bytes or UTF-16 (twice the length in
/// bytes), read from offset 17.
/// </summary>
void ReadRecord086B(ObjLink objLink){ReadRecordData(14);if(objLink==null){return;}
objLink.has086B=true;objLink.dataLabelsOption=recordData[12];int separatorLen=BitConverter.ToUInt16(recordData,14);if(separatorLen!=0){if(recordData[16]==0)objLink.Separator=System.Text.Encoding.ASCII.GetString(recordData,17,separatorLen);else objLink.Separator=System.Text.Encoding.Unicode.GetString(recordData,17,2*separatorLen);}}
/// <summary>
/// Byte 0 is the linked object; the ushorts at 2 and 4 are LinkVar1 and LinkVar2, which
/// DoAfterReading matches against series positions.
/// </summary>
void ReadRecordObjLink(ObjLink objLink){ReadRecordData(6);objLink.LinkObj=recordData[0];objLink.LinkVar1=(BitConverter.ToUInt16(recordData,2));objLink.LinkVar2=(BitConverter.ToUInt16(recordData,4));}
void ReadRecordAI(TextRecordReader textRecords){ReadRecordData(8);
// A clear bit 0x1 in byte 2 keeps the number format linked. Otherwise the format index at 4 is
// stored, together with its custom string when one exists.
textRecords.NumberFormatLinked=(recordData[2]&0x1)==0;if(!(textRecords.NumberFormatLinked)){int numberFormat=BitConverter.ToUInt16(recordData,4);string nfs=GetNumberFormat(numberFormat);if(!String.IsNullOrEmpty(nfs)){textRecords.NumberFormat=nfs;}
textRecords.Number=numberFormat;}
// The formula length at 6 is copied together with its 2-byte prefix before workbookReader converts
// it. A formula turns off automatic text.
int ftLen=BitConverter.ToUInt16(recordData,6);if(ftLen!=0){byte[]buffer=new byte[ftLen+2];Array.Copy(recordData,6,buffer,0,buffer.Length);buffer=workbookReader.ConvertFormula(buffer);ChartData chData=new ChartData(chart);chData.ByteValues=buffer;if(chData!=null){textRecords.ChartData=chData;textRecords.SetInnnerAutoText(false);}}}
/// <summary>
/// Byte 2 equal to 2 means automatic size. Otherwise the border sizes are the legend's share of the
/// chart in points minus the position width. For example, 0.25 × 400 px × 72/96 gives 75, and minus
/// a width of 70 leaves 5.
/// </summary>
void ReadRecordPos(Aspose.Cells.Charts.Legend legend){ReadRecordData(20);legend.IsAutoSize=(recordData[2]==0x2);if(!(legend.IsAutoSize)){int x=BitConverter.ToInt32(recordData,4);int y=BitConverter.ToInt32(recordData,8);int width=BitConverter.ToInt32(recordData,12);int height=BitConverter.ToInt32(recordData,16);legend.WidthPtInPosRecord=width;legend.HeightPtInPosRecord=height;legend.SetInternalX4000(x);legend.SetInternalY4000(y);legend.BordersWidthPt=(int)(legend.WidthRatioToChart*chartWidth*72/UnitHelper.DPI-width);legend.BordersHeightPt=(int)(legend.HeightRatioToChart*chartHeight*72/UnitHelper.DPI-height);}}
/// <summary>
/// Frame positions are int16 values at 4, 8, 12 and 16. Without hasPos, 22 bytes are skipped: the
/// length field plus a 20-byte payload.
/// </summary>
void ReadRecordPos(Aspose.Cells.Charts.ChartFrame chartFrame,bool hasPos){if(hasPos){ReadRecordData(20);chartFrame.SetInternalX4000(BitConverter.ToInt16(recordData,4));chartFrame.SetInternalY4000(BitConverter.ToInt16(recordData,8));chartFrame.SetInternalWidth4000(BitConverter.ToInt16(recordData,12));chartFrame.SetInternalHeight4000(BitConverter.ToInt16(recordData,16));}
else{stream.SeekFromCurrent(22);}}
/// <summary>
/// Horizontal alignment comes from byte 0: 1 left, 2 center, 3 right, 4 justify, 7 distributed;
/// other values leave it unchanged.
/// </summary>
void ReadRecordText(TextRecordReader textRecords){ReadRecordData(2);switch(recordData[0]){case 1:textRecords.TextHorizontalAlignment=TextAlignmentType.Left;break;case 2:textRecords.TextHorizontalAlignment=TextAlignmentType.Center;break;case 3:textRecords.TextHorizontalAlignment=TextAlignmentType.Right;break;case 4:textRecords.TextHorizontalAlignment=TextAlignmentType.Justify;break;case 7:textRecords.TextHorizontalAlignment=TextAlignmentType.Distributed;break;}
// Vertical alignment uses byte 1 with the same codes.
switch(recordData[1]){case 1:textRecords.TextVerticalAlignment=TextAlignmentType.Top;break;case 2:textRecords.TextVerticalAlignment=TextAlignmentType.Center;break;case 3:textRecords.TextVerticalAlignment=TextAlignmentType.Bottom;break;case 4:textRecords.TextVerticalAlignment=TextAlignmentType.Justify;break;case 7:textRecords.TextVerticalAlignment=TextAlignmentType.Distributed;break;}
// Records of 8 bytes or fewer stop after alignment. Bit 0x80 of byte 24 means an automatic
// background; otherwise byte 2 gives 1 for transparent or 2 for opaque.
if(length<=8)return;TextPosition position=textRecords.Position;position.X=BitConverter.ToInt32(recordData,8);position.Y=BitConverter.ToInt32(recordData,12);position.DX=BitConverter.ToInt32(recordData,16);position.DY=BitConverter.ToInt32(recordData,20);textRecords.TextOption=BitConverter.ToUInt16(recordData,24);bool isAutoMode;isAutoMode=(recordData[24]&0x80)!=0;if(isAutoMode){textRecords.BackgroundMode=BackgroundMode.Automatic;}
else{switch(recordData[2]){case 1:textRecords.BackgroundMode=BackgroundMode.Transparent;break;case 2:textRecords.BackgroundMode=BackgroundMode.Opaque;break;}}
// In long records the angle is the ushort at 30: 255 means stacked, 254 automatic, and values
// above 90 become 90 minus the value (120 gives -30). Short records read rotation from the low 3
// bits of byte 25.
if(length>26){ushort angle=BitConverter.ToUInt16(recordData,30);if(angle==255){textRecords.RotationAngle=255;textRecords.IsStackedText=true;}
else if(angle==254){textRecords.IsAutoRotation=true;}
else if(angle>90){textRecords.RotationAngle=(short)(90-angle);}
else{textRecords.RotationAngle=(short)angle;}
if((recordData[29]&64)!=0){textRecords.ReadingOrder=TextDirectionType.LeftToRight;}
else if((recordData[29]&128)!=0){textRecords.ReadingOrder=TextDirectionType.RightToLeft;}
// The low nibble of byte 28 sets the label position, 1 to 10; the value 10 also marks the label as
// moved.
switch(recordData[28]&0x0F){case 1:textRecords.LabelPosition=LabelPositionType.OutsideEnd;break;case 2:textRecords.LabelPosition=LabelPositionType.InsideEnd;break;case 3:textRecords.LabelPosition=LabelPositionType.Center;break;case 4:textRecords.LabelPosition=LabelPositionType.InsideBase;break;case 5:textRecords.LabelPosition=LabelPositionType.Above;break;case 6:textRecords.LabelPosition=LabelPositionType.Below;break;case 7:textRecords.LabelPosition=LabelPositionType.Left;break;case 8:textRecords.LabelPosition=LabelPositionType.Right;break;case 9:textRecords.LabelPosition=LabelPositionType.BestFit;break;case 10:textRecords.IsMoved=true;textRecords.LabelPosition=LabelPositionType.Moved;break;}}
else{switch(recordData[25]&0x07){case 1:textRecords.RotationAngle=255;textRecords.IsStackedText=true;break;case 2:textRecords.RotationAngle=90;break;case 3:textRecords.RotationAngle=-90;break;}}
// Bit 0x1 of byte 24 means an automatic color, stored as Color.Empty. Otherwise long records use a
// palette index at 26 and short records use RGB at 4 to 6.
if((recordData[24]&0x1)==0){if(length>26){textRecords.FontColor=GetColorInPalete(recordData,26);}
else{textRecords.FontColor=GetColor(recordData,4);}}
else{textRecords.FontColor=Color.Empty;}
textRecords.IsLegendKeyShown=(recordData[24]&0x2)!=0;}
/// <summary>
/// A 0x1045 record is what adds the series to NSeries and seriesRecordList. Series without one are
/// parked for DoAfterReading. A legend entry refers to the last series added to the list.
/// </summary>
void ReadSeries(Aspose.Cells.Charts.Series series){ReadRecordSeries(series);int level=0;bool notFoundSerToCrt=true;while(true){id=stream.ReadUShort(tempData);switch(id){case 0x1033:level++;ReadBegin();break;case 0x1051:ReadRecordAI(series);break;case 0x100D:string name=ReadRecordSeriesText();series.AddReadName(null,name);break;case 0x1006:ReadDataFormat(series);break;case 0x1045:notFoundSerToCrt=false;ReadRecordSERTOCRT(series);chart.NSeries.AddReadSeries(series);seriesRecordList.Add(new CellsSeries(series,0));break;case 0x1043:ReadLegendEntry(seriesRecordList.Count-1);break;case 0x104A:ReadTrendlinesBars(series);
break;case 0x1034:ReadEnd();level--;if(level==0){if(notFoundSerToCrt){_seriesListIsNoSerToCrt.Add(series);}
return;}
break;case 0xa:case 0x23e:throw new IOException(FileCorrupted);default:length=stream.ReadUShort(tempData);stream.SeekFromCurrent(length);break;}}}
/// <summary>
/// An index of 65535 means the series' own position. Bit 0x1 of byte 2 deletes the entry; otherwise
/// the nested text formatting is read and applied to it.
/// </summary>
void ReadLegendEntry(int serIndex){ReadRecordData(4);int index=BitConverter.ToUInt16(recordData,0);if(index==65535){index=serIndex;}
LegendEntry legendEntry=chart.Legend.LegendEntries[index];CellsSeries fcSeries=(CellsSeries)seriesRecordList[serIndex];fcSeries.LegendEntry=legendEntry;if((recordData[2]&1)==1){legendEntry.IsDeleted=true;}
else{TextRecordReader tbrrLegendEntry=new TextRecordReader(sheets,chart);int frameLevel=0;while(true){id=stream.ReadUShort(tempData);switch(id){case 0x1033:frameLevel++;ReadBegin();break;case 0x1025:ReadTextRecords(tbrrLegendEntry,false);break;case 0x1034:ReadEnd();frameLevel--;if(frameLevel==0){tbrrLegendEntry.ToLegendEntry(legendEntry);return;}
break;case 0xa:case 0x23e:throw new IOException(FileCorrupted);default:length=stream.ReadUShort(tempData);stream.SeekFromCurrent(length);break;}}}}
/// <summary>
/// The ushort at 0 minus 1 is the parent's position in seriesRecordList. If the parent has not been
/// read yet, the trendline or error bar record is stored in a deferred entry with ParentIndex.
/// Otherwise it is applied to the parent at once, and trendlines are counted.
/// </summary>
void ReadTrendlinesBars(Aspose.Cells.Charts.Series seriesRecord){ReadRecordData(2);int index=BitConverter.ToUInt16(recordData,0)-1;CellsSeries cSeries=null;if(index>=seriesRecordList.Count){id=stream.ReadUShort(tempData);switch(id){case 0x104B:cSeries=new CellsSeries(seriesRecord,1);ReadRecordData(28);cSeries.RecordData=recordData;cSeries.ParentIndex=(index);seriesRecordList.Add(cSeries);
break;case 0x105B:cSeries=new CellsSeries(seriesRecord,2);ReadRecordData(14);cSeries.RecordData=recordData;cSeries.ParentIndex=(index);seriesRecordList.Add(cSeries);break;default:stream.SeekFromCurrent(-2);break;}}
else{cSeries=(CellsSeries)seriesRecordList[index];if(cSeries.Type==0){Aspose.Cells.Charts.Series fontRecord=(Aspose.Cells.Charts.Series)cSeries.Series;id=stream.ReadUShort(tempData);switch(id){case 0x104B:ReadTrendline(fontRecord,seriesRecord,null);countOfTrendLines++;break;case 0x105B:ReadErrorBar(fontRecord,seriesRecord,null);break;default:stream.SeekFromCurrent(-2);break;}}
else{throw new CellsException(ExceptionType.InvalidData,"Unspported TrendLine/ErrorBar in the chart.");}}}
/// <summary>
/// Byte 0 chooses the bar: 1 and 2 give X plus and minus, 3 and 4 give Y plus and minus; other
/// values return. xDir stays true for 3 and 4, which select YErrorBar.
/// </summary>
void ReadErrorBar(Aspose.Cells.Charts.Series series,Aspose.Cells.Charts.Series seriesRecords,CellsSeries readSeries){ReadRecordData(14);bool xDir=true;ErrorBarDisplayType displayType=ErrorBarDisplayType.None;switch(recordData[0]){case 1:xDir=false;displayType=ErrorBarDisplayType.Plus;break;case 2:xDir=false;displayType=ErrorBarDisplayType.Minus;break;case 3:displayType=ErrorBarDisplayType.Plus;break;case 4:displayType=ErrorBarDisplayType.Minus;break;default:return;}
ErrorBar errorBar=null;if(xDir){errorBar=series.YErrorBar;}
else{errorBar=series.XErrorBar;}
// A direct read adds a new type 2 entry, while a deferred entry is rebound to the error bar.
if(readSeries==null){readSeries=new CellsSeries(errorBar,2);seriesRecordList.Add(readSeries);}
else{readSeries.Series=errorBar;}
// When the bar already has the opposite side in the same direction, it becomes Both. Custom values
// are copied for the new side, and the method returns early.
readSeries.IsPlus=(displayType==ErrorBarDisplayType.Plus);if(errorBar.DisplayType!=ErrorBarDisplayType.None){if(errorBar.DisplayType!=displayType&&errorBar.YDirection==xDir){errorBar.SetInternalDisplayType(ErrorBarDisplayType.Both);if(errorBar.Type==ErrorBarType.Custom){switch(displayType){case ErrorBarDisplayType.Minus:errorBar.MinusValueParseData=seriesRecords.ValuesParseData;break;case ErrorBarDisplayType.Plus:errorBar.PlusValueParseData=seriesRecords.ValuesParseData;break;}}
return;}}
// Byte 1 sets the type: 1 percent, 2 fixed, 3 standard deviation, 4 custom, 5 standard error. The
// amount is the double at 4. The line is copied from the carrying series' border, and custom
// values come from its value formula.
errorBar.SetInternalDisplayType(displayType);switch(recordData[1]){case 1:errorBar.Type=ErrorBarType.Percent;break;case 2:errorBar.Type=ErrorBarType.FixedValue;break;case 3:errorBar.Type=ErrorBarType.StDev;break;case 4:errorBar.Type=ErrorBarType.Custom;break;case 5:errorBar.Type=ErrorBarType.StError;break;}
errorBar.ShowMarkerTTop=(recordData[2]==1);errorBar.SetInternalAmount(BitConverter.ToDouble(recordData,4));((Aspose.Cells.Drawing.Line)errorBar).Copy(seriesRecords.Border,null);if(errorBar.Type==ErrorBarType.Custom){switch(displayType){case ErrorBarDisplayType.Minus:errorBar.MinusValueParseData=seriesRecords.ValuesParseData;break;case ErrorBarDisplayType.Plus:errorBar.PlusValueParseData=seriesRecords.ValuesParseData;break;}}}
/// <summary>
/// Walks the deferred entries whose parent is a series and passes each, with its parent and
/// carrying series, to the trendline or error bar reader.
/// </summary>
void ProcessTrendLineErrorBar(){for(int i=0;i<seriesRecordList.Count;i++){CellsSeries cSeries=(CellsSeries)seriesRecordList[i];if(cSeries.Type!=0&&cSeries.RecordData!=null){CellsSeries fcSeries=(CellsSeries)seriesRecordList[cSeries.ParentIndex];if(fcSeries.Type!=0){continue;}
switch(cSeries.Type){case 1:ReadTrendline((Aspose.Cells.Charts.Series)fcSeries.Series,(Aspose.Cells.Charts.Series)cSeries.Series,cSeries);break;case 2:ReadErrorBar((Aspose.Cells.Charts.Series)fcSeries.Series,(Aspose.Cells.Charts.Series)cSeries.Series,cSeries);break;}}}}
/// <summary>
/// Byte 0 sets the type: 0 is linear when byte 1 is 1 and polynomial otherwise (order byte 1); 1
/// exponential, 2 logarithmic, 3 power, 4 moving average (period byte 1).
/// </summary>
void ReadTrendline(Aspose.Cells.Charts.Series series,Aspose.Cells.Charts.Series seriesRecord,CellsSeries cellsSeries){if(cellsSeries==null){ReadRecordData(2);}
if(length<28){cellsSeries.Type=0xff;return;}
TrendlineType ttype=TrendlineType.Linear;switch(recordData[0]){case 0:if(recordData[1]==1){ttype=TrendlineType.Linear;}
else{ttype=TrendlineType.Polynomial;}
break;case 1:ttype=TrendlineType.Exponential;break;case 2:ttype=TrendlineType.Logarithmic;break;case 3:ttype=TrendlineType.Power;break;case 4:ttype=TrendlineType.MovingAverage;break;}
int index=series.TrendLines.AddRead(ttype);Trendline tline=series.TrendLines[index];if(cellsSeries==null){seriesRecordList.Add(new CellsSeries(tline,1));}
else{cellsSeries.Series=tline;}
switch(ttype){case TrendlineType.Polynomial:tline.SetInternalOrder(recordData[1]);break;case TrendlineType.MovingAverage:tline.SetInnerPeriod(recordData[1]);break;}
// A NaN intercept leaves the default. Bytes 10 and 11 show the equation and R squared, and forward
// and backward are the doubles at 12 and 20. A named carrying series names the trendline.
double value=BitConverter.ToDouble(recordData,2);if(!double.IsNaN(value)){tline.Intercept=value;}
tline.DisplayEquation=(recordData[10]==1);tline.DisplayRSquared=(recordData[11]==1);tline.Forward=(BitConverter.ToDouble(recordData,12));tline.SetInnerBackward(BitConverter.ToDouble(recordData,20));string name=seriesRecord.Name;if(!string.IsNullOrEmpty(seriesRecord.Name)){tline.IsNameAuto=false;tline.Name=name;}
((Aspose.Cells.Drawing.Line)tline).Copy(seriesRecord.Border,null);if(seriesRecord.GetInternalDataFormat()!=null&&seriesRecord.GetInternalDataFormat().ShapePropsStream!=null){tline.DataFormat.Copy(seriesRecord.GetInternalDataFormat(),null);}}
/// <summary>
/// The ushort is a group index; GetChartGroup creates any missing groups up to it.
/// </summary>
void ReadRecordSERTOCRT(Aspose.Cells.Charts.Series series){ReadRecordData(2);series.ChartGroup=GetChartGroup(BitConverter.ToUInt16(recordData,0));}
/// <summary>
/// For a series parent, the ushort at 0 is the point index. 65534 skips the whole block, 65535
/// makes the format series-wide (series index at 4), and any other value formats that point. A
/// group parent gets the group format.
/// </summary>
void ReadDataFormat(object parent){ReadRecordData(8);bool isPointDataFormat=false;bool isSeriesXMLFormat=false;DataFormat dataFormat=new DataFormat(parent);if((recordData[6]&0x1)!=0){dataFormat.XL4iss=true;}
Aspose.Cells.Charts.Series series=null;if(parent is Aspose.Cells.Charts.Series){series=(Aspose.Cells.Charts.Series)parent;ushort pIndex=BitConverter.ToUInt16(recordData,0);if(pIndex==65534){ReadTillEnd();return;}
if(pIndex!=65535){Aspose.Cells.Charts.ChartPoint point=series.Points.GetReadPointDichotomy(pIndex);point.DataFormat=dataFormat;parent=point;isPointDataFormat=true;}
else{isSeriesXMLFormat=true;series.DataFormat=dataFormat;series.SeriesIndex=(BitConverter.ToUInt16(recordData,4));}}
else if(parent is ChartGroup){Aspose.Cells.Charts.ChartGroup chartGroup=(Aspose.Cells.Charts.ChartGroup)parent;chartGroup.DataFormat=dataFormat;}
// A line format read into a series-wide format marks IsSmoothSet.
int level=0;bool isSetLineFormat=false;bool isSetAreaFormat=false;while(true){id=stream.ReadUShort(tempData);switch(id){case 0x1033:level++;ReadBegin();break;case 0x105F:ReadRecord3DBarShape(dataFormat);break;case 0x1007:ReadRecordLineFormat(dataFormat.Border);
isSetLineFormat=true;if(isSeriesXMLFormat){dataFormat.IsSmoothSet=true;}
break;case 0x100A:ReadRecordAreaFormat(dataFormat.Area);isSetAreaFormat=true;break;case 0x1066:ReadRecordGelFrame(dataFormat.Area);break;case 0x89E:if(dataFormat.XmlChains==null)dataFormat.XmlChains=new ArrayList();byte[]cut=Read089E();if(cut!=null){dataFormat.XmlChains.Add(cut);}
break;case 0x103C:ReadRecordPICT(dataFormat.Area);break;case 0x100B:ReadRecordPieFormat(dataFormat.Pie);break;case 0x1009:ReadRecordMarkerFormat(dataFormat.Marker);break;case 0x105D:ReadRecordSerFmt(dataFormat);
// Series and points get their own label flags. A chart group keeps the raw option byte for
// DoAfterReading, and any other parent skips 4 bytes.
break;case 0x100C:if(parent is Aspose.Cells.Charts.Series){ReadRecordAttachedLabel(((Aspose.Cells.Charts.Series)parent).DataLabels);}
else if(parent is ChartPoint){ReadRecordAttachedLabel(((ChartPoint)parent).DataLabels);}
else if(parent is Aspose.Cells.Charts.ChartGroup){ReadRecordData(2);defaultDataLabesOption=recordData[0];}
else{ReadRecordAttachedLabel(null);}
// A point format with neither line nor area formatting becomes automatic. A 0x1045 record is
// rewound and ends the method so ReadSeries can handle it.
break;case 0x8A4:dataFormat.ShapePropsStream=ReadShapePropsStream();break;case 0x1034:if(isPointDataFormat&&!(isSetAreaFormat)&&!(isSetLineFormat)){dataFormat.Border.SetInternalIsAuto(true);dataFormat.Area.Formatting=FormattingType.Automatic;}
ReadEnd();level--;if(level==0){ParseXmlChains(dataFormat);return;}
break;case 0xa:case 0x23e:throw new IOException(FileCorrupted);case 0x1045:stream.SeekFromCurrent(-2);return;default:length=stream.ReadUShort(tempData);stream.SeekFromCurrent(length);break;}}}
/// <summary>
/// Only the first chunk is checked. When its bytes at 2, 6 and 8 match these values and the marker
/// is SquareX, the marker fill is cleared.
/// </summary>
void ParseXmlChains(DataFormat df){if(df.XmlChains==null||df.XmlChains.Count==0){return;}
byte[]buffer=(byte[])df.XmlChains[0];if(buffer[2]!=0x13){return;}
if(buffer[6]==0x22&&buffer[8]==0x2D){if(df.GetInternalMarker()!=null&&df.Marker.MarkerStyle==ChartMarkerType.SquareX){df.Marker.Area.Formatting=FormattingType.None;}}}
/// <summary>
/// Returns a raw copy of exactly length bytes of the record.
/// </summary>
byte[]ReadShapePropsStream(){ReadRecordData(0);int length=this.length;byte[]shapePropsStrem=new byte[length];Array.Copy(recordData,0,shapePropsStrem,0,length);return shapePropsStrem;}
/// <summary>
/// Always returns a raw copy. The XML from offset 24 is parsed only when the uint at 16 equals
/// checksum. Only version byte 1, at offset 12, is read into the major gridline shape properties,
/// and parse errors are only logged.
/// </summary>
byte[]ReadShapePropsStream(Axis parent,uint checksum){
ReadRecordData(0);int length=this.length;byte[]shapePropsStrem=new byte[length];System.Buffer.BlockCopy(recordData,0,shapePropsStrem,0,length);int offset=12,outerOffset=16;uint chartXmlCrc32=BitConverter.ToUInt32(recordData,outerOffset);if(chartXmlCrc32!=checksum){return shapePropsStrem;}
try{byte[]cutValidData=new byte[shapePropsStrem.Length-24];System.Buffer.BlockCopy(recordData,24,cutValidData,0,length-24);using(MemoryStream ms=new MemoryStream(cutValidData)){XmlTextReader reader=new XmlTextReader(ms);reader.MoveToContent();byte version=recordData[offset];switch(version){case 0:break;case 1:ImpDrawingSpPr spReader=new ImpDrawingSpPr(parent.MajorGridLinesShapeProperties,dataImpWorksheet,chart,(Hashtable)null,true);spReader.Read(reader,parent);break;case 2:break;}}}
catch(Exception ex){PalDebugUtil.Debug(ex);}
return shapePropsStrem;}
/// <summary>
/// Returns a raw copy of exactly length bytes, like ReadShapePropsStream.
/// </summary>
byte[]ReadTextPropsStream(){ReadRecordData(0);int length=this.length;byte[]shapePropsStrem=new byte[length];Array.Copy(recordData,0,shapePropsStrem,0,length);return shapePropsStrem;}
/// <summary>
/// Bits 0x1, 0x2 and 0x4 of byte 0 set smooth lines, 3D bubbles and shadow.
/// </summary>
void ReadRecordSerFmt(DataFormat dataFormat){ReadRecordData(2);dataFormat.Smooth=(recordData[0]&0x1)!=0;dataFormat.Bubble3D=(recordData[0]&0x2)!=0;dataFormat.Shadow=(recordData[0]&0x4)!=0;}
/// <summary>
/// Byte 0 picks box/pyramid (0) or cylinder/cone (1), and byte 1 picks flat (0), to point (1) or to
/// max (2). Unknown combinations leave the shape unset.
/// </summary>
void ReadRecord3DBarShape(DataFormat dataFormat){ReadRecordData(2);switch(recordData[0]){case 0:switch(recordData[1]){case 0:dataFormat.SetInternalBarShape(Bar3DShapeType.Box);break;case 1:dataFormat.SetInternalBarShape(Bar3DShapeType.PyramidToPoint);break;case 2:dataFormat.SetInternalBarShape(Bar3DShapeType.PyramidToMax);break;}
break;case 1:switch(recordData[1]){case 0:dataFormat.SetInternalBarShape(Bar3DShapeType.Cylinder);break;case 1:dataFormat.SetInternalBarShape(Bar3DShapeType.ConeToPoint);break;case 2:dataFormat.SetInternalBarShape(Bar3DShapeType.ConeToMax);break;}
break;}}
/// <summary>
/// With no target, 4 bytes are skipped: the length plus a 2-byte payload. Bits 0x01, 0x02, 0x10 and
/// 0x20 show value, percentage, category name and bubble size, and only turn labels on.
/// </summary>
void ReadRecordAttachedLabel(DataLabels dataLabels){if(dataLabels==null){stream.SeekFromCurrent(4);}
else{ReadRecordData(2);bool isShown=(recordData[0]&0x0001)!=0;if(isShown){dataLabels.SetInternalShown(LabelSetType.Value,isShown);}
isShown=(recordData[0]&0x0002)!=0;if(isShown){dataLabels.SetInternalShown(LabelSetType.Percentage,isShown);}
isShown=(recordData[0]&0x0010)!=0;if(isShown){dataLabels.SetInternalShown(LabelSetType.CategoryName,isShown);}
isShown=(recordData[0]&0x0020)!=0;if(isShown){dataLabels.SetInternalShown(LabelSetType.BubbleSize,isShown);}}}
/// <summary>
/// Only the value count at offset 6 is kept.
/// </summary>
void ReadRecordSeries(Aspose.Cells.Charts.Series series){ReadRecordData(8);seriesValueCount=BitConverter.ToUInt16(recordData,6);}
/// <summary>
/// Byte 2 is the character count, and 0 returns an empty string. TOffset is set to 2 so
/// workbookReader decodes from there.
/// </summary>
string ReadRecordSeriesText(){ReadRecordData(3);int length=recordData[2]&0xff;if(length==0){return"";}
workbookReader.TOffset[0]=2;return workbookReader.Read8BitString(recordData,workbookReader.TOffset);}
/// <summary>
/// Byte 0 chooses the target: 0 name, 1 values, 2 X values, 3 bubble sizes. A format index above
/// 176 that is not in the workbook's format table becomes -1 and is not stored. A zero-length
/// formula sets nothing.
/// </summary>
void ReadRecordAI(Aspose.Cells.Charts.Series series){ReadRecordData(8);int length=BitConverter.ToUInt16(recordData,6);int index=BitConverter.ToUInt16(recordData,4);if(length!=0){if(index>176&&workbookReader.NumberFormatHashtable!=null&&workbookReader.NumberFormatHashtable[index]==null){index=-1;}
byte[]formula=new byte[length+2];Array.Copy(recordData,6,formula,0,length+2);formula=workbookReader.ConvertFormula(formula);ChartData chData=new ChartData(chart);chData.ByteValues=formula;switch(recordData[0]){case 0:series.AddReadName(formula,null);break;case 1:series.ValuesParseData=chData;if(index!=-1){series.Number=index;}
break;case 2:series.XValuesParseData=chData;break;case 3:series.BubbleSizesParseData=chData;break;}}}
/// <summary>
/// Bit 0x4 of byte 0 sets the shadow, and bit 0x1 of byte 2 sets auto-size.
/// </summary>
void ReadRecordFrame(Aspose.Cells.Charts.ChartFrame chartFrame){ReadRecordData(4);chartFrame.InternalShadow=(recordData[0]&0x4)!=0;chartFrame.IsAutoSize=(recordData[2]&0x01)!=0;}
/// <summary>
/// When bit 0x8 of byte 8 is set, bit 0x4 is clear and the pattern is 5, the axis is hidden. Hidden
/// or automatic axes keep their line defaults.
/// </summary>
void ReadRecordAxisLineFormat(Aspose.Cells.Charts.Axis axis){ReadRecordData(10);if((recordData[8]&0x8)!=0){if((recordData[8]&0x4)==0&&recordData[4]==5){axis.IsVisible=false;}}
if(!(axis.IsVisible)){return;}
Line axisLine=axis.AxisLine;bool isMooAuto=(recordData[8]&0x1)!=0;if(isMooAuto){return;}
// Pattern byte 4 sets the style, 5 hides the line, and weight byte 6 maps 0xFF, 0, 1 and 2 to
// hairline, single, medium and wide. The color comes from bytes 0 to 2 when there is no byte 10 or
// its value is below 64.
axisLine.SetInternalStyle(LineType.Solid);switch(recordData[4]){case 0:axisLine.SetInternalStyle(LineType.Solid);break;case 1:axisLine.SetInternalStyle(LineType.Dash);break;case 2:axisLine.SetInternalStyle(LineType.Dot);break;case 3:axisLine.SetInternalStyle(LineType.DashDot);break;case 4:axisLine.SetInternalStyle(LineType.DashDotDot);break;case 5:axisLine.IsVisible=false;break;case 6:axisLine.SetInternalStyle(LineType.DarkGray);break;case 7:axisLine.SetInternalStyle(LineType.MediumGray);break;case 8:axisLine.SetInternalStyle(LineType.LightGray);break;}
switch(recordData[6]){case 0xFF:axisLine.Weight=WeightType.HairLine;break;case 0x0:axisLine.Weight=WeightType.SingleLine;break;case 0x1:axisLine.Weight=WeightType.MediumLine;break;case 0x2:axisLine.Weight=WeightType.WideLine;break;}
if((length<=10)||(recordData[10]<64)){axisLine.SetInternalColor(GetColor(recordData,0));}}
/// <summary>
/// An automatic line is only flagged automatic. Otherwise the style starts as solid and the weight
/// comes from byte 6.
/// </summary>
void ReadRecordLineFormat(Line line){ReadRecordData(10);bool isMooAuto=(recordData[8]&0x1)!=0;if(isMooAuto){line.SetInternalIsAuto(isMooAuto);return;}
line.SetInternalStyle(LineType.Solid);switch(recordData[6]){case 0xFF:line.Weight=WeightType.HairLine;break;case 0x0:line.Weight=WeightType.SingleLine;break;case 0x1:line.Weight=WeightType.MediumLine;break;case 0x2:line.Weight=WeightType.WideLine;break;}
// A longer record uses the palette index in byte 10 when it is below 64. A short one uses RGB
// bytes unless the pattern is 5, which hides the line.
if(recordData.Length>10){int paletteIndex=recordData[10];if(paletteIndex<64){line.SetInternalColor(sheets.Palette.GetColor(paletteIndex));}}
else if(recordData[4]!=5){line.SetInternalColor(GetColor(recordData,0));}
switch(recordData[4]){case 0:line.SetInternalStyle(LineType.Solid);break;case 1:line.SetInternalStyle(LineType.Dash);break;case 2:line.SetInternalStyle(LineType.Dot);break;case 3:line.SetInternalStyle(LineType.DashDot);break;case 4:line.SetInternalStyle(LineType.DashDotDot);break;case 5:line.IsVisible=false;break;case 6:line.SetInternalStyle(LineType.DarkGray);break;case 7:line.SetInternalStyle(LineType.MediumGray);break;case 8:line.SetInternalStyle(LineType.LightGray);break;}}
/// <summary>
/// The ushort is the pie explosion percent, which DoWithChartGroupPie uses to pick exploded types.
/// </summary>
void ReadRecordPieFormat(ChartPie pie){ReadRecordData(2);pie.Percent=(BitConverter.ToUInt16(recordData,0));}
/// <summary>
/// Bit 0x1 of byte 10 means automatic and 0x2 inverts negatives. Pattern byte 8 gives 0 for none, 1
/// for custom, and 2 to 18 for the named fill patterns.
/// </summary>
void ReadRecordAreaFormat(Area area){ReadRecordData(12);bool isAutoFormat=(recordData[10]&0x1)!=0;area.InvertIfNegative=(recordData[10]&0x02)!=0;if(isAutoFormat){area.Formatting=FormattingType.Automatic;}
else{switch(recordData[8]){case 0:area.Formatting=FormattingType.None;break;case 1:area.Formatting=FormattingType.Custom;break;case 2:area.FillFormat.Pattern=FillPattern.Gray50;break;case 3:area.FillFormat.Pattern=FillPattern.Gray75;break;case 4:area.FillFormat.Pattern=FillPattern.Gray25;break;case 5:area.FillFormat.Pattern=FillPattern.DarkHorizontal;break;case 6:area.FillFormat.Pattern=FillPattern.DarkVertical;break;case 7:area.FillFormat.Pattern=FillPattern.DarkDownwardDiagonal;break;case 8:area.FillFormat.Pattern=FillPattern.DarkUpwardDiagonal;break;case 9:area.FillFormat.Pattern=FillPattern.Plaid;break;case 10:area.FillFormat.Pattern=FillPattern.Trellis;break;case 11:area.FillFormat.Pattern=FillPattern.LightHorizontal;break;case 12:area.FillFormat.Pattern=FillPattern.LightVertical;break;case 13:area.FillFormat.Pattern=FillPattern.LightDownwardDiagonal;break;case 14:area.FillFormat.Pattern=FillPattern.LightUpwardDiagonal;break;case 15:area.FillFormat.Pattern=FillPattern.HorizontalBrick;break;case 16:area.FillFormat.Pattern=FillPattern.Gray30;break;case 17:area.FillFormat.Pattern=FillPattern.Gray20;break;case 18:area.FillFormat.Pattern=FillPattern.Gray5;break;
}
// A custom solid fill takes its foreground as RGB from bytes 0 to 2 when those 4 bytes are nonzero
// or the record is short. Otherwise the ushort at 12 is used as a palette index if it is below 64.
// The background follows the same rule with bytes 4 and 14.
if(area.Formatting==FormattingType.Custom&&area.FillFormat.FillType==FillType.Solid){uint color=BitConverter.ToUInt32(recordData,0);if(color!=0||recordData.Length<14){area.FillFormat.SolidFill.InternalColor.SetInnerColor(ColorType.RGB,GetColor(recordData,0).ToArgb());}
else{ushort colorIndex=BitConverter.ToUInt16(recordData,12);if(colorIndex>=64){area.FillFormat.SolidFill.InternalColor.SetInnerColor(ColorType.RGB,GetColor(recordData,0).ToArgb());}
else{area.FillFormat.SolidFill.InternalColor.SetInnerColor(ColorType.IndexedColor,colorIndex);}}
color=BitConverter.ToUInt32(recordData,4);if(color!=0||recordData.Length<16){area.FillFormat.SolidFill.BackInternalColor.SetInnerColor(ColorType.RGB,GetColor(recordData,4).ToArgb());}
else{ushort colorIndex=BitConverter.ToUInt16(recordData,14);if(colorIndex>=64){area.FillFormat.SolidFill.BackInternalColor.SetInnerColor(ColorType.RGB,GetColor(recordData,4).ToArgb());}
else{area.FillFormat.SolidFill.BackInternalColor.SetInnerColor(ColorType.IndexedColor,colorIndex);}}}}}
/// <summary>
/// An automatic marker keeps its defaults. Byte 8 values 0 to 9 set the style. The size is the
/// ushort at 16 divided by 20, so 140 gives 7.
/// </summary>
void ReadRecordMarkerFormat(Marker marker){ReadRecordData(12);bool isAutoFormat=(recordData[10]&0x1)!=0;if(isAutoFormat){return;}
switch(recordData[8]){case 0:marker.MarkerStyle=ChartMarkerType.None;break;case 1:marker.MarkerStyle=ChartMarkerType.Square;break;case 2:marker.MarkerStyle=ChartMarkerType.Diamond;break;case 3:marker.MarkerStyle=ChartMarkerType.Triangle;break;case 4:marker.MarkerStyle=ChartMarkerType.SquareX;break;case 5:marker.MarkerStyle=ChartMarkerType.SquareStar;break;case 6:marker.MarkerStyle=ChartMarkerType.Dot;break;case 7:marker.MarkerStyle=ChartMarkerType.Dash;break;case 8:marker.MarkerStyle=ChartMarkerType.Circle;break;case 9:marker.MarkerStyle=ChartMarkerType.SquarePlus;break;}
if(length>12){marker.MarkerSize=BitConverter.ToUInt16(recordData,16)/20;}
// Bit 0x10 of byte 10 means no background. Long records take the index at 14, where 0xff means RGB
// from bytes 4 to 6; short records use those RGB bytes directly.
if((recordData[10]&0x10)!=0){marker.BackgroundColorSetType=FormattingType.None;}
else if(length>12){ushort bgnClrIndex=BitConverter.ToUInt16(recordData,14);switch(bgnClrIndex){case 0xff:marker.BackgroundColor=Color.FromArgb(recordData[4],recordData[5],recordData[6]);
break;default:marker.BackgroundColor=palette.GetColor(bgnClrIndex);break;}}
else{marker.BackgroundColor=GetColor(recordData,4);}
// Bit 0x20 means no foreground. Index 0xff means RGB from bytes 0 to 2, and 0x4f gives black.
if((recordData[10]&0x20)!=0){marker.ForegroundColorSetType=FormattingType.None;}
else if(length>12){ushort fgnClrIndex=BitConverter.ToUInt16(recordData,12);switch(fgnClrIndex){case 0xff:marker.ForegroundColor=Color.FromArgb(recordData[0],recordData[1],recordData[2]);break;case 0x4f:marker.ForegroundColor=Color.Black;break;default:marker.ForegroundColor=palette.GetColor(fgnClrIndex);break;}}
else{marker.ForegroundColor=GetColor(recordData,0);}}
/// <summary>
/// Skips only the 2-byte length field, the same way as ReadBegin and ReadEnd. BOF instead skips its
/// whole payload.
/// </summary>
void ReadEOF(){stream.SeekFromCurrent(2);}
void ReadBOF(){length=stream.ReadUShort(tempData);stream.SeekFromCurrent(length);}
void ReadBegin(){stream.SeekFromCurrent(2);}
void ReadEnd(){stream.SeekFromCurrent(2);}
/// <summary>
/// Creates groups until the index exists; for example, with 1 group, index 3 adds 3 more.
/// </summary>
ChartGroup GetChartGroup(int index){if(index>=chart.ChartGroups.Count){int length=index-chart.ChartGroups.Count+1;for(int i=0;i<length;i++){ChartGroup tmp=new ChartGroup(chart.ChartGroups);chart.ChartGroups.Add(tmp);}}
return chart.ChartGroups[index];}
/// <summary>
/// Searches the workbook's format list; an empty string means no custom format exists.
/// </summary>
string GetNumberFormat(int index){foreach(FormatRecord fs in sheets.FormatObjList){if(fs.Index==index){return fs.Custom;}}
return"";}
/// <summary>
/// Skips a nested block by counting begin and end markers. A stream end inside it throws.
/// </summary>
void ReadTillEnd(){int frameLevel=0;while(true){id=stream.ReadUShort(tempData);switch(id){case 0x1033:ReadBegin();frameLevel++;break;case 0x1034:ReadEnd();frameLevel--;if(frameLevel==0){return;}
break;case 0xa:case 0x23e:throw new IOException(FileCorrupted);default:length=stream.ReadUShort(tempData);stream.SeekFromCurrent(length);break;}}}
/// <summary>
/// Maps 0, 1 and 2 to days, months and years; any other value gives days.
/// </summary>
TimeUnit GetTimeUnit(int timeUnit){switch(timeUnit){case 0:return TimeUnit.Days;case 1:return TimeUnit.Months;case 2:return TimeUnit.Years;default:return TimeUnit.Days;}}
/// <summary>
/// Builds an opaque color from three RGB bytes starting at pos.
/// </summary>
Color GetColor(byte[]data,int pos){return Color.FromArgb(data[pos],(int)data[pos+1],(int)data[pos+2]);}
/// <summary>
/// The int16 at pos is a palette index.
/// </summary>
Color GetColorInPalete(byte[]data,int pos){int index=BitConverter.ToInt16(data,pos);return sheets.Palette.GetColor(index);}
/// <summary>
/// Refines 3D column and bar types only when a bar shape was set. To-max shapes count only for the
/// 100 percent stacked types, and box shapes keep the current type.
/// </summary>
void DoWithChartGroupBar(Aspose.Cells.Charts.ChartGroup chartGroup){DataFormat df=chartGroup.GetInternalDataFormat();if(df==null)return;switch(chartGroup.ChartType){case ChartType.Column3D:if(df.IsSetBarShape){switch(df.GetInternalBarShape()){case Bar3DShapeType.ConeToPoint:chartGroup.SetInternalType(ChartType.ConicalColumn3D);break;case Bar3DShapeType.Cylinder:chartGroup.SetInternalType(ChartType.CylindricalColumn3D);
break;case Bar3DShapeType.PyramidToPoint:chartGroup.SetInternalType(ChartType.PyramidColumn3D);break;}}
break;case ChartType.Column3D100PercentStacked:if(df.IsSetBarShape){switch(df.GetInternalBarShape()){case Bar3DShapeType.ConeToPoint:case Bar3DShapeType.ConeToMax:chartGroup.SetInternalType(ChartType.Cone100PercentStacked);break;case Bar3DShapeType.Cylinder:chartGroup.SetInternalType(ChartType.Cylinder100PercentStacked);break;case Bar3DShapeType.PyramidToPoint:case Bar3DShapeType.PyramidToMax:chartGroup.SetInternalType(ChartType.Pyramid100PercentStacked);break;}}
break;case ChartType.Column3DClustered:if(df.IsSetBarShape){switch(df.GetInternalBarShape()){case Bar3DShapeType.ConeToPoint:chartGroup.SetInternalType(ChartType.Cone);break;case Bar3DShapeType.Cylinder:chartGroup.SetInternalType(ChartType.Cylinder);break;case Bar3DShapeType.PyramidToPoint:chartGroup.SetInternalType(ChartType.Pyramid);break;}}
break;case ChartType.Column3DStacked:if(df.IsSetBarShape){switch(df.GetInternalBarShape()){case Bar3DShapeType.ConeToPoint:chartGroup.SetInternalType(ChartType.ConeStacked);break;case Bar3DShapeType.Cylinder:chartGroup.SetInternalType(ChartType.CylinderStacked);break;case Bar3DShapeType.PyramidToPoint:chartGroup.SetInternalType(ChartType.PyramidStacked);break;}}
break;case ChartType.Bar3D100PercentStacked:if(df.IsSetBarShape){switch(df.GetInternalBarShape()){case Bar3DShapeType.ConeToPoint:case Bar3DShapeType.ConeToMax:chartGroup.SetInternalType(ChartType.ConicalBar100PercentStacked);break;case Bar3DShapeType.Cylinder:chartGroup.SetInternalType(ChartType.CylindricalBar100PercentStacked);break;case Bar3DShapeType.PyramidToPoint:case Bar3DShapeType.PyramidToMax:chartGroup.SetInternalType(ChartType.PyramidBar100PercentStacked);break;}}
break;case ChartType.Bar3DClustered:if(df.IsSetBarShape){switch(df.GetInternalBarShape()){case Bar3DShapeType.ConeToPoint:chartGroup.SetInternalType(ChartType.ConicalBar);break;case Bar3DShapeType.Cylinder:chartGroup.SetInternalType(ChartType.CylindricalBar);break;case Bar3DShapeType.PyramidToPoint:chartGroup.SetInternalType(ChartType.PyramidBar);break;}}
break;case ChartType.Bar3DStacked:if(df.IsSetBarShape){switch(df.GetInternalBarShape()){case Bar3DShapeType.ConeToPoint:chartGroup.SetInternalType(ChartType.ConicalBarStacked);break;case Bar3DShapeType.Cylinder:chartGroup.SetInternalType(ChartType.CylindricalBarStacked);break;case Bar3DShapeType.PyramidToPoint:chartGroup.SetInternalType(ChartType.PyramidBarStacked);break;}}
break;}}
/// <summary>
/// Drops the data-marker variant only when a marker exists with style None.
/// </summary>
void DoWithChartGroupLine(Aspose.Cells.Charts.ChartGroup chartGroup){DataFormat df=chartGroup.GetInternalDataFormat();if(df==null)return;if(df.GetInternalMarker()==null||df.Marker.MarkerStyle!=ChartMarkerType.None){return;}
switch(chartGroup.ChartType){case ChartType.Line100PercentStackedWithDataMarkers:chartGroup.SetInternalType(ChartType.Line100PercentStacked);break;
case ChartType.LineStackedWithDataMarkers:chartGroup.SetInternalType(ChartType.LineStacked);break;case ChartType.LineWithDataMarkers:chartGroup.SetInternalType(ChartType.Line);break;}}
/// <summary>
/// Switches to the exploded variant only when a pie format has a nonzero percent.
/// </summary>
void DoWithChartGroupPie(Aspose.Cells.Charts.ChartGroup chartGroup){DataFormat df=chartGroup.GetInternalDataFormat();if(df==null)return;if(df.GetInternalPie()==null||df.Pie.Percent==0){return;}
switch(chartGroup.ChartType){case ChartType.Pie:chartGroup.SetInternalType(ChartType.PieExploded);break;case ChartType.Pie3D:chartGroup.SetInternalType(ChartType.Pie3DExploded);break;case ChartType.Doughnut:chartGroup.SetInternalType(ChartType.DoughnutExploded);break;}}
/// <summary>
/// A 3D bubble flag turns the group into a 3D bubble chart.
/// </summary>
void DoWithChartGroupBubble(Aspose.Cells.Charts.ChartGroup chartGroup){DataFormat df=chartGroup.GetInternalDataFormat();if(df==null)return;if(df.Bubble3D){chartGroup.SetInternalType(ChartType.Bubble3D);}}
/// <summary>
/// A marker with style None turns the group into plain radar.
/// </summary>
void DoWithChartGroupRadar(Aspose.Cells.Charts.ChartGroup chartGroup){DataFormat df=chartGroup.GetInternalDataFormat();if(df==null)return;bool needDataMarker=df.GetInternalMarker()==null||df.Marker.MarkerStyle!=ChartMarkerType.None;if(!(needDataMarker)){chartGroup.SetInternalType(ChartType.Radar);}}
/// <summary>
/// A missing border or marker counts as visible or present. An invisible line gives plain scatter;
/// otherwise smoothing and markers choose among the four connected variants.
/// </summary>
void DoWithChartGroupScatter(Aspose.Cells.Charts.ChartGroup chartGroup,DataFormat dataFormat){bool notWireframe=dataFormat.GetInternalMarker()==null||dataFormat.Marker.MarkerStyle!=ChartMarkerType.None;bool isLines=dataFormat.GetInternalBorder()==null||dataFormat.Border.IsVisible;bool isSmooth=dataFormat.Smooth;if(!(isLines)){chartGroup.SetInternalType(ChartType.Scatter);}
else if(notWireframe){if(isSmooth){chartGroup.SetInternalType(ChartType.ScatterConnectedByCurvesWithDataMarker);}
else{chartGroup.SetInternalType(ChartType.ScatterConnectedByLinesWithDataMarker);}}
else{if(isSmooth){chartGroup.SetInternalType(ChartType.ScatterConnectedByCurvesWithoutDataMarker);}
else{chartGroup.SetInternalType(ChartType.ScatterConnectedByLinesWithoutDataMarker);}}}
/// <summary>
/// Uses the group's own format, or the only series' format when there is exactly one series. It
/// dispatches on the type set so far, and without a format the type is left as it is.
/// </summary>
void DoWithChartGroup(Aspose.Cells.Charts.ChartGroup chartGroup){DataFormat dataFormat=chartGroup.GetInternalDataFormat();if(dataFormat==null&&chart.NSeries.Count==1){dataFormat=chart.NSeries[0].GetInternalDataFormat();}
if(dataFormat==null){return;}
switch(chartGroup.ChartType){case ChartType.Bar:case ChartType.BarStacked:case ChartType.Bar100PercentStacked:case ChartType.Bar3DClustered:case ChartType.Bar3DStacked:case ChartType.Bar3D100PercentStacked:case ChartType.Column:case ChartType.ColumnStacked:case ChartType.Column100PercentStacked:case ChartType.Column3D:case ChartType.Column3DClustered:case ChartType.Column3DStacked:
case ChartType.Column3D100PercentStacked:DoWithChartGroupBar(chartGroup);break;case ChartType.LineWithDataMarkers:case ChartType.LineStackedWithDataMarkers:case ChartType.Line100PercentStackedWithDataMarkers:DoWithChartGroupLine(chartGroup);break;case ChartType.Doughnut:case ChartType.Pie:case ChartType.Pie3D:DoWithChartGroupPie(chartGroup);break;case ChartType.ScatterConnectedByLinesWithDataMarker:DoWithChartGroupScatter(chartGroup,dataFormat);break;case ChartType.Bubble:DoWithChartGroupBubble(chartGroup);break;case ChartType.RadarWithDataMarkers:DoWithChartGroupRadar(chartGroup);break;}}}}
