/*
 * Decodes a JPEG image from a seekable stream and exposes the decoded samples as a read-only byte
 * stream, one byte per component per pixel, row by row. DecodeImage must be called after
 * construction and before reading; it parses markers up to the first scan header and then takes
 * one of two paths. Baseline images whose first scan carries every component are decoded lazily,
 * one MCU row at a time into mcuRows, as NextOutputByte drains them. Progressive images and
 * non-interleaved scans are decoded scan by scan into whole-image coefficient planes, which
 * TransformPlanes then turns into samples in place. Both paths share the bit reader, the Huffman
 * and quantisation tables, the restart bookkeeping and the inverse DCT, and convert YCbCr to RGB
 * when convertColor is set.
 */
using System;
using System.IO;

/// <summary>
/// Stream wrapper whose Read returns decoded samples; Seek, SetLength and Write do nothing, and
/// Length and Position report 0, so callers must read it sequentially.
/// </summary>
internal sealed class JpegDecodeStream : Stream
{
	/// <summary>
	/// Stores the source stream and fills every table slot with a fresh object, so later header
	/// parsing can write into them directly. The first instance built also fills the shared static
	/// clamp table; later instances skip that because ClampTableReady is set. No decoding happens
	/// here.
	/// </summary>
	public JpegDecodeStream(Stream stream)
	{
		this.input = stream;
		this.progressive = (this.allComponentsInScan = false);
		this.height = (this.width = 0);
		this.mcuHeight = (this.mcuWidth = 0);
		this.componentCount = 0;
		this.outComponent = 0;
		this.outX = (this.outY = (this.rowInMcu = 0));
		this.scan = new PageState();
		for (int i = 0; i < 4; i++)
		{
			this.components[i] = new ComponentInfo2();
			this.dcTables[i] = new HuffmanTable();
			this.acTables[i] = new HuffmanTable();
		}
		for (int j = 0; j < 4; j++)
		{
			for (int k = 0; k < 32; k++)
			{
				this.mcuRows[j, k] = null;
			}
			this.planes[j] = null;
		}
		// Clamp table layout: index ClampTableOffset + v gives 0 for v in -256..-1, v for 0..255
		// and 255 for 256..511, so one lookup replaces two comparisons; e.g. v = 300 reads entry
		// 556 and yields 255.
		if (!JpegDecodeStream.ClampTableReady)
		{
			for (int j = -256; j < 0; j++)
			{
				JpegDecodeStream.ClampTable[JpegDecodeStream.ClampTableOffset + j] = 0;
			}
			for (int j = 0; j < 256; j++)
			{
				JpegDecodeStream.ClampTable[JpegDecodeStream.ClampTableOffset + j] = (byte)j;
			}
			for (int j = 256; j < 512; j++)
			{
				JpegDecodeStream.ClampTable[JpegDecodeStream.ClampTableOffset + j] = byte.MaxValue;
			}
			JpegDecodeStream.ClampTableReady = true;
		}
	}
	/// <summary>
	/// Resets per-image state, rewinds the input (so the source must support Seek) and parses
	/// headers up to the first scan. On a header failure or an oversized image, outY is set to
	/// height, which makes every later read report end of data.
	/// </summary>
	public void DecodeImage()
	{
		this.input.Seek(0L, SeekOrigin.Begin);
		this.progressive = false;
		this.allComponentsInScan = false;
		this.height = (this.width = 0);
		this.componentCount = 0;
		this.quantTableCount = 0;
		this.dcTableCount = 0;
		this.acTableCount = 0;
		this.convertColor = false;
		this.hasJfifMarker = false;
		this.hasAdobeMarker = false;
		this.restartInterval = 0;
		if (!this.ReadHeaders())
		{
			this.outY = this.height;
			return;
		}
		// A single-component image is always treated as 1x1 sampling, whatever the frame header
		// said, so its MCU is one 8x8 block.
		if (this.componentCount == 1)
		{
			ComponentInfo2 first = this.components[0];
			ComponentInfo2 firstAgain = this.components[0];
			int sampling = 1;
			firstAgain.fvrr = sampling;
			first.fvrq = sampling;
		}
		// MCU size is the largest sampling factor times 8; e.g. Y at 2x2 with Cb and Cr at 1x1
		// gives a 16x16 MCU, and each chroma block then covers 16x16 pixels.
		this.mcuWidth = this.components[0].fvrq;
		this.mcuHeight = this.components[0].fvrr;
		for (int i = 1; i < this.componentCount; i++)
		{
			ComponentInfo2 component = this.components[i];
			if (component.fvrq > this.mcuWidth)
			{
				this.mcuWidth = component.fvrq;
			}
			if (component.fvrr > this.mcuHeight)
			{
				this.mcuHeight = component.fvrr;
			}
		}
		this.mcuWidth *= 8;
		this.mcuHeight *= 8;
		// With an Adobe segment, convertColor was already set from its transform byte. Otherwise a
		// three-component image is converted unless there is no JFIF segment and the component
		// identifiers are 82, 71 and 66; four-component images without an Adobe segment are not
		// converted.
		if (!this.hasAdobeMarker && this.componentCount == 3)
		{
			if (this.hasJfifMarker)
			{
				this.convertColor = true;
			}
			else if (this.components[0].fvrp == 82 && this.components[1].fvrp == 71 && this.components[2].fvrp == 66)
			{
				this.convertColor = false;
			}
			else
			{
				this.convertColor = true;
			}
		}
		// Whole-image path: every scan is decoded into per-component int planes padded to whole
		// MCUs, and only after the last scan are they transformed, so all output is ready before
		// the first byte is read.
		if (this.progressive || !this.allComponentsInScan)
		{
			// Example: width 100 with a 16-pixel MCU pads to 112.
			this.paddedWidth = (this.width + this.mcuWidth - 1) / this.mcuWidth * this.mcuWidth;
			this.paddedHeight = (this.height + this.mcuHeight - 1) / this.mcuHeight * this.mcuHeight;
			long planeArea = (long)this.paddedWidth * this.paddedHeight;
			// Each component plane is paddedWidth * paddedHeight ints; computing the product in
			// long and checking it against Array.MaxLength keeps the cast below from overflowing.
			if (planeArea > Array.MaxLength)
			{
				this.outY = this.height;
				return;
			}
			int planeSize = (int)planeArea;
			for (int i = 0; i < this.componentCount; i++)
			{
				int[] plane = new int[planeSize];
				for (int j = 0; j < planeSize; j++)
				{
					plane[j] = 0;
				}
				this.planes[i] = plane;
			}
			// Each pass decodes the scan whose header ReadHeaders just parsed, then reads on to
			// the next scan header. The loop ends when ReadHeaders returns false, at end of image,
			// end of stream or a bad segment. Restart numbering and DC predictors start fresh for
			// each scan.
			do
			{
				this.nextRestartMarker = 208;
				this.ResetRestartState();
				this.DecodeScanCoefficients();
			}
			while (this.ReadHeaders());
			this.TransformPlanes();
			this.outComponent = 0;
			this.outX = 0;
			this.outY = 0;
			return;
		}
		// Streaming path: only one MCU row per component is held, each row paddedWidth bytes wide;
		// mcuRows has 32 rows per component, enough for sampling factors up to 4.
		this.paddedWidth = (this.width + this.mcuWidth - 1) / this.mcuWidth * this.mcuWidth;
		for (int i = 0; i < this.componentCount; i++)
		{
			for (int j = 0; j < this.mcuHeight; j++)
			{
				this.mcuRows[i, j] = new byte[this.paddedWidth];
			}
		}
		this.outComponent = 0;
		this.outX = 0;
		this.outY = 0;
		// Setting rowInMcu to mcuHeight makes the first NextOutputByte or PeekOutputByte call
		// decode the first MCU row.
		this.rowInMcu = this.mcuHeight;
		this.nextRestartMarker = 208;
		this.ResetRestartState();
	}
	/// <summary>
	/// Returns the next output sample, or -1 once all height rows are delivered or decoding fails.
	/// Samples come out component-interleaved, row by row, and only the first width columns are
	/// emitted; e.g. with three components and width 2, each row yields c0 c1 c2 of pixel 0, then
	/// of pixel 1.
	/// </summary>
	public int NextOutputByte()
	{
		if (this.outY >= this.height)
		{
			return -1;
		}
		int result;
		if (this.progressive || !this.allComponentsInScan)
		{
			result = this.planes[this.outComponent][this.outY * this.paddedWidth + this.outX];
			int nextComponent = this.outComponent + 1;
			this.outComponent = nextComponent;
			if (nextComponent == this.componentCount)
			{
				this.outComponent = 0;
				int nextX = this.outX + 1;
				this.outX = nextX;
				if (nextX == this.width)
				{
					this.outX = 0;
					this.outY++;
				}
			}
		}
		else
		{
			// All rows of the current MCU row are used up, so the next one is decoded; a decoding
			// failure ends the stream by moving outY to height.
			if (this.rowInMcu >= this.mcuHeight)
			{
				if (!this.DecodeNextMcuRow())
				{
					this.outY = this.height;
					return -1;
				}
				this.outComponent = 0;
				this.outX = 0;
				this.rowInMcu = 0;
			}
			result = (int)this.mcuRows[this.outComponent, this.rowInMcu][this.outX];
			int nextComponent = this.outComponent + 1;
			this.outComponent = nextComponent;
			if (nextComponent == this.componentCount)
			{
				this.outComponent = 0;
				int nextX = this.outX + 1;
				this.outX = nextX;
				if (nextX == this.width)
				{
					this.outX = 0;
					this.outY++;
					// rowInMcu advances only when a full image row is done, so the mcuHeight rows
					// buffered per MCU row are read top to bottom.
					this.rowInMcu++;
					// After the final row, the input is advanced to the next marker; the result is
					// not checked.
					if (this.outY == this.height)
					{
						this.SkipToEndOfImage();
					}
				}
			}
		}
		return result;
	}
	/// <summary>
	/// Returns the sample NextOutputByte would return, without moving the cursor. It may still
	/// decode the next MCU row, but it resets rowInMcu to 0, so the following NextOutputByte uses
	/// that row instead of decoding again.
	/// </summary>
	public int PeekOutputByte()
	{
		if (this.outY >= this.height)
		{
			return -1;
		}
		if (this.progressive || !this.allComponentsInScan)
		{
			return this.planes[this.outComponent][this.outY * this.paddedWidth + this.outX];
		}
		if (this.rowInMcu >= this.mcuHeight)
		{
			if (!this.DecodeNextMcuRow())
			{
				this.outY = this.height;
				return -1;
			}
			this.outComponent = 0;
			this.outX = 0;
			this.rowInMcu = 0;
		}
		return (int)this.mcuRows[this.outComponent, this.rowInMcu][this.outX];
	}
	/// <summary>
	/// Called at the start of each scan and after each restart marker. Dropping leftover bits
	/// realigns the bit reader to the byte after the marker, the countdown restarts at
	/// restartInterval, each component's DC predictor in fvrt returns to 0 and any pending
	/// end-of-band run is cleared.
	/// </summary>
	private void ResetRestartState()
	{
		this.bitsLeft = 0;
		this.restartsLeft = this.restartInterval;
		for (int i = 0; i < this.componentCount; i++)
		{
			this.components[i].fvrt = 0;
		}
		this.eobRun = 0;
	}
	/// <summary>
	/// Decodes one row of MCUs, left to right across the image, into mcuRows. In each MCU every
	/// component contributes fvrq by fvrr blocks in turn. Each block is entropy-decoded,
	/// dequantised, inverse-transformed and copied with pixel replication, so every component ends
	/// up at full MCU resolution. Returns false if a restart marker is wrong or a block fails to
	/// decode.
	/// </summary>
	private bool DecodeNextMcuRow()
	{
		int[] coefficients = new int[64];
		byte[] samples = new byte[64];
		for (int x = 0; x < this.width; x += this.mcuWidth)
		{
			// When restarts are enabled and the countdown reaches zero, the next marker must be
			// the expected RST code. The expected code then cycles 208 through 215 and wraps back
			// to 208. With restartInterval 0 the countdown just goes negative and is never
			// checked.
			if (this.restartInterval > 0 && this.restartsLeft == 0)
			{
				if (this.NextMarker() != this.nextRestartMarker)
				{
					return false;
				}
				int marker = this.nextRestartMarker + 1;
				this.nextRestartMarker = marker;
				if (marker == 216)
				{
					this.nextRestartMarker = 208;
				}
				this.ResetRestartState();
			}
			for (int c = 0; c < this.componentCount; c++)
			{
				ComponentInfo2 component = this.components[c];
				int horizontal = component.fvrq;
				int vertical = component.fvrr;
				// blockWidth and blockHeight are the pixel area one 8x8 block covers after
				// upsampling, and scaleX and scaleY are the replication factors. Example: a 16x16
				// MCU with fvrq 2 and fvrr 1 gives blocks 8 wide and 16 tall, scaleX 1 and scaleY
				// 2.
				int blockWidth = this.mcuWidth / horizontal;
				int blockHeight = this.mcuHeight / vertical;
				int scaleX = blockWidth / 8;
				int scaleY = blockHeight / 8;
				for (int blockY = 0; blockY < this.mcuHeight; blockY += blockHeight)
				{
					for (int blockX = 0; blockX < this.mcuWidth; blockX += blockWidth)
					{
						if (!this.DecodeBaselineBlock(this.dcTables[this.scan.bave[c]], this.acTables[this.scan.Margins[c]], ref component.fvrt, coefficients))
						{
							return false;
						}
						// This component's quantisation table, copied out of the shared 2-D array
						// so InverseDct can take a flat array.
						ushort[] quant = new ushort[64];
						for (int k = 0; k < 64; k++)
						{
							quant[k] = this.quantTables[(int)component.fvrs, k];
						}
						this.InverseDct(quant, coefficients, samples);
						// The 1x1 and 2x2 cases are unrolled fast paths; any other factor pair
						// takes the generic loop, which writes each sample into a scaleX by scaleY
						// patch.
						if (scaleX == 1 && scaleY == 1)
						{
							int row = 0;
							int sample = 0;
							while (row < 8)
							{
								int offset = x + blockX;
								this.mcuRows[c, blockY + row][offset] = samples[sample];
								this.mcuRows[c, blockY + row][offset + 1] = samples[sample + 1];
								this.mcuRows[c, blockY + row][offset + 2] = samples[sample + 2];
								this.mcuRows[c, blockY + row][offset + 3] = samples[sample + 3];
								this.mcuRows[c, blockY + row][offset + 4] = samples[sample + 4];
								this.mcuRows[c, blockY + row][offset + 5] = samples[sample + 5];
								this.mcuRows[c, blockY + row][offset + 6] = samples[sample + 6];
								this.mcuRows[c, blockY + row][offset + 7] = samples[sample + 7];
								row++;
								sample += 8;
							}
						}
						else if (scaleX == 2 && scaleY == 2)
						{
							int row = 0;
							int sample = 0;
							// row counts output rows and advances by 2, while sample advances by
							// one source row of 8, so 16 output rows come from 8 source rows.
							while (row < 16)
							{
								int offset = x + blockX;
								byte[] line = this.mcuRows[c, blockY + row];
								byte[] nextLine = this.mcuRows[c, blockY + row + 1];
								for (int m = 0; m < 8; m++)
								{
									byte value = samples[sample + m];
									line[offset + 2 * m] = value;
									line[offset + 2 * m + 1] = value;
									nextLine[offset + 2 * m] = value;
									nextLine[offset + 2 * m + 1] = value;
								}
								row += 2;
								sample += 8;
							}
						}
						else
						{
							int sample = 0;
							int row = 0;
							int offsetY = 0;
							while (row < 8)
							{
								int col = 0;
								int offsetX = 0;
								while (col < 8)
								{
									for (int l = 0; l < scaleY; l++)
									{
										for (int m = 0; m < scaleX; m++)
										{
											this.mcuRows[c, blockY + offsetY + l][x + blockX + offsetX + m] = samples[sample];
										}
									}
									sample++;
									col++;
									offsetX += scaleX;
								}
								row++;
								offsetY += scaleY;
							}
						}
					}
				}
			}
			// One MCU has been consumed, so the restart countdown drops by one.
			this.restartsLeft--;
			// Colour conversion runs on the whole MCU after all components are in place, because
			// each output pixel needs all three inputs. Luma is shifted up by 16, the Cb and Cr
			// terms are added, 32768 is added for rounding, and the sum is shifted back and
			// clamped to 0..255 through the clamp table.
			if (this.convertColor)
			{
				if (this.componentCount == 3)
				{
					for (int row = 0; row < this.mcuHeight; row++)
					{
						for (int col = 0; col < this.mcuWidth; col++)
						{
							byte luma = this.mcuRows[0, row][x + col];
							int cb = (int)(this.mcuRows[1, row][x + col] - 128);
							int cr = (int)(this.mcuRows[2, row][x + col] - 128);
							int red = (int)((luma << 16) + JpegDecodeStream.CrToRedFixed * cr + 32768 >> 16);
							this.mcuRows[0, row][x + col] = JpegDecodeStream.ClampTable[JpegDecodeStream.ClampTableOffset + red];
							int green = (int)((luma << 16) + JpegDecodeStream.CbToGreenFixed * cb + JpegDecodeStream.CrToGreenFixed * cr + 32768 >> 16);
							this.mcuRows[1, row][x + col] = JpegDecodeStream.ClampTable[JpegDecodeStream.ClampTableOffset + green];
							int blue = (int)((luma << 16) + JpegDecodeStream.CbToBlueFixed * cb + 32768 >> 16);
							this.mcuRows[2, row][x + col] = JpegDecodeStream.ClampTable[JpegDecodeStream.ClampTableOffset + blue];
						}
					}
				}
				else if (this.componentCount == 4)
				{
					// Four-component data: the first three channels go through the same conversion
					// and are then inverted (255 minus the value); the fourth channel passes
					// through as decoded.
					for (int row = 0; row < this.mcuHeight; row++)
					{
						for (int col = 0; col < this.mcuWidth; col++)
						{
							byte luma = this.mcuRows[0, row][x + col];
							int cb = (int)(this.mcuRows[1, row][x + col] - 128);
							int cr = (int)(this.mcuRows[2, row][x + col] - 128);
							int red = (int)((luma << 16) + JpegDecodeStream.CrToRedFixed * cr + 32768 >> 16);
							this.mcuRows[0, row][x + col] = (byte)(255 - JpegDecodeStream.ClampTable[JpegDecodeStream.ClampTableOffset + red]);
							int green = (int)((luma << 16) + JpegDecodeStream.CbToGreenFixed * cb + JpegDecodeStream.CrToGreenFixed * cr + 32768 >> 16);
							this.mcuRows[1, row][x + col] = (byte)(255 - JpegDecodeStream.ClampTable[JpegDecodeStream.ClampTableOffset + green]);
							int blue = (int)((luma << 16) + JpegDecodeStream.CbToBlueFixed * cb + 32768 >> 16);
							this.mcuRows[2, row][x + col] = (byte)(255 - JpegDecodeStream.ClampTable[JpegDecodeStream.ClampTableOffset + blue]);
						}
					}
				}
			}
		}
		return true;
	}
	/// <summary>
	/// Decodes one scan into the coefficient planes. Each 8x8 block is kept in the plane at its
	/// block's position: eight consecutive ints per coefficient row, with coefficient rows
	/// paddedWidth times the vertical replication factor apart, the layout TransformPlanes reads
	/// back. A block is loaded, updated by the baseline or progressive decoder and stored again, so
	/// later progressive scans refine what earlier scans left. Decoding stops silently at the first
	/// failure or wrong restart marker.
	/// </summary>
	private void DecodeScanCoefficients()
	{
		int[] block = new int[64];
		int stepX;
		int stepY;
		// A scan with one component (bavd 1) is not interleaved: it steps by one block of that
		// component, found as the first one flagged in bavc. Example: a 16x16 MCU with chroma at
		// 1x1 gives a 16x16 step, and luma at 2x2 gives 8x8. Interleaved scans step by whole MCUs.
		if (this.scan.bavd == 1)
		{
			int c;
			for (c = 0; c < this.componentCount; c++)
			{
				if (this.scan.bavc[c])
				{
					break;
				}
			}
			stepX = this.mcuWidth / this.components[c].fvrq;
			stepY = this.mcuHeight / this.components[c].fvrr;
		}
		else
		{
			stepX = this.mcuWidth;
			stepY = this.mcuHeight;
		}
		// The loops stop at width and height, but the last step still starts inside the image and
		// its blocks fill the padding, which the planes were sized for.
		for (int y = 0; y < this.height; y += stepY)
		{
			for (int x = 0; x < this.width; x += stepX)
			{
				if (this.restartInterval > 0 && this.restartsLeft == 0)
				{
					if (this.NextMarker() != this.nextRestartMarker)
					{
						return;
					}
					int marker = this.nextRestartMarker + 1;
					this.nextRestartMarker = marker;
					if (marker == 216)
					{
						this.nextRestartMarker = 208;
					}
					this.ResetRestartState();
				}
				for (int c = 0; c < this.componentCount; c++)
				{
					if (this.scan.bavc[c])
					{
						ComponentInfo2 component = this.components[c];
						int horizontal = component.fvrq;
						int vertical = component.fvrr;
						int blockWidth = this.mcuWidth / horizontal;
						int blockHeight = this.mcuHeight / vertical;
						// rowStep is the vertical replication factor, so the coefficient rows of a
						// subsampled block are spread over the pixel rows that block will cover.
						int rowStep = blockHeight / 8;
						for (int blockY = 0; blockY < stepY; blockY += blockHeight)
						{
							for (int blockX = 0; blockX < stepX; blockX += blockWidth)
							{
								int index = (y + blockY) * this.paddedWidth + x + blockX;
								int row = 0;
								int sample = 0;
								while (row < 8)
								{
									block[sample] = this.planes[c][index];
									block[sample + 1] = this.planes[c][index + 1];
									block[sample + 2] = this.planes[c][index + 2];
									block[sample + 3] = this.planes[c][index + 3];
									block[sample + 4] = this.planes[c][index + 4];
									block[sample + 5] = this.planes[c][index + 5];
									block[sample + 6] = this.planes[c][index + 6];
									block[sample + 7] = this.planes[c][index + 7];
									index += this.paddedWidth * rowStep;
									row++;
									sample += 8;
								}
								// The same load, decode and store serves non-interleaved baseline
								// scans, where DecodeBaselineBlock overwrites the whole block.
								if (this.progressive)
								{
									if (!this.DecodeProgressiveBlock(this.dcTables[this.scan.bave[c]], this.acTables[this.scan.Margins[c]], ref this.components[c].fvrt, block))
									{
										return;
									}
								}
								else if (!this.DecodeBaselineBlock(this.dcTables[this.scan.bave[c]], this.acTables[this.scan.Margins[c]], ref this.components[c].fvrt, block))
								{
									return;
								}
								index = (y + blockY) * this.paddedWidth + x + blockX;
								row = 0;
								sample = 0;
								while (row < 8)
								{
									this.planes[c][index] = block[sample];
									this.planes[c][index + 1] = block[sample + 1];
									this.planes[c][index + 2] = block[sample + 2];
									this.planes[c][index + 3] = block[sample + 3];
									this.planes[c][index + 4] = block[sample + 4];
									this.planes[c][index + 5] = block[sample + 5];
									this.planes[c][index + 6] = block[sample + 6];
									this.planes[c][index + 7] = block[sample + 7];
									index += this.paddedWidth * rowStep;
									row++;
									sample += 8;
								}
							}
						}
					}
				}
				this.restartsLeft--;
			}
		}
	}
	/// <summary>
	/// Entropy-decodes one sequential block into block in natural row-major order, still quantised.
	/// The DC difference is added to predictor, the component's running DC value. AC values are
	/// placed through ZigzagOrder, and all other positions are zeroed. Returns false if the bit
	/// stream runs out, hits a marker or holds an invalid code, all signalled by 9999.
	/// </summary>
	private bool DecodeBaselineBlock(HuffmanTable dcTable, HuffmanTable acTable, ref int predictor, int[] block)
	{
		// The DC symbol is the bit size of the difference; size 0 means a difference of 0.
		int size = this.DecodeHuffman(dcTable);
		if (size == 9999)
		{
			return false;
		}
		int value;
		if (size > 0)
		{
			value = this.ReceiveExtend(size);
			if (value == 9999)
			{
				return false;
			}
		}
		else
		{
			value = 0;
		}
		block[0] = (predictor += value);
		for (int i = 1; i < 64; i++)
		{
			block[i] = 0;
		}
		int k = 1;
		while (k < 64)
		{
			int run = 0;
			int symbol;
			// Symbol 240 is a run of 16 zeros. Up to three are folded into run here; e.g. two of
			// them followed by symbol 0x23 give run 32 + 2 = 34 and a 3-bit value.
			while ((symbol = this.DecodeHuffman(acTable)) == 240 && run < 48)
			{
				run += 16;
			}
			if (symbol == 9999)
			{
				return false;
			}
			// Symbol 0 ends the block, and the remaining positions stay zero.
			if (symbol == 0)
			{
				break;
			}
			run += (symbol >> 4 & 15);
			size = (symbol & 15);
			value = this.ReceiveExtend(size);
			if (value == 9999)
			{
				return false;
			}
			// A run that passes position 63 drops the value and ends the loop.
			k += run;
			if (k < 64)
			{
				int position = JpegDecodeStream.ZigzagOrder[k++];
				block[position] = value;
			}
		}
		return true;
	}
	/// <summary>
	/// Applies one progressive scan to a block holding the coefficients decoded so far. scan.bavg
	/// and scan.Level bound the zigzag range handled, and scan.Rank is the bit position values are
	/// shifted to. When scan.bavg is 0 the DC term comes first: with scan.bavi 0 the coded
	/// difference is added to predictor and the shifted predictor added to the block, otherwise one
	/// bit is added at that position. Returns false on a read failure or a run past coefficient 63.
	/// </summary>
	private bool DecodeProgressiveBlock(HuffmanTable dcTable, HuffmanTable acTable, ref int predictor, int[] block)
	{
		int k = this.scan.bavg;
		if (k == 0)
		{
			if (this.scan.bavi == 0)
			{
				int size = this.DecodeHuffman(dcTable);
				if (size == 9999)
				{
					return false;
				}
				int value;
				if (size > 0)
				{
					value = this.ReceiveExtend(size);
					if (value == 9999)
					{
						return false;
					}
				}
				else
				{
					value = 0;
				}
				ref int dc = ref block[0];
				int newPredictor = predictor + value;
				predictor = newPredictor;
				dc = dc + (newPredictor << this.scan.Rank);
			}
			else
			{
				int bit = this.ReadBit();
				if (bit == -1)
				{
					return false;
				}
				block[0] = block[0] + (bit << this.scan.Rank);
			}
			k++;
		}
		// scan.Level 0 means a DC-only scan, so nothing more is read for this block.
		if (this.scan.Level == 0)
		{
			return true;
		}
		// Inside an end-of-band run no symbols are coded for this block: only coefficients in the
		// range that are already nonzero take one correction bit each, which moves their magnitude
		// away from zero by 1 << Rank.
		if (this.eobRun > 0)
		{
			while (k <= this.scan.Level)
			{
				int position = JpegDecodeStream.ZigzagOrder[k++];
				if (block[position] != 0)
				{
					int bit = this.ReadBit();
					if (bit == -1)
					{
						return false;
					}
					if (bit != 0)
					{
						block[position] += (block[position] > 0) ? (1 << this.scan.Rank) : -(1 << this.scan.Rank);
					}
				}
			}
			this.eobRun--;
			return true;
		}
		while (k <= this.scan.Level)
		{
			int symbol;
			if ((symbol = this.DecodeHuffman(acTable)) == 9999)
			{
				return false;
			}
			// Symbol 240 advances past 16 zero positions; nonzero positions met on the way do not
			// count toward the 16, and each one consumes a correction bit.
			if (symbol == 240)
			{
				int zeros = 0;
				while (zeros < 16)
				{
					if (k > 63)
					{
						return false;
					}
					int position = JpegDecodeStream.ZigzagOrder[k++];
					if (block[position] == 0)
					{
						zeros++;
					}
					else
					{
						int bit = this.ReadBit();
						if (bit == -1)
						{
							return false;
						}
						if (bit != 0)
						{
							block[position] += (block[position] > 0) ? (1 << this.scan.Rank) : -(1 << this.scan.Rank);
						}
					}
				}
			}
			else
			{
				// A zero size with run r, other than 240, starts an end-of-band run of 2^r plus
				// the next r bits, counting this block; e.g. r = 2 with bits 10 gives 4 + 2 = 6
				// blocks. The rest of this block's range is refined and the count drops by one
				// before leaving.
				if ((symbol & 15) == 0)
				{
					int runBits = symbol >> 4;
					this.eobRun = 0;
					for (int i = 0; i < runBits; i++)
					{
						int bit = this.ReadBit();
						if (bit == -1)
						{
							return false;
						}
						this.eobRun = (this.eobRun << 1 | bit);
					}
					this.eobRun += 1 << runBits;
					while (k <= this.scan.Level)
					{
						int position = JpegDecodeStream.ZigzagOrder[k++];
						if (block[position] != 0)
						{
							int bit = this.ReadBit();
							if (bit == -1)
							{
								return false;
							}
							if (bit != 0)
							{
								block[position] += (block[position] > 0) ? (1 << this.scan.Rank) : -(1 << this.scan.Rank);
							}
						}
					}
					this.eobRun--;
					break;
				}
				// Otherwise the value goes to the (run + 1)-th position that is still zero,
				// counting from k, and nonzero positions passed on the way take correction bits.
				// With run 0 it lands on the first zero position.
				int run = symbol >> 4 & 15;
				int size = symbol & 15;
				int value;
				if ((value = this.ReceiveExtend(size)) == 9999)
				{
					return false;
				}
				int target;
				int skipped = 0;
				do
				{
					if (k > 63)
					{
						return false;
					}
					target = JpegDecodeStream.ZigzagOrder[k++];
					while (block[target] != 0)
					{
						int bit;
						if ((bit = this.ReadBit()) == -1)
						{
							return false;
						}
						if (bit != 0)
						{
							block[target] += (block[target] > 0) ? (1 << this.scan.Rank) : -(1 << this.scan.Rank);
						}
						if (k > 63)
						{
							return false;
						}
						target = JpegDecodeStream.ZigzagOrder[k++];
					}
					skipped++;
				}
				while (skipped <= run);
				block[target] = value << this.scan.Rank;
			}
		}
		return true;
	}
	/// <summary>
	/// Runs after every scan has been decoded and turns each component's coefficient plane into
	/// 8-bit samples in place, MCU by MCU. Each block is read back in the layout
	/// DecodeScanCoefficients used, inverse-transformed and written back, replicated to full
	/// resolution. Writes land only within the block's own pixel area, so blocks not yet
	/// transformed keep their coefficients. Colour conversion then runs on each finished MCU.
	/// </summary>
	private void TransformPlanes()
	{
		int[] coefficients = new int[64];
		byte[] samples = new byte[64];
		ushort[] quant = new ushort[64];
		for (int y = 0; y < this.paddedHeight; y += this.mcuHeight)
		{
			for (int x = 0; x < this.paddedWidth; x += this.mcuWidth)
			{
				for (int c = 0; c < this.componentCount; c++)
				{
					for (int q = 0; q < 64; q++)
					{
						quant[q] = this.quantTables[(int)this.components[c].fvrs, q];
					}
					int horizontal = this.components[c].fvrq;
					int vertical = this.components[c].fvrr;
					int blockWidth = this.mcuWidth / horizontal;
					int blockHeight = this.mcuHeight / vertical;
					int scaleX = blockWidth / 8;
					int scaleY = blockHeight / 8;
					for (int blockY = 0; blockY < this.mcuHeight; blockY += blockHeight)
					{
						for (int blockX = 0; blockX < this.mcuWidth; blockX += blockWidth)
						{
							int index = (y + blockY) * this.paddedWidth + x + blockX;
							int row = 0;
							int sample = 0;
							while (row < 8)
							{
								coefficients[sample] = this.planes[c][index];
								coefficients[sample + 1] = this.planes[c][index + 1];
								coefficients[sample + 2] = this.planes[c][index + 2];
								coefficients[sample + 3] = this.planes[c][index + 3];
								coefficients[sample + 4] = this.planes[c][index + 4];
								coefficients[sample + 5] = this.planes[c][index + 5];
								coefficients[sample + 6] = this.planes[c][index + 6];
								coefficients[sample + 7] = this.planes[c][index + 7];
								index += this.paddedWidth * scaleY;
								row++;
								sample += 8;
							}
							this.InverseDct(quant, coefficients, samples);
							index = (y + blockY) * this.paddedWidth + x + blockX;
							// Samples are already bytes, so the & 255 only widens them to int.
							if (scaleX == 1 && scaleY == 1)
							{
								row = 0;
								sample = 0;
								while (row < 8)
								{
									this.planes[c][index] = (int)samples[sample] & 255;
									this.planes[c][index + 1] = (int)samples[sample + 1] & 255;
									this.planes[c][index + 2] = (int)samples[sample + 2] & 255;
									this.planes[c][index + 3] = (int)samples[sample + 3] & 255;
									this.planes[c][index + 4] = (int)samples[sample + 4] & 255;
									this.planes[c][index + 5] = (int)samples[sample + 5] & 255;
									this.planes[c][index + 6] = (int)samples[sample + 6] & 255;
									this.planes[c][index + 7] = (int)samples[sample + 7] & 255;
									index += this.paddedWidth;
									row++;
									sample += 8;
								}
							}
							else if (scaleX == 2 && scaleY == 2)
							{
								// nextIndex tracks the second copy of each source row; both
								// indices advance by two plane rows per source row.
								int nextIndex = index + this.paddedWidth;
								row = 0;
								sample = 0;
								while (row < 16)
								{
									for (int m = 0; m < 8; m++)
									{
										int value = (int)samples[sample + m] & 255;
										this.planes[c][index + 2 * m] = value;
										this.planes[c][index + 2 * m + 1] = value;
										this.planes[c][nextIndex + 2 * m] = value;
										this.planes[c][nextIndex + 2 * m + 1] = value;
									}
									index += this.paddedWidth * 2;
									nextIndex += this.paddedWidth * 2;
									row += 2;
									sample += 8;
								}
							}
							else
							{
								sample = 0;
								row = 0;
								while (row < 8)
								{
									int col = 0;
									int offsetX = 0;
									while (col < 8)
									{
										int target = index + offsetX;
										for (int l = 0; l < scaleY; l++)
										{
											for (int m = 0; m < scaleX; m++)
											{
												this.planes[c][target + m] = (int)samples[sample] & 255;
											}
											target += this.paddedWidth;
										}
										sample++;
										col++;
										offsetX += scaleX;
									}
									index += this.paddedWidth * scaleY;
									row++;
								}
							}
						}
					}
				}
				// Uses the same fixed-point conversion as the streaming path, reading and writing
				// all three planes at each pixel of this MCU.
				if (this.convertColor)
				{
					if (this.componentCount == 3)
					{
						for (int row = 0; row < this.mcuHeight; row++)
						{
							int rowStart = (y + row) * this.paddedWidth + x;
							for (int col = 0; col < this.mcuWidth; col++)
							{
								int luma = this.planes[0][rowStart + col];
								int cb = this.planes[1][rowStart + col] - 128;
								int cr = this.planes[2][rowStart + col] - 128;
								int red = (luma << 16) + JpegDecodeStream.CrToRedFixed * cr + 32768 >> 16;
								this.planes[0][rowStart + col] = JpegDecodeStream.ClampTable[JpegDecodeStream.ClampTableOffset + red];
								int green = (luma << 16) + JpegDecodeStream.CbToGreenFixed * cb + JpegDecodeStream.CrToGreenFixed * cr + 32768 >> 16;
								this.planes[1][rowStart + col] = JpegDecodeStream.ClampTable[JpegDecodeStream.ClampTableOffset + green];
								int blue = (luma << 16) + JpegDecodeStream.CbToBlueFixed * cb + 32768 >> 16;
								this.planes[2][rowStart + col] = JpegDecodeStream.ClampTable[JpegDecodeStream.ClampTableOffset + blue];
							}
						}
					}
					else if (this.componentCount == 4)
					{
						for (int row = 0; row < this.mcuHeight; row++)
						{
							int rowStart = (y + row) * this.paddedWidth + x;
							for (int col = 0; col < this.mcuWidth; col++)
							{
								int luma = this.planes[0][rowStart + col];
								int cb = this.planes[1][rowStart + col] - 128;
								int cr = this.planes[2][rowStart + col] - 128;
								int red = (luma << 16) + JpegDecodeStream.CrToRedFixed * cr + 32768 >> 16;
								this.planes[0][rowStart + col] = 255 - JpegDecodeStream.ClampTable[JpegDecodeStream.ClampTableOffset + red];
								int green = (luma << 16) + JpegDecodeStream.CbToGreenFixed * cb + JpegDecodeStream.CrToGreenFixed * cr + 32768 >> 16;
								this.planes[1][rowStart + col] = 255 - JpegDecodeStream.ClampTable[JpegDecodeStream.ClampTableOffset + green];
								int blue = (luma << 16) + JpegDecodeStream.CbToBlueFixed * cb + 32768 >> 16;
								this.planes[2][rowStart + col] = 255 - JpegDecodeStream.ClampTable[JpegDecodeStream.ClampTableOffset + blue];
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Dequantises block in place, multiplying by quant with both in natural order. It then runs an
	/// integer 8-point transform over the eight rows and the eight columns, and writes
	/// level-shifted, clamped bytes to output; the caller's block is overwritten. Products with the
	/// constants are shifted by 8 in the row pass and by 12 in the column pass, so row results
	/// carry an extra factor of 16 that the final shift by 4 removes.
	/// </summary>
	private void InverseDct(ushort[] quant, int[] block, byte[] output)
	{
		for (int i = 0; i < 64; i++)
		{
			block[i] *= (int)quant[i];
		}
		for (int j = 0; j < 64; j += 8)
		{
			int row = j;
			// A row whose seven AC terms are zero becomes constant, so one multiply replaces the
			// butterflies. The shift of 10 matches the full path's shift of 8 followed by two
			// halving stages. Example: DC 8 gives 5793*8+512 >> 10 = 45 here, and 46 through the
			// full path.
			if (block[row + 1] == 0 && block[row + 2] == 0 && block[row + 3] == 0 && block[row + 4] == 0 && block[row + 5] == 0 && block[row + 6] == 0 && block[row + 7] == 0)
			{
				int dc = JpegDecodeStream.Sqrt2Fixed * block[row] + 512 >> 10;
				block[row] = dc;
				block[row + 1] = dc;
				block[row + 2] = dc;
				block[row + 3] = dc;
				block[row + 4] = dc;
				block[row + 5] = dc;
				block[row + 6] = dc;
				block[row + 7] = dc;
			}
			else
			{
				int even0 = JpegDecodeStream.Sqrt2Fixed * block[row] + 128 >> 8;
				int even1 = JpegDecodeStream.Sqrt2Fixed * block[row + 4] + 128 >> 8;
				int even2 = block[row + 2];
				int even3 = block[row + 6];
				int odd0 = JpegDecodeStream.HalfSqrt2Fixed * (block[row + 1] - block[row + 7]) + 128 >> 8;
				int odd1 = JpegDecodeStream.HalfSqrt2Fixed * (block[row + 1] + block[row + 7]) + 128 >> 8;
				// Shifting these two inputs left by 4 puts them on the same 16x scale as the
				// inputs multiplied by a constant and shifted by 8.
				int odd2 = block[row + 3] << 4;
				int odd3 = block[row + 5] << 4;
				// Each butterfly stage adds 1 and shifts right by 1, halving with rounding so
				// values stay in int range.
				int temp = even0 - even1 + 1 >> 1;
				even0 = even0 + even1 + 1 >> 1;
				even1 = temp;
				temp = even2 * JpegDecodeStream.CosPi8Fixed + even3 * JpegDecodeStream.Cos3Pi8Fixed + 128 >> 8;
				even2 = even2 * JpegDecodeStream.Cos3Pi8Fixed - even3 * JpegDecodeStream.CosPi8Fixed + 128 >> 8;
				even3 = temp;
				temp = odd0 - odd3 + 1 >> 1;
				odd0 = odd0 + odd3 + 1 >> 1;
				odd3 = temp;
				temp = odd1 + odd2 + 1 >> 1;
				odd2 = odd1 - odd2 + 1 >> 1;
				odd1 = temp;
				temp = even0 - even3 + 1 >> 1;
				even0 = even0 + even3 + 1 >> 1;
				even3 = temp;
				temp = even1 - even2 + 1 >> 1;
				even1 = even1 + even2 + 1 >> 1;
				even2 = temp;
				temp = odd0 * JpegDecodeStream.Sin3Pi16Fixed + odd1 * JpegDecodeStream.Cos3Pi16Fixed + 2048 >> 12;
				odd0 = odd0 * JpegDecodeStream.Cos3Pi16Fixed - odd1 * JpegDecodeStream.Sin3Pi16Fixed + 2048 >> 12;
				odd1 = temp;
				temp = odd2 * JpegDecodeStream.SinPi16Fixed + odd3 * JpegDecodeStream.CosPi16Fixed + 2048 >> 12;
				odd2 = odd2 * JpegDecodeStream.CosPi16Fixed - odd3 * JpegDecodeStream.SinPi16Fixed + 2048 >> 12;
				odd3 = temp;
				block[row] = even0 + odd1;
				block[row + 7] = even0 - odd1;
				block[row + 1] = even1 + odd3;
				block[row + 6] = even1 - odd3;
				block[row + 2] = even2 + odd2;
				block[row + 5] = even2 - odd2;
				block[row + 3] = even3 + odd0;
				block[row + 4] = even3 - odd0;
			}
		}
		for (int j = 0; j < 8; j++)
		{
			int col = j;
			// Column shortcut: the shift of 14 equals the full path's 12 plus its two halving
			// stages.
			if (block[col + 8] == 0 && block[col + 16] == 0 && block[col + 24] == 0 && block[col + 32] == 0 && block[col + 40] == 0 && block[col + 48] == 0 && block[col + 56] == 0)
			{
				int dc = JpegDecodeStream.Sqrt2Fixed * block[j] + 8192 >> 14;
				block[col] = dc;
				block[col + 8] = dc;
				block[col + 16] = dc;
				block[col + 24] = dc;
				block[col + 32] = dc;
				block[col + 40] = dc;
				block[col + 48] = dc;
				block[col + 56] = dc;
			}
			else
			{
				int even0 = JpegDecodeStream.Sqrt2Fixed * block[col] + 2048 >> 12;
				int even1 = JpegDecodeStream.Sqrt2Fixed * block[col + 32] + 2048 >> 12;
				int even2 = block[col + 16];
				int even3 = block[col + 48];
				int odd0 = JpegDecodeStream.HalfSqrt2Fixed * (block[col + 8] - block[col + 56]) + 2048 >> 12;
				int odd1 = JpegDecodeStream.HalfSqrt2Fixed * (block[col + 8] + block[col + 56]) + 2048 >> 12;
				int odd2 = block[col + 24];
				int odd3 = block[col + 40];
				int temp = even0 - even1 + 1 >> 1;
				even0 = even0 + even1 + 1 >> 1;
				even1 = temp;
				temp = even2 * JpegDecodeStream.CosPi8Fixed + even3 * JpegDecodeStream.Cos3Pi8Fixed + 2048 >> 12;
				even2 = even2 * JpegDecodeStream.Cos3Pi8Fixed - even3 * JpegDecodeStream.CosPi8Fixed + 2048 >> 12;
				even3 = temp;
				temp = odd0 - odd3 + 1 >> 1;
				odd0 = odd0 + odd3 + 1 >> 1;
				odd3 = temp;
				temp = odd1 + odd2 + 1 >> 1;
				odd2 = odd1 - odd2 + 1 >> 1;
				odd1 = temp;
				temp = even0 - even3 + 1 >> 1;
				even0 = even0 + even3 + 1 >> 1;
				even3 = temp;
				temp = even1 - even2 + 1 >> 1;
				even1 = even1 + even2 + 1 >> 1;
				even2 = temp;
				temp = odd0 * JpegDecodeStream.Sin3Pi16Fixed + odd1 * JpegDecodeStream.Cos3Pi16Fixed + 2048 >> 12;
				odd0 = odd0 * JpegDecodeStream.Cos3Pi16Fixed - odd1 * JpegDecodeStream.Sin3Pi16Fixed + 2048 >> 12;
				odd1 = temp;
				temp = odd2 * JpegDecodeStream.SinPi16Fixed + odd3 * JpegDecodeStream.CosPi16Fixed + 2048 >> 12;
				odd2 = odd2 * JpegDecodeStream.CosPi16Fixed - odd3 * JpegDecodeStream.SinPi16Fixed + 2048 >> 12;
				odd3 = temp;
				block[col] = even0 + odd1;
				block[col + 56] = even0 - odd1;
				block[col + 8] = even1 + odd3;
				block[col + 48] = even1 - odd3;
				block[col + 16] = even2 + odd2;
				block[col + 40] = even2 - odd2;
				block[col + 24] = even3 + odd0;
				block[col + 32] = even3 - odd0;
			}
		}
		// Adds the 128 level shift, divides by 16 with rounding and clamps through the table; e.g.
		// a value of 800 gives index 256 + 128 + 50 = 434, which holds 178. Only indices inside
		// the table are written.
		for (int j = 0; j < 64; j++)
		{
			int index = JpegDecodeStream.ClampTableOffset + 128 + (block[j] + 8 >> 4);
			if (index >= 0 && index <= JpegDecodeStream.ClampTable.Length - 1)
			{
				output[j] = JpegDecodeStream.ClampTable[index];
			}
		}
	}
	/// <summary>
	/// Reads bits one at a time, most significant first, and after each bit checks whether the code
	/// is one of the table's codes of that length. dlap[len] is the first code of that length,
	/// Starts[len] how many there are, and Counts[len] the index in dlar of the first such symbol.
	/// Returns 9999 on a read failure or when 16 bits match nothing. Example with one 2-bit and
	/// five 3-bit codes: bits 010 fail at length 2 and match at length 3 (2 - 2 = 0), returning
	/// dlar[1].
	/// </summary>
	private int DecodeHuffman(HuffmanTable table)
	{
		ushort code = 0;
		int length = 0;
		do
		{
			int bit = this.ReadBit();
			if (bit == -1)
			{
				return 9999;
			}
			code = (ushort)((int)(code << 1) + bit);
			length++;
			if ((int)(code - table.dlap[length]) < (int)table.Starts[length])
			{
				code -= table.dlap[length];
				return (int)table.dlar[(int)table.Counts[length] + (int)code];
			}
		}
		while (length < 16);
		return 9999;
	}
	/// <summary>
	/// Reads size bits as an unsigned number and maps the lower half of its range to negatives: a
	/// value below 2^(size-1) has 2^size - 1 subtracted. Example: size 3 with bits 010 gives 2 - 7
	/// = -5, and bits 101 give 5. For size 0 no bits are read and 0 is returned, since C# masks the
	/// count in 1 &lt;&lt; -1 to 31 and 0 is not below int.MinValue. Returns 9999 if a bit cannot
	/// be read.
	/// </summary>
	private int ReceiveExtend(int size)
	{
		int value = 0;
		for (int i = 0; i < size; i++)
		{
			int bit = this.ReadBit();
			if (bit == -1)
			{
				return 9999;
			}
			value = (value << 1) + bit;
		}
		if (value < 1 << size - 1)
		{
			value -= (1 << size) - 1;
		}
		return value;
	}
	/// <summary>
	/// Returns the next entropy-coded bit, most significant first, or -1 at end of stream or at a
	/// marker. A 255 byte is data only when followed by 0: further 255 fill bytes are skipped, and
	/// any other following byte counts as a marker and is consumed. The buffer is refilled only
	/// when bitsLeft is 0, which ResetRestartState forces.
	/// </summary>
	private int ReadBit()
	{
		if (this.bitsLeft == 0)
		{
			int value;
			if ((value = this.input.ReadByte()) == -1)
			{
				return -1;
			}
			if (value == 255)
			{
				int next;
				do
				{
					next = this.input.ReadByte();
				}
				while (next == 255);
				if (next != 0)
				{
					return -1;
				}
			}
			this.bitBuffer = value;
			this.bitsLeft = 8;
		}
		int result = this.bitBuffer >> this.bitsLeft - 1 & 1;
		this.bitsLeft--;
		return result;
	}
	/// <summary>
	/// Processes marker segments until a start-of-scan header (218) is parsed, then returns true.
	/// Returns false at end of stream, at end of image (217), on a segment that fails to parse, or
	/// on an unhandled marker below 224. Frames 192 and 193 go to the baseline reader and 194 to
	/// the progressive one. Also used between scans, so table and restart segments there update the
	/// decoder state.
	/// </summary>
	private bool ReadHeaders()
	{
		int marker = 0;
		bool scanFound = false;
		while (!scanFound)
		{
			marker = this.NextMarker();
			switch (marker)
			{
			case -1:
				return false;
			case 192:
			case 193:
				if (!this.ReadBaselineFrame())
				{
					return false;
				}
				break;
			case 194:
				if (!this.ReadProgressiveFrame())
				{
					return false;
				}
				break;
			case 196:
				if (!this.ReadHuffmanTables())
				{
					return false;
				}
				break;
			case 216:
				break;
			case 217:
				return false;
			case 218:
				if (!this.ReadScanHeader())
				{
					return false;
				}
				scanFound = true;
				break;
			case 219:
				if (!this.ReadQuantTables())
				{
					return false;
				}
				break;
			case 221:
				if (!this.ReadRestartInterval())
				{
					return false;
				}
				break;
			case 224:
				if (!this.ReadJfifSegment())
				{
					return false;
				}
				break;
			case 238:
				if (!this.ReadAdobeSegment())
				{
					return false;
				}
				break;
			// Unhandled markers from 224 up are skipped by their length field; e.g. a length field
			// of 18 skips 16 payload bytes.
			default:
				if (marker < 224)
				{
					return false;
				}
				int length = this.ReadUInt16() - 2;
				for (int i = 0; i < length; i++)
				{
					this.input.ReadByte();
				}
				break;
			}
		}
		return true;
	}
	/// <summary>
	/// Parses a frame header: the length is ignored, precision must be 8, and up to four components
	/// are read. Each takes fvrp from its first byte, fvrq and fvrr from the high and low nibbles
	/// of its second, and fvrs from its third. Sampling factors of 1 to 4 and fvrs below 4 keep MCU
	/// sizes within the 32-row buffers and table indices in range. A negative height or width only
	/// arises when ReadUInt16 hits end of stream.
	/// </summary>
	private bool ReadBaselineFrame()
	{
		this.ReadUInt16();
		int precision = this.input.ReadByte();
		this.height = this.ReadUInt16();
		this.width = this.ReadUInt16();
		this.componentCount = this.input.ReadByte();
		if (precision != 8)
		{
			return false;
		}
		if (this.height < 0 || this.width < 0 || this.componentCount < 1 || this.componentCount > 4)
		{
			return false;
		}
		for (int i = 0; i < this.componentCount; i++)
		{
			this.components[i].fvrp = this.input.ReadByte();
			int sampling = this.input.ReadByte();
			this.components[i].fvrq = (sampling >> 4 & 15);
			this.components[i].fvrr = (sampling & 15);
			this.components[i].fvrs = this.input.ReadByte();
			if (this.components[i].fvrq < 1 || this.components[i].fvrq > 4 || this.components[i].fvrr < 1 || this.components[i].fvrr > 4 || (int)this.components[i].fvrs < 0 || (int)this.components[i].fvrs >= 4)
			{
				return false;
			}
		}
		this.progressive = false;
		return true;
	}
	/// <summary>
	/// Same parsing and limits as ReadBaselineFrame; the only difference is that the progressive
	/// flag is set.
	/// </summary>
	private bool ReadProgressiveFrame()
	{
		this.ReadUInt16();
		int precision = this.input.ReadByte();
		this.height = this.ReadUInt16();
		this.width = this.ReadUInt16();
		this.componentCount = this.input.ReadByte();
		if (precision != 8)
		{
			return false;
		}
		if (this.height < 0 || this.width < 0 || this.componentCount < 1 || this.componentCount > 4)
		{
			return false;
		}
		for (int i = 0; i < this.componentCount; i++)
		{
			this.components[i].fvrp = this.input.ReadByte();
			int sampling = this.input.ReadByte();
			this.components[i].fvrq = (sampling >> 4 & 15);
			this.components[i].fvrr = (sampling & 15);
			this.components[i].fvrs = this.input.ReadByte();
			if (this.components[i].fvrq < 1 || this.components[i].fvrq > 4 || this.components[i].fvrr < 1 || this.components[i].fvrr > 4 || (int)this.components[i].fvrs < 0 || (int)this.components[i].fvrs >= 4)
			{
				return false;
			}
		}
		this.progressive = true;
		return true;
	}
	/// <summary>
	/// Parses a start-of-scan header into scan: which components take part (bavc), their DC and AC
	/// table indices (bave and Margins), the zigzag range bavg to Level, and the nibbles of the
	/// last byte as bavi and Rank. It also records whether this scan carries every component. The
	/// length must cover one count byte, two bytes per component and three trailing bytes; e.g.
	/// three components need a length field of 12, so length - 1 = 9 = 2*3 + 3.
	/// </summary>
	private bool ReadScanHeader()
	{
		int length = this.ReadUInt16() - 2;
		this.scan.bavd = this.input.ReadByte();
		if (length - 1 != 2 * this.scan.bavd + 3)
		{
			return false;
		}
		if (this.scan.bavd < 1 || this.scan.bavd > this.componentCount)
		{
			return false;
		}
		this.allComponentsInScan = (this.scan.bavd == this.componentCount);
		int i;
		for (i = 0; i < this.componentCount; i++)
		{
			this.scan.bavc[i] = false;
		}
		for (int j = 0; j < this.scan.bavd; j++)
		{
			int id = this.input.ReadByte();
			// Scan components usually appear in frame order, so the j-th frame component is tried
			// before all of them are searched; an unknown id rejects the scan.
			if (id == this.components[j].fvrp)
			{
				i = j;
			}
			else
			{
				for (i = 0; i < this.componentCount; i++)
				{
					if (id == this.components[i].fvrp)
					{
						break;
					}
				}
				if (i == this.componentCount)
				{
					return false;
				}
			}
			this.scan.bavc[i] = true;
			int tables = this.input.ReadByte();
			if ((tables >> 4 & 15) >= 4 || (tables & 15) >= 4)
			{
				return false;
			}
			this.scan.bave[i] = (tables >> 4 & 15);
			this.scan.Margins[i] = (tables & 15);
		}
		this.scan.bavg = this.input.ReadByte();
		this.scan.Level = this.input.ReadByte();
		// The range is validated only for progressive frames.
		if (this.progressive && (this.scan.bavg < 0 || this.scan.bavg > 63 || this.scan.Level < 0 || this.scan.Level > 63 || this.scan.bavg > this.scan.Level))
		{
			return false;
		}
		int approximation = this.input.ReadByte();
		this.scan.bavi = (approximation >> 4 & 15);
		this.scan.Rank = (approximation & 15);
		return true;
	}
	/// <summary>
	/// Reads one or more quantisation tables from a segment. The high nibble of each id byte
	/// selects 8-bit (0) or 16-bit (1) entries, and the low nibble selects slot 0 to 3. Entries
	/// arrive in zigzag order and are stored at their natural index through ZigzagOrder, matching
	/// the natural-order blocks InverseDct multiplies. Each table uses 1 + 64 or 1 + 128 bytes of
	/// the segment length.
	/// </summary>
	private bool ReadQuantTables()
	{
		int length = this.ReadUInt16() - 2;
		while (length > 0)
		{
			int id = this.input.ReadByte();
			int precision = (id >> 4 & 15);
			id &= 15;
			if (precision > 1 || id >= 4)
			{
				return false;
			}
			if (id == this.quantTableCount)
			{
				this.quantTableCount = id + 1;
			}
			for (int j = 0; j < 64; j++)
			{
				if (precision != 0)
				{
					this.quantTables[id, JpegDecodeStream.ZigzagOrder[j]] = (ushort)this.ReadUInt16();
				}
				else
				{
					this.quantTables[id, JpegDecodeStream.ZigzagOrder[j]] = (ushort)this.input.ReadByte();
				}
			}
			if (precision != 0)
			{
				length -= 129;
			}
			else
			{
				length -= 65;
			}
		}
		return true;
	}
	/// <summary>
	/// Reads one or more Huffman tables into the dcTables or acTables slot chosen by the info byte:
	/// bit 16 selects AC, and the low nibble selects the slot. For each code length i from 1 to 16
	/// it stores the running symbol index in Counts, the first code in dlap and the count in
	/// Starts, then forms the next first code as (code + count) &lt;&lt; 1. Example: counts 0, 1, 5
	/// for lengths 1 to 3 give first codes 0, 0, 2 and symbol indices 0, 0, 1. Symbol values follow
	/// in dlar.
	/// </summary>
	private bool ReadHuffmanTables()
	{
		HuffmanTable table = new HuffmanTable();
		int length = this.ReadUInt16() - 2;
		while (length > 0)
		{
			int info = this.input.ReadByte();
			length--;
			if ((info & 15) >= 4)
			{
				return false;
			}
			int count;
			if ((info & 16) != 0)
			{
				info &= 15;
				if (info >= this.acTableCount)
				{
					this.acTableCount = info + 1;
				}
				table = this.acTables[info];
			}
			else
			{
				if (info >= this.dcTableCount)
				{
					this.dcTableCount = info + 1;
				}
				table = this.dcTables[info];
			}
			byte total = 0;
			ushort code = 0;
			for (int i = 1; i <= 16; i++)
			{
				count = this.input.ReadByte();
				table.Counts[i] = total;
				table.dlap[i] = code;
				table.Starts[i] = (ushort)count;
				total += (byte)count;
				code = (ushort)(code + count << 1);
			}
			length -= 16;
			for (int i = 0; i < (int)total; i++)
			{
				count = this.input.ReadByte();
				table.dlar[i] = (byte)count;
			}
			length -= (int)total;
		}
		return true;
	}
	/// <summary>
	/// Requires a length field of exactly 4, then stores the number of MCUs between restart
	/// markers; 0 turns restart checking off.
	/// </summary>
	private bool ReadRestartInterval()
	{
		if (this.ReadUInt16() != 4)
		{
			return false;
		}
		this.restartInterval = this.ReadUInt16();
		return true;
	}
	/// <summary>
	/// Compares the first five payload bytes with a fixed signature and sets hasJfifMarker on a
	/// match, then skips the rest of the segment. Example: a length field of 16 leaves 14 payload
	/// bytes, 5 compared and 9 skipped. Returns false only at end of stream.
	/// </summary>
	private bool ReadJfifSegment()
	{
		char[] signature = new char[5];
		int length = this.ReadUInt16();
		length -= 2;
		if (length >= 5)
		{
			for (int i = 0; i < 5; i++)
			{
				int value;
				if ((value = this.input.ReadByte()) == -1)
				{
					return false;
				}
				signature[i] = (char)value;
			}
			length -= 5;
			if (string.Compare(new string(signature), StringDecoder2.GetString(1581235245)) == 0)
			{
				this.hasJfifMarker = true;
			}
		}
		while (length > 0)
		{
			if (this.input.ReadByte() == -1)
			{
				return false;
			}
			length--;
		}
		return true;
	}
	/// <summary>
	/// When the segment is long enough, reads 12 bytes and compares the first 5 with a fixed
	/// signature. On a match, a nonzero byte at index 11 turns colour conversion on and zero turns
	/// it off, and hasAdobeMarker stops DecodeImage from overriding that choice. Each branch
	/// consumes length - 2 bytes after the length field; e.g. length 16 reads 12 and skips 2.
	/// </summary>
	private bool ReadAdobeSegment()
	{
		char[] signature = new char[12];
		int length = this.ReadUInt16();
		if (length >= 14)
		{
			for (int i = 0; i < 12; i++)
			{
				int value;
				if ((value = this.input.ReadByte()) == -1)
				{
					return false;
				}
				signature[i] = (char)value;
			}
			if (string.Compare(new string(signature), 0, StringDecoder2.GetString(1580293240), 0, 5) == 0)
			{
				if (signature[11] != 0)
				{
					this.convertColor = true;
				}
				else
				{
					this.convertColor = false;
				}
				this.hasAdobeMarker = true;
				for (int i = 14; i < length; i++)
				{
					if (this.input.ReadByte() == -1)
					{
						return false;
					}
				}
				return true;
			}
			for (int i = 12; i < length - 2; i++)
			{
				if (this.input.ReadByte() == -1)
				{
					return false;
				}
			}
		}
		else
		{
			for (int i = 0; i < length - 2; i++)
			{
				if (this.input.ReadByte() == -1)
				{
					return false;
				}
			}
		}
		return true;
	}
	/// <summary>
	/// Reads forward to the next marker and reports whether it is end of image (217).
	/// </summary>
	private bool SkipToEndOfImage()
	{
		return this.NextMarker() == 217;
	}
	/// <summary>
	/// Discards bytes until a 255 followed, after any further 255 fill bytes, by a nonzero byte,
	/// and returns that byte; a 255 followed by 0 is stuffed data and is skipped. At end of stream
	/// ReadByte keeps returning -1, which ends the inner loop and is returned.
	/// </summary>
	private int NextMarker()
	{
		int value;
		for (; ; )
		{
			value = this.input.ReadByte();
			if (value == 255 || value == -1)
			{
				do
				{
					value = this.input.ReadByte();
				}
				while (value == 255);
				if (value != 0)
				{
					break;
				}
			}
		}
		return value;
	}
	/// <summary>
	/// Reads a big-endian 16-bit value, e.g. bytes 1 and 44 give 300, or returns -1 if either byte
	/// is missing.
	/// </summary>
	private int ReadUInt16()
	{
		int high;
		if ((high = this.input.ReadByte()) == -1)
		{
			return -1;
		}
		int low;
		if ((low = this.input.ReadByte()) == -1)
		{
			return -1;
		}
		return (high << 8) + low;
	}
	public override void Flush()
	{
	}
	/// <summary>
	/// Seeking does nothing and returns 0, in line with CanSeek being false.
	/// </summary>
	public override long Seek(long offset, SeekOrigin origin)
	{
		return 0L;
	}
	public override void SetLength(long value)
	{
	}
	/// <summary>
	/// Copies samples from NextOutputByte until count bytes are copied or the image ends, and
	/// returns the number copied. After the last row, and before DecodeImage has run, it returns 0.
	/// </summary>
	public override int Read(byte[] buffer, int offset, int count)
	{
		int read = 0;
		for (int i = 0; i < count; i++)
		{
			int value;
			if ((value = this.NextOutputByte()) == -1)
			{
				break;
			}
			read++;
			buffer[offset + i] = (byte)value;
		}
		return read;
	}
	public override void Write(byte[] buffer, int offset, int count)
	{
	}
	public override bool CanRead
	{
		get
		{
			return true;
		}
	}
	public override bool CanSeek
	{
		get
		{
			return false;
		}
	}
	public override bool CanWrite
	{
		get
		{
			return false;
		}
	}
	public override long Length
	{
		get
		{
			return 0L;
		}
	}
	/// <summary>
	/// The getter always reports 0; the setter only records the value in position.
	/// </summary>
	public override long Position
	{
		get
		{
			return 0L;
		}
		set
		{
			this.position = value;
		}
	}
	/// <summary>
	/// Integer multipliers for the inverse DCT, applied in InverseDct with rounding shifts of 8 to
	/// 14 bits.
	/// </summary>
	public static int CosPi16Fixed = 4017;
	public static int SinPi16Fixed = 799;
	public static int Cos3Pi16Fixed = 3406;
	public static int Sin3Pi16Fixed = 2276;
	public static int Cos3Pi8Fixed = 1567;
	public static int CosPi8Fixed = 3784;
	public static int Sqrt2Fixed = 5793;
	public static int HalfSqrt2Fixed = 2896;
	/// <summary>
	/// Colour conversion multipliers in 16.16 fixed point; e.g. CrToRedFixed is 91881 / 65536,
	/// about 1.402 per unit of Cr.
	/// </summary>
	public static int CrToRedFixed = 91881;
	public static int CbToGreenFixed = -22553;
	public static int CrToGreenFixed = -46802;
	public static int CbToBlueFixed = 116130;
	/// <summary>
	/// Shared by all instances and filled once by the first constructor; the constructor sets the
	/// index layout.
	/// </summary>
	public static int ClampTableOffset = 256;
	public static byte[] ClampTable = new byte[768];
	public static bool ClampTableReady = false;
	/// <summary>
	/// Maps zigzag position k to the natural row-major index within an 8x8 block; e.g. k = 2 gives
	/// 8, row 1 column 0.
	/// </summary>
	public static int[] ZigzagOrder = new int[]
	{
		0, 1, 8, 16, 9, 2, 3, 10, 17, 24,
		32, 25, 18, 11, 4, 5, 12, 19, 26, 33,
		40, 48, 41, 34, 27, 20, 13, 6, 7, 14,
		21, 28, 35, 42, 49, 56, 57, 50, 43, 36,
		29, 22, 15, 23, 30, 37, 44, 51, 58, 59,
		52, 45, 38, 31, 39, 46, 53, 60, 61, 54,
		47, 55, 62, 63
	};
	private long position;
	private bool progressive;
	private bool allComponentsInScan;
	private int width;
	private int height;
	/// <summary>
	/// MCU size in pixels: the largest sampling factor times 8, so at most 32.
	/// </summary>
	private int mcuWidth;
	private int mcuHeight;
	/// <summary>
	/// Plane row stride, the width rounded up to whole MCUs; paddedHeight is used only on the
	/// whole-image path.
	/// </summary>
	private int paddedWidth;
	private int paddedHeight;
	private PageState scan;
	private int componentCount;
	private bool convertColor;
	private bool hasJfifMarker;
	private bool hasAdobeMarker;
	private int restartInterval;
	private int quantTableCount;
	private int dcTableCount;
	private int acTableCount;
	/// <summary>
	/// Output cursor: component index, column and image row of the next sample; outY reaching
	/// height marks the end of data.
	/// </summary>
	private int outComponent;
	private int outX;
	private int outY;
	/// <summary>
	/// Row within the current MCU row that the next output row comes from.
	/// </summary>
	private int rowInMcu;
	/// <summary>
	/// MCUs left before the next restart marker is due.
	/// </summary>
	private int restartsLeft;
	private int nextRestartMarker;
	/// <summary>
	/// Blocks still covered by an end-of-band run in a progressive AC scan.
	/// </summary>
	private int eobRun;
	/// <summary>
	/// Byte currently being consumed by ReadBit, and how many of its bits are still unread.
	/// </summary>
	private int bitBuffer;
	private int bitsLeft;
	private Stream input;
	private ComponentInfo2[] components = new ComponentInfo2[4];
	/// <summary>
	/// Quantisation tables in natural order, indexed by fvrs.
	/// </summary>
	private ushort[,] quantTables = new ushort[4, 64];
	private HuffmanTable[] dcTables = new HuffmanTable[4];
	private HuffmanTable[] acTables = new HuffmanTable[4];
	/// <summary>
	/// Streaming buffers: per component, up to 32 rows of one MCU row, each paddedWidth bytes.
	/// </summary>
	private byte[,][] mcuRows = new byte[4, 32][];
	/// <summary>
	/// Whole-image buffers per component, holding coefficients until TransformPlanes replaces them
	/// with samples.
	/// </summary>
	private int[][] planes = new int[4][];
}
