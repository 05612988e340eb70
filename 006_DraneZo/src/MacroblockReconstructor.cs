/*
 * Builds inter-predicted 16x16 macroblocks by running predictor functions from a reference frame
 * into the current frame's three planes: plane 0 at full size, planes 1 and 2 at half size.
 * ReconstructMacroblock records the target frame and its strides, picks the reference, and splits
 * the macroblock into one, two, four or sixteen luma blocks by prediction mode. PredictLuma and
 * PredictChroma apply the vector's whole-pixel part, select a predictor from its fraction, and
 * read through a 32-stride scratch copy when the predictor's margins cross the frame edge. The
 * static Resolve methods substitute modes for missing neighbours. SaveEdges relies on the frame
 * and strides set by ReconstructMacroblock.
 */
using System.Collections.Generic;

internal sealed class MacroblockReconstructor
{
	private bool filterEnabled;
	private readonly SegmentationMap segmentationMap;
	private readonly ReferenceFrame[] referenceFrames;
	/// <summary>
	/// Frame size in 16-pixel macroblocks. ReconstructMacroblock multiplies it by 16 for pixel
	/// bounds, and SaveEdges uses the column count to detect the last column.
	/// </summary>
	private readonly int macroblockRows;
	private readonly int macroblockColumns;
	private readonly int version;
	/// <summary>
	/// Indexed by block-size class, then by the vertical and horizontal margin values from the
	/// lookup table; chosen once in the constructor from the version.
	/// </summary>
	private readonly PredictorTable.PredictorFunction[][][] predictors;
	private readonly byte[][] edgeRows;
	private readonly PredictorTable predictorTable;
	private readonly FrameBufferPool bufferPool;
	/// <summary>
	/// currentFrame and both strides are overwritten on each ReconstructMacroblock call and read by
	/// the prediction helpers and SaveEdges, so that call must come first.
	/// </summary>
	private ReferenceFrame currentFrame;
	private int lumaStride;
	private int chromaStride;
	private readonly ScratchBuffer scratch = new ScratchBuffer();

	public MacroblockReconstructor(int columns, int rows, bool filterEnabled, ReferenceFrame[] referenceFrames, SegmentationMap segmentationMap, int version, byte[][] edgeRows, PredictorTable predictorTable, FrameBufferPool bufferPool)
	{
		this.macroblockColumns = columns;
		this.macroblockRows = rows;
		this.filterEnabled = filterEnabled;
		this.referenceFrames = referenceFrames;
		this.segmentationMap = segmentationMap;
		this.version = version;
		this.edgeRows = edgeRows;
		this.predictorTable = predictorTable;
		this.bufferPool = bufferPool;
		// Version 0 selects the default predictor set; every other version selects the alternate
		// set.
		this.predictors = ((this.version != 0) ? this.predictorTable.GetAlternateFunctions() : this.predictorTable.GetDefaultFunctions());
	}

	public bool IsFilterEnabled()
	{
		return this.filterEnabled;
	}

	public void SetFilterEnabled(bool value)
	{
		this.filterEnabled = value;
	}

