/*
 * Applies a separable maximum or minimum filter to a bitmap. ApplyFilter first filters each row of
 * the source into the destination, then filters each column of the destination in place, so the
 * column pass works on the row-filtered image. For every channel, each pass keeps a buffer of the
 * pixels inside the window and the buffer index of the current best value. A new pixel then costs
 * one comparison, and the buffer is rescanned only when the best pixel leaves the window. Rows or
 * columns shorter than a full window go to FilterRows or FilterColumns, which index their buffers
 * by position rather than as a ring. Configure sets the radii, diameters and mode held in fields
 * that every pass reads; if Configure is never called, the radii stay 0 and the window is one
 * pixel.
 */
using System.Drawing;

/// <summary>
/// Separable rank filter: each channel of every pixel is replaced by the
/// maximum or the minimum of that channel within a window around it, first
/// along the rows and then along the columns.
/// </summary>
internal sealed class MinMaxFilter
{
	/// <summary>
	/// Half-width of the window: pixel x uses columns x - horizRadius to x + horizRadius, clipped
	/// to the row.
	/// </summary>
	private int horizRadius;
	/// <summary>
	/// Half-height of the window: row y uses rows y - vertRadius to y + vertRadius, clipped to the
	/// column.
	/// </summary>
	private int vertRadius;
	/// <summary>
	/// True selects the maximum and false the minimum; every pass passes it to Is_Better.
	/// </summary>
	private bool useMaximum;
	/// <summary>
	/// Length of the horizontal ring buffer, 2 * horizRadius + 1. It is 0 until Configure or
	/// ApplyFilter sets it.
	/// </summary>
	private int diameterX;
	/// <summary>
	/// Length of the vertical ring buffer, 2 * vertRadius + 1. It is 0 until Configure or
	/// ApplyFilter sets it.
	/// </summary>
	private int diameterY;

	/// <summary>Scans the values from start + 2 up to end and folds them into the running best.</summary>
	private void Search_For_Best(int start, int end, ref int colour, int[] col, ref int best, ref int index)
	{
		// The caller has already seeded best and index with col[start + 1], so the scan begins at
		// start + 2; start is the position that just left the window. Is_Better accepts ties, so
		// index ends on the last of several equal values. colour is left holding the last value
		// read.
		for (int i = start + 2; i < end; i++)
		{
			colour = col[i];
			if (Is_Better(colour, best, useMaximum))
			{
				best = colour;
				index = i;
			}
		}
	}

	/// <summary>Scans count - 1 entries of the ring buffer from start on and folds them into the running best.</summary>
	private void Search_For_Best(int count, ref int colour, ref int[] col, ref int start, ref int best, ref int index, int length)
	{
		// Walks the ring from start and wraps at length. The caller seeds best with the newest
		// slot, so this loop plus that seed covers count slots. start is advanced by reference,
		// which is why each caller passes its own copy of next.
		for (int i = 1; i < count; i++)
		{
			colour = col[start];
			if (Is_Better(colour, best, useMaximum))
			{
				best = colour;
				index = start;
			}
			start = (start + 1) % length;
		}
	}

	/// <summary>
	/// Sets the window radii. The window is 2*radius+1 pixels in each direction.
	/// </summary>
	/// <param name="horizRadius">Horizontal radius in pixels; 0 or less leaves the current setting.</param>
	/// <param name="vertRadius">Vertical radius in pixels; 0 or less leaves the current setting.</param>
	/// <param name="useMaximum">True to take the largest value in the window, false to take the smallest.</param>
	public void Configure(int horizRadius, int vertRadius, bool useMaximum)
	{
		// Both radii must be positive for anything to change. If either is 0 or less, the radii,
		// the diameters and useMaximum all keep their old values.
		if (horizRadius > 0 && vertRadius > 0)
		{
			this.horizRadius = horizRadius;
			this.vertRadius = vertRadius;
			// Example: horizRadius 2 gives diameterX 5, which is the length of the horizontal ring
			// buffer.
			diameterX = 2 * horizRadius + 1;
			diameterY = 2 * vertRadius + 1;
			this.useMaximum = useMaximum;
		}
	}

	/// <returns>The bounds of the image, starting at the origin.</returns>
	public Rectangle GetImageBounds(Bitmap img)
	{
		return new Rectangle(0, 0, img.Width, img.Height);
	}

	/// <inheritdoc cref="GetImageBounds(Bitmap)"/>
	public Rectangle GetImageBounds(Image img)
	{
		return new Rectangle(0, 0, img.Width, img.Height);
	}

	/// <summary>
	/// True if the candidate value <paramref name="a"/> should replace the current value <paramref name="b"/>.
	/// </summary>
	private static bool Is_Better(int a, int b, bool useMaximum)
	{
		// Ties return true in both modes, so an equal value that arrives later takes over the
		// index. The tracked best then stays in the window longer, which delays a rescan. In
		// maximum mode a replaces b when a >= b; in minimum mode a replaces b when a <= b.
		if (a > b)
		{
			return useMaximum;
		}
		return a >= b || !useMaximum;
	}

