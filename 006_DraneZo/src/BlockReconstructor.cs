/*
 * Builds the motion-compensated prediction of one macroblock from a reference frame, and includes
 * helpers that remap prediction modes and move saved edge rows. ReconstructBlock sets currentFrame
 * and the two strides, which PredictLuma, PredictChroma and SaveEdges then read. It calls these
 * once per partition or 4x4 subblock. When the filter footprint would leave the frame, the source
 * pixels are padded into the byte array from cipherState.GetCounterBytes(), read with a stride of
 * 32. Each plane fills that array and filters from it before the next plane reuses it.
 */
using System;
using System.Collections.Generic;

internal sealed class BlockReconstructor
{
	private bool enabled;

	private readonly LoopFilter loopFilter;

	private readonly FrameBuffer2[] referenceFrames;

	private readonly ScratchBuffer scratch = new ScratchBuffer();

	private readonly int mbRows;

	private readonly int mbColumns;

	private readonly int version;

	/// <summary>
	/// The first index picks a kernel set by block size (0 for 16-wide luma, 1 for 8-wide, 2 for
	/// 4-wide). The inner two indices are the top and left filter margins.
	/// </summary>
	private readonly BlockWriter3.InterpolationKernel[][][] kernels;

	private readonly byte[][] edgeRows;

	private FrameBuffer2 currentFrame;

	private int lumaStride;

	private int chromaStride;

	private readonly BlockWriter3 blockWriter;

	private readonly CipherState3 cipherState;

	public BlockReconstructor(int columns, int rows, bool isEnabled, FrameBuffer2[] references, LoopFilter filter, int codecVersion, byte[][] savedRows, BlockWriter3 writer, CipherState3 state)
	{
		mbColumns = columns;
		mbRows = rows;
		enabled = isEnabled;
		referenceFrames = references;
		loopFilter = filter;
		version = codecVersion;
		edgeRows = savedRows;
		blockWriter = writer;
		cipherState = state;
		// Version 0 selects the six-tap kernel sets and every other version selects bilinear ones.
		kernels = ((version != 0) ? blockWriter.GetBilinearKernels() : blockWriter.GetSixTapKernels());
	}

	internal bool GetEnabled()
	{
		return enabled;
	}

	internal void SetEnabled(bool value)
	{
		enabled = value;
	}