	public void ReconstructMacroblock(ReferenceFrame frame, int[] offsets, IList<MacroblockInfo> macroblocks, int index, int column, int row)
	{
		this.currentFrame = frame;
		this.lumaStride = frame.GetStrides()[0];
		this.chromaStride = frame.GetStrides()[2];
		// Shifting by 4 turns macroblock coordinates into pixels, so column 3, row 2 gives x = 48,
		// y = 32. Width and height are the frame size in whole macroblocks, used as the bounds for
		// edge handling.
		int x = column << 4;
		int y = row << 4;
		int width = 16 * this.macroblockColumns;
		int height = 16 * this.macroblockRows;
		// All partitions below predict from this one reference, chosen by the macroblock's stored
		// index.
		ReferenceFrame reference = this.referenceFrames[(int)macroblocks[index].GetReferenceFrameIndex()];
		Residual[] vectors = macroblocks[index].GetMotionVectors();
		int blockRow = 0;
		switch (macroblocks[index].GetPredictionMode())
		{
			// A single 16x16 block using the macroblock's own vector instead of the vector array.
			case PredictionMode.TransformMode32X32:
				this.PredictBlock(offsets, reference, x, y, 0, 0, 16, 16, width, height, macroblocks[index].GetMotionVector());
				break;
			case PredictionMode.TransformModeOnly4X4:
			{
				Residual chromaVector = Residual.Create();
				// Sixteen 4x4 luma blocks in raster order; block (row, col) uses vectors[4 * row +
				// col] and predictors[2].
				for (blockRow = 0; blockRow < 4; blockRow++)
				{
					for (int blockColumn = 0; blockColumn < 4; blockColumn++)
					{
						this.PredictLuma(offsets[0] + 4 * blockRow * this.lumaStride + blockColumn * 4, reference, vectors[4 * blockRow + blockColumn], 4 * blockColumn + x, 4 * blockRow + y, 4, 4, width, height, this.lumaStride, this.predictors[2]);
					}
				}
				// The chroma planes are half size in each direction, so position and bounds are
				// halved before the chroma loop.
				x >>= 1;
				y >>= 1;
				width >>= 1;
				height >>= 1;
				for (blockRow = 0; blockRow < 2; blockRow++)
				{
					for (int blockColumn = 0; blockColumn < 2; blockColumn++)
					{
						// Each 4x4 chroma block covers a 2x2 group of luma blocks, and their four
						// vectors are summed here; for example, chroma block (1, 0) sums vectors
						// 8, 9, 12 and 13.
						chromaVector.SetX(macroblocks[index].GetMotionVectors()[2 * blockRow * 4 + 2 * blockColumn].GetX() + macroblocks[index].GetMotionVectors()[2 * blockRow * 4 + 2 * blockColumn + 1].GetX() + macroblocks[index].GetMotionVectors()[(2 * blockRow + 1) * 4 + 2 * blockColumn].GetX() + macroblocks[index].GetMotionVectors()[(2 * blockRow + 1) * 4 + 2 * blockColumn + 1].GetX());
						chromaVector.SetY(macroblocks[index].GetMotionVectors()[2 * blockRow * 4 + 2 * blockColumn].GetY() + macroblocks[index].GetMotionVectors()[2 * blockRow * 4 + 2 * blockColumn + 1].GetY() + macroblocks[index].GetMotionVectors()[(2 * blockRow + 1) * 4 + 2 * blockColumn].GetY() + macroblocks[index].GetMotionVectors()[(2 * blockRow + 1) * 4 + 2 * blockColumn + 1].GetY());
						// Divides the sum by 4, rounding to nearest with halves away from zero.
						// Since sum >> 31 is -1 for negative sums, 6 gives 2, and -6 gives (-6 + 2
						// - 1) >> 2 = -2.
						chromaVector.SetX(chromaVector.GetX() + 2 + (chromaVector.GetX() >> 31) >> 2);
						chromaVector.SetY(chromaVector.GetY() + 2 + (chromaVector.GetY() >> 31) >> 2);
						if (this.version == 3)
						{
							// Clearing the low three bits drops the eighth-pixel fraction that
							// PredictChroma reads, leaving a whole-pixel vector; for example, -13
							// & -8 = -16.
							chromaVector.SetX(chromaVector.GetX() & -8);
							chromaVector.SetY(chromaVector.GetY() & -8);
						}
						this.PredictChroma(offsets[1] + 4 * blockRow * this.chromaStride + blockColumn * 4, offsets[2] + 4 * blockRow * this.chromaStride + blockColumn * 4, reference, chromaVector, 4 * blockColumn + x, 4 * blockRow + y, 4, 4, width, height, this.chromaStride, this.predictors[2]);
					}
				}
				break;
			}
			// Horizontal splits into top and bottom 16x8 halves, vertical into left and right 8x16
			// halves, and quad into four 8x8 quarters in raster order; each part uses the vector
			// with the same index.
			case PredictionMode.TransformModeHorizontal:
				this.PredictBlock(offsets, reference, x, y, 0, 0, 16, 8, width, height, vectors[0]);
				this.PredictBlock(offsets, reference, x, y, 0, 8, 16, 8, width, height, vectors[1]);
				break;
			case PredictionMode.TransformModeVertical:
				this.PredictBlock(offsets, reference, x, y, 0, 0, 8, 16, width, height, vectors[0]);
				this.PredictBlock(offsets, reference, x, y, 8, 0, 8, 16, width, height, vectors[1]);
				break;
			case PredictionMode.TransformModeQuad:
				this.PredictBlock(offsets, reference, x, y, 0, 0, 8, 8, width, height, vectors[0]);
				this.PredictBlock(offsets, reference, x, y, 8, 0, 8, 8, width, height, vectors[1]);
				this.PredictBlock(offsets, reference, x, y, 0, 8, 8, 8, width, height, vectors[2]);
				this.PredictBlock(offsets, reference, x, y, 8, 8, 8, 8, width, height, vectors[3]);
				break;
		}
	}