	/// <summary>
	/// Horizontal pass used when the image is not wider than the window.
	/// </summary>
	private void FilterRows(Bitmap src, Bitmap dst)
	{
		int width = src.Width;
		int height = src.Height;
		int srcIndex;
		int dstIndex;
		int colour;
		int c;
		int bestA;
		int bestR;
		int bestG;
		int bestB;
		int altA = 0;
		int altR = 0;
		int altG = 0;
		int altB = 0;
		int i;
		// ApplyFilter calls this method only when width <= 2 * horizRadius. This branch handles
		// the narrower case, width <= horizRadius.
		if (width <= horizRadius)
		{
			// The window covers the whole row: every pixel of the row gets the row's result.
			for (int row = 0; row < height; row++)
			{
				srcIndex = row * src.Width;
				dstIndex = row * dst.Width;
				colour = BitmapHelper.ColorToRgb(BitmapHelper.PixelAt(src, srcIndex++));
				// Each channel keeps its bit position. Alpha is shifted down to 0..255, while red,
				// green and blue are only masked. Each value is therefore compared only with the
				// same channel, and it is shifted back down when the pixel is written.
				bestA = (int)((uint)colour >> 24);
				bestR = colour & 0xff0000;
				bestG = colour & 0xff00;
				bestB = colour & 0xff;
				for (i = 1; i < width; i++)
				{
					colour = BitmapHelper.ColorToRgb(BitmapHelper.PixelAt(src, srcIndex++));
					altA = (int)((uint)colour >> 24);
					altR = colour & 0xff0000;
					altG = colour & 0xff00;
					altB = colour & 0xff;
					if (Is_Better(altA, bestA, useMaximum))
					{
						bestA = altA;
					}
					if (Is_Better(altR, bestR, useMaximum))
					{
						bestR = altR;
					}
					if (Is_Better(altG, bestG, useMaximum))
					{
						bestG = altG;
					}
					if (Is_Better(altB, bestB, useMaximum))
					{
						bestB = altB;
					}
				}
				for (i = 0; i < width; i++)
				{
					BitmapHelper.SetPixelAt(ref dst, dstIndex++, Color.FromArgb((byte)bestA, (byte)(bestR >> 16), (byte)(bestG >> 8), (byte)bestB));
				}
			}
			return;
		}
		// These buffers are indexed by pixel position, not as a ring, because the whole row is at
		// most 2 * horizRadius pixels and is read once. They are reused for every row.
		int[] aArr = new int[width];
		int[] rArr = new int[width];
		int[] gArr = new int[width];
		int[] bArr = new int[width];
		for (int row = 0; row < height; row++)
		{
			srcIndex = row * src.Width;
			dstIndex = row * dst.Width;
			c = 0;
			// These hold the position of each channel's current best, so the shrink step can tell
			// when that pixel leaves the window.
			int aIdx = 0;
			int rIdx = 0;
			int gIdx = 0;
			int bIdx = 0;
			colour = BitmapHelper.ColorToRgb(BitmapHelper.PixelAt(src, srcIndex++));
			bestA = (int)((uint)colour >> 24);
			bestR = colour & 0xff0000;
			bestG = colour & 0xff00;
			bestB = colour & 0xff;
			aArr[0] = bestA;
			rArr[0] = bestR;
			gArr[0] = bestG;
			bArr[0] = bestB;
			// Reads pixels 1 to horizRadius, the right half of pixel 0's window. These all exist
			// because horizRadius < width here.
			for (i = 1; i <= horizRadius; i++)
			{
				colour = BitmapHelper.ColorToRgb(BitmapHelper.PixelAt(src, srcIndex++));
				altA = (int)((uint)colour >> 24);
				altR = colour & 0xff0000;
				altG = colour & 0xff00;
				altB = colour & 0xff;
				aArr[i] = altA;
				rArr[i] = altR;
				gArr[i] = altG;
				bArr[i] = altB;
				if (Is_Better(altA, bestA, useMaximum))
				{
					bestA = altA;
					aIdx = i;
				}
				if (Is_Better(altR, bestR, useMaximum))
				{
					bestR = altR;
					rIdx = i;
				}
				if (Is_Better(altG, bestG, useMaximum))
				{
					bestG = altG;
					gIdx = i;
				}
				if (Is_Better(altB, bestB, useMaximum))
				{
					bestB = altB;
					bIdx = i;
				}
			}
			// The first pixel of the row sees only the right half of the window.
			BitmapHelper.SetPixelAt(ref dst, dstIndex++, Color.FromArgb((byte)bestA, (byte)(bestR >> 16), (byte)(bestG >> 8), (byte)bestB));
			// The window grows to the right while pixels remain.
			for (i = 1; i <= width - horizRadius - 1; i++)
			{
				// Pixel i's window runs from 0 to i + horizRadius, so no pixel leaves yet. Only
				// the entering pixel i + horizRadius is compared with the best. This stops once
				// that entering pixel is the last one in the row.
				colour = BitmapHelper.ColorToRgb(BitmapHelper.PixelAt(src, srcIndex++));
				bestA = aArr[aIdx];
				altA = (int)((uint)colour >> 24);
				aArr[i + horizRadius] = altA;
				if (Is_Better(altA, bestA, useMaximum))
				{
					bestA = altA;
					aIdx = i + horizRadius;
				}
				bestR = rArr[rIdx];
				altR = colour & 0xff0000;
				rArr[i + horizRadius] = altR;
				if (Is_Better(altR, bestR, useMaximum))
				{
					bestR = altR;
					rIdx = i + horizRadius;
				}
				bestG = gArr[gIdx];
				altG = colour & 0xff00;
				gArr[i + horizRadius] = altG;
				if (Is_Better(altG, bestG, useMaximum))
				{
					bestG = altG;
					gIdx = i + horizRadius;
				}
				bestB = bArr[bIdx];
				altB = colour & 0xff;
				bArr[i + horizRadius] = altB;
				if (Is_Better(altB, bestB, useMaximum))
				{
					bestB = altB;
					bIdx = i + horizRadius;
				}
				BitmapHelper.SetPixelAt(ref dst, dstIndex++, Color.FromArgb((byte)bestA, (byte)(bestR >> 16), (byte)(bestG >> 8), (byte)bestB));
			}
			// Pixels whose window spans the whole row repeat the previous result.
			for (i = width - horizRadius; i <= horizRadius; i++)
			{
				// Pixels from width - horizRadius to horizRadius have windows that cover the whole
				// row, so each copies the output just written to its left. Because this reads dst,
				// it must run after the grow loop. Example: width 5 and horizRadius 3 give pixels
				// 2 and 3.
				BitmapHelper.SetPixelAt(ref dst, dstIndex, BitmapHelper.PixelAt(dst, dstIndex - 1));
				dstIndex++;
			}
			// The window shrinks from the left towards the end of the row.
			for (i = horizRadius + 1; i < width; i++)
			{
				// c is the position leaving the window, i - horizRadius - 1. Only when c held the
				// best is the rest of the row rescanned, starting from c + 1; otherwise the best
				// is still inside the window and is reloaded from the buffer. Example: width 5 and
				// horizRadius 3 at i 4 give c 0 and the window 1 to 4.
				if (aIdx == c)
				{
					bestA = aArr[c + 1];
					aIdx = c + 1;
					Search_For_Best(c, width, ref altA, aArr, ref bestA, ref aIdx);
				}
				else
				{
					bestA = aArr[aIdx];
				}
				if (rIdx == c)
				{
					bestR = rArr[c + 1];
					rIdx = c + 1;
					Search_For_Best(c, width, ref altR, rArr, ref bestR, ref rIdx);
				}
				else
				{
					bestR = rArr[rIdx];
				}
				if (gIdx == c)
				{
					bestG = gArr[c + 1];
					gIdx = c + 1;
					Search_For_Best(c, width, ref altG, gArr, ref bestG, ref gIdx);
				}
				else
				{
					bestG = gArr[gIdx];
				}
				if (bIdx == c)
				{
					bestB = bArr[c + 1];
					bIdx = c + 1;
					Search_For_Best(c, width, ref altB, bArr, ref bestB, ref bIdx);
				}
				else
				{
					bestB = bArr[bIdx];
				}
				c++;
				BitmapHelper.SetPixelAt(ref dst, dstIndex++, Color.FromArgb((byte)bestA, (byte)(bestR >> 16), (byte)(bestG >> 8), (byte)bestB));
			}
		}
	}