	/// <summary>Builds the inter prediction of a macroblock from its reference frame and motion vectors.</summary>
	/// <param name="frame">The frame being decoded</param>
	/// <param name="offsets">The luma, U and V offsets of the block</param>
	/// <param name="macroblocks">The macroblock descriptions</param>
	/// <param name="index">The index of the macroblock</param>
	/// <param name="mbX">The horizontal macroblock position</param>
	/// <param name="mbY">The vertical macroblock position</param>
	public void ReconstructBlock(FrameBuffer2 frame, int[] offsets, IList<MacroblockInfo> macroblocks, int index, int mbX, int mbY)
	{
		// These must be set before any Predict or SaveEdges call, since those methods read
		// currentFrame and the strides rather than taking them as parameters.
		currentFrame = frame;
		lumaStride = frame.GetStrides()[0];
		chromaStride = frame.GetStrides()[2];
		// Pixel position and frame size are 16 times the macroblock values; for example, mbX = 3
		// gives x = 48.
		int x = mbX << 4;
		int y = mbY << 4;
		int width = mbColumns << 4;
		int height = mbRows << 4;
		FrameBuffer2 reference = referenceFrames[(int)macroblocks[index].GetReferenceIndex()];
		MotionVector[] vectors = macroblocks[index].GetMotionVectors();
		// A partitioning value outside these five cases writes no prediction.
		switch (macroblocks[index].GetPartitioning())
		{
		case IntraMode.Whole16x16:
		{
			PredictPartition(offsets, reference, x, y, 0, 0, 16, 16, width, height, macroblocks[index].GetMotionVector());
			break;
		}
		case IntraMode.Split4x4:
		{
			MotionVector chromaVector = MotionVector.Create();
			for (int i = 0; i < 4; i++)
			{
				for (int j = 0; j < 4; j++)
				{
					// Each 4x4 luma subblock uses its own vector: subblock (row i, column j) takes
					// vectors[4*i + j] and lies at luma offset 4*i*stride + 4*j.
					PredictLuma(offsets[0] + 4 * i * lumaStride + j * 4, reference, vectors[4 * i + j], 4 * j + x, 4 * i + y, 4, 4, width, height, lumaStride, kernels[2]);
				}
			}
			// Chroma planes have half the luma resolution, so position and frame size are halved
			// before the 4x4 chroma blocks are predicted.
			x >>= 1;
			y >>= 1;
			width >>= 1;
			height >>= 1;
			for (int k = 0; k < 2; k++)
			{
				for (int l = 0; l < 2; l++)
				{
					// Each 4x4 chroma block covers a 2x2 group of luma subblocks, so its vector
					// sums those four vectors. For k = 1, l = 0 they are indices 8, 9, 12 and 13.
					chromaVector.SetX(macroblocks[index].GetMotionVectors()[2 * k * 4 + 2 * l].GetX() + macroblocks[index].GetMotionVectors()[2 * k * 4 + 2 * l + 1].GetX() + macroblocks[index].GetMotionVectors()[(2 * k + 1) * 4 + 2 * l].GetX() + macroblocks[index].GetMotionVectors()[(2 * k + 1) * 4 + 2 * l + 1].GetX());
					chromaVector.SetY(macroblocks[index].GetMotionVectors()[2 * k * 4 + 2 * l].GetY() + macroblocks[index].GetMotionVectors()[2 * k * 4 + 2 * l + 1].GetY() + macroblocks[index].GetMotionVectors()[(2 * k + 1) * 4 + 2 * l].GetY() + macroblocks[index].GetMotionVectors()[(2 * k + 1) * 4 + 2 * l + 1].GetY());
					// Divides the sum by four, rounding halves away from zero. The sign term
					// subtracts one for negatives: a sum of 6 gives (6+2+0)>>2 = 2, and -6 gives
					// (-6+2-1)>>2 = -2.
					chromaVector.SetX((chromaVector.GetX() + 2 + (chromaVector.GetX() >> 31)) >> 2);
					chromaVector.SetY((chromaVector.GetY() + 2 + (chromaVector.GetY() >> 31)) >> 2);
					// For version 3 the low three bits are cleared, so the chroma vector keeps
					// only whole pixels at the eighth-pel precision PredictChroma uses.
					if (version == 3)
					{
						chromaVector.SetX(chromaVector.GetX() & -8);
						chromaVector.SetY(chromaVector.GetY() & -8);
					}
					PredictChroma(offsets[1] + 4 * k * chromaStride + l * 4, offsets[2] + 4 * k * chromaStride + l * 4, reference, chromaVector, 4 * l + x, 4 * k + y, 4, 4, width, height, chromaStride, kernels[2]);
				}
			}
			break;
		}
		case IntraMode.Split16x8:
		{
			PredictPartition(offsets, reference, x, y, 0, 0, 16, 8, width, height, vectors[0]);
			PredictPartition(offsets, reference, x, y, 0, 8, 16, 8, width, height, vectors[1]);
			break;
		}
		case IntraMode.Split8x16:
		{
			PredictPartition(offsets, reference, x, y, 0, 0, 8, 16, width, height, vectors[0]);
			PredictPartition(offsets, reference, x, y, 8, 0, 8, 16, width, height, vectors[1]);
			break;
		}
		case IntraMode.Split8x8:
		{
			PredictPartition(offsets, reference, x, y, 0, 0, 8, 8, width, height, vectors[0]);
			PredictPartition(offsets, reference, x, y, 8, 0, 8, 8, width, height, vectors[1]);
			PredictPartition(offsets, reference, x, y, 0, 8, 8, 8, width, height, vectors[2]);
			PredictPartition(offsets, reference, x, y, 8, 8, 8, 8, width, height, vectors[3]);
			break;
		}
		}
	}

	/// <summary>
	/// With no left and no top neighbour it returns 6, with only the left missing 5, and with only
	/// the top missing 4. Otherwise the mode is unchanged.
	/// </summary>
	private static int AdjustDcMode(int mode, int hasLeft, int hasTop)
	{
		if (hasLeft == 0)
		{
			if (hasTop == 0)
			{
				return 6;
			}
			return 5;
		}
		if (hasTop == 0)
		{
			return 4;
		}
		return mode;
	}