	/// <summary>
	/// Non-zero hasTop or hasLeft means that neighbour is present. Neither present gives 6, only
	/// left gives 5, only top gives 4, and both keep the given mode.
	/// </summary>
	private static int ResolveDcMode(int mode, int hasTop, int hasLeft)
	{
		if (hasTop == 0)
		{
			if (hasLeft == 0)
			{
				return 6;
			}
			return 5;
		}
		else
		{
			if (hasLeft == 0)
			{
				return 4;
			}
			return mode;
		}
	}

	/// <summary>
	/// Modes 0, 1, 3, 7 and 8 become 12 or 13 when the neighbour they need is absent, and 9 goes
	/// through ResolveLumaDcMode. In some cases (0 without top, 1 without left, 2 and 4 to 6 with
	/// either missing) the mode is kept and changed is set to true. The method never sets it to
	/// false, so the caller decides its starting value.
	/// </summary>
	private static int ResolveLumaMode(int mode, int hasTop, int hasLeft, ref bool changed)
	{
		switch (mode)
		{
			case 0:
				if (hasTop == 0 && hasLeft != 0)
				{
					changed = true;
					return mode;
				}
				if (hasLeft == 0)
				{
					return 12;
				}
				return mode;
			case 1:
				if (hasLeft == 0)
				{
					changed = true;
					return mode;
				}
				if (hasTop == 0)
				{
					return 13;
				}
				return mode;
			case 2:
			case 4:
			case 5:
			case 6:
				if (hasLeft == 0 || hasTop == 0)
				{
					changed = true;
				}
				return mode;
			case 3:
			case 7:
				if (hasLeft == 0)
				{
					return 12;
				}
				return mode;
			case 8:
				if (hasTop == 0)
				{
					return 13;
				}
				return mode;
			case 9:
				return MacroblockReconstructor.ResolveLumaDcMode(mode, hasTop, hasLeft);
			default:
				return mode;
		}
	}

	/// <summary>
	/// Mode 0 goes through ResolveDcMode, 1 becomes 8 without a top neighbour, 2 becomes 7 without
	/// a left one, and 3 goes through ResolveTrueMotionMode; other modes pass through.
	/// </summary>
	private static int ResolveChromaMode(int mode, int hasTop, int hasLeft)
	{
		switch (mode)
		{
			case 0:
				return MacroblockReconstructor.ResolveDcMode(mode, hasTop, hasLeft);
			case 1:
				if (hasTop != 0)
				{
					return mode;
				}
				return 8;
			case 2:
				if (hasLeft != 0)
				{
					return mode;
				}
				return 7;
			case 3:
				return MacroblockReconstructor.ResolveTrueMotionMode(mode, hasTop, hasLeft);
			default:
				return mode;
		}
	}

