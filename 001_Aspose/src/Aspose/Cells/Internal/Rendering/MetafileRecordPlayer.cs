/*
 * Replays the records of a metafile held in the context. Each record's data is appended to one
 * memory stream and read back through a MetafileRecordReader, and a switch sends the record to a
 * handler by its type. Mapping records change the DC window or the context viewport and then
 * rebuild the page-to-device transform. Object records fill or empty the context's GDI object
 * table, and attribute records set DC state. Drawing, text and bitmap records are decoded into
 * calls on the MetafileRecordHandler. Escape comment records that carry an enhanced metafile are
 * gathered across records until the last chunk arrives, and the result is exposed through
 * EscapedMetaFileData.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;

namespace Aspose.Cells.Internal.Rendering
{
    class MetafileRecordPlayer
    {
        /// <summary>
        /// Holds the DC, viewport, current position and GDI object table that the record handlers
        /// read and change.
        /// </summary>
        private readonly MetafileContext mContext;
        /// <summary>
        /// Play creates this stream anew and closes it at the end of the call. Every record's data
        /// is appended here, so the stream grows to the total data size of all records played.
        /// </summary>
        private MemoryStream mRecordStream;
        /// <summary>
        /// Wraps mRecordStream; each handler reads its record's fields starting from where
        /// PlayRecord left the position.
        /// </summary>
        private MetafileRecordReader mRecordReader;
        private readonly MetafileRecordHandler mRenderer;
        /// <summary>
        /// Outlives single records, and Play calls, while an enhanced metafile is being gathered
        /// from escape comments; it is null when no gathering is under way.
        /// </summary>
        private MemoryStream mEscapedEnhandcedMetaFileStream;
        /// <summary>
        /// Stays null until an escape comment with zero remaining bytes completes the gathered
        /// data.
        /// </summary>
        private byte[] mEscapedMetaFileData = null;

        internal MetafileRecordPlayer(MetafileContext context, MetafileRecordHandler renderer)
        {
            this.mContext = context;
            this.mRenderer = renderer;
        }

        internal void Play()
        {
            // Passes an empty origin and size on to the handler's Initialize.
            Play(PointF.Empty, SizeF.Empty);
        }

        internal void Play(PointF origin, SizeF size)
        {
            // Only a handler that renders gets both the viewport and the window sized to the
            // metafile, giving them equal extents until records change them.
            if (mRenderer.IsRenderer)
            {
                mContext.SetViewportSize(mContext.Metafile.Size);
                DC.SetWindowSize(mContext.Metafile.Size);
            }

            mRecordStream = new MemoryStream();
            mRecordReader = new MetafileRecordReader(mRecordStream);

            // Called after that sizing and before the first record is played.
            mRenderer.Initialize(origin, size);

            for (int i = 0; i < Metafile.RecordCount; i++)
            {
                PlayRecord(Metafile.GetRecord(i));
                // Seeking to the end after each record makes the next record append after this
                // one, however many bytes the handler read. A handler that returns early or leaves
                // fields unread therefore can't shift the next record.
                mRecordStream.Seek(0, SeekOrigin.End);
            }

            mRecordStream.Close();
        }

        /// <summary>
        /// Appends the record's data, then moves the position back by its size so the reader starts
        /// at this record's first byte. Example: with 40 bytes already in the stream, a 10-byte
        /// record leaves the position at 50 after the write, and the rewind sets it to 40. A record
        /// with no data writes nothing and leaves the position at the end, so any read there throws
        /// the BinaryReader's EndOfStreamException. Types not named in the switch are skipped, and
        /// so are the palette and mapper types grouped at its end.
        /// </summary>
        private void PlayRecord(MetafileRecord record)
        {
            if (record.DataSize > 0)
            {
                mRecordStream.Write(record.Data, 0, record.DataSize);
                mRecordStream.Position -= record.DataSize;
            }

            switch (record.Type)
            {
          
                // State drawing position methods
                case GdiMetafileRecordType.WmfSaveDC:                    SaveDC();                    break;
                case GdiMetafileRecordType.WmfRestoreDC:                 RestoreDC();                 break;
                case GdiMetafileRecordType.WmfSetMapMode:                SetMapMode();                break;
                case GdiMetafileRecordType.WmfSetWindowOrg:              SetWindowOrgEx();            break;
                case GdiMetafileRecordType.WmfSetWindowExt:              SetWindowExtEx();            break;
                case GdiMetafileRecordType.WmfOffsetWindowOrg:           OffsetWindowOrgEx();         break;
                case GdiMetafileRecordType.WmfScaleWindowExt:            ScaleWindowExtEx();          break;
                case GdiMetafileRecordType.WmfSetViewportOrg:            SetViewportOrgEx();          break;
                case GdiMetafileRecordType.WmfSetViewportExt:            SetViewportExtEx();          break;
                case GdiMetafileRecordType.WmfOffsetViewportOrg:         OffsetViewportOrgEx();       break;
                case GdiMetafileRecordType.WmfScaleViewportExt:          ScaleViewportExtEx();        break;
                                                                            
                // Creating GDI objects methods                             
                case GdiMetafileRecordType.WmfCreatePenIndirect:         CreatePenIndirect();         break;
                case GdiMetafileRecordType.WmfCreateBrushIndirect:       CreateBrushIndirect();       break;
                case GdiMetafileRecordType.WmfCreateFontIndirect:        CreateFontIndirect();        break;
                case GdiMetafileRecordType.WmfCreatePatternBrush:        CreatePatternBrush();        break;
                case GdiMetafileRecordType.WmfDibCreatePatternBrush:     CreateDibPatternBrush();     break;
                case GdiMetafileRecordType.WmfCREATEPALETTE:             CreatePalette();             break;
                case GdiMetafileRecordType.WmfCREATEREGION:              CreateRegion();              break;
                                                                         
                // Selecting / Deleting GDI objects methods              
                case GdiMetafileRecordType.WmfSelectObject:              SelectObject();              break;
                case GdiMetafileRecordType.WmfDeleteObject:              DeleteObject();              break;
                                                                         
                // State attributes methods                              
                case GdiMetafileRecordType.WmfSetBkColor:                SetBkColor();                break;
                case GdiMetafileRecordType.WmfSetBkMode:                 SetBkMode();                 break;
                case GdiMetafileRecordType.WmfSetTextColor:              SetTextColor();              break;
                case GdiMetafileRecordType.WmfSetTextAlign:              SetTextAlign();              break;
                case GdiMetafileRecordType.WmfSetTextCharExtra:          SetTextCharExtra();          break;
                                                                        
                // Text methods                                         
                case GdiMetafileRecordType.WmfTextOut:                   TextOut();                   break;
                case GdiMetafileRecordType.WmfExtTextOut:                ExtTextOut();                break;
                                                                       
                // Fill mode methods                             
                case GdiMetafileRecordType.WmfSetPolyFillMode:           SetPolyFillMode();           break;
                                                                        
                // Drawing methods                                      
                case GdiMetafileRecordType.WmfSetPixel:                  SetPixel();                  break;
                case GdiMetafileRecordType.WmfMoveTo:                    MoveTo();                    break;
                case GdiMetafileRecordType.WmfLineTo:                    LineTo();                    break;
                case GdiMetafileRecordType.WmfRectangle:                 Rectangle();                 break;
                case GdiMetafileRecordType.WmfPolyline:                  Polyline();                  break;
                case GdiMetafileRecordType.WmfPolygon:                   Polygon();                   break;
                case GdiMetafileRecordType.WmfPolyPolygon:               PolyPolygon();               break;
                case GdiMetafileRecordType.WmfArc:                       Arc();                       break;
                case GdiMetafileRecordType.WmfEllipse:                   Ellipse();                   break;
                case GdiMetafileRecordType.WmfPie:                       Pie();                       break;
                case GdiMetafileRecordType.WmfChord:                     Chord();                     break;
                case GdiMetafileRecordType.WmfRoundRect:                 RoundRect();                 break;
                                                                         
                // Bitmap methods                                        
                case GdiMetafileRecordType.WmfStretchDib:                StretchDib();                break;
                case GdiMetafileRecordType.WmfDibStretchBlt:             DibStretchBlt();             break;
                // Only this case passes the data size; DibBitBlt needs it to tell the bitmap form
                // from the plain one and to size the bitmap.
                case GdiMetafileRecordType.WmfDIBBITBLT:                 DibBitBlt(record.DataSize);  break;
                                                                         
                // Escape method                                         
                case GdiMetafileRecordType.WmfEscape:                    Escape();                    break;
                                                                         
                // Reserved method                                       
                case GdiMetafileRecordType.WmfSETROP2:                   SetRop2();                   break;
                case GdiMetafileRecordType.WmfRealizePalette:
                case GdiMetafileRecordType.WmfSetPalEntries:
                case GdiMetafileRecordType.WmfSetStretchBltMode:
                case GdiMetafileRecordType.WmfResizePalette:
                case GdiMetafileRecordType.WmfSetMapperFlags:
                case GdiMetafileRecordType.WmfSelectPalette:
                case GdiMetafileRecordType.WmfAnimatePalette:
                    break;
            }
        }

        #region State drawing position methods

        private void SaveDC()
        {
            mContext.PushDC();
        }

        private void RestoreDC()
        {
            mContext.PopDC();
        }

        private void SetMapMode()
        {
            // Each mapping handler in this region calls InitPageToDeviceTransform right after its
            // change, so the next drawing record is mapped with the new values.
            DC.MapMode = (GdiMapMode)mRecordReader.ReadInt16();
            DC.InitPageToDeviceTransform();
        }

        private void SetWindowOrgEx()
        {
            DC.SetWindowLocation(mRecordReader.ReadPoint());
            DC.InitPageToDeviceTransform();
        }

        private void SetWindowExtEx()
        {
            DC.SetWindowSize(mRecordReader.ReadSize());
            DC.InitPageToDeviceTransform();
        }

        private void OffsetWindowOrgEx()
        {
            // The offset is added to the current window origin. Example: origin (10, 20) and
            // offset (5, -5) give (15, 15).
            PointF oldLocation = DC.WindowRect.Location;
            PointF offset = mRecordReader.ReadPoint();
            DC.SetWindowLocation(new PointF(oldLocation.X + offset.X, oldLocation.Y + offset.Y));
            DC.InitPageToDeviceTransform();
        }

        private void ScaleWindowExtEx()
        {
            DC.SetWindowSize(ReadAndScaleSize(DC.WindowRect.Size));
            DC.InitPageToDeviceTransform();
        }

        private void SetViewportOrgEx()
        {
            mContext.SetViewportLocation(mRecordReader.ReadPoint());
            DC.InitPageToDeviceTransform();
        }

        private void SetViewportExtEx()
        {
            mContext.SetViewportSize(mRecordReader.ReadSize());
            DC.InitPageToDeviceTransform();
        }

        private void OffsetViewportOrgEx()
        {
            // The viewport origin comes from the context, not the DC, unlike the window origin in
            // OffsetWindowOrgEx.
            PointF oldLocation = ViewportRect.Location;
            PointF offset = mRecordReader.ReadPoint();
            mContext.SetViewportLocation(new PointF(oldLocation.X + offset.X, oldLocation.Y + offset.Y));
            DC.InitPageToDeviceTransform();
        }

        /// <summary>
        /// Reads four 16-bit values and scales the old size by two ratios: width by y2/x2 and
        /// height by y1/x1, in float arithmetic. Example: width 100 with y2 = 3 and x2 = 2 becomes
        /// 150. A zero x1 or x2 throws InvalidData before any division. A zero y1 or y2 is accepted
        /// and collapses that side to 0.
        /// </summary>
        private SizeF ReadAndScaleSize(SizeF oldSize)
        {
            int x1 = mRecordReader.ReadInt16();
            int y1 = mRecordReader.ReadInt16();
            int x2 = mRecordReader.ReadInt16();
            int y2 = mRecordReader.ReadInt16();
            if (x1 == 0 || x2 == 0) throw PalInternal.BuildCellsException(ExceptionType.InvalidData, "Invalid scale values.");
            return new SizeF(oldSize.Width * y2 / x2, oldSize.Height * y1 / x1);
        }

        private void ScaleViewportExtEx()
        {
            mContext.SetViewportSize(ReadAndScaleSize(ViewportRect.Size));
            DC.InitPageToDeviceTransform();
        }

        #endregion

        #region Creating GDI objects methods

        /// <summary>
        /// Reads none of the record's data and adds a LogPen in its place, so the object table
        /// still gains one entry for this record.
        /// </summary>
        private void CreatePalette()
        {
            var gdiObject = new LogPen();
            AddObject(gdiObject);
        }

        /// <summary>
        /// Same as CreatePalette: a LogPen entry is added and the record's data is left unread.
        /// </summary>
        private void CreateRegion()
        {
            var gdiObject = new LogPen();
            AddObject(gdiObject);
        }

        /// <summary>
        /// Each create handler decodes its object from the record and appends it to the context's
        /// table. SelectObject and DeleteObject later refer to it by the 16-bit number in their own
        /// records.
        /// </summary>
        private void CreatePenIndirect()
        {
            var gdiObject = new LogPen();
            gdiObject.ReadWmf(mRecordReader);
            AddObject(gdiObject);
        }

        private void CreateBrushIndirect()
        {
            var gdiObject = new LogBrush();
            gdiObject.ReadWmf(mRecordReader);
            AddObject(gdiObject);
        }

        private void CreateFontIndirect()
        {
            var gdiObject = new LogFont();
            gdiObject.ReadWmf(mRecordReader);
            AddObject(gdiObject);
        }

        private void CreatePatternBrush()
        {
            var gdiObject = new LogBrush();
            gdiObject.ReadWmfPatternBrushFromBitmap(mRecordReader);
            AddObject(gdiObject);
        }

        private void CreateDibPatternBrush()
        {
            mRecordReader.ReadUInt32(); // ColorUsage (obsolete and always reserved)
            var gdiObject = new LogBrush();
            gdiObject.ReadWmfPatternBrushFromDib(mRecordReader);
            AddObject(gdiObject);
        }

        #endregion

        #region Selecting / Deleting GDI objects methods

        private void SelectObject()
        {
            // The 16-bit number is widened to uint, and the DC resolves it against the context's
            // object table.
            uint index = (uint)mRecordReader.ReadUInt16();
            DC.SelectObject(index);
        }

        private void DeleteObject()
        {
            uint handle = (uint)mRecordReader.ReadUInt16();
            DeleteObject(handle);
        }

        #endregion

        #region State attributes methods

        private void SetBkColor()
        {
            DC.BackgroundColor = mRecordReader.ReadColor();
        }

        private void SetBkMode()
        {
            DC.BackgroundMode = (GdiBackgroundMode)mRecordReader.ReadUInt16();
        }

        private void SetPolyFillMode()
        {
            DC.FillMode = (GdiFillMode)mRecordReader.ReadUInt16();
        }

        private void SetTextColor()
        {
            DC.TextColor = mRecordReader.ReadColor();
        }

        private void SetTextAlign()
        {
            DC.TextAlign = (GdiTextAlign)mRecordReader.ReadUInt16();
        }

        private void SetTextCharExtra()
        {
            int extra = mRecordReader.ReadInt16(); // Spacing between characters
            DC.CharacterExtra = extra;
        }

        #endregion

        #region Text methods

        private void TextOut()
        {
            int length = mRecordReader.ReadUInt16();
            if (length == 0) return;

            // The bytes are decoded with the encoding of the DC's current font, so a font selected
            // earlier decides how the text reads.
            string text = mRecordReader.ReadString(length, DC.LogFont.Encoding);
            // The record stores the point after the string, padded to an even byte count. Example:
            // a count of 5 reads five string bytes, one pad byte, then y and x. A zero count
            // returns before the point is read; this is harmless because Play seeks to the end
            // after each record.
            if (length % 2 > 0) mRecordReader.ReadByte();

            PointF point = mRecordReader.ReadPoint();
            mRenderer.TextOut(point, text);
        }

        private void ExtTextOut()
        {
            // Unlike TextOut, this record stores the point first, then the length, then an options
            // word ahead of the string.
            PointF point = mRecordReader.ReadPoint();
            int length = mRecordReader.ReadUInt16();
            if (length == 0) return;

            int options = mRecordReader.ReadInt16();

            // A non-zero options word means a rectangle follows. It is read only to step past it
            // and is not passed on.
            if (options != 0)
                mRecordReader.ReadRectangle();

            string text = mRecordReader.ReadString(length, DC.LogFont.Encoding);
            // Bytes after the string are not read; the seek in Play skips them.
            mRenderer.TextOut(point, text);
        }

        #endregion

        #region Drawing methods

        private void SetPixel()
        {
            Color colorRef = mRecordReader.ReadColor();
            PointF point = mRecordReader.ReadPoint();
            mRenderer.SetPixel(point, colorRef);
        }

        private void MoveTo()
        {
            // Only moves the context's current position and draws nothing.
            mContext.CurrentPosition = mRecordReader.ReadPoint();
        }

        private void LineTo()
        {
            PointF destination = mRecordReader.ReadPoint();
            // The renderer is called before CurrentPosition moves, so during the call the context
            // still holds the line's start. Afterwards the destination becomes the start for the
            // next LineTo.
            mRenderer.LineTo(destination);
            mContext.CurrentPosition = destination;
        }

        private void Rectangle()
        {
            mRenderer.Rectangle(mRecordReader.ReadRectangle());
        }

        private void Polyline()
        {
            mRenderer.Polyline(mRecordReader.ReadPointArray());
        }

        private void Polygon()
        {
            mRenderer.Polygon(mRecordReader.ReadPointArray());
        }

        private void PolyPolygon() {
        
            // The reader returns one point array per polygon, built from a count, the per-polygon
            // point counts and then all the points.
            mRenderer.PolyPolygon(mRecordReader.ReadPointArray2());
        }

        private void Arc()
        {
            // The two points are read before the bounding rectangle; Pie and Chord read the same
            // layout.
            PointF startPoint = mRecordReader.ReadPoint();
            PointF endPoint = mRecordReader.ReadPoint();
            RectangleF rect = mRecordReader.ReadRectangle();
            mRenderer.Arc(rect, startPoint, endPoint);
        }

        private void Ellipse()
        {
            mRenderer.Ellipse(mRecordReader.ReadRectangle());
        }

        private void Pie()
        {
            PointF startPoint = mRecordReader.ReadPoint();
            PointF endPoint = mRecordReader.ReadPoint();
            RectangleF rect = mRecordReader.ReadRectangle();
            mRenderer.Pie(rect, startPoint, endPoint);
        }

        private void Chord()
        {
            PointF startPoint = mRecordReader.ReadPoint();
            PointF endPoint = mRecordReader.ReadPoint();
            RectangleF bounds = mRecordReader.ReadRectangle();
            mRenderer.Chord(bounds, startPoint, endPoint);
        }

        private void RoundRect()
        {
            // The corner size comes first in the record, then the bounds, while the renderer takes
            // them in the opposite order.
            SizeF size = mRecordReader.ReadSize();
            RectangleF bounds = mRecordReader.ReadRectangle();

            mRenderer.RoundRect(bounds,size);
        }

        #endregion

        #region Bitmap methods

        private void StretchDib()
        {
            // StretchDib skips three 16-bit fields, one more than DibStretchBlt, before both share
            // StretchDibBits.
            mRecordReader.ReadUInt16(); // Raster Operation
            mRecordReader.ReadUInt16(); // Raster Operation
            mRecordReader.ReadUInt16(); // Usage

            StretchDibBits();
        }

        private void DibStretchBlt()
        {
            mRecordReader.ReadUInt16(); // Raster Operation
            mRecordReader.ReadUInt16(); // Raster Operation
            StretchDibBits();
        }

        private void StretchDibBits()
        {
            // The destination is read before the source, each as height, width, y, x.
            RectangleF destRect = mRecordReader.ReadRectangleHWYX();
            RectangleF srcRect = mRecordReader.ReadRectangleHWYX();

            // The record being played is the last data in the stream, so everything from the
            // position to the end is this record's bitmap. An empty remainder draws nothing.
            int dibSize = (int)(mRecordReader.BaseStream.Length - mRecordReader.BaseStream.Position);
            if (dibSize < 1) return;

            byte[] dibBits = mRecordReader.ReadBytes(dibSize);
            // The raw DIB bytes get a header from ImageUtil.PrependBmpHeader before they go to the
            // renderer.
            byte[] bytes = ImageUtil.PrependBmpHeader(dibBits);
            mRenderer.StretchBlt(destRect, srcRect, bytes);
        }

        private void DibBitBlt(int dataSize)
        {
            // With a bitmap, the fixed fields take 16 bytes: 4 for the raster operation, 2 each
            // for dy and dx, and 8 for the source rectangle. The rest of dataSize is the DIB, so a
            // 56-byte record leaves 40 DIB bytes.
            if (RecordContainsBitmap(dataSize, GdiMetafileRecordType.WmfDIBBITBLT))
            {
                mRecordReader.ReadInt32(); // Raster operation
                float dy = mRecordReader.ReadUInt16();
                float dx = mRecordReader.ReadUInt16();
                RectangleF srcRect = mRecordReader.ReadRectangleHWYX();
                // The destination is placed at (dx, dy) with the source's width and height, so the
                // bitmap is copied without stretching.
                RectangleF destRect = new RectangleF(dx, dy, srcRect.Width, srcRect.Height);

                int dibSize = dataSize - 16;
                if (dibSize > 0)
                {
                    byte[] dibBits = mRecordReader.ReadBytes(dibSize);
                    byte[] bytes = ImageUtil.PrependBmpHeader(dibBits);
                    mRenderer.StretchBlt(destRect, srcRect, bytes);
                }
            }
            else
            {
                // Without a bitmap, only PatCopy draws, by filling the destination rectangle with
                // the current brush state. Any other raster operation is read and ignored.
                var rasterOperation = (GdiTernaryRasterOperation)mRecordReader.ReadInt32();
                mRecordReader.ReadUInt16(); // Reserved
                mRecordReader.ReadUInt16(); // Source y location
                mRecordReader.ReadUInt16(); // Source x location
                RectangleF destRect = mRecordReader.ReadRectangleHWYX();

                switch (rasterOperation)
                {
                    case GdiTernaryRasterOperation.PatCopy:
                        mRenderer.FillRectangle(destRect);
                        break;
                }
            }
        }
        
        #endregion

        #region Escape method

        /// <summary>
        /// Gathers an enhanced metafile carried in MFCOMMENT escapes, possibly split over several
        /// records. Any other escape function, a byte count under 34, or a wrong signature or
        /// comment type returns false and leaves the buffer untouched. The 34 is the size of the
        /// fixed header read below: two 4-byte identifiers, a 4-byte version, a 2-byte checksum and
        /// five more 4-byte fields.
        /// </summary>
        private bool Escape()
        {
            bool isOver = false;
            ushort escapeFunction = mRecordReader.ReadUInt16();
            if (escapeFunction != 0x000F) // MFCOMMENT
                return isOver;

            ushort byteCount = mRecordReader.ReadUInt16();
            if (byteCount < 2 * 17)
                return isOver;

            uint signature = mRecordReader.ReadUInt32(); // Comment identifier (0x43464D57)
            uint comment = mRecordReader.ReadUInt32(); // Enhanced metafile comment type (0x00000001)
            if (signature != 0x43464D57 || comment != 0x00000001)
                return isOver;

            uint nVersion = mRecordReader.ReadUInt32();
            ushort checkSum = mRecordReader.ReadUInt16(); // Not verified.
            uint fFlags = mRecordReader.ReadUInt32();
            uint commentRecordCount = mRecordReader.ReadUInt32();
            uint cbData = mRecordReader.ReadUInt32();
            uint cbRemainingData = mRecordReader.ReadUInt32();
            uint enhancedMetafileDataSize = mRecordReader.ReadUInt32();
            // A zero total size returns before any buffer is created.
            if (enhancedMetafileDataSize == 0)
            {
                return isOver;
            }

            if (mEscapedEnhandcedMetaFileStream == null)
            {
                mEscapedEnhandcedMetaFileStream = new MemoryStream();
            }

            // The chunk length is the smallest of cbData, the bytes left in this record and the
            // bytes still missing from the total, and never below 0. Example: total 100, 80
            // already gathered, cbData 50 and 50 bytes left in the record give available = min(50,
            // 20) = 20 and count = 20.
            long available = Math.Min(
                mRecordReader.BaseStream.Length - mRecordReader.BaseStream.Position,
                (long)enhancedMetafileDataSize - mEscapedEnhandcedMetaFileStream.Length);
            int count = (int)Math.Max(0L, Math.Min((long)cbData, available));

            byte[] bytes = mRecordReader.ReadBytes(count);
            mEscapedEnhandcedMetaFileStream.Write(bytes, 0, bytes.Length);

            // Zero remaining bytes ends the gathering. The buffer's bytes become
            // EscapedMetaFileData and the buffer is dropped, so a later escape starts a new buffer
            // and a later completion replaces the data.
            if (cbRemainingData == 0)
            {
                isOver = true;
                mEscapedMetaFileData = mEscapedEnhandcedMetaFileStream.ToArray();
                mEscapedEnhandcedMetaFileStream.Dispose();
                mEscapedEnhandcedMetaFileStream = null;
            }

            return isOver;
        }

        #endregion

        #region Reserved methods

        private void SetRop2()
        {
            DC.BinaryRasterOperation = (GdiBinaryRasterOperation)mRecordReader.ReadUInt16();
        }

        #endregion

        #region Helper methods

        private void AddObject(IGdiObject gdiObject)
        {
            mContext.GdiObjects.Add(gdiObject);
        }

        private void DeleteObject(uint handle)
        {
            mContext.GdiObjects.Delete(handle);
        }

        private GdiDC DC
        {
            get { return mContext.DC; }
        }

        private EmfMetafile Metafile
        {
            get { return mContext.Metafile; }
        }

        private RectangleF ViewportRect
        {
            get { return mContext.ViewportRect; }
        }

        /// <summary>
        /// Set during Play once an escape sequence completes; null before that.
        /// </summary>
        internal byte[] EscapedMetaFileData
        {
            get { return mEscapedMetaFileData; }
        }
        #endregion
        
        /// <summary>
        /// Adds 6 to dataSize and halves it to get a size in 16-bit words, then compares it with 3
        /// plus the high byte of the record function. A difference means the record carries a
        /// bitmap. Example: for a high byte of 9 the plain size is 12 words, so dataSize 18 gives
        /// (18 + 6) / 2 = 12 and returns false, while dataSize 20 gives 13 and returns true.
        /// </summary>
        private static bool RecordContainsBitmap(int dataSize, GdiMetafileRecordType recordFunction)
        {
            return (dataSize + 6) / 2 != ((int)recordFunction >> 8) + 3;
        }
    }
}