	/// <summary>
	/// Vertical pass used when the image is not taller than the window; it works
	/// on the destination, which already holds the horizontal result.
	/// </summary>
	private void FilterColumns(Bitmap src, Bitmap dst)
	{
		// src supplies only the dimensions; every pixel read and write in this method uses dst.
		int width = src.Width;
		int height = src.Height;
		// offset is always 0, and stride moves one row down in dst, so srcIndex and dstIndex both
		// walk down a single column.
		int offset = 0;
		int stride = dst.Width;
		int srcIndex;
		int dstIndex;
		int colour;
		int c;
		int bestA;
		int bestR;
		int bestG;
		int bestB;
		int altA = 0;
		int altR = 0;
		int altG = 0;
		int altB = 0;
		int i;
		// ApplyFilter calls this method only when height <= 2 * vertRadius. This branch handles
		// the shorter case, height <= vertRadius.
		if (height <= vertRadius)
		{
			// The window covers the whole column: every pixel of the column gets the column's result.
			for (int col = 0; col < width; col++)
			{
				dstIndex = offset + col;
				srcIndex = offset + col;
				colour = BitmapHelper.ColorToRgb(BitmapHelper.PixelAt(dst, srcIndex));
				srcIndex += stride;
				bestA = (int)((uint)colour >> 24);
				bestR = colour & 0xff0000;
				bestG = colour & 0xff00;
				bestB = colour & 0xff;
				for (i = 1; i < height; i++)
				{
					colour = BitmapHelper.ColorToRgb(BitmapHelper.PixelAt(dst, srcIndex));
					srcIndex += stride;
					altA = (int)((uint)colour >> 24);
					altR = colour & 0xff0000;
					altG = colour & 0xff00;
					altB = colour & 0xff;
					if (Is_Better(altA, bestA, useMaximum))
					{
						bestA = altA;
					}
					if (Is_Better(altR, bestR, useMaximum))
					{
						bestR = altR;
					}
					if (Is_Better(altG, bestG, useMaximum))
					{
						bestG = altG;
					}
					if (Is_Better(altB, bestB, useMaximum))
					{
						bestB = altB;
					}
				}
				for (i = 0; i < height; i++)
				{
					BitmapHelper.SetPixelAt(ref dst, dstIndex, Color.FromArgb((byte)bestA, (byte)(bestR >> 16), (byte)(bestG >> 8), (byte)bestB));
					dstIndex += dst.Width;
				}
			}
			return;
		}
		// Buffers are indexed by row. Each row of a column is read into them before any write
		// reaches that row, so the in-place update only ever reads row-filtered values.
		int[] aArr = new int[height];
		int[] rArr = new int[height];
		int[] gArr = new int[height];
		int[] bArr = new int[height];
		for (int col = 0; col < width; col++)
		{
			dstIndex = offset + col;
			srcIndex = offset + col;
			c = 0;
			int aIdx = 0;
			int rIdx = 0;
			int gIdx = 0;
			int bIdx = 0;
			colour = BitmapHelper.ColorToRgb(BitmapHelper.PixelAt(dst, srcIndex));
			srcIndex += stride;
			bestA = (int)((uint)colour >> 24);
			bestR = colour & 0xff0000;
			bestG = colour & 0xff00;
			bestB = colour & 0xff;
			aArr[0] = bestA;
			rArr[0] = bestR;
			gArr[0] = bestG;
			bArr[0] = bestB;
			for (i = 1; i <= vertRadius; i++)
			{
				colour = BitmapHelper.ColorToRgb(BitmapHelper.PixelAt(dst, srcIndex));
				srcIndex += stride;
				altA = (int)((uint)colour >> 24);
				altR = colour & 0xff0000;
				altG = colour & 0xff00;
				altB = colour & 0xff;
				aArr[i] = altA;
				rArr[i] = altR;
				gArr[i] = altG;
				bArr[i] = altB;
				if (Is_Better(altA, bestA, useMaximum))
				{
					bestA = altA;
					aIdx = i;
				}
				if (Is_Better(altR, bestR, useMaximum))
				{
					bestR = altR;
					rIdx = i;
				}
				if (Is_Better(altG, bestG, useMaximum))
				{
					bestG = altG;
					gIdx = i;
				}
				if (Is_Better(altB, bestB, useMaximum))
				{
					bestB = altB;
					bIdx = i;
				}
			}
			BitmapHelper.SetPixelAt(ref dst, dstIndex, Color.FromArgb((byte)bestA, (byte)(bestR >> 16), (byte)(bestG >> 8), (byte)bestB));
			dstIndex += stride;
			// Mirrors the horizontal grow step: row i's window runs from 0 to i + vertRadius, so
			// only the entering row is compared with the best.
			for (i = 1; i <= height - vertRadius - 1; i++)
			{
				colour = BitmapHelper.ColorToRgb(BitmapHelper.PixelAt(dst, srcIndex));
				srcIndex += stride;
				bestA = aArr[aIdx];
				altA = (int)((uint)colour >> 24);
				aArr[i + vertRadius] = altA;
				if (Is_Better(altA, bestA, useMaximum))
				{
					bestA = altA;
					aIdx = i + vertRadius;
				}
				bestR = rArr[rIdx];
				altR = colour & 0xff0000;
				rArr[i + vertRadius] = altR;
				if (Is_Better(altR, bestR, useMaximum))
				{
					bestR = altR;
					rIdx = i + vertRadius;
				}
				bestG = gArr[gIdx];
				altG = colour & 0xff00;
				gArr[i + vertRadius] = altG;
				if (Is_Better(altG, bestG, useMaximum))
				{
					bestG = altG;
					gIdx = i + vertRadius;
				}
				bestB = bArr[bIdx];
				altB = colour & 0xff;
				bArr[i + vertRadius] = altB;
				if (Is_Better(altB, bestB, useMaximum))
				{
					bestB = altB;
					bIdx = i + vertRadius;
				}
				BitmapHelper.SetPixelAt(ref dst, dstIndex, Color.FromArgb((byte)bestA, (byte)(bestR >> 16), (byte)(bestG >> 8), (byte)bestB));
				dstIndex += stride;
			}
			// Rows whose window covers the whole column copy the result just written in the row
			// above.
			for (i = height - vertRadius; i <= vertRadius; i++)
			{
				BitmapHelper.SetPixelAt(ref dst, dstIndex, BitmapHelper.PixelAt(dst, dstIndex - dst.Width));
				dstIndex += stride;
			}
			for (i = vertRadius + 1; i < height; i++)
			{
				// c is the row leaving the window, i - vertRadius - 1. The column below c + 1 is
				// rescanned only when c held the best.
				if (aIdx == c)
				{
					bestA = aArr[c + 1];
					aIdx = c + 1;
					Search_For_Best(c, height, ref altA, aArr, ref bestA, ref aIdx);
				}
				else
				{
					bestA = aArr[aIdx];
				}
				if (rIdx == c)
				{
					bestR = rArr[c + 1];
					rIdx = c + 1;
					Search_For_Best(c, height, ref altR, rArr, ref bestR, ref rIdx);
				}
				else
				{
					bestR = rArr[rIdx];
				}
				if (gIdx == c)
				{
					bestG = gArr[c + 1];
					gIdx = c + 1;
					Search_For_Best(c, height, ref altG, gArr, ref bestG, ref gIdx);
				}
				else
				{
					bestG = gArr[gIdx];
				}
				if (bIdx == c)
				{
					bestB = bArr[c + 1];
					bIdx = c + 1;
					Search_For_Best(c, height, ref altB, bArr, ref bestB, ref bIdx);
				}
				else
				{
					bestB = bArr[bIdx];
				}
				c++;
				BitmapHelper.SetPixelAt(ref dst, dstIndex, Color.FromArgb((byte)bestA, (byte)(bestR >> 16), (byte)(bestG >> 8), (byte)bestB));
				dstIndex += dst.Width;
			}
		}
	}