	/// <summary>
	/// Neither neighbour gives 13, only left gives 10, only top gives 14, and both keep the mode.
	/// </summary>
	private static int ResolveLumaDcMode(int mode, int hasTop, int hasLeft)
	{
		if (hasTop == 0)
		{
			if (hasLeft == 0)
			{
				return 13;
			}
			return 10;
		}
		else
		{
			if (hasLeft == 0)
			{
				return 14;
			}
			return mode;
		}
	}

	/// <summary>
	/// Neither neighbour gives 8, only left gives 2, only top gives 1, and both keep the mode.
	/// </summary>
	private static int ResolveTrueMotionMode(int mode, int hasTop, int hasLeft)
	{
		if (hasTop == 0)
		{
			if (hasLeft == 0)
			{
				return 8;
			}
			return 2;
		}
		else
		{
			if (hasLeft == 0)
			{
				return 1;
			}
			return mode;
		}
	}

	private void PredictChroma(int uOffset, int vOffset, ReferenceFrame reference, Residual vector, int x, int y, int blockWidth, int blockHeight, int width, int height, int stride, PredictorTable.PredictorFunction[][] functions)
	{
		int marginX = 0;
		int marginY = 0;
		IByteStream uSource = reference.GetPlanes()[1];
		IByteStream vSource = reference.GetPlanes()[2];
		int uPosition = 0;
		int vPosition = 0;
		if (ResidualChecks.IsNonZero(vector) != 0)
		{
			// Chroma vectors are in eighths of a pixel: the low three bits are the fraction and
			// the rest moves x and y. For example, X = -13 gives x += -2 with fraction 3, which is
			// -1.625 pixels.
			int fractionX = vector.GetX() & 7;
			marginX = LookupTables.ByteJagged08[0][fractionX];
			int fractionY = vector.GetY() & 7;
			marginY = LookupTables.ByteJagged08[0][fractionY];
			x += vector.GetX() >> 3;
			y += vector.GetY() >> 3;
			uPosition = y * stride + x;
			vPosition = y * stride + x;
			// When the block plus the predictor's margins on every side lies inside the plane,
			// both planes are read straight from the reference at their own stride.
			if (x >= marginX && x < width - blockWidth - LookupTables.ByteJagged08[2][fractionX] && y >= marginY && y < height - blockHeight - LookupTables.ByteJagged08[2][fractionY])
			{
				functions[marginY][marginX].Invoke(this.currentFrame.GetPlanes()[1], uOffset, stride, uSource, uPosition, stride, blockHeight, fractionX, fractionY);
				functions[marginY][marginX].Invoke(this.currentFrame.GetPlanes()[2], vOffset, stride, vSource, vPosition, stride, blockHeight, fractionX, fractionY);
				return;
			}
			// Otherwise the area including the margins is prepared in the shared scratch buffer at
			// stride 32 via EdgeExtender.Extend. U is predicted before V is extended because both
			// use the same scratch buffer.
			EdgeExtender.Extend(this.bufferPool.GetScratch(), uPosition - marginY * stride - marginX, uSource, 32, stride, blockWidth + LookupTables.ByteJagged08[1][fractionX], blockHeight + LookupTables.ByteJagged08[1][fractionY], x - marginX, y - marginY, width, height);
			uSource = new TempBuffer(this.bufferPool.GetScratch());
			// Inside the scratch copy the block starts past the margins, at marginX + 32 *
			// marginY.
			uPosition = marginX + 32 * marginY;
			functions[marginY][marginX].Invoke(this.currentFrame.GetPlanes()[1], uOffset, stride, uSource, uPosition, 32, blockHeight, fractionX, fractionY);
			EdgeExtender.Extend(this.bufferPool.GetScratch(), vPosition - marginY * stride - marginX, vSource, 32, stride, blockWidth + LookupTables.ByteJagged08[1][fractionX], blockHeight + LookupTables.ByteJagged08[1][fractionY], x - marginX, y - marginY, width, height);
			vSource = new TempBuffer(this.bufferPool.GetScratch());
			vPosition = marginX + 32 * marginY;
			functions[marginY][marginX].Invoke(this.currentFrame.GetPlanes()[2], vOffset, stride, vSource, vPosition, 32, blockHeight, fractionX, fractionY);
			return;
		}
		// A zero vector calls predictor [0][0] with zero fractions at the block's own position,
		// with no edge handling.
		functions[0][0].Invoke(this.currentFrame.GetPlanes()[1], uOffset, stride, uSource, uPosition + y * stride + x, stride, blockHeight, 0, 0);
		functions[0][0].Invoke(this.currentFrame.GetPlanes()[2], vOffset, stride, vSource, vPosition + y * stride + x, stride, blockHeight, 0, 0);
	}