	/// <summary>
	/// Remaps a subblock mode when a neighbour is missing. Some modes keep their value and instead
	/// set edgeUnavailable; the flag is only ever set to true here, so the caller must clear it
	/// beforehand.
	/// </summary>
	private static int AdjustSubblockMode(int mode, int hasLeft, int hasTop, ref bool edgeUnavailable)
	{
		switch (mode)
		{
		case 0:
		{
			if (hasLeft == 0 && hasTop != 0)
			{
				edgeUnavailable = true;
				return mode;
			}
			if (hasTop == 0)
			{
				return 12;
			}
			return mode;
		}
		case 3:
		case 7:
		{
			if (hasTop == 0)
			{
				return 12;
			}
			return mode;
		}
		case 1:
		{
			if (hasTop == 0)
			{
				edgeUnavailable = true;
				return mode;
			}
			if (hasLeft == 0)
			{
				return 13;
			}
			return mode;
		}
		case 8:
		{
			if (hasLeft == 0)
			{
				return 13;
			}
			return mode;
		}
		case 9:
		{
			return AdjustSubblockTrueMotion(mode, hasLeft, hasTop);
		}
		case 2:
		case 4:
		case 5:
		case 6:
		{
			if (hasTop == 0 || hasLeft == 0)
			{
				edgeUnavailable = true;
			}
			return mode;
		}
		default:
		{
			return mode;
		}
		}
	}

	/// <summary>
	/// Mode 0 follows AdjustDcMode, mode 3 follows AdjustTrueMotion, and modes 1 and 2 are replaced
	/// when their one required neighbour is missing. All other modes pass through.
	/// </summary>
	private static int AdjustBlockMode(int mode, int hasLeft, int hasTop)
	{
		switch (mode)
		{
		case 0:
		{
			return AdjustDcMode(mode, hasLeft, hasTop);
		}
		case 2:
		{
			if (hasTop == 0)
			{
				return 7;
			}
			return mode;
		}
		case 1:
		{
			if (hasLeft == 0)
			{
				return 8;
			}
			return mode;
		}
		case 3:
		{
			return AdjustTrueMotion(mode, hasLeft, hasTop);
		}
		default:
		{
			return mode;
		}
		}
	}

	private static int AdjustSubblockTrueMotion(int mode, int hasLeft, int hasTop)
	{
		if (hasLeft == 0)
		{
			if (hasTop == 0)
			{
				return 13;
			}
			return 10;
		}
		if (hasTop == 0)
		{
			return 14;
		}
		return mode;
	}

	private static int AdjustTrueMotion(int mode, int hasLeft, int hasTop)
	{
		if (hasLeft == 0)
		{
			if (hasTop == 0)
			{
				return 8;
			}
			return 2;
		}
		if (hasTop == 0)
		{
			return 1;
		}
		return mode;
	}