	/// <summary>
	/// Filters the source into the destination with the configured window, first
	/// along the rows and then along the columns of the destination.
	/// </summary>
	/// <returns>The destination bitmap.</returns>
	public Bitmap ApplyFilter(Bitmap src, Bitmap dst)
	{
		// Both offsets stay 0. Pixel indices are row * stride + column, with the source and
		// destination strides kept separate.
		int srcOffset = 0;
		int dstOffset = 0;
		int width = src.Width;
		int height = src.Height;
		int srcStride = src.Width;
		int dstStride = dst.Width;
		int srcIndex;
		int dstIndex;
		int colour;
		int c;
		int aIdx;
		int rIdx;
		int gIdx;
		int bIdx;
		int bestA;
		int bestR;
		int bestG;
		int bestB;
		int last;
		int remaining;
		int next;
		int i;
		int t;
		// An unconfigured filter falls back to a one-pixel window, since the radii stay 0.
		if (diameterX == 0)
		{
			diameterX = 2 * horizRadius + 1;
		}
		if (diameterY == 0)
		{
			diameterY = 2 * vertRadius + 1;
		}
		int altA = 0;
		int altR = 0;
		int altG = 0;
		int altB = 0;
		// The ring path needs at least diameterX pixels per row. Rows of at most 2 * horizRadius
		// pixels go to FilterRows instead.
		if (width <= 2 * horizRadius)
		{
			FilterRows(src, dst);
		}
		else
		{
			// One ring buffer per channel, with diameterX slots. Pixel p of a row lives in slot p
			// % diameterX, and the buffers are reused for each row.
			int[] aArr = new int[diameterX];
			int[] rArr = new int[diameterX];
			int[] gArr = new int[diameterX];
			int[] bArr = new int[diameterX];
			for (int row = 0; row < height; row++)
			{
				srcIndex = srcOffset + row * srcStride;
				dstIndex = dstOffset + row * dstStride;
				c = 0;
				aIdx = 0;
				rIdx = 0;
				gIdx = 0;
				bIdx = 0;
				colour = BitmapHelper.ColorToRgb(BitmapHelper.PixelAt(src, srcIndex++));
				bestA = (int)((uint)colour >> 24);
				bestR = colour & 0xff0000;
				bestG = colour & 0xff00;
				bestB = colour & 0xff;
				aArr[0] = bestA;
				rArr[0] = bestR;
				gArr[0] = bestG;
				bArr[0] = bestB;
				// Reads pixels 1 to horizRadius into slots 1 to horizRadius, which gives pixel 0
				// its clipped window.
				for (i = 1; i <= horizRadius; i++)
				{
					colour = BitmapHelper.ColorToRgb(BitmapHelper.PixelAt(src, srcIndex++));
					altA = (int)((uint)colour >> 24);
					altR = colour & 0xff0000;
					altG = colour & 0xff00;
					altB = colour & 0xff;
					aArr[i] = altA;
					rArr[i] = altR;
					gArr[i] = altG;
					bArr[i] = altB;
					if (Is_Better(altA, bestA, useMaximum))
					{
						bestA = altA;
						aIdx = i;
					}
					if (Is_Better(altR, bestR, useMaximum))
					{
						bestR = altR;
						rIdx = i;
					}
					if (Is_Better(altG, bestG, useMaximum))
					{
						bestG = altG;
						gIdx = i;
					}
					if (Is_Better(altB, bestB, useMaximum))
					{
						bestB = altB;
						bIdx = i;
					}
				}
				if (bestA <= 255 && bestR <= 0xff0000 && bestG <= 0xff00 && bestB <= 255)
				{
					BitmapHelper.SetPixelAt(ref dst, dstIndex++, Color.FromArgb(bestA, bestR >> 16, bestG >> 8, bestB));
				}
				// The window grows until it is fully engaged.
				for (i = 1; i <= horizRadius; i++)
				{
					// Pixel i's window runs from 0 to i + horizRadius. The entering pixel goes to
					// slot i + horizRadius, which fills the slots up to 2 * horizRadius; nothing
					// has left the window yet.
					colour = BitmapHelper.ColorToRgb(BitmapHelper.PixelAt(src, srcIndex++));
					bestA = aArr[aIdx];
					altA = (int)((uint)colour >> 24);
					aArr[i + horizRadius] = altA;
					if (Is_Better(altA, bestA, useMaximum))
					{
						bestA = altA;
						aIdx = i + horizRadius;
					}
					bestR = rArr[rIdx];
					altR = colour & 0xff0000;
					rArr[i + horizRadius] = altR;
					if (Is_Better(altR, bestR, useMaximum))
					{
						bestR = altR;
						rIdx = i + horizRadius;
					}
					bestG = gArr[gIdx];
					altG = colour & 0xff00;
					gArr[i + horizRadius] = altG;
					if (Is_Better(altG, bestG, useMaximum))
					{
						bestG = altG;
						gIdx = i + horizRadius;
					}
					bestB = bArr[bIdx];
					altB = colour & 0xff;
					bArr[i + horizRadius] = altB;
					if (Is_Better(altB, bestB, useMaximum))
					{
						bestB = altB;
						bIdx = i + horizRadius;
					}
					BitmapHelper.SetPixelAt(ref dst, dstIndex++, Color.FromArgb((byte)bestA, (byte)(bestR >> 16), (byte)(bestG >> 8), (byte)bestB));
				}
				// Steady state: the window slides along the row through a ring buffer.
				for (i = horizRadius + 1; i <= width - 1 - horizRadius; i++)
				{
					// Slot c holds pixel i - horizRadius - 1, the one leaving the window. The
					// entering pixel i + horizRadius overwrites it, since both indices give the
					// same slot modulo diameterX. Example: horizRadius 1 at i 2 puts pixel 3 into
					// slot 0 in place of pixel 0.
					colour = BitmapHelper.ColorToRgb(BitmapHelper.PixelAt(src, srcIndex++));
					altA = (int)((uint)colour >> 24);
					altR = colour & 0xff0000;
					altG = colour & 0xff00;
					altB = colour & 0xff;
					aArr[c] = altA;
					rArr[c] = altR;
					gArr[c] = altG;
					bArr[c] = altB;
					// If the overwritten slot held the best, the whole ring is rescanned,
					// including the new pixel. Otherwise one comparison with the entering value is
					// enough, and a tie moves the index to c.
					if (aIdx == c)
					{
						bestA = aArr[0];
						aIdx = 0;
						for (t = 1; t < diameterX; t++)
						{
							altA = aArr[t];
							if (Is_Better(altA, bestA, useMaximum))
							{
								bestA = altA;
								aIdx = t;
							}
						}
					}
					else
					{
						bestA = aArr[aIdx];
						if (Is_Better(altA, bestA, useMaximum))
						{
							bestA = altA;
							aIdx = c;
						}
					}
					if (rIdx == c)
					{
						bestR = rArr[0];
						rIdx = 0;
						for (t = 1; t < diameterX; t++)
						{
							altR = rArr[t];
							if (Is_Better(altR, bestR, useMaximum))
							{
								bestR = altR;
								rIdx = t;
							}
						}
					}
					else
					{
						bestR = rArr[rIdx];
						if (Is_Better(altR, bestR, useMaximum))
						{
							bestR = altR;
							rIdx = c;
						}
					}
					if (gIdx == c)
					{
						bestG = gArr[0];
						gIdx = 0;
						for (t = 1; t < diameterX; t++)
						{
							altG = gArr[t];
							if (Is_Better(altG, bestG, useMaximum))
							{
								bestG = altG;
								gIdx = t;
							}
						}
					}
					else
					{
						bestG = gArr[gIdx];
						if (Is_Better(altG, bestG, useMaximum))
						{
							bestG = altG;
							gIdx = c;
						}
					}
					if (bIdx == c)
					{
						bestB = bArr[0];
						bIdx = 0;
						for (t = 1; t < diameterX; t++)
						{
							altB = bArr[t];
							if (Is_Better(altB, bestB, useMaximum))
							{
								bestB = altB;
								bIdx = t;
							}
						}
					}
					else
					{
						bestB = bArr[bIdx];
						if (Is_Better(altB, bestB, useMaximum))
						{
							bestB = altB;
							bIdx = c;
						}
					}
					BitmapHelper.SetPixelAt(ref dst, dstIndex++, Color.FromArgb((byte)bestA, (byte)(bestR >> 16), (byte)(bestG >> 8), (byte)bestB));
					// c follows the oldest pixel around the ring.
					c = (c + 1) % diameterX;
				}
				// The window shrinks towards the end of the row.
				last = (c == 0) ? (diameterX - 1) : (c - 1);
				// The first shrinking window, width - 2 * horizRadius to width - 1, holds
				// diameterX - 1 pixels. remaining drops by one at each step.
				remaining = diameterX - 1;
				for (i = width - horizRadius; i < width; i++)
				{
					// When the leaving slot c held the best, last seeds the search and remaining -
					// 1 slots from next are scanned; otherwise the best is kept. Example:
					// horizRadius 1 and width 5 at i 4 give c 2, last 1 and next 0, so slots 0 and
					// 1 hold pixels 3 and 4.
					next = (c + 1) % diameterX;
					if (aIdx == c)
					{
						bestA = aArr[last];
						int start = next;
						Search_For_Best(remaining, ref altA, ref aArr, ref start, ref bestA, ref aIdx, diameterX);
					}
					if (rIdx == c)
					{
						bestR = rArr[last];
						int start2 = next;
						Search_For_Best(remaining, ref altR, ref rArr, ref start2, ref bestR, ref rIdx, diameterX);
					}
					if (gIdx == c)
					{
						bestG = gArr[last];
						int start3 = next;
						Search_For_Best(remaining, ref altG, ref gArr, ref start3, ref bestG, ref gIdx, diameterX);
					}
					if (bIdx == c)
					{
						bestB = bArr[last];
						int start4 = next;
						Search_For_Best(remaining, ref altB, ref bArr, ref start4, ref bestB, ref bIdx, diameterX);
					}
					BitmapHelper.SetPixelAt(ref dst, dstIndex++, Color.FromArgb((byte)bestA, (byte)(bestR >> 16), (byte)(bestG >> 8), (byte)bestB));
					c = (c + 1) % diameterX;
					remaining--;
				}
			}
		}
		// Runs after the horizontal pass and reads dst, so columns are filtered from the
		// row-filtered image. Columns of at most 2 * vertRadius rows go to FilterColumns instead.
		if (height <= 2 * vertRadius)
		{
			FilterColumns(src, dst);
		}
		else
		{
			// Same ring scheme as the rows, with diameterY slots and dstStride as the step from
			// one row to the next.
			int[] aArr2 = new int[diameterY];
			int[] rArr2 = new int[diameterY];
			int[] gArr2 = new int[diameterY];
			int[] bArr2 = new int[diameterY];
			for (int col = 0; col < width; col++)
			{
				dstIndex = dstOffset + col;
				// srcIndex is a read cursor into dst that runs vertRadius rows ahead of dstIndex,
				// so each row is buffered before it is overwritten.
				srcIndex = dstOffset + col;
				c = 0;
				aIdx = 0;
				rIdx = 0;
				gIdx = 0;
				bIdx = 0;
				colour = BitmapHelper.ColorToRgb(BitmapHelper.PixelAt(dst, srcIndex));
				srcIndex += dstStride;
				bestA = (int)((uint)colour >> 24);
				bestR = colour & 0xff0000;
				bestG = colour & 0xff00;
				bestB = colour & 0xff;
				aArr2[0] = bestA;
				rArr2[0] = bestR;
				gArr2[0] = bestG;
				bArr2[0] = bestB;
				for (i = 1; i <= vertRadius; i++)
				{
					colour = BitmapHelper.ColorToRgb(BitmapHelper.PixelAt(dst, srcIndex));
					srcIndex += dstStride;
					altA = (int)((uint)colour >> 24);
					altR = colour & 0xff0000;
					altG = colour & 0xff00;
					altB = colour & 0xff;
					aArr2[i] = altA;
					rArr2[i] = altR;
					gArr2[i] = altG;
					bArr2[i] = altB;
					if (Is_Better(altA, bestA, useMaximum))
					{
						bestA = altA;
						aIdx = i;
					}
					if (Is_Better(altR, bestR, useMaximum))
					{
						bestR = altR;
						rIdx = i;
					}
					if (Is_Better(altG, bestG, useMaximum))
					{
						bestG = altG;
						gIdx = i;
					}
					if (Is_Better(altB, bestB, useMaximum))
					{
						bestB = altB;
						bIdx = i;
					}
				}
				if (bestA <= 255 && bestR <= 0xff0000 && bestG <= 0xff00 && bestB <= 255)
				{
					BitmapHelper.SetPixelAt(ref dst, dstIndex, Color.FromArgb(bestA, bestR >> 16, bestG >> 8, bestB));
				}
				dstIndex += dst.Width;
				for (i = 1; i <= vertRadius; i++)
				{
					// During the grow phase, slot equals the row index of the entering pixel.
					int slot = i + vertRadius;
					colour = BitmapHelper.ColorToRgb(BitmapHelper.PixelAt(dst, srcIndex));
					srcIndex += dstStride;
					bestA = aArr2[aIdx];
					altA = (int)((uint)colour >> 24);
					aArr2[slot] = altA;
					if (Is_Better(altA, bestA, useMaximum))
					{
						bestA = altA;
						aIdx = slot;
					}
					bestR = rArr2[rIdx];
					altR = colour & 0xff0000;
					rArr2[slot] = altR;
					if (Is_Better(altR, bestR, useMaximum))
					{
						bestR = altR;
						rIdx = slot;
					}
					bestG = gArr2[gIdx];
					altG = colour & 0xff00;
					gArr2[slot] = altG;
					if (Is_Better(altG, bestG, useMaximum))
					{
						bestG = altG;
						gIdx = slot;
					}
					bestB = bArr2[bIdx];
					altB = colour & 0xff;
					bArr2[slot] = altB;
					if (Is_Better(altB, bestB, useMaximum))
					{
						bestB = altB;
						bIdx = slot;
					}
					BitmapHelper.SetPixelAt(ref dst, dstIndex, Color.FromArgb((byte)bestA, (byte)(bestR >> 16), (byte)(bestG >> 8), (byte)bestB));
					dstIndex += dstStride;
				}
				for (i = vertRadius + 1; i <= height - 1 - vertRadius; i++)
				{
					colour = BitmapHelper.ColorToRgb(BitmapHelper.PixelAt(dst, srcIndex));
					srcIndex += dstStride;
					altA = (int)((uint)colour >> 24);
					altR = colour & 0xff0000;
					altG = colour & 0xff00;
					altB = colour & 0xff;
					aArr2[c] = altA;
					rArr2[c] = altR;
					gArr2[c] = altG;
					bArr2[c] = altB;
					if (aIdx == c)
					{
						bestA = aArr2[0];
						aIdx = 0;
						// 2 * vertRadius is the last slot, so this loop rescans the whole ring.
						for (t = 1; t <= 2 * vertRadius; t++)
						{
							altA = aArr2[t];
							if (Is_Better(altA, bestA, useMaximum))
							{
								bestA = altA;
								aIdx = t;
							}
						}
					}
					else
					{
						bestA = aArr2[aIdx];
						if (Is_Better(altA, bestA, useMaximum))
						{
							bestA = altA;
							aIdx = c;
						}
					}
					if (rIdx == c)
					{
						bestR = rArr2[0];
						rIdx = 0;
						for (t = 1; t <= 2 * vertRadius; t++)
						{
							altR = rArr2[t];
							if (Is_Better(altR, bestR, useMaximum))
							{
								bestR = altR;
								rIdx = t;
							}
						}
					}
					else
					{
						bestR = rArr2[rIdx];
						if (Is_Better(altR, bestR, useMaximum))
						{
							bestR = altR;
							rIdx = c;
						}
					}
					if (gIdx == c)
					{
						bestG = gArr2[0];
						gIdx = 0;
						for (t = 1; t <= 2 * vertRadius; t++)
						{
							altG = gArr2[t];
							if (Is_Better(altG, bestG, useMaximum))
							{
								bestG = altG;
								gIdx = t;
							}
						}
					}
					else
					{
						bestG = gArr2[gIdx];
						if (Is_Better(altG, bestG, useMaximum))
						{
							bestG = altG;
							gIdx = c;
						}
					}
					if (bIdx == c)
					{
						bestB = bArr2[0];
						bIdx = 0;
						for (t = 1; t <= 2 * vertRadius; t++)
						{
							altB = bArr2[t];
							if (Is_Better(altB, bestB, useMaximum))
							{
								bestB = altB;
								bIdx = t;
							}
						}
					}
					else
					{
						bestB = bArr2[bIdx];
						if (Is_Better(altB, bestB, useMaximum))
						{
							bestB = altB;
							bIdx = c;
						}
					}
					BitmapHelper.SetPixelAt(ref dst, dstIndex, Color.FromArgb((byte)bestA, (byte)(bestR >> 16), (byte)(bestG >> 8), (byte)bestB));
					dstIndex += dstStride;
					c = (c + 1) % diameterY;
				}
				// last is the slot of the column's bottom row; 2 * vertRadius equals diameterY -
				// 1.
				last = (c == 0) ? (2 * vertRadius) : (c - 1);
				remaining = diameterY - 1;
				for (i = height - vertRadius; i < height; i++)
				{
					// Same shrink step as the rows: a channel is rescanned only when its leaving
					// slot c held the best.
					next = (c + 1) % diameterY;
					if (aIdx == c)
					{
						bestA = aArr2[last];
						int start = next;
						Search_For_Best(remaining, ref altA, ref aArr2, ref start, ref bestA, ref aIdx, diameterY);
					}
					if (rIdx == c)
					{
						bestR = rArr2[last];
						int start2 = next;
						Search_For_Best(remaining, ref altR, ref rArr2, ref start2, ref bestR, ref rIdx, diameterY);
					}
					if (gIdx == c)
					{
						bestG = gArr2[last];
						int start3 = next;
						Search_For_Best(remaining, ref altG, ref gArr2, ref start3, ref bestG, ref gIdx, diameterY);
					}
					if (bIdx == c)
					{
						bestB = bArr2[last];
						int start4 = next;
						Search_For_Best(remaining, ref altB, ref bArr2, ref start4, ref bestB, ref bIdx, diameterY);
					}
					BitmapHelper.SetPixelAt(ref dst, dstIndex, Color.FromArgb((byte)bestA, (byte)(bestR >> 16), (byte)(bestG >> 8), (byte)bestB));
					dstIndex += dstStride;
					c = (c + 1) % diameterY;
					remaining--;
				}
			}
		}
		// dst is filled in place, so the returned bitmap is the same object that was passed in.
		return dst;
	}
}