	private void PredictLuma(int offset, ReferenceFrame reference, Residual vector, int x, int y, int blockWidth, int blockHeight, int width, int height, int stride, PredictorTable.PredictorFunction[][] functions)
	{
		int position = 0;
		IByteStream source = reference.GetPlanes()[0];
		if (ResidualChecks.IsNonZero(vector) != 0)
		{
			int sourceStride = stride;
			// Luma vectors are in quarter pixels. Shifting left by 1 before masking turns the
			// quarter fraction into the eighth-pixel index the tables use, so only 0, 2, 4 or 6
			// occur; for example, X = -5 gives x += -2 and fraction 6, which is -1.25 pixels.
			int fractionX = vector.GetX() << 1 & 7;
			int marginX = LookupTables.ByteJagged08[0][fractionX];
			int fractionY = vector.GetY() << 1 & 7;
			int marginY = LookupTables.ByteJagged08[0][fractionY];
			x += vector.GetX() >> 2;
			y += vector.GetY() >> 2;
			position = y * stride + x;
			if (x < marginX || x >= width - blockWidth - LookupTables.ByteJagged08[2][fractionX] || y < marginY || y >= height - blockHeight - LookupTables.ByteJagged08[2][fractionY])
			{
				EdgeExtender.Extend(this.bufferPool.GetScratch(), position - marginY * stride - marginX, source, 32, stride, blockWidth + LookupTables.ByteJagged08[1][fractionX], blockHeight + LookupTables.ByteJagged08[1][fractionY], x - marginX, y - marginY, width, height);
				source = new TempBuffer(this.bufferPool.GetScratch());
				position = marginX + 32 * marginY;
				sourceStride = 32;
			}
			functions[marginY][marginX].Invoke(this.currentFrame.GetPlanes()[0], offset, stride, source, position, sourceStride, blockHeight, fractionX, fractionY);
			return;
		}
		functions[0][0].Invoke(this.currentFrame.GetPlanes()[0], offset, stride, source, position + y * stride + x, stride, blockHeight, 0, 0);
	}

	private void PredictBlock(int[] offsets, ReferenceFrame reference, int x, int y, int offsetX, int offsetY, int blockWidth, int blockHeight, int width, int height, Residual vector)
	{
		Residual chromaVector = vector;
		// Luma uses predictors[0] for 16-wide blocks and predictors[1] for 8-wide ones. It runs
		// before the version-3 masking, so it sees the unmasked vector.
		this.PredictLuma(offsets[0] + offsetY * this.lumaStride + offsetX, reference, vector, x + offsetX, y + offsetY, blockWidth, blockHeight, width, height, this.lumaStride, this.predictors[System.Convert.ToByte(blockWidth == 8)]);
		if (this.version == 3)
		{
			chromaVector.SetX(chromaVector.GetX() & -8);
			chromaVector.SetY(chromaVector.GetY() & -8);
		}
		// Halving everything maps the luma part onto the chroma planes; for example, the quad
		// block at offset (8, 8) of size 8x8 becomes offset (4, 4) of size 4x4.
		x >>= 1;
		y >>= 1;
		offsetX >>= 1;
		offsetY >>= 1;
		width >>= 1;
		height >>= 1;
		blockWidth >>= 1;
		blockHeight >>= 1;
		// After halving, 8-wide chroma blocks use predictors[1] and 4-wide ones use predictors[2].
		this.PredictChroma(offsets[1] + offsetY * this.chromaStride + offsetX, offsets[2] + offsetY * this.chromaStride + offsetX, reference, chromaVector, x + offsetX, y + offsetY, blockWidth, blockHeight, width, height, this.chromaStride, this.predictors[1 + System.Convert.ToByte(blockWidth == 4)]);
	}