	/// <summary>
	/// Chroma vectors are in eighth pixels: the low three bits are the fraction and an arithmetic
	/// shift by 3 gives the whole part. For example, X = -3 gives fraction 5 and a whole part of
	/// -1.
	/// </summary>
	private void PredictChroma(int uOffset, int vOffset, FrameBuffer2 reference, MotionVector vector, int x, int y, int blockWidth, int blockHeight, int width, int height, int stride, BlockWriter3.InterpolationKernel[][] blockKernels)
	{
		IBinaryBuffer uSource = reference.GetPlanes()[1];
		IBinaryBuffer vSource = reference.GetPlanes()[2];
		int uPosition = 0;
		int vPosition = 0;
		// A zero vector skips the margin test and copies with kernel [0][0] at the block's own
		// position.
		if (Vp8FrameDecoder.PackPoint(vector) != 0)
		{
			int fracX = vector.GetX() & 7;
			// EdgeMargins[0] gives the pixels the kernel reads before the block, [2] those after
			// it, and [1] the extra width or height added to the padded copy.
			int left = CodeTables2.EdgeMargins[0][fracX];
			int fracY = vector.GetY() & 7;
			int top = CodeTables2.EdgeMargins[0][fracY];
			x += vector.GetX() >> 3;
			y += vector.GetY() >> 3;
			uPosition = y * stride + x;
			vPosition = y * stride + x;
			// This test is true when the kernel's reach, block size plus margins, would extend
			// past any frame edge.
			if (x < left || x >= width - blockWidth - CodeTables2.EdgeMargins[2][fracX] || y < top || y >= height - blockHeight - CodeTables2.EdgeMargins[2][fracY])
			{
				// Extend writes a padded window starting top rows and left columns before the
				// source position into the shared byte array, which has a stride of 32. The kernel
				// then reads from (left, top) inside it.
				EdgeExtender.Extend(cipherState.GetCounterBytes(), uPosition - top * stride - left, uSource, 32, stride, blockWidth + CodeTables2.EdgeMargins[1][fracX], blockHeight + CodeTables2.EdgeMargins[1][fracY], x - left, y - top, width, height);
				uSource = new BinaryBuffer(cipherState.GetCounterBytes());
				uPosition = left + 32 * top;
				blockKernels[top][left](currentFrame.GetPlanes()[1], uOffset, stride, uSource, uPosition, 32, blockHeight, fracX, fracY);
				// V is extended only after U has been filtered, because both planes use the same
				// array and this call overwrites it.
				EdgeExtender.Extend(cipherState.GetCounterBytes(), vPosition - top * stride - left, vSource, 32, stride, blockWidth + CodeTables2.EdgeMargins[1][fracX], blockHeight + CodeTables2.EdgeMargins[1][fracY], x - left, y - top, width, height);
				vSource = new BinaryBuffer(cipherState.GetCounterBytes());
				vPosition = left + 32 * top;
				blockKernels[top][left](currentFrame.GetPlanes()[2], vOffset, stride, vSource, vPosition, 32, blockHeight, fracX, fracY);
			}
			else
			{
				blockKernels[top][left](currentFrame.GetPlanes()[1], uOffset, stride, uSource, uPosition, stride, blockHeight, fracX, fracY);
				blockKernels[top][left](currentFrame.GetPlanes()[2], vOffset, stride, vSource, vPosition, stride, blockHeight, fracX, fracY);
			}
		}
		else
		{
			blockKernels[0][0](currentFrame.GetPlanes()[1], uOffset, stride, uSource, uPosition + y * stride + x, stride, blockHeight, 0, 0);
			blockKernels[0][0](currentFrame.GetPlanes()[2], vOffset, stride, vSource, vPosition + y * stride + x, stride, blockHeight, 0, 0);
		}
	}

	private void PredictLuma(int offset, FrameBuffer2 reference, MotionVector vector, int x, int y, int blockWidth, int blockHeight, int width, int height, int stride, BlockWriter3.InterpolationKernel[][] blockKernels)
	{
		IBinaryBuffer source = reference.GetPlanes()[0];
		int position = 0;
		if (Vp8FrameDecoder.PackPoint(vector) != 0)
		{
			// Luma vectors are in quarter pixels. Shifting left by one turns the fraction into
			// eighths for the shared margin tables: X = 5 gives fraction 2 and a whole part of
			// 5>>2 = 1.
			int fracX = vector.GetX() << 1 & 7;
			int left = CodeTables2.EdgeMargins[0][fracX];
			int fracY = vector.GetY() << 1 & 7;
			int top = CodeTables2.EdgeMargins[0][fracY];
			x += vector.GetX() >> 2;
			y += vector.GetY() >> 2;
			position = y * stride + x;
			int sourceStride = stride;
			if (x < left || x >= width - blockWidth - CodeTables2.EdgeMargins[2][fracX] || y < top || y >= height - blockHeight - CodeTables2.EdgeMargins[2][fracY])
			{
				EdgeExtender.Extend(cipherState.GetCounterBytes(), position - top * stride - left, source, 32, stride, blockWidth + CodeTables2.EdgeMargins[1][fracX], blockHeight + CodeTables2.EdgeMargins[1][fracY], x - left, y - top, width, height);
				source = new BinaryBuffer(cipherState.GetCounterBytes());
				position = left + 32 * top;
				// Once the padded copy is used, the kernel must read it with the array's stride of
				// 32, not the frame stride.
				sourceStride = 32;
			}
			blockKernels[top][left](currentFrame.GetPlanes()[0], offset, stride, source, position, sourceStride, blockHeight, fracX, fracY);
		}
		else
		{
			blockKernels[0][0](currentFrame.GetPlanes()[0], offset, stride, source, position + y * stride + x, stride, blockHeight, 0, 0);
		}
	}

