/*
 * Builds a bitmap image in memory from raster rows delivered in several compressed forms, and
 * moves a target shape along as rows are written. SetPosition starts a raster: it resets the
 * counters, derives the scale, pixel size and row width, and writes the ParamSet header to a fresh
 * MemoryStream, counting those bytes in BytesWritten. EncodeRows passes each block to the decoder
 * for its compression kind, or writes blank or repeated rows itself. Plane rows can wait in
 * PendingRows until a flush. Finish flushes any leftover planes and, when flipping, rebuilds the
 * stream with the rows in reverse order and each row padded to four bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
internal class RasterEncoder2 : IStreamState {
	protected internal IShape Target;
	protected internal float Scale;
	protected internal float Density;
	protected internal int RowBytes;
	/// <summary>
	/// True when SetPosition derived PixelColumns from the target's horizontal offset; FlipRows
	/// then narrows the width to MaxRowBytes.
	/// </summary>
	protected internal bool SizeFromDevice;
	/// <summary>
	/// Widest row reported through UpdateMaxRowBytes since the last SetPosition.
	/// </summary>
	protected internal int MaxRowBytes;
	protected internal CompressionKind Compression;
	/// <summary>
	/// Counts header bytes as well as row bytes; row counts subtract ParamSet.GetColorCount() from
	/// it first.
	/// </summary>
	protected internal int BytesWritten;
	protected internal int DataFormat;
	protected internal int Resolution = 75;
	/// <summary>
	/// -1 means unset, so SetPosition derives it and ComputeScale treats it as unknown; PixelRows
	/// uses the same marker.
	/// </summary>
	protected internal int PixelColumns = -1;
	protected internal int PixelRows = -1;
	protected internal System.Drawing.PointF OriginPoint;
	/// <summary>
	/// -1 means no destination size was given; DestHeight uses the same marker.
	/// </summary>
	protected internal float DestWidth = -1f;
	protected internal float DestHeight = -1f;
	protected internal byte[] RowData;
	/// <summary>
	/// SetPresentation accepts only 0 and 3; with 3, ApplyOrientation turns landscape pages to 270.
	/// </summary>
	protected internal int Presentation = 3;
	protected internal int Rotation;
	protected internal byte[] Output;
	internal BinaryWriterWrapper OutputWriter;
	protected internal DataFormat FormatInfo;
	internal BitmapFile ParamSet;
	internal bool AutoSize = true;
	internal ColorState2 ColorState;
	/// <summary>
	/// Rows queued by SetTag until a flushing EncodeRows call or Finish writes them.
	/// </summary>
	private List<PendingRow> PendingRows;
	public RasterEncoder2(IShape target) {
		Initialize();
		Target = target;
	}
	/// <summary>
	/// Scale and Density both start from the default Resolution of 75; SetStatus later updates
	/// Scale only.
	/// </summary>
	private void Initialize() {
		float scale = PageGeometry.SeventyTwoOverCount(Resolution);
		Scale = scale;
		Density = scale;
		Compression = CompressionKind.UNENCODED;
		ColorState = new ColorState2(1);
		PendingRows = new List<PendingRow>();
	}
	public virtual IShape GetTarget() {
		return Target;
	}
	public virtual void SetTarget(IShape target) {
		Target = target;
	}
	public virtual int GetStatus() {
		return Resolution;
	}
	public virtual void SetStatus(int resolution) {
		Resolution = resolution;
		Scale = PageGeometry.SeventyTwoOverCount(resolution);
	}
	public virtual int GetHeight() {
		return PixelColumns;
	}
	public virtual void SetHeight(int columns) {
		PixelColumns = columns;
	}
	public virtual int GetRowBytes() {
		return RowBytes;
	}
	/// <summary>
	/// Uses the same rounding as ComputeRowBytes. With 24 bits per pixel and 10 columns, RowBytes
	/// is 30 and 30 * 8 / 24 = 10, so no byte is added and the column count stays 10.
	/// </summary>
	public virtual void RecalcRowBytes(int value) {
		int bitsPerPixel = 1;
		// Plane-indexed data stores one bit per pixel in each plane, so a row is measured at 1 bit
		// whatever the depth.
		if (!ResolveColorType().Equals(ColorType2.IndexedByPlane)) {
			bitsPerPixel = GetBitsPerPixel();
		}
		RowBytes = bitsPerPixel * PixelColumns / 8;
		if (RowBytes * 8 / bitsPerPixel < PixelColumns) {
			RowBytes += 1;
		}
		PixelColumns = RowBytes * 8 / bitsPerPixel;
	}
	public virtual int GetWidth() {
		return PixelRows;
	}
	/// <summary>
	/// Clamps the rows so the raster ends at the page bottom, using the target's size point as the
	/// origin when OriginPoint is empty. With Scale 1, origin Y 92 and page height 792, a request
	/// for 1000 rows becomes 700.
	/// </summary>
	public virtual void SetWidth(int rows) {
		PixelRows = rows;
		System.Drawing.PointF origin = OriginPoint;
		if (origin.IsEmpty) {
			origin = Target.GetSize();
		}
		if (rows * Scale > Target.GetPath().GetPageHeight() - origin.Y) {
			rows = (int)((Target.GetPath().GetPageHeight() - origin.Y) / Scale);
			PixelRows = rows;
		}
	}
	public virtual float GetScaleX() {
		return DestWidth;
	}
	public virtual void SetScaleX(float width) {
		DestWidth = width;
	}
	public virtual float GetScaleY() {
		return DestHeight;
	}
	public virtual void SetScaleY(float height) {
		DestHeight = height;
	}
	public virtual int GetRotation() {
		return Presentation;
	}
	public virtual void SetPresentation(int presentation) {
		// Any other value is ignored and the previous presentation is kept.
		if (presentation == 0 || presentation == 3) {
			Presentation = presentation;
		}
	}
	public virtual int GetAlpha() {
		return ((int)Compression);
	}
	public virtual void SetAlpha(int compression) {
		Compression = (CompressionKind)compression;
	}
	public virtual int GetFlags() {
		return BytesWritten;
	}
	public virtual int GetMode() {
		return MaxRowBytes;
	}
	public virtual void UpdateMaxRowBytes(int rowBytes) {
		MaxRowBytes = System.Math.Max(MaxRowBytes, rowBytes);
	}
	public virtual int GetDataFormat() {
		return DataFormat;
	}
	public virtual int GetDepth() {
		return Rotation;
	}
	public virtual byte[] GetBuffer() {
		return RowData;
	}
	public virtual void SetBuffer(byte[] rowData) {
		RowData = rowData;
	}
	public virtual System.Drawing.PointF GetOffset() {
		return OriginPoint;
	}
	public virtual void SetOffset(System.Drawing.PointF origin) {
		OriginPoint = origin;
	}
	/// <summary>
	/// A field is applied only when it is above -10, so -10 or less leaves that setting alone.
	/// SetPosition runs last, so the raster starts with the new rows, columns and presentation
	/// already in place.
	/// </summary>
	public void SetClip(LayoutCode code) {
		if (code.GetFraction() > -10) {
			SetPresentation(code.GetFraction());
		}
		if (code.GetTenths() > -10) {
			SetWidth(code.GetTenths());
		}
		if (code.GetSeconds() > -10) {
			SetHeight(code.GetSeconds());
		}
		if (code.GetAlignment() > -10) {
			SetPosition(code.GetAlignment());
		}
	}
	internal virtual ColorState2 Options() {
		return ColorState;
	}
	public virtual BitmapFile GetMatrix() {
		return ParamSet;
	}
	public virtual void SetEncodeParams(BitmapFile paramSet) {
		ParamSet = paramSet;
	}
	public virtual float GetMiterLimit() {
		return Scale;
	}
	public virtual void SetMiterLimit(float scale) {
		Scale = scale;
	}
	internal virtual void Options(ColorState2 colorState) {
		ColorState = colorState;
	}
	/// <summary>
	/// Divides the row bytes written so far by the bytes in one row. With 16 columns at 1 bit per
	/// pixel a row is 2 bytes, so 10 bytes beyond GetColorCount() make 5 rows; with PixelRows 8 the
	/// result is 3.
	/// </summary>
	protected int ComputeRemainingRows() {
		int rowsWritten = (BytesWritten - ParamSet.GetColorCount()) / (GetBitsPerPixel() * PixelColumns / 8);
		return PixelRows - rowsWritten;
	}
	protected bool HasNoRoom() {
		return ComputeRemainingRows() < 1;
	}
	internal virtual BinaryWriterWrapper Writer() {
		return OutputWriter;
	}
	public virtual void WriteRow(byte[] data, int count, bool flush) {
		EncodeRows(data, 0, count, Compression, flush);
	}
	/// <summary>
	/// Returns -1 without writing once every row is filled; otherwise returns the bytes produced.
	/// </summary>
	public virtual int EncodeRows(byte[] data, int offset, int count, CompressionKind compression, bool flush) {
		if (HasNoRoom())
			return -1;
		int written = 0;
		try {
			// && binds tighter than ||, so any count of 0 takes this path, as does a count of 1
			// under a compression above UNENCODED other than PCL6_UNENCODED. The current row is
			// repeated once, after being zeroed for unencoded input, and the target moves down by
			// the rows written.
			if (count == 0 || count == 1 && compression > CompressionKind.UNENCODED && compression != CompressionKind.PCL6_UNENCODED) {
				if (count == 0 && compression == CompressionKind.UNENCODED) {
					ClearRow();
				}
				written = GetPosition();
				SetCapacity(written / RowBytes);
				// GetPosition already added these bytes to BytesWritten, so returning here keeps
				// them from being counted twice.
				return written;
			}
			switch (compression) {
				case CompressionKind.UNENCODED:
					written = BufferFiller.FillBufferRange(this, data, offset, count, OutputWriter);
					break;
				case CompressionKind.RUN_LENGTH:
					written = RunLengthCodec.Decode(this, data, offset, count, OutputWriter);
					break;
				case CompressionKind.TIFF:
					written = PackBitsDecoder.Decompress(this, data, offset, count, OutputWriter);
					break;
				case CompressionKind.DELTA_ROW:
					written = LzDecoder.Decode(this, data, offset, count, OutputWriter);
					break;
				case CompressionKind.EMPTY_ROW:
					written = GetChecksum(count);
					break;
				case CompressionKind.ADAPTIVE:
					// Zeroes the row first; input shorter than 3 bytes becomes one blank row
					// instead of being decoded.
					ClearRow();
					if (data.Length < 3) {
						written = GetChecksum(1);
					} else {
						ChunkDecoder.DecodeChunks(this, data, count, OutputWriter, flush);
					}
					break;
				case CompressionKind.DUPLICATE_ROW:
					written = DuplicateRows(count);
					break;
				case CompressionKind.PCL6_UNENCODED:
					written = Pcl6UnencodedCodec.Decode(this, data, offset, count, OutputWriter);
					break;
				case CompressionKind.PCL6_RUN_LENGTH:
					written = RleDecoder.DecodeRle(this, data, count, OutputWriter, flush);
					break;
				case CompressionKind.PCL6_DELTA_ROW:
					RowDecoder.DecodeRows(this, data, count, OutputWriter, flush);
					break;
				default:
					written = 0;
					ClearRow();
					break;
			}
			// A flush replaces written with the bytes of the flushed rows and moves the target by
			// the whole rows they make.
			if (flush && PendingRows.Count > 0) {
				written = FlushPendingRows();
				SetCapacity(written / RowBytes);
			}
			BytesWritten += written;
		} catch (System.Exception e) {
			throw new System.SystemException(e.Message, e);
		}
		return written;
	}
	public virtual int GetPosition() {
		// Writes the current row once, capped at the remaining rows, and counts it in
		// BytesWritten.
		int written = DuplicateRows(1);
		BytesWritten += written;
		return written;
	}
	/// <summary>
	/// Rotation is zeroed before ApplyOrientation so orientation does not build up across rasters.
	/// </summary>
	public virtual void SetPosition(int format) {
		DataFormat = format;
		Rotation = 0;
		ApplyOrientation();
		LabelLayout.PositionAxisLabel(this, format);
		BytesWritten = 0;
		SizeFromDevice = false;
		MaxRowBytes = 0;
		try {
			// Scale is recomputed from the destination size only for formats above 1; otherwise
			// the resolution-based Scale stays.
			if (format > 1) {
				ComputeScale();
			}
			if (PixelColumns == -1) {
				SetHeight((int)System.Math.Abs(PageGeometry.ComputeHorizontalOffset(Target, this) / Scale));
				SizeFromDevice = true;
			}
			// Needs PixelColumns already set, and may round it up to fill whole bytes.
			ComputeRowBytes();
			if (PixelRows == -1) {
				SetWidth((int)(PageGeometry.ComputeVerticalOffset(Target, this) / Scale));
			}
			// If either dimension is zero, no header is written and the previous OutputWriter and
			// ParamSet remain.
			if (PixelColumns != 0 && PixelRows != 0) {
				PrepareEncoder();
				OutputWriter = new BinaryWriterWrapper(new MemoryStream(ParamSet.GetFileSize()));
				BytesWritten += ParamSet.WriteTo(OutputWriter);
				ClearRow();
				// Capacity equals the plane count, which Finish treats as a full set.
				PendingRows = new List<PendingRow>(ParamSet.GetPlanes());
			}
		} catch (System.Exception e) {
			throw new System.SystemException(e.Message, e);
		}
	}
	/// <summary>
	/// Finishes with flipping and release, then sets compression and DataFormat back to their
	/// defaults for the next raster.
	/// </summary>
	public virtual byte[] ToArray2() {
		byte[] result = Finish(true);
		Compression = CompressionKind.UNENCODED;
		DataFormat = 0;
		return result;
	}
	public virtual byte[] Finish(bool release) {
		return Finish(true, release);
	}
	public virtual byte[] Finish(bool flip, bool release) {
		try {
			// A partial set of planes is flushed here, and the target moves by one row.
			if (PendingRows.Count > 0 && PendingRows.Count < (int)ParamSet.GetPlanes()) {
				FlushPendingRows();
				SetCapacity(1);
			}
		} catch (IOException e) {
			throw new SystemException(e.Message, e);
		}
		if (flip) {
			FlipRows(release);
		}
		if (release)
			RowData = null;
		// After FlipRows this is the flipped stream. The writer is then dropped, so a later call
		// returns the same Output without rebuilding it.
		if (OutputWriter != null) {
			Output = ((MemoryStream)OutputWriter.BaseStream).ToArray();
			OutputWriter = null;
			LabelLayout.AlignLabelAnchor(this);
			LabelLayout.PositionRotatedLabel(this);
		}
		// When the buffer is kept, PixelRows is reset so the next SetPosition derives the row
		// count again.
		if (!release) {
			PixelRows = -1;
		}
		return Output;
	}
	internal virtual void ComputeRowBytes() {
		int bitsPerPixel = 1;
		if (!ResolveColorType().Equals(ColorType2.IndexedByPlane)) {
			bitsPerPixel = GetBitsPerPixel();
		}
		// Rounds the row up to whole bytes. For example, 10 columns at 1 bpp gives 1 byte, which
		// is then bumped to 2, and the columns are re-derived as 16. The bump adds a single
		// byte.
		RowBytes = bitsPerPixel * PixelColumns / 8;
		if (RowBytes * 8 / bitsPerPixel < PixelColumns) {
			RowBytes += 1;
		}
		PixelColumns = RowBytes * 8 / bitsPerPixel;
	}
	public int GetSize() {
		return RowBytes;
	}
	/// <summary>
	/// Like GetChecksum, but also counts the bytes in BytesWritten.
	/// </summary>
	public virtual int GetTag(int count) {
		int written = GetChecksum(count);
		BytesWritten += written;
		return written;
	}
	/// <summary>
	/// Presentation 3 on a landscape page gives 270; the target's z-order is then added in every
	/// case.
	/// </summary>
	protected internal virtual void ApplyOrientation() {
		if (Presentation == 3 && Target.GetPath().IsLandscape()) {
			Rotation = 270;
		}
		Rotation += Target.GetZOrder();
	}
	public DataFormat GetFormatInfo() {
		return FormatInfo;
	}
	public virtual void SetTag(object row) {
		PendingRows.Add((PendingRow)row);
	}
	public IList<PendingRow> GetPendingRows() {
		return PendingRows;
	}
	public virtual int GetCapacity() {
		return (BytesWritten - ParamSet.GetColorCount()) / RowBytes;
	}
	/// <summary>
	/// Rebuilds the header from the current rows, columns and Resolution. Plane-indexed color gets
	/// one plane per bit of depth, plane-direct color gets 3, and every other type gets 1.
	/// </summary>
	protected internal virtual void PrepareEncoder() {
		ParamSet = new BitmapFile();
		ParamSet.SetHeight(PixelRows);
		ParamSet.SetWidth(PixelColumns);
		ParamSet.SetXPixelsPerMeter(Resolution);
		ParamSet.SetYPixelsPerMeter(Resolution);
		if (ColorState.GetEmitter() != null) {
			ParamSet.SetColorTable(ColorState.GetEmitter());
			// Bytes per row also come from the emitter, when one is set.
			ParamSet.SetBytesPerRow(ColorState.GetEmitter().GetBytesPerRow());
		}
		if (ResolveColorType().Equals(ColorType2.IndexedByPlane))
			ParamSet.SetPlanes(GetBitsPerPixel());
		else if (ResolveColorType().Equals(ColorType2.DirectByPlane))
			ParamSet.SetPlanes(3);
		else
			ParamSet.SetPlanes(1);
		ParamSet.SetReserved(ParamSet.GetColorTable().GetData().Length);
		ParamSet.ComputeSizes();
	}
	private void ClearRow() {
		RowData = new byte[RowBytes];
		ArrayHelper2.Fill(RowData, 0, RowBytes, (byte)0);
	}
	/// <summary>
	/// Moves the target by rows times Scale, so its position follows the rows emitted.
	/// </summary>
	public void SetCapacity(int rows) {
		PageGeometry.ShiftItemByMargin(Target, rows * Scale);
	}
	/// <summary>
	/// Writes blank rows, capped at the remaining rows, and returns their bytes without adding them
	/// to BytesWritten. With 3 rows remaining, a count of 5 writes 3. RowData stays zeroed, so
	/// later repeats of it are blank too.
	/// </summary>
	public virtual int GetChecksum(int count) {
		if (HasNoRoom())
			return 0;
		int remaining = ComputeRemainingRows();
		if (count > remaining)
			count = remaining;
		ArrayHelper2.Fill(RowData, 0, RowData.Length, (byte)0);
		try {
			for (int i = 0; i < count; i++) {
				OutputWriter.Write(RowData, 0, RowBytes);
			}
		} catch (IOException e) {
			throw new SystemException(e.Message, e);
		}
		return RowBytes * count;
	}
	/// <summary>
	/// Fills the gap between the target's size point and its center, measured in rows of Scale,
	/// with blank rows.
	/// </summary>
	internal void SkipToDeviceOrigin() {
		System.Drawing.PointF size = Target.GetSize();
		System.Drawing.PointF center = Target.GetCenter();
		int rows = (int)((size.Y - center.Y) / Scale);
		BytesWritten += GetChecksum(rows);
	}
	/// <summary>
	/// Callers add the returned bytes to BytesWritten; this method does not.
	/// </summary>
	private int DuplicateRows(int count) {
		if (HasNoRoom())
			return 0;
		int remaining = ComputeRemainingRows();
		if (count > remaining)
			count = remaining;
		try {
			for (int i = 0; i < count; i++) {
				OutputWriter.Write(RowData, 0, RowBytes);
			}
		} catch (IOException e) {
			throw new SystemException(e.Message, e);
		}
		return count * RowBytes;
	}
	/// <summary>
	/// Rewrites the stream in reverse row order under a one-plane header, dropping unwritten rows
	/// and padding each row to a multiple of 4 bytes.
	/// </summary>
	private void FlipRows(bool release) {
		if (BytesWritten == ParamSet.GetColorCount()) {
			PixelColumns = 0;
			PixelRows = 0;
			RowBytes = 0;
			return;
		}
		int planes, padding, row;
		byte[] rowBuffer;
		int bitsPerPixel;
		int remaining = ComputeRemainingRows();
		// Kept because SizeFromDevice can change RowBytes below, while the existing data still
		// uses the old stride.
		int oldRowBytes = RowBytes;
		// Keeps only the rows written: PixelRows 100 with 40 remaining becomes 60.
		SetWidth(PixelRows - remaining);
		if (!ResolveColorType().Equals(ColorType2.IndexedByPlane)) {
			bitsPerPixel = GetBitsPerPixel();
		} else {
			bitsPerPixel = 1;
		}
		if (SizeFromDevice) {
			SetHeight(8 * MaxRowBytes / bitsPerPixel);
			ComputeRowBytes();
		}
		padding = 0;
		// RowBytes 10 gives padding 2, so each written row takes 12 bytes.
		if (RowBytes % 4 > 0) {
			padding = 4 - (RowBytes % 4);
		}
		try {
			if (OutputWriter != null) {
				Output = ((MemoryStream)OutputWriter.BaseStream).ToArray();
			}
			BytesWritten = 0;
			PrepareEncoder();
			ParamSet.SetPlanes(1);
			OutputWriter = new BinaryWriterWrapper(new MemoryStream(ParamSet.GetFileSize() + padding * PixelRows));
			BytesWritten += ParamSet.WriteTo(OutputWriter);
			if (ResolveColorType().Equals(ColorType2.IndexedByPlane)) {
				planes = GetBitsPerPixel();
			} else {
				planes = 1;
			}
			// Reads rows last to first. Row r starts at GetColorCount() + r * oldRowBytes * planes
			// in the old data, and only RowBytes * planes bytes are copied, so the padding stays
			// zero.
			for (row = PixelRows - 1; row > -1; row--) {
				rowBuffer = new byte[RowBytes * planes + padding];
				System.Array.Copy(Output, ParamSet.GetColorCount() + row * oldRowBytes * planes, rowBuffer, 0, RowBytes * planes);
				OutputWriter.WriteRaw(rowBuffer, 0, rowBuffer.Length);
				BytesWritten += RowBytes * planes + padding;
			}
		} catch (System.Exception e) {
			throw new System.SystemException(e.Message, e);
		}
	}
	/// <summary>
	/// A single pending row is written as it is, with byte triplets reversed for BGR emitters in
	/// direct per-pixel color that is not Gray. Several rows go through FlushRowsInterleaved. The
	/// queue is cleared either way.
	/// </summary>
	private int FlushPendingRows() {
		int written = 0;
		if (PendingRows.Count > 0) {
			if (PendingRows.Count == 1) {
				PendingRow pending = PendingRows[0];
				byte[] data = pending.GetData();
				if (ColorState.GetEmitter().IsBgr() && ResolveColorType().Equals(ColorType2.DirectByPixel)) {
					if (!ColorState.GetAnchor().Equals(PixelFormat3.Gray)) {
						data = BitPacking.ReverseTriplets(data, RowBytes);
					}
				}
				OutputWriter.Write(data, 0, data.Length);
				written = pending.GetData().Length;
			} else {
				written = FlushRowsInterleaved();
			}
		}
		PendingRows.Clear();
		return written;
	}
	/// <summary>
	/// Each pending row is expanded to one element per bit, and that replaces its stored data.
	/// Every row must then hold RowBytes * 8 elements, or the thrown message lists each row's byte
	/// length against RowBytes.
	/// </summary>
	public virtual int FlushRowsInterleaved() {
		System.Text.StringBuilder message;
		int i, j, column, plane;
		byte[] interleaved, packed;
		bool mismatch = false;
		for (i = 0; i < PendingRows.Count; i++) {
			byte[] bits = BitPacking.BytesToBits(PendingRows[i].GetData());
			PendingRows[i].SetData(bits);
			if ((bits.Length / 8) != RowBytes) {
				mismatch = true;
			}
		}
		if (mismatch) {
			message = new System.Text.StringBuilder(StringDecoder2.GetString(1581189580));
			for (j = 0; j < PendingRows.Count; j++) {
				message.Append(StringDecoder2.GetString(1581189606));
				message.Append(j);
				message.Append(StringDecoder2.GetString(1580483111));
				message.Append(PendingRows[j].GetData().Length / 8);
				message.Append(',');
			}
			message.Append(StringDecoder2.GetString(1581189621));
			message.Append(RowBytes);
			throw new System.SystemException(message.ToString());
		}
		// Takes one element from each plane per column: with 3 planes the order is column 0 planes
		// 0, 1, 2, then column 1 planes 0, 1, 2.
		interleaved = new byte[PixelColumns * PendingRows.Count];
		for (column = 0; column < PixelColumns; column++) {
			for (plane = 0; plane < PendingRows.Count; plane++) {
				interleaved[column * PendingRows.Count + plane] = PendingRows[plane].GetData()[column];
			}
		}
		packed = BitPacking.PackBits(interleaved, interleaved.Length, 1);
		OutputWriter.Write(packed, 0, packed.Length);
		// The result is the packed length divided by the plane count.
		return packed.Length / PendingRows.Count;
	}
	internal BinaryWriterWrapper GetWriter() {
		return OutputWriter;
	}
	/// <summary>
	/// Each axis has four cases. With neither a size nor a pixel count the factor is 1. With only
	/// pixels, the size is derived from the target offset and the factor is pixels over size. With
	/// only a size, it is offset over size. With both, it is size over pixels.
	/// </summary>
	protected internal void ComputeScale() {
		float scaleX;
		if (DestWidth == -1f) {
			if (PixelColumns == -1) {
				scaleX = 1f;
			} else {
				DestWidth = PageGeometry.ComputeHorizontalOffset(Target, this);
				scaleX = PixelColumns / DestWidth;
			}
		} else if (PixelColumns == -1) {
			scaleX = PageGeometry.ComputeHorizontalOffset(Target, this) / DestWidth;
		} else {
			scaleX = DestWidth / PixelColumns;
		}
		float scaleY;
		if (DestHeight == -1f) {
			if (PixelRows == -1) {
				scaleY = 1f;
			} else {
				DestHeight = PageGeometry.ComputeVerticalOffset(Target, this);
				scaleY = PixelRows / DestHeight;
			}
		} else if (PixelRows == -1) {
			scaleY = PageGeometry.ComputeVerticalOffset(Target, this) / DestHeight;
		} else {
			scaleY = DestHeight / PixelRows;
		}
		// The smaller factor wins: DestWidth 720 over 1000 columns gives 0.72 and DestHeight 720
		// over 500 rows gives 1.44, so Scale becomes 0.72.
		SetScale(scaleX, scaleY);
	}
	protected internal virtual void SetScale(float scaleX, float scaleY) {
		Scale = System.Math.Min(scaleX, scaleY);
	}
	protected internal virtual ColorType2 ResolveColorType() {
		return ColorState.GetColorType();
	}
	/// <summary>
	/// A nonzero phase is used directly; otherwise it is step times components, so a step of 8
	/// gives 24 for color and 8 for Gray.
	/// </summary>
	protected internal virtual int GetBitsPerPixel() {
		int bitsPerPixel = ColorState.GetPhase();
		if (bitsPerPixel == 0) {
			int components = 3;
			if (ColorState.GetAnchor().Equals(PixelFormat3.Gray)) {
				components = 1;
			}
			bitsPerPixel = ColorState.GetStep() * components;
		}
		return bitsPerPixel;
	}
	public float GetDensity() {
		return Density;
	}
	public virtual int GetLimit() {
		return GetCapacity();
	}
	/// <summary>
	/// Forgets the pixel size so the next SetPosition derives it again; after DisableAutoSize this
	/// does nothing.
	/// </summary>
	internal void ResetAutoSize() {
		if (AutoSize) {
			PixelColumns = -1;
			PixelRows = -1;
			RowBytes = 0;
		}
	}
	internal void DisableAutoSize() {
		AutoSize = false;
	}
	/// <summary>
	/// The copy shares the OutputWriter reference but gets a cloned color state. ParamSet,
	/// BytesWritten, RowData and the queue are not copied.
	/// </summary>
	internal RasterEncoder2 CloneFor(ViewportLayout layout) {
		RasterEncoder2 copy = new RasterEncoder2(layout);
		copy.ColorState = (ColorState2)ColorState.Clone();
		copy.DestHeight = DestHeight;
		copy.SetScaleX(DestWidth);
		copy.PixelRows = PixelRows;
		copy.FormatInfo = FormatInfo;
		copy.DataFormat = DataFormat;
		copy.Presentation = Presentation;
		copy.Resolution = Resolution;
		copy.Rotation = Rotation;
		copy.Scale = Scale;
		copy.OriginPoint = OriginPoint;
		copy.OutputWriter = OutputWriter;
		copy.PixelColumns = PixelColumns;
		copy.RowBytes = RowBytes;
		return copy;
	}
	/// <summary>
	/// A queued row paired with the IStreamState it came from; FlushRowsInterleaved replaces its
	/// data with the bit-expanded form.
	/// </summary>
	public sealed class PendingRow {
		private IStreamState source;
		internal byte[] Data;
		internal PendingRow(IStreamState rowSource, byte[] data) {
			SetSource(rowSource);
			Data = data;
		}
		private void SetSource(IStreamState rowSource) {
			source = rowSource;
		}
		internal byte[] GetData() {
			return Data;
		}
		internal void SetData(byte[] data) {
			Data = data;
		}
		internal IStreamState GetSource() {
			return source;
		}
	}
}
