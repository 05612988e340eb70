/*
 * Serializes the charts of one sheet into the binary spreadsheet record stream, producing one
 * chart substream per call to WriteRecords, framed by BOF and EOF records. WriteRecords writes
 * page setup, background, fonts, pivot source and drawing shapes. WriteChartRecords then nests the
 * chart body (frames, series, default text, axes, title, data table, labels) between begin and end
 * markers. Cached series values, window settings and sheet extras come last. Axis and series
 * output is delegated to AxisWriter and NSeriesWriter, which receive this instance. The error-bar
 * list returned by NSeriesWriter is kept in a field and read later by the cached-value pass, so
 * WriteChartRecords must run before WriteNumberRecords.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;
using Aspose.Cells.Xls;
using Aspose.Cells.Record;
using Aspose.Cells.Drawing;
using Aspose.Cells.Ole;
using Aspose.Cells.Rendering;
using Aspose.Cells.Charts;
using Aspose.Cells;
using Aspose.Cells.Rendering.Charts;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Utility;
using System.Dynamic;
using Aspose.Cells.Drawing.Charts;

namespace Aspose.Cells.Charts
{
    /// <summary>
    /// One writer is bound to one sheet of the collection. Each WriteRecords call replaces the
    /// current chart and, through WriteChartRecords, the error-bar list, so calls for different
    /// charts must not interleave on the same instance.
    /// </summary>
    internal class ChartsWriter
    {
        /// <summary>
        /// Charts of the sheet being written; DoBeforeWrite walks this collection once, at
        /// construction.
        /// </summary>
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		ChartCollection charts;
        /// <summary>
        /// Chart currently being written, assigned at the start of WriteRecords and read by every
        /// instance writer method.
        /// </summary>
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		Chart chart;
        /// <summary>
        /// Output that all records of every chart on this sheet are appended to, in call order.
        /// </summary>
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		DataOutStream stream;
		/// <summary>
		/// Series entries returned by NSeriesWriter.WriteNseries. Entries past the NSeries count
		/// are error bars, whose cached values are written after those of the plain series.
		/// </summary>
		ArrayList serisRecordsList;
        /// <summary>
        /// Set when the chart-area frame of the current chart writes a shape-properties stream;
        /// read and cleared at the end of WriteChartRecords.
        /// </summary>
        internal bool StartWorksheetBlock;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		SaveOptions _saveOptions;
        /// <summary>
        /// Passed unchanged to MsoDrawingWriter when the chart carries drawing shapes.
        /// </summary>
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		Stream ctlsStream;
        /// <summary>
        /// Index into sheets of the sheet that owns these charts; several methods use it to choose
        /// between chart-sheet and worksheet behaviour.
        /// </summary>
        int sheetIndex;
        [Aspose.Cells.Internal.Porting.CXXRawPointerMember]
		WorksheetCollection sheets;
        /// <summary>
        /// Builds a text-property layout: the font name as UTF-16, followed by exactly 32 bytes of
        /// size, style flags, weight, script, underline kind, family, charset, RGB colour, drawing
        /// mode, rotation, both alignments and reading order. For a font named "Arial" the buffer
        /// is 10 + 32 = 42 bytes. WriteChartTitle passes the result to MsoCrc32.Update. Multi-byte
        /// values come from BitConverter, so their byte order follows the platform.
        /// </summary>
        internal static byte[] CreateTextPropStream(Font font, int drawingMode, int rotation, int hAlignment, int vAlignment, int readingOrder)
        {

            int nameLen = font.Name.Length;
            // 32 is the sum of the fixed fields written below: 4 size, 2 flags, 2 weight, 2
            // script, 1 underline, 1 family, 1 charset, 1 gap, 3 colour, 1 gap, 4 drawing mode, 1
            // rotation, 4 + 4 alignment and 1 reading order.
            int length = 32 + nameLen * 2;
            byte[] txtProps = new byte[length];
            //字体名称
            Array.Copy(Encoding.Unicode.GetBytes(font.Name), 0, txtProps, 0, nameLen * 2);
            int pos = nameLen * 2;
            //字号
            float fontHeight = font.FontHeight;
            // Font height goes in as a 4-byte float directly after the name.
            Array.Copy(BitConverter.GetBytes(fontHeight), 0, txtProps, pos, 4);
            // The first flag byte after the height collects bold, italic, any underline kind and
            // strikeout as separate bits.
            pos += 4;
            //粗体，斜体，下划线，删除线等
            if (font.IsBold)
                txtProps[pos] |= 0x01;
            if (font.IsItalic)
                txtProps[pos] |= 0x02;
            if (font.Underline != FontUnderlineType.None)
                txtProps[pos] |= 0x04;
            if (font.IsStrikeout)
                txtProps[pos] |= 0x80;
            // The second flag byte starts at 1. Bit 0x02 is added when DoubleSize scaled by 96/72
            // is under 6; for example, DoubleSize 4 gives 5.33 and sets the bit.
            txtProps[pos + 1] = 1;
            if (font.DoubleSize * 96d / 72d < 6)
                txtProps[pos + 1] |= 0x02;
            pos += 2;
            //字体粗细
            Array.Copy(BitConverter.GetBytes(font.Weight), 0, txtProps, pos, 2);
            pos += 2;
            //字体上下标
            txtProps[pos] = font.Script;
            // The script byte is followed by one unused byte, hence the step of 2.
            pos += 2;
            //下划线
            switch (font.Underline)
            {
                // Underline kinds not listed here, including None, leave this byte at 0.
                case FontUnderlineType.Accounting:
                    txtProps[pos] = 0x21;
                    break;
                case FontUnderlineType.Double:
                    txtProps[pos] = 0x2;
                    break;
                case FontUnderlineType.DoubleAccounting:
                    txtProps[pos] = 0x22;
                    break;
                case FontUnderlineType.Single:
                    txtProps[pos] = 0x1;
                    break;
            }
            pos += 1;
            //字体样式
            txtProps[pos++] = font.Family;
            txtProps[pos++] = (byte)font.Charset;
            // One padding byte separates charset from colour, and another follows the blue
            // component.
            pos += 1;
            //字体颜色
            System.Drawing.Color color = font.Color;
            txtProps[pos++] = color.R;
            txtProps[pos++] = color.G;
            txtProps[pos++] = color.B;
            pos += 1;
            //drawing mode
            Array.Copy(BitConverter.GetBytes(drawingMode), 0, txtProps, pos, 4);
            // Rotation follows the drawing mode and is cast to its low byte, so values above 255
            // or below 0 wrap.
            pos += 4;
            //旋转角度
            txtProps[pos++] = (byte)rotation;
            //横向对齐方式
            Array.Copy(BitConverter.GetBytes(hAlignment), 0, txtProps, pos, 4);
            pos += 4;
            //竖向对齐方式
            Array.Copy(BitConverter.GetBytes(vAlignment), 0, txtProps, pos, 4);
            pos += 4;
            //顺序
            txtProps[pos++] = (byte)readingOrder;
            return txtProps;
        }
		/// <summary>
		/// Concatenates a line-property block, when lineRecord is given, with either the fill
		/// properties of gelRecord or, when gelRecord is null, the first ten bytes of areaRecord.
		/// In that second case areaRecord must be non-null, because its Data is read.
		/// </summary>
		internal static byte[] CreateShapePropsStream(LineFormatRecord lineRecord, AreaFormatRecord areaRecord, GelFrameRecord gelRecord)
		{
			MemoryStream ms = new MemoryStream();
			if (lineRecord != null)
			{
				byte[] lineBuffer = CreateLinePropsStream(lineRecord);
				ms.Write(lineBuffer, 0, lineBuffer.Length);
			}
			if (gelRecord != null)
			{
				CreateFillPropsStream(gelRecord, ms);
			}
			else
			{
				byte[] areaBuffer = CreateAreaPropsStream(areaRecord);
				ms.Write(areaBuffer, 0, areaBuffer.Length);
			}
			return ms.ToArray();
		}
		/// <summary>
		/// Repacks a line format record's data into 8 bytes. Byte 0 comes from offset 10, byte 1
		/// from offset 4, and byte 2 is offset 6 plus one. Byte 3 is set to 1 only when bit 0 of
		/// offset 8 is set, and bytes 4 to 7 are copied from offsets 0 to 3. The record data must
		/// be at least 11 bytes long.
		/// </summary>
		internal static byte[] CreateLinePropsStream(LineFormatRecord lineRecord)
		{
			byte[] lbuf = lineRecord.Data;
			byte[] linebuf = new byte[8];
			linebuf[0] = lbuf[10];
			linebuf[1] = lbuf[4];
			linebuf[2] = (byte)(lbuf[6] + 1);
			if ((lbuf[8] & 0x01) != 0)
			{
				linebuf[3] = 1;
			}
			Array.Copy(lbuf, 0, linebuf, 4, 4);
			return linebuf;
		}
		/// <summary>
		/// Copies the first ten bytes of the area record data unchanged; shorter data makes
		/// Array.Copy throw.
		/// </summary>
		internal static byte[] CreateAreaPropsStream(AreaFormatRecord areaRecord)
		{
			byte[] areabuf = areaRecord.Data;
			byte[] abuf = new byte[10];
			Array.Copy(areabuf, 0, abuf, 0, 10);
			return abuf;
		}
		/// <summary>
		/// Collects the gel frame's data and the data of any continuation records into one list, so
		/// LoadToOpt can follow complex property data across buffers. It then writes a fixed
		/// sequence of fill properties, each taking the loaded value or the default passed here.
		/// </summary>
		internal static void CreateFillPropsStream(GelFrameRecord gelRecord, MemoryStream ms)
		{
			ArrayList gelFrame = new ArrayList();
			gelFrame.Add(gelRecord.Data);
			if (gelRecord.m_coutinueList != null)
			{
				foreach (ContinueRecord cr in gelRecord.m_coutinueList)
				{
					gelFrame.Add(cr.Data);
				}
			}
			Hashtable opt = LoadToOpt(gelFrame);
			CreateFillProp(ms, opt, 0x180, 0);
			CreateFillProp(ms, opt, 0x181, 0x00ffffff);
			CreateFillProp(ms, opt, 0x182, 0x00010000);
			CreateFillProp(ms, opt, 0x183, 0x00ffffff);
			CreateFillProp(ms, opt, 0x184, 0x00010000);
			CreateFillProp(ms, opt, 0x185, 0x20000000);
			// The trio 0x186 to 0x188 is written with zero defaults only when 0x186 was not
			// loaded; when it was loaded, none of the three is emitted.
			if (opt[0x186] == null)
			{
                CreateFillProp(ms, opt, 0x186, 0);
                CreateFillProp(ms, opt, 0x187, 0);
                CreateFillProp(ms, opt, 0x188, 0);            
			}
            CreateFillProp(ms, opt, 0x189, 0);
            CreateFillProp(ms, opt, 0x18A, 0);
            CreateFillProp(ms, opt, 0x18B, 0);
            CreateFillProp(ms, opt, 0x18C, 0);
            CreateFillProp(ms, opt, 0x18D, 0);
            CreateFillProp(ms, opt, 0x18E, 0);
            CreateFillProp(ms, opt, 0x18F, 0);
            CreateFillProp(ms, opt, 0x190, 0);
            CreateFillProp(ms, opt, 0x191, 0);
            CreateFillProp(ms, opt, 0x192, 0);
            CreateFillProp(ms, opt, 0x193, 0);
            CreateFillProp(ms, opt, 0x194, 0);
            CreateFillProp(ms, opt, 0x195, 0);
            CreateFillProp(ms, opt, 0x196, 0);
            // Id 0x197 is written in the length-prefixed array form instead of as a fixed 4-byte
            // value.
            CreateFillArrayProp(ms, opt, 0x197);
            CreateFillProp(ms, opt, 0x198, 0);
            CreateFillProp(ms, opt, 0x199, 0);
            CreateFillProp(ms, opt, 0x19A, 0);
            CreateFillProp(ms, opt, 0x19B, 0);
            CreateFillProp(ms, opt, 0x19C, 0);
            // Id 0x19D is not part of the sequence; the ids continue from 0x19C to 0x19E.
            CreateFillProp(ms, opt, 0x19E, -1);
            CreateFillProp(ms, opt, 0x19F, -1);
            CreateFillProp(ms, opt, 0x1A0, 0x20000000);
            CreateFillProp(ms, opt, 0x1A1, 0);
            CreateFillProp(ms, opt, 0x1A2, -1);
            CreateFillProp(ms, opt, 0x1A3, -1);
            CreateFillProp(ms, opt, 0x1A4, 0x20000000);
            CreateFillProp(ms, opt, 0x1A5, 0);
            CreateFillProp(ms, opt, 0x1A6, -1);
            CreateFillProp(ms, opt, 0x1A7, -1);
            // The boolean properties come last, derived from the packed value stored under id
            // 0x1BF.
            CreateFillBoolProps(ms, opt);
        }
        /// <summary>
        /// Writes three id/value pairs with ids 0x1BB, 0x1BD and 0x1BE, formed by bumping the low
        /// byte of propBuffer in place, so the pairs must stay in this order. When 0x1BF was
        /// loaded, its bits 0x10, 0x04 and 0x02 choose value 1 or 0 for the three ids respectively;
        /// otherwise the values are 1, 1 and 0. For example, a packed value of 0x14 yields 1, 1, 0.
        /// </summary>
        internal static void CreateFillBoolProps(MemoryStream ms, Hashtable opt)
        {
            byte[] boolBuffer = (byte[])opt[0x1BF];
            int bProperty = 0;
            byte[] data1 = { 0x01, 0x00, 0x00, 0x00 };
            byte[] data0 = new byte[4];
            byte[] propBuffer = { 0xbb,0x01, 0x00, 0x00 };
            if (boolBuffer == null)
            {
                ms.Write(propBuffer, 0, 4);
                ms.Write(data1, 0, data1.Length);

                propBuffer[0] += 0x02;
                ms.Write(propBuffer, 0, 4);
                ms.Write(data1, 0, data1.Length);

                propBuffer[0] += 0x01;
                ms.Write(propBuffer, 0, 4);
                ms.Write(data0, 0, data0.Length);
            }
            else
            {
                // Only the first four bytes of the loaded buffer are read as the bit set.
                bProperty = BitConverter.ToInt32(boolBuffer, 0);
                ms.Write(propBuffer, 0, 4);
                if ((bProperty & 0x10) != 0)
                {
                    ms.Write(data1, 0, data1.Length);
                }
                else
                {
                    ms.Write(data0, 0, data0.Length);
                }

                propBuffer[0] += 0x02;
                ms.Write(propBuffer, 0, 4);
                if ((bProperty & 0x04) != 0)
                {
                    ms.Write(data1, 0, data1.Length);
                }
                else
                {
                    ms.Write(data0, 0, data0.Length);
                }

                propBuffer[0] += 0x01;
                ms.Write(propBuffer, 0, 4);
                if ((bProperty & 0x02) != 0)
                {
                    ms.Write(data1, 0, data1.Length);
                }
                else
                {
                    ms.Write(data0, 0, data0.Length);
                }
            }
        }
		/// <summary>
		/// Writes the 4-byte id followed by the loaded bytes, or by the 4-byte default when the id
		/// was not loaded. A loaded complex value is written at its full length rather than cut to
		/// four bytes.
		/// </summary>
		internal static void CreateFillProp(MemoryStream ms, Hashtable opt, int id, int defaultValue)
		{
			byte[] buffer = (byte[])opt[id];
			if (buffer == null)
			{
				buffer = BitConverter.GetBytes(defaultValue);
			}
			ms.Write(BitConverter.GetBytes(id), 0, 4);
			ms.Write(buffer, 0, buffer.Length);
		}
		/// <summary>
		/// Writes the id, then the data length as 4 bytes, then the data itself. An id that was not
		/// loaded yields a length of zero and no data.
		/// </summary>
		internal static void CreateFillArrayProp(MemoryStream ms, Hashtable opt, int id)
		{
			byte[] buffer = (byte[])opt[id];
			ms.Write(BitConverter.GetBytes(id), 0, 4);
			if (buffer == null)
			{
				ms.Write(new byte[4], 0, 4);
			}
			else
			{
				ms.Write(BitConverter.GetBytes(buffer.Length), 0, 4);
				ms.Write(buffer, 0, buffer.Length);
			}
		}
		/// <summary>
		/// Parses a property table. The first 16-bit value shifted right by 4 gives the property
		/// count, an 8-byte header is skipped, and each entry is 6 bytes: a 16-bit id and a 32-bit
		/// value. Variable-length data for entries with bit 15 set starts right after the table, is
		/// read in entry order and may continue into later buffers of gelFrame. Keys have bits 14
		/// and 15 cleared, so the result maps plain ids to byte arrays.
		/// </summary>
		internal static Hashtable LoadToOpt(ArrayList gelFrame)
		{
			Hashtable opt = new Hashtable();
			byte[] buffer = (byte[])gelFrame[0];
			int cursor = 0;
			int props = BitConverter.ToInt16(buffer, cursor) >> 4;
			cursor += 8;
			// Complex data begins after the header and all entries; with 3 properties that is 8 +
			// 3 * 6 = 26.
			int index = cursor + (props * 6);
			int bufferIndex = 0;
			int propId = 0;
			int propValue = 0;
			for (int cc = 0; cc < props; cc++)
			{
				propId = BitConverter.ToUInt16(buffer, cursor);
				propValue = BitConverter.ToInt32(buffer, cursor + 2);
				// Bit 15 marks the value as the byte length of extra data rather than as the value
				// itself.
				if ((propId & (1 << 15)) != 0)
				{
					// Zero-length complex entries get no key, so callers fall back to their
					// defaults.
					if (propValue == 0)
					{
						cursor += 6;
						continue;
					}
					byte[] pBuffer = new byte[propValue];
					// CopyAdditionalArray returns the next read position and buffer index, which
					// carry over to the next complex entry.
					int[] nextValue = FillFormat.CopyAdditionalArray(pBuffer, index, gelFrame, bufferIndex);
					index = nextValue[0];
					bufferIndex = nextValue[1];
					// Hashtable.Add throws ArgumentException if two entries reduce to the same id.
					opt.Add(propId & (~(1 << 15)) & (~(1 << 14)), pBuffer);
				}
				else
				{
					// Simple entries keep their 4 raw value bytes.
					byte[] pBuffer = new byte[4];
					Array.Copy(buffer, cursor + 2, pBuffer, 0, 4);
					opt.Add(propId & (~(1 << 15)) & (~(1 << 14)), pBuffer);
				}
				cursor += 6;
			}
			return opt;
		}
		
		//外部接口
		internal SaveOptions SaveOptions { get { return _saveOptions; } }
		/// <summary>
		/// Stores the context and immediately runs DoBeforeWrite, so sheetIndex must be valid for
		/// sheets whenever charts is non-empty.
		/// </summary>
		internal ChartsWriter(
			WorksheetCollection sheets,
			int sheetIndex,
			ChartCollection charts,
			DataOutStream stream,
			SaveOptions saveOptions,
			Stream ctlsStream)
		{
            
			this.charts = charts;
			this.stream = stream;
			this.sheets = sheets;
			this.sheetIndex = sheetIndex;
            this._saveOptions = saveOptions;
			this.ctlsStream = ctlsStream;
            DoBeforeWrite();
		}

        /// <summary>
        /// Runs CheckChart on the first chart only for a chart sheet, and on every chart for a
        /// worksheet. Other sheet types and empty collections are skipped.
        /// </summary>
        void DoBeforeWrite()
        {
            if (charts.Count == 0)
            {

                return;
            }
            Worksheet worksheet = sheets[sheetIndex];
            switch (worksheet.Type)
            {
                case SheetType.Chart:
                    this.CheckChart(charts[0]);
                    break;
                case SheetType.Worksheet:
                    foreach (Chart chart0 in charts)
                    {
                        CheckChart(chart0);
                    }
                    break;
            }

        }

        /// <summary>
        /// Writes the cached cell values of one data reference as cell records, with the point
        /// index j as the row and the series index i as the column. Local references with no
        /// external part are skipped, so cached values are written only for constants, invalid
        /// local references and references with external parts. Strings become error, blank or
        /// label records, doubles become number records, and any other element type is ignored. For
        /// series 1 with values ["a", 2.0], this writes a label at (0,1) and a number at (1,1).
        /// </summary>
        static void WriteNumberRecords(Chart chart, ChartData chartData, int i, DataOutStream stream)
        {

            if (chartData == null) return;
            if (ChartDataType.ConstValue != chartData.DataType)
            {
                if (chartData.IsValidLocalRef)
                {
                    if (!FormulaHelper1.HasExternRef(chartData.ByteValues, -1, -1, chart.Sheets, new Hashtable(), new Hashtable()))
                    {
                        return;
                    }
                }
            }
            ArrayList list = chartData.NumberList;
            if (list == null || list.Count == 0)
            {
                return;
            }

            // The label and number records are reused for every element and refilled before each
            // write.
            LabelRecord lr = new LabelRecord();
            NumberRecord nr = new NumberRecord();
            for (int j = 0; j < list.Count; j++)
            {
                if (list[j] is String)
                {
                    String value = (String)list[j];
                    // The error string picks the error code. A built-in error not matched below
                    // keeps code 0, the same as "#NULL!".
                    if (EnumHelper.IsBuiltInError(value))
                    {
                        BoolErrRecord ber = new BoolErrRecord();
                        byte errorId = 0x0;
                        if ("#N/A" == value)
                        {
                            errorId = 0x2a;
                        }
                        else if ("#DIV/0!" == value)
                        {
                            errorId = 0x7;
                        }
                        else if ("#NAME?" == value)
                        {
                            errorId = 0x1d;
                        }
                        else if ("#NULL!" == value)
                        {
                            errorId = 0x0;
                        }
                        else if ("#NUM!" == value)
                        {
                            errorId = 0x24;
                        }
                        else if ("#REF!" == value)
                        {
                            errorId = 0x17;
                        }
                        else if ("#VALUE!" == value)
                        {
                            errorId = 0xf;
                        }
                        // Error and blank records take the series index as a byte, so it wraps
                        // above 255; label and number records take it as a 16-bit value.
                        ber.SetError((ushort)j, (byte)i, 0, errorId, false);
                        ber.WriteRecord(stream);
                    }
                    else if ("" == value)
                    {
                        BlankRecord br = new BlankRecord((ushort)j, (byte)i, 0);
                        br.WriteRecord(stream);
                    }
                    else
                    {
                        lr.SetValue((ushort)j, (ushort)i, 0, (String)list[j]);
                        lr.WriteRecord(stream);
                    }
                }
                else if (list[j] is double)
                {
                    nr.SetValue((ushort)j, (ushort)i, 0, (double)list[j]);
                    nr.WriteRecord(stream);
                }
            }

        }

		/// <summary>
		/// Writes the page-setup part of the chart substream. Without a page setup it writes a
		/// fixed minimal set. Otherwise it writes header and footer pictures, header and footer,
		/// both centering flags, the margins that are set, printer settings when present, and
		/// always a setup record.
		/// </summary>
		void WritePageSetup(DataOutStream stream)
		{

			if (chart.m_pageSetup == null)
			{
				// Writes two empty records in the header and footer positions. Then come the two
				// centering records with value 0, using the same ids and 2-byte length as the
				// flags written below.
				stream.WriteInt(0x0014);
				stream.WriteInt(0x0015);
				stream.WriteInt(0x020083);
				stream.WriteShort(0);
				stream.WriteInt(0x020084);
				stream.WriteShort(0);
				return;
			}
			// Header and footer pictures are written only when the page setup has at least one
			// shape.
			if (chart.m_pageSetup.GetInternalShapes() != null && chart.m_pageSetup.GetInternalShapes().Count != 0)
			{
				HFPictureRecord hFRecord = new HFPictureRecord();
				hFRecord.SetMsoDrawing(chart.m_pageSetup.GetInternalShapes());
				hFRecord.WriteMsoDrawing(stream);
			}
			HeaderRecord hr0 = new HeaderRecord(true);
			hr0.Set(chart.m_pageSetup.headerScripts);
            
			hr0.WriteRecord(stream);
			HeaderRecord fr0 = new HeaderRecord(false);
            
			fr0.Set(chart.m_pageSetup.footerScripts);
            
			fr0.WriteRecord(stream);

            
			
			stream.WriteShort(0x0083);
			stream.WriteShort(0x02);
			if (chart.m_pageSetup.CenterHorizontally)
				stream.WriteShort(0x01);
			else
				stream.WriteShort(0x00);
			
			
			stream.WriteShort(0x0084);
			stream.WriteShort(0x02);
			if (chart.m_pageSetup.CenterVertically)
				stream.WriteShort(0x01);
			else
				stream.WriteShort(0x00);
            
			
			// A negative margin counts as unset and writes no record. Set margins are written in
			// inches as an 8-byte double.
			if (chart.m_pageSetup.LeftMargin >= 0)
			{
				stream.WriteShort(0x26);
				stream.WriteShort(0x08);
				stream.WriteDouble(chart.m_pageSetup.LeftMarginInch);
			}
			
			if (chart.m_pageSetup.RightMargin >= 0)
			{
				stream.WriteShort(0x27);
				stream.WriteShort(0x08);
				stream.WriteDouble(chart.m_pageSetup.RightMarginInch);
			}
			
			if (chart.m_pageSetup.TopMargin >= 0)
			{
				stream.WriteShort(0x28);
				stream.WriteShort(0x08);
				stream.WriteDouble(chart.m_pageSetup.TopMarginInch);
			}
			
			if (chart.m_pageSetup.BottomMargin >= 0)
			{
				stream.WriteShort(0x29);
				stream.WriteShort(0x08);
				stream.WriteDouble(chart.m_pageSetup.BottomMarginInch);
			}
            
			if (chart.m_pageSetup.PrinterSettings != null)
			{
				PLSRecord plsr = new PLSRecord();
				plsr.SetPls(chart.m_pageSetup.PrinterSettings);
				plsr.WriteRecord(stream);
			}
            
			SetupRecord setupRecord = new SetupRecord();
            
			setupRecord.SetData(chart.m_pageSetup.CreateSetupData());
			setupRecord.WriteRecord(stream);
            
			
		}

		/// <summary>
		/// Writes one complete chart substream in a fixed order. The order is: BOF, Record0850,
		/// page setup, print size, two fixed records, chart-sheet background, auto-scale fonts,
		/// pivot source, drawing shapes, chart body, cached values, window and zoom, chart-sheet
		/// code name and tab colour, preserved raw records, and EOF. The chart is stored in the
		/// field first, because every helper reads it from there.
		/// </summary>
		internal void WriteRecords(Chart chart)
		{ 
			this.chart = chart;

            
			//写BOFRecord记录

			WriteBOF();
            
            
			//写FBI
			Record0850 _r0850 = new Record0850();
            
			_r0850.SetDataLabel(10);
			_r0850.WriteRecord(stream);

            WritePageSetup(stream);
						
			
			
			
			PrintSizeRecord printSizeRecord = new PrintSizeRecord(chart.PrintSize);
			printSizeRecord.WriteRecord(stream);
			
            // These two records are written verbatim, each with a 2-byte body of zero.
            stream.WriteData(new byte[] { 0x12,0x00,0x02,0x00,0x00,0x00});
            stream.WriteData(new byte[] { 0x01,0x10,0x02,0x00,0x00,0x00});
			
			
			

			if (sheets[sheetIndex].Type == SheetType.Chart)
			{
				// The background is either a list of raw records written as they are, or image
				// bytes wrapped in a new BackgroundRecord; any other type writes nothing.
				object rs = sheets[sheetIndex].GetInternalBackground();
				if (rs != null)
				{

					if (rs is ArrayList)
					{
						foreach (byte[] bytes in (ArrayList)rs)
						{
							stream.WriteData(bytes);
						}
					}
					else if (rs is byte[])
					{
						BackgroundRecord background = new BackgroundRecord();
						background.SetImageData((byte[])rs);
						background.WriteRecord(stream);
					}
				}
			}
			


			//写FontRecord
			
			if (chart.FBIList != null && chart.FBIList.Count != 0)
			{
		
				FBIRecord fbiRecord = new FBIRecord();

				// A single FBIRecord is refilled and written for each auto-scale font, in list
				// order.
				foreach (AutoScaleFont font in chart.FBIList)
				{
					fbiRecord.SetAutoScaleFont(font);
					fbiRecord.WriteRecord(stream);
				}
			}

            if (!String.IsNullOrEmpty(chart.PivotSource))
            {
                Record0858 r858 = new Record0858();
                string pivotSource = chart.PivotSource;
				// A source without a bracketed workbook name gets a fixed bracketed prefix; for
				// example, "Sheet1!PivotTable1" is prefixed, while "[Book.xls]Sheet1!PivotTable1"
				// is kept as it is.
				if (pivotSource.IndexOf('[') == -1)
				{
					pivotSource = "[Aspose.xls]" + pivotSource;
				}
                r858.SetDataSource(pivotSource);
                r858.WriteRecord(stream);

                // The button-visibility record is written only together with a pivot source.
                Record0859 r859 = new Record0859();
                r859.HideButtons(chart.HidePivotFieldButtons);
                r859.WriteRecord(stream);
            }

            if (chart.GetInternalShapes() != null && chart.GetInternalShapes().Count != 0)
            {
                MsoDrawingWriter msoWriter = new MsoDrawingWriter(sheets, sheets[sheetIndex], chart.Shapes, stream, _saveOptions, ctlsStream);
				msoWriter.WriteData(_saveOptions);
            }

			// Must come before the cached-value pass, because WriteChartRecords stores the
			// error-bar list that WriteSiIndexValues and WriteSiIndexXValues read.
			WriteChartRecords();
			this.WriteNumberRecords();

	      
			WriteWindow2AndSclRecords();
			 //code-name
			Worksheet worksheet = sheets[sheetIndex];

			if (worksheet.Type == SheetType.Chart)
			{
				String codeName = worksheet.m_CodeName;

				if (!String.IsNullOrEmpty(codeName))
				{
					CodeNameRecord cnr = new CodeNameRecord();
					cnr.SetName(codeName);

					cnr.WriteRecord(stream);
				}

				// The tab colour is written only when it is not automatic. For index 64, the
				// display colour is matched to a palette index with MatchColor and that entry's
				// ARGB is written. Any other index is written together with the internal colour.
				if (!worksheet.TabInternalColor.InnerAuto)
				{
					int index = worksheet.TabColorIndex;
					if (index != 64)
					{
						SheetExtRecord ser = new SheetExtRecord(index, worksheet.TabInternalColor);

						ser.WriteRecord(stream);
					}
					else if (index == 64)
					{
						Worksheet sheet = sheets[sheetIndex];

						Color color = sheet.TabInternalColor.GetDisplayColor(sheet.InnerWorkbook);
						int idx = sheet.Sheets.Palette.MatchColor(color);

						int argb = sheet.Sheets.Palette.GetColor(idx).ToArgb();
						SheetExtRecord ser = new SheetExtRecord(idx, argb, sheet.TabInternalColor);

						ser.WriteRecord(stream);
					}
				}
			}
            //unknown03records
            if (this.chart.m_03unknown != null)
            {
                // Raw records kept on the chart are copied unchanged just before EOF.
                foreach (byte[] type03 in chart.m_03unknown)
                {
                    stream.WriteData(type03);
                }
            }
			//EOFRecord
			WriteEOF();

			// Clears the chart's calculate flag once its substream is complete.
			this.chart.SetCalculate(false);
		}

		/// <summary>
		/// Only the first chart of a chart sheet gets this window record; every other chart returns
		/// early. The 10-byte body is a 16-bit flag set, with extra bits when this sheet is the
		/// active one, followed by eight zero bytes; the zoom record comes after it.
		/// </summary>
		void WriteWindow2AndSclRecords()
		{

			if (sheets[sheetIndex].Type != SheetType.Chart || (chart != sheets[sheetIndex].m_Charts[0]))
			{
				return;
			}

			stream.WriteShort(0x023E);
			stream.WriteShort(0xa);

			if (sheetIndex == sheets.ActiveSheetIndex)
				stream.WriteShort((int)(0x02 | 0x0400 | 0x0200));
			else
				stream.WriteShort(0x02);

			
			stream.WriteInt(0);
			stream.WriteInt(0);

			WriteSCL();
		}

		/// <summary>
		/// Writes the cached values of every series, then of each extra entry that is a Y-direction
		/// error bar (Type 2), using its plus or minus data according to IsPlus. Extra entries keep
		/// their position in serisRecordsList as the column, so they follow the series columns.
		/// </summary>
		void WriteSiIndexValues()
		{
			for (int i = 0; i < chart.NSeries.Count; i++)
			{
				ChartData chartData = chart.NSeries[i].ValuesParseData;
				WriteNumberRecords(chart, chartData, i, stream);
			}
			if (serisRecordsList != null && serisRecordsList.Count > chart.NSeries.Count)
			{
				for (int i = chart.NSeries.Count; i < serisRecordsList.Count; i++)
				{
					CellsSeries cs = (CellsSeries)serisRecordsList[i];
					if (cs.Type == 2)
					{
						ErrorBar eb = (ErrorBar)cs.Series;
						if (!eb.YDirection)
						{
							continue;
						}
                        if (cs.IsPlus)
                        {
                            WriteNumberRecords(chart, eb.PlusValueParseData, i, stream);
                        }
                        else
                        {
                            WriteNumberRecords(chart, eb.MinusValueParseData, i, stream);
                        }
					}
				}
			}
		}

		/// <summary>
		/// Mirrors WriteSiIndexValues for X values: series X values first, then the error bars that
		/// are not in the Y direction.
		/// </summary>
		void WriteSiIndexXValues()
		{
			for (int i = 0; i < chart.NSeries.Count; i++)
			{
				ChartData chartData = chart.NSeries[i].XValuesParseData;
				WriteNumberRecords(chart, chartData, i, stream);
			}
            
			if (serisRecordsList != null && serisRecordsList.Count > chart.NSeries.Count)
			{
				for (int i = chart.NSeries.Count; i < serisRecordsList.Count; i++)
				{
					CellsSeries cs = (CellsSeries)serisRecordsList[i];
					if (cs.Type == 2)
					{
						ErrorBar eb = (ErrorBar)cs.Series;
						if (eb.YDirection)
						{
							continue;
						}
                        if (cs.IsPlus)
                        {
                            WriteNumberRecords(chart, eb.PlusValueParseData, i, stream);
                        }
                        else
                        {
                            WriteNumberRecords(chart, eb.MinusValueParseData, i, stream);
                        }
					}
				}
			}
		}

		/// <summary>
		/// Bubble sizes are written only for bubble chart types; the caller writes the
		/// section-index record for them in every case.
		/// </summary>
		internal void WriteSiIndexBubbleSizes()
		{
			if (!ChartObjUtil.IsBubble(chart.Type))
			{
				return;
			}
			for (int i = 0; i < chart.NSeries.Count; i++)
			{
				ChartData chartData = chart.NSeries[i].BubbleSizesParseData;
				WriteNumberRecords(chart, chartData, i, stream);
			}
		}

		/// <summary>
		/// Writes the three section-index records in the order 2, 1, 3. Each is followed by the
		/// records it covers: X values, values and bubble sizes respectively.
		/// </summary>
		void WriteNumberRecords()
		{
			SIIndexRecord simr = new SIIndexRecord(2);
			simr.WriteRecord(stream);
			WriteSiIndexXValues();
			simr = new SIIndexRecord(1);
			simr.WriteRecord(stream);
			WriteSiIndexValues();
			simr = new SIIndexRecord(3);
			simr.WriteRecord(stream);
			WriteSiIndexBubbleSizes();
		}

		void WriteBOF()
		{
			BOFRecord bofRecord = new BOFRecord(SheetType.Chart);
			bofRecord.WriteRecord(stream);
		}

		void WriteEOF()
		{
			EOFRecord eofRecord = new EOFRecord();
			eofRecord.WriteRecord(stream);
		}

		/// <summary>
		/// Writes the chart body between the begin marker after the chart record and the end marker
		/// at the close. AxisWriter is created before any output and serves both the display-unit
		/// font and, after the default text, the axes. Series are written before data labels and
		/// before the cached-value pass, since NSeriesWriter returns the error-bar list kept in
		/// serisRecordsList.
		/// </summary>
		void WriteChartRecords()
		{
			AxisWriter aw = new AxisWriter(sheets, sheetIndex, chart, this, stream);
			bool isHasSecondAxis = aw.HasSecondAxis;
			WriteChart();
			stream.WriteInt(0x1033);
			

			
            
            if (chart.FrtFontList != null)
			{
				for (int i = 0; i < chart.FrtFontList.Count; i++)
				{
					byte[] bytes = (byte[])chart.FrtFontList[i];
					stream.WriteData(bytes);
				}
			}
			
			aw.WriteDisplayUnitLabelFont(chart.ValueAxis, chart.SecondValueAxis);
            
			WriteSCL();
            
			//写PlotGrowth,MSDN Microsoft Excel97-2007 Binary File Format (.xls) Structure Specification
			WritePlotGrowth();

			// The chart-area frame is written only when it has a visible border, non-None
			// formatting or rounded corners.
			if (chart.ChartArea.Border.IsVisible || chart.ChartArea.Area.Formatting != FormattingType.None || !chart.IsRectangularCornered)
			{
				// Set before WriteFrameRecords, so the area written inside the frame carries
				// !IsRectangularCornered.
				chart.ChartArea.Area.InvertIfNegative = !chart.IsRectangularCornered;
				WriteFrameRecords(chart.ChartArea, true);
			}
			
			NSeriesWriter nSeriesWriter = new NSeriesWriter(stream, sheets, sheetIndex, chart, this);
			serisRecordsList = nSeriesWriter.WriteNseries();
			
			WriteDefaultTextRecords(0x2);
			WriteDefaultTextRecords(0x3);
			
			aw.Write();

            
			PlotArea plotArea = chart.PlotArea;
			// Byte 12 of the plot-area layout is 1 when bits 0x08 and 0x10 of Shtprops agree, and
			// 0 otherwise; for example, 0x18 or 0x00 give 1, while 0x08 gives 0.
			bool hasVaryColor = (chart.Shtprops & 0x10) != 0; 
			if (plotArea.CrtLayout12A != null)
			{
				bool hasAutomaticPlotArea = (chart.Shtprops & 0x08) != 0;
				if(hasAutomaticPlotArea == hasVaryColor)
				{
					plotArea.CrtLayout12A[12] = 1;
				}
				else
				{
					plotArea.CrtLayout12A[12] = 0;
				}
				CrtLayout12ARecord crtLayout12ARecord = new CrtLayout12ARecord();
				crtLayout12ARecord.SetData(plotArea.CrtLayout12A);
				crtLayout12ARecord.WriteRecord(stream);
			}
			
			WriteChartTitle();
			if (chart.ShowDataTable)
            {
				WriteDatRecords();
			}
			nSeriesWriter.WriteDataLabels(chart);

			// After the data labels, the layout is written again only when bit 0x10 is clear. With
			// that bit set it appears once; otherwise it appears twice.
			plotArea = chart.PlotArea;
			hasVaryColor = (chart.Shtprops & 0x10) != 0;
			if (plotArea.CrtLayout12A != null && !hasVaryColor)
			{
				bool hasAutomaticPlotArea = (chart.Shtprops & 0x08) != 0;
				if(hasAutomaticPlotArea == hasVaryColor)
				{
					plotArea.CrtLayout12A[12] = 1;
				}
				else
				{
					plotArea.CrtLayout12A[12] = 0;
				}
				CrtLayout12ARecord crtLayout12ARecord = new CrtLayout12ARecord();
				crtLayout12ARecord.SetData(plotArea.CrtLayout12A);
				crtLayout12ARecord.WriteRecord(stream);
			}

			// Stored streams are re-emitted as raw records with a 4-byte header of two id bytes
			// and the low two bytes of the length, followed by the data.
			if (plotArea.TextPropsStream != null)
			{
				int textPropLength = plotArea.TextPropsStream.Length;
				byte[] bts = new byte[textPropLength + 4];
				bts[0] = 0xa5;
				bts[1] = 0x08;
				Array.Copy(BitConverter.GetBytes(textPropLength), 0, bts, 2, 2);
				Array.Copy(plotArea.TextPropsStream, 0, bts, 4, textPropLength);
				stream.WriteData(bts);
			}
			
			if (plotArea.CrtMlFrt != null)
			{
				int mlfrtLength = plotArea.CrtMlFrt.Length;
				byte[] bts = new byte[mlfrtLength + 4];
				bts[0] = 0x9e;
				bts[1] = 0x08;
				Array.Copy(BitConverter.GetBytes(mlfrtLength), 0, bts, 2, 2);
				Array.Copy(plotArea.CrtMlFrt, 0, bts, 4, mlfrtLength);
				stream.WriteData(bts);
			}


			// Set by WriteFrameRecords whenever the chart-area frame wrote a shape-properties stream; one
			// Record0853(13) closes that block, and the flag is reset so the next chart starts
			// clear.
			if (StartWorksheetBlock)
			{
				Record0853 r853 = new Record0853();
				r853.Set(13, 0, 0, 0);
				r853.WriteRecord(stream);
				StartWorksheetBlock = false;
			}

			stream.WriteInt(0x1034);
		}

        /// <summary>
        /// 写FontX
        /// </summary>
        void WriteFontX(Font font, int fontIndex,int textLength,ArrayList charsList)
        {

			// Writes nothing when there is neither a font nor an index. A given font overrides
			// fontIndex with its own FontIndex.
			if (font == null && fontIndex == -1)
			{
				return;
			}

			if (font != null)
			{ 
				fontIndex = font.FontIndex;
			}
			
			if (charsList != null)
			{
				// When SetTextFormatting returns -1, a FontX with fontIndex is written, followed
				// by the runs record. Any other result becomes the FontX index, and no runs record
				// is written.
				ALRunsRecord r0FC2 = new ALRunsRecord();
				int fIndex = r0FC2.SetTextFormatting(textLength, fontIndex, charsList);
				if (fIndex == -1)
				{
					FontxRecord fr = new FontxRecord(fontIndex);
					fr.WriteRecord(stream);
					r0FC2.WriteRecord(stream);
					return;
				}
                FontxRecord fr2 = new FontxRecord(fIndex);
				fr2.WriteRecord(stream);
				return;
			}
			FontxRecord fr0 = new FontxRecord(fontIndex);
			fr0.WriteRecord(stream);
			
        }

        /// <summary>
        /// 写DAT/Legend/Text/FontX/Frame
        /// </summary>
        void WriteDatRecords()
        {
            //写DAT
            ChartDataTable cdt = chart.ChartDataTable;
            // Nesting: DAT opens a block holding the legend. The legend's block holds the text
            // block, closed after AL, and an optional frame block. The two final end markers close
            // the legend and DAT blocks.
            DatRecord datRecord = new DatRecord();
            if (cdt != null)
            {
                datRecord.SetDataTable(cdt);
            }
            datRecord.WriteRecord(stream);
            
            stream.WriteInt(0x1033);
            
            LegendRecord legendRecord = new LegendRecord();
            
            legendRecord.SetDatLegend();
            legendRecord.WriteRecord(stream);

            stream.WriteInt(0x1033);

            //BeginText
            Font f0 = null;
            // f0 stays null when the chart has no internal data table; WriteFontX then works from
            // the index alone.
            if (chart.GetInternalChartDataTable() != null)
            {
				f0 = chart.GetInternalChartDataTable().GetInternalFont();
            }
            TextRecord textRecord = new TextRecord();
			textRecord.SetFont(f0);
			if (chart.GetInternalChartDataTable() != null)
			{
				textRecord.SetBackgroud(chart.GetInternalChartDataTable().BackgroundMode);
			}
			textRecord.WriteRecord(stream);
            //BeginText Records;
            stream.WriteInt(0x1033);
            //Text.Font
			WriteFontX(f0, cdt.FontIndex, 0, null);
            ALRecord alRecord = new ALRecord();
            alRecord.SetALInfo();
            alRecord.WriteRecord(stream);
            //Text Records
            stream.WriteInt(0x1034);

            // A frame is written only for a non-automatic border, and its area format keeps
            // default settings.
            if (cdt != null && cdt.GetInternalBorder() != null && (cdt.GetInternalBorder().IsAuto == false))
            {
                
                FrameRecord fr = new FrameRecord(3);
                
                fr.WriteRecord(stream);
                stream.WriteInt(0x1033);
                LineFormatRecord lfr = new LineFormatRecord(sheets.Palette);
                lfr.SetLine(cdt.Border,false);
                lfr.WriteRecord(stream);
                AreaFormatRecord afr = new AreaFormatRecord(sheets.Palette);
                afr.WriteRecord(stream);
                stream.WriteInt(0x1034);

            }
            stream.WriteInt(0x1034);
            stream.WriteInt(0x1034);
        }

        /// <summary>
        /// 写Title
        /// </summary>
        void WriteChartTitle()
        {
            // Without a title, no title block is written at all. Otherwise SetTitle also returns
            // five style values, which feed CreateTextPropStream below.
            Title title = chart.GetInternalTitle();
            if (title == null)
            {
                return;
            }
            TextRecord textRecord = new TextRecord();
            int[] textStyles = textRecord.SetTitle(title);
            textRecord.WriteRecord(stream);
            stream.WriteInt(0x1033);

            //AttachedLabel
            
            if (!String.IsNullOrEmpty(title.InnerText))
            {

                //写PlotArea,FontX,AttachedLabel,(ShapePropsStream)
                PosRecord posRecord = new PosRecord(false);
				// With text, the FontX may carry rich-text runs over the whole text length, and
				// the title text follows as a SeriesTextRecord. The else branch writes the same
				// records without runs or text.
				posRecord.SetTitle(title, this.SaveOptions.SaveFormat);
                posRecord.WriteRecord(stream);
				WriteFontX(title.GetDisplayFont(), title.FontIndex, title.InnerText.Length, title.CharsList);
                ALRecord alRecord = new ALRecord();
                // The AL record is told whether the source formula yields a constant.
                Object formula_cons = title.BinarySource == null ? null : FormulaHelper1.GetConstantFormula(sheets,title.BinarySource, -1);
                alRecord.SetALInfo(title.BinarySource, formula_cons != null);
                alRecord.WriteRecord(stream);

                SeriesTextRecord str = new SeriesTextRecord(title.InnerText);
                str.WriteRecord(stream);
            }
            else
            {

                PosRecord posRecord = new PosRecord(false);
				posRecord.SetTitle(title, this.SaveOptions.SaveFormat);
				posRecord.WriteRecord(stream);
				WriteFontX(title.GetDisplayFont(), title.FontIndex, 0, null); 
                ALRecord alRecord = new ALRecord();
                Object formula_cons = title.BinarySource == null ? null : FormulaHelper1.GetConstantFormula(sheets, title.BinarySource, -1);
                alRecord.SetALInfo(title.BinarySource, formula_cons != null);
                alRecord.WriteRecord(stream);
            }

            bool hasFrame = false;
            if (!title.IsDeleted && (title.HasFrame || title.ShapePropsStream != null))
            {
                // A 24-byte shape-property stream whose int at offset 20 is zero is discarded, so
                // the frame is written without it.
                if (title.ShapePropsStream != null && title.ShapePropsStream.Length == 24 && BitConverter.ToInt32(title.ShapePropsStream, 20) == 0)
                {
                    title.ShapePropsStream = null;
                }
                hasFrame = WriteFrameRecords(title, false);
            }

            ObjectLinkRecord olr = new ObjectLinkRecord();
            
            olr.SetTitle(1);
            olr.WriteRecord(stream);
            // A shape block wraps the layout, text-property, rich-text and multi-level records.
            // WriteFrameRecords for a title already opens block 2 and leaves it open, so it is
            // opened here only when no frame did; it is closed below in both cases.
            bool hasShapeBlock = (title.CrtLayout12  != null || title.TextPropsStream != null || title.RichTextStream != null ) || hasFrame;
            if (hasShapeBlock && !hasFrame)
            {
                Record0852 r0852 = new Record0852();
                r0852.Set(2, 0, 0, 0);
                r0852.WriteRecord(stream);
            }
            if (title.CrtLayout12 != null)
            {

                int propLen = title.CrtLayout12.Length;
                byte[] buffer = new byte[propLen + 4];
                buffer[0] = 0x9d;
                buffer[1] = 0x08;
                Array.Copy(BitConverter.GetBytes(propLen), 0, buffer, 2, 2);
                Array.Copy(title.CrtLayout12, 0, buffer, 4, propLen);
                stream.WriteData(buffer);
            }
			// The text-property stream is written only when a display font also exists.
			Font font0 = title.GetDisplayFont();
			if (title.TextPropsStream != null && font0 != null)
			{
				MsoCrc32 crc32 = new MsoCrc32();
				crc32.Update(CreateTextPropStream(font0, textStyles[0], textStyles[1], textStyles[2], textStyles[3], textStyles[4]));
				int propLen = title.TextPropsStream.Length;
                byte[] buffer = new byte[propLen + 4];
                buffer[0] = 0xa5;
                buffer[1] = 0x08;
                Array.Copy(BitConverter.GetBytes(propLen), 0, buffer, 2, 2);
                Array.Copy(title.TextPropsStream, 0, buffer, 4, propLen);
                stream.WriteData(buffer);
			}
            if (title.RichTextStream != null)
            {
                int propLen = title.RichTextStream.Length;
                byte[] buffer = new byte[propLen + 4];
                buffer[0] = 0xa6;
                buffer[1] = 0x08;
                Array.Copy(BitConverter.GetBytes(propLen), 0, buffer, 2, 2);
                Array.Copy(title.RichTextStream, 0, buffer, 4, propLen);
                stream.WriteData(buffer);
            }

            if (title.CrtMlFrt != null)
            {
                int mlfrtLength = title.CrtMlFrt.Length;
                byte[] bts = new byte[mlfrtLength + 4];
                bts[0] = 0x9e;
                bts[1] = 0x08;
                Array.Copy(BitConverter.GetBytes(mlfrtLength), 0, bts, 2, 2);
                Array.Copy(title.CrtMlFrt, 0, bts, 4, mlfrtLength);
                stream.WriteData(bts);
            }
            // Closes block 2, whether it was opened here or by WriteFrameRecords.
            if (hasShapeBlock)
            {
                Record0853 r0852 = new Record0853();
                r0852.Set(2, 0, 0, 0);
                r0852.WriteRecord(stream);
            }
            stream.WriteInt(0x1034);
        }
        /// <summary>
        /// 写, RichText格式
        /// </summary>
        void WriteRichText(int textLength, int fontIndex, ArrayList charsList)
        {
            // Writes the runs record whatever SetTextFormatting returns.
            ALRunsRecord arr = new ALRunsRecord();
            arr.SetTextFormatting(textLength, fontIndex, charsList);
            
            arr.WriteRecord(stream);
        }
        /// <summary>
        /// 写chart头
        /// </summary>
        void WriteChart()
        {
            // The chart record is built from the current chart.
            ChartRecord chartRecord = new ChartRecord(chart);
            chartRecord.WriteRecord(stream);

        }

        /// <summary>
        /// 写SCL
        /// </summary>
		void WriteSCL()
		{

			// For non-chart sheets, a fixed record with two 16-bit values of 1 is written; chart
			// sheets use the sheet's Zoom.
			if (sheets[sheetIndex].Type != SheetType.Chart)
			{
				stream.WriteShort(0xa0);
				stream.WriteShort(0x04);
				stream.WriteInt((1 << 16) | (1));
			}
			else
			{
				SCLRecord sclr = new SCLRecord(sheets[sheetIndex].Zoom);
				sclr.WriteRecord(stream);
			}

		}
		void WritePlotGrowth()
		{
			
			// Builds 12 bytes: a 4-byte header with length 8, then X and Y as 16.16 fixed point,
			// with the fraction in the low two bytes and the integer part in the high two. For
			// PlotGrowthX 1.5, the fraction bytes hold 0x8000 and the integer bytes hold 1; whole
			// numbers leave the fraction at zero.
			byte[] pg = new byte[12];
			pg[0] = 0x64;
			pg[1] = 0x10;
			pg[2] = 0x08;
			int offset = 4;
			double px = 0;
			px = chart.PlotGrowthX;
			if (px != (int)px)
			{
				Array.Copy(BitConverter.GetBytes((ushort)((px - (int)px) * 0x10000)), 0, pg, offset, 2);
			}
			Array.Copy(BitConverter.GetBytes((ushort)(px)), 0, pg, offset + 2, 2);

			offset += 4;
			px = chart.PlotGrowthY;
			if (px != (int)px)
			{
				Array.Copy(BitConverter.GetBytes((ushort)((px - (int)px) * 0x10000)), 0, pg, offset, 2);
			}
			Array.Copy(BitConverter.GetBytes((ushort)(px)), 0, pg, offset + 2, 2);
			offset += 4;
			stream.WriteData(pg);
		}

		/// <summary>
		/// The chart area always uses frame type 2. Other frames use 3 when auto-sized, whether or
		/// not they are also auto-positioned, and 2 otherwise. A begin marker, line and area
		/// formats, an optional shape-properties block and the end marker follow the frame record.
		/// Returns true only when the shape-properties stream was written.
		/// </summary>
		bool WriteFrameRecords( ChartFrame chartFrame,bool isChartArea)
		{
			bool hasFill = false;
			FrameRecord fr;
			if (isChartArea)
				fr = new FrameRecord(2);
			else
			{
				if (chartFrame.IsAutoSize && chartFrame.IsAutoPos)
					fr = new FrameRecord(3);
				else if (chartFrame.IsAutoPos)
					fr = new FrameRecord(2);
				else if (chartFrame.IsAutoSize)
				{
					fr = new FrameRecord(3);
				}
				else
				{
					fr = new FrameRecord(2);
				}
			}
			fr.SetFrame(chartFrame);
			
			fr.WriteRecord(stream);
			
			stream.WriteInt(0x1033);
			LineFormatRecord lr = new LineFormatRecord(sheets.Palette);

			lr.SetLine(chartFrame.Border, false);
			
			lr.WriteRecord(stream);
			

			WriteAreaFormat(chartFrame.Area);
			
			if (chartFrame.ShapePropsStream != null)
			{
                // Only the chart area sets the flag. The block 13 it opens stays open until
                // WriteChartRecords closes it at the end of the chart body, while other frames
                // leave block 2 open for WriteChartTitle to close.
                StartWorksheetBlock |= isChartArea;
				if (isChartArea)
				{
					Record0852 r0852 = new Record0852();
					r0852.Set(13, 0, 0, 0);
					r0852.WriteRecord(stream);
					Record0852 r0852Props = new Record0852();
					r0852Props.Set(7, 2, 0, 0);
					r0852Props.WriteRecord(stream);
				}
				else
				{
					Record0852 r0852 = new Record0852();
					r0852.Set(2, 0, 0, 0);
					r0852.WriteRecord(stream);
					Record0852 r0852Props = new Record0852();
					r0852Props.Set(7, 0, 0, 0);
					r0852Props.WriteRecord(stream);
				}
				ShapePropsStreamRecord r0867 = new ShapePropsStreamRecord();
				r0867.SetShapePropsStream(chartFrame.ShapePropsStream);
				r0867.WriteRecord(stream);

				// Only block 7 is closed here.
				Record0853 r0853 = new Record0853();
				r0853.Set(7, 0, 0, 0);
				r0853.WriteRecord(stream);
				hasFill = true;
			}
			//EndFrameRecord
			stream.WriteInt(0x1034);
			return hasFill;
		}
		/// <summary>
		/// A null area writes nothing. A fill effect writes a gel frame from the fill format and
		/// stops. Otherwise a solid gel frame follows only when the area record reports HasGelFrame
		/// after being written.
		/// </summary>
		void WriteAreaFormat( Aspose.Cells.Drawing.Area area)
		{
			if (area == null)
			{
				return;
			}
			AreaFormatRecord afr = new AreaFormatRecord(sheets.Palette);
			afr.Area = area;
			afr.WriteRecord(stream);

			if (area.HasFillEffect)
			{
				GelFrameRecord gfr = new GelFrameRecord();

				gfr.SetGelFrame(area.FillFormat);
				gfr.WriteRecord(stream);
				return;
			}
			if (afr.HasGelFrame)
			{
				GelFrameRecord gfr = new GelFrameRecord();
				gfr.SetSolid(area);
				gfr.WriteRecord(stream);
			}
		}
        
		/// <param name="id">2:图表区,3:图例</param>
		void WriteDefaultTextRecords(short id)
		{
			// Text block layout: DefaultText id, a text record from the chart area, begin marker,
			// Pos, FontX, a fixed record with an 8-byte body, optional text properties for id 2,
			// and the end marker.
			WriteDefaultText(id);
			TextRecord textRecord = new TextRecord();
			textRecord.SetChartFrame(chart.ChartArea);
			textRecord.WriteRecord(stream);
			stream.WriteInt(0x1033);
			PosRecord posRecord = new PosRecord(false);
			posRecord.WriteRecord(stream);
			if (chart.ChartArea.AutoScaleFont)
			{
				// With auto-scaled fonts, the index is chosen by id: 2 takes FontIndex, 3 takes
				// FontIndex3, and any other id leaves 0. Passing a null font makes WriteFontX use
				// that index.
				int fontIndex = 0;
				ChartArea area = chart.ChartArea;
				switch(id)
				{
					case 2:
						fontIndex = area.FontIndex;
						break;
					case 3:
						fontIndex = area.FontIndex3;
						break;
				}
				WriteFontX(null,fontIndex, 0, null);
			}
			else
			{
				WriteFontX(chart.ChartArea.GetDisplayFont(), chart.ChartArea.FontIndex,0, null);
			}
			
			stream.WriteShort(0x1051);
			stream.WriteShort(0x08);
			stream.WriteShort(0x0100);
			stream.WriteInt(0x00);
			stream.WriteShort(0x0000);
            // Only the id 2 block carries the chart-area text properties, wrapped in a Record0852
            // and Record0853 pair.
            if (id == 2 && chart.ChartArea.TextPropsStream != null)
            {
                Record0852 r852 = new Record0852();
                r852.SetTextProps();
                r852.WriteRecord(stream);

                TextPropsStream tps = new TextPropsStream();
                tps.Set(chart.ChartArea.TextPropsStream);
                tps.WriteRecord(stream);

                Record0853 r853 = new Record0853();
                r853.Set(2, 0, 0, 0);
                r853.WriteRecord(stream);
            }
			stream.WriteInt(0x1034);
		}

		void WriteDefaultText(short id)
		{
			// Record 0x1024 with a 2-byte body holding id.
			stream.WriteShort(0x1024);
			stream.WriteShort(0x02);
			stream.WriteShort(id);
		}

		static void CheckChart(Chart chart0)
		{
		}
    }
}