	private void PredictPartition(int[] offsets, FrameBuffer2 reference, int x, int y, int partX, int partY, int blockWidth, int blockHeight, int width, int height, MotionVector vector)
	{
		// Luma is predicted before the version 3 mask, so only chroma sees the vector with its low
		// three bits cleared.
		MotionVector chromaVector = vector;
		// A luma width of 16 selects kernels[0] and a width of 8 selects kernels[1].
		PredictLuma(offsets[0] + partY * lumaStride + partX, reference, vector, x + partX, y + partY, blockWidth, blockHeight, width, height, lumaStride, kernels[Convert.ToByte(blockWidth == 8)]);
		if (version == 3)
		{
			chromaVector.SetX(chromaVector.GetX() & -8);
			chromaVector.SetY(chromaVector.GetY() & -8);
		}
		x >>= 1;
		y >>= 1;
		partX >>= 1;
		partY >>= 1;
		width >>= 1;
		height >>= 1;
		blockWidth >>= 1;
		blockHeight >>= 1;
		// After halving, a chroma width of 8 selects kernels[1] and a width of 4 selects
		// kernels[2].
		PredictChroma(offsets[1] + partY * chromaStride + partX, offsets[2] + partY * chromaStride + partX, reference, chromaVector, x + partX, y + partY, blockWidth, blockHeight, width, height, chromaStride, kernels[1 + Convert.ToByte(blockWidth == 4)]);
	}

	/// <summary>
	/// Moves 8 bytes between a saved row and a plane, either by swapping or by CopyBlock. If either
	/// range would fall outside its array, it does nothing.
	/// </summary>
	private static void CopyEdge(byte[] row, IBinaryBuffer plane, int rowOffset, int planeOffset, bool swap)
	{
		if (rowOffset >= 0 && planeOffset >= 0 && planeOffset + 8 <= plane.Length() && rowOffset + 8 <= row.Length)
		{
			if (swap)
			{
				MathHelpers.SwapRanges(row, plane, rowOffset, planeOffset, 8);
			}
			else
			{
				MemoryBuffer.CopyBlock(row, rowOffset, plane, planeOffset, 8L);
			}
		}
	}

	/// <summary>
	/// Works on the row just above the macroblock by stepping each offset back one stride. Column
	/// must be at least 1, since rows[column - 1] is read.
	/// </summary>
	private void SaveEdges(byte[][] rows, int column, int lumaOffset, int uOffset, int vOffset, int mbX, int mbY, bool swap)
	{
		int previous = column - 1;
		lumaOffset -= lumaStride;
		uOffset -= chromaStride;
		vOffset -= chromaStride;
		// Each saved row holds luma at 0 and 8, U at 16 and V at 24. Some calls pass true for swap
		// regardless of the swap argument.
		CopyEdge(rows[previous], currentFrame.GetPlanes()[0], 8, lumaOffset - 8, swap);
		CopyEdge(rows[column], currentFrame.GetPlanes()[0], 0, lumaOffset, swap);
		CopyEdge(rows[column], currentFrame.GetPlanes()[0], 8, lumaOffset + 8, true);
		// The next column's row is touched only when this is not the last macroblock column, so
		// rows[column + 1] stays in range.
		if (mbX < mbColumns - 1)
		{
			CopyEdge(rows[column + 1], currentFrame.GetPlanes()[0], 0, lumaOffset + 16, true);
		}
		// Chroma edges are handled only when the loop filter is off or on the first macroblock
		// row.
		if (!loopFilter.GetFilterEnabled() || mbY == 0)
		{
			CopyEdge(rows[previous], currentFrame.GetPlanes()[1], 16, uOffset - 8, swap);
			CopyEdge(rows[previous], currentFrame.GetPlanes()[2], 24, vOffset - 8, swap);
			CopyEdge(rows[column], currentFrame.GetPlanes()[1], 16, uOffset, true);
			CopyEdge(rows[column], currentFrame.GetPlanes()[2], 24, vOffset, true);
		}
	}
}