	/// <summary>
	/// Moves 8 bytes between buffer at bufferOffset and stream at streamOffset. It does nothing
	/// when either range starts below 0 or would run past its end. useCopier selects MemoryCopier
	/// over NativeMemory.
	/// </summary>
	private static void CopyEdge(byte[] buffer, IByteStream stream, int bufferOffset, int streamOffset, bool useCopier)
	{
		if (bufferOffset < 0)
		{
			return;
		}
		if (streamOffset < 0)
		{
			return;
		}
		if (streamOffset + 8 > stream.GetCount())
		{
			return;
		}
		if (bufferOffset + 8 > buffer.Length)
		{
			return;
		}
		if (useCopier)
		{
			MemoryCopier.Copy(buffer, stream, bufferOffset, streamOffset, 8);
			return;
		}
		NativeMemory.Copy(buffer, (long)bufferOffset, stream, (long)streamOffset, 8L);
	}

	/// <summary>
	/// In each rows entry, offsets 0 and 8 take luma bytes, offset 16 takes plane 1 and offset 24
	/// takes plane 2.
	/// </summary>
	private void SaveEdges(byte[][] rows, int index, int lumaOffset, int uOffset, int vOffset, int column, int segment, bool useCopier)
	{
		// index must be at least 1, because the left-hand bytes go to rows[index - 1].
		int previous = index - 1;
		// Stepping each offset back one stride reads the pixel row just above the given positions.
		lumaOffset -= this.lumaStride;
		uOffset -= this.chromaStride;
		vOffset -= this.chromaStride;
		// rows[previous] gets the 8 luma bytes left of that row, rows[index] the 16 above, and
		// rows[index + 1] the 8 to the right unless this is the last column.
		MacroblockReconstructor.CopyEdge(rows[previous], this.currentFrame.GetPlanes()[0], 8, lumaOffset - 8, useCopier);
		MacroblockReconstructor.CopyEdge(rows[index], this.currentFrame.GetPlanes()[0], 0, lumaOffset, useCopier);
		MacroblockReconstructor.CopyEdge(rows[index], this.currentFrame.GetPlanes()[0], 8, lumaOffset + 8, true);
		if (column < this.macroblockColumns - 1)
		{
			MacroblockReconstructor.CopyEdge(rows[index + 1], this.currentFrame.GetPlanes()[0], 0, lumaOffset + 16, true);
		}
		// Chroma bytes are saved only when segmentation is off or the segment is 0.
		if (!this.segmentationMap.IsEnabled() || segment == 0)
		{
			MacroblockReconstructor.CopyEdge(rows[previous], this.currentFrame.GetPlanes()[1], 16, uOffset - 8, useCopier);
			MacroblockReconstructor.CopyEdge(rows[previous], this.currentFrame.GetPlanes()[2], 24, vOffset - 8, useCopier);
			MacroblockReconstructor.CopyEdge(rows[index], this.currentFrame.GetPlanes()[1], 16, uOffset, true);
			MacroblockReconstructor.CopyEdge(rows[index], this.currentFrame.GetPlanes()[2], 24, vOffset, true);
		}
	}
}
