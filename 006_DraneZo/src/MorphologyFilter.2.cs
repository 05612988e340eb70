/*
 * Applies a Vector4.Max (dilate) or Vector4.Min window over a named input surface and writes
 * packed pixels into the target. ApplyMorphology fills a MorphologyState and runs two parallel
 * passes that share it. The first pass converts every pixel of the source rectangle, grown by the
 * scaled radii, into a Vector4 buffer. The second pass, one call per output row, slides the window
 * across that row. The second pass only reads the buffer, so the first must finish before it
 * starts. Each row call allocates its own scratch array.
 */
using System;
using System.Drawing;
using System.Threading;

internal sealed class MorphologyFilter : ImageFilterBase
{
	private readonly int radiusX;

	private readonly int radiusY;

	private readonly bool dilate;

	private readonly string inputName;

	/// <summary>
	/// dilate selects Max when true and Min when false. inputName names the surface fetched through
	/// context.fsew; resultName and option go to the base class.
	/// </summary>
	internal MorphologyFilter(string inputName, string resultName, int radiusX, int radiusY, bool dilate, bool option) : base(resultName, option)
	{
		this.inputName = inputName;
		this.radiusX = radiusX;
		this.radiusY = radiusY;
		this.dilate = dilate;
	}

	protected override void ApplyMorphology(RenderContext6 context, Dimensions2 size, ImageSurface target, CancellationToken token)
	{
		MorphologyFilter.MorphologyState state = new MorphologyFilter.MorphologyState();
		state.owner = this;
		// The radii are rounded to whole pixels. For example, radius 2 at a combined factor of 1.5
		// becomes 3, giving a kernel 6 wide. The kernel spans 2 × radius pixels (at least one), not
		// 2 × radius + 1.
		state.scaledRadiusX = (int)Math.Round((double)(this.radiusX * context.fser().Elements[0] * context.fses()));
		state.scaledRadiusY = (int)Math.Round((double)(this.radiusY * context.fser().Elements[3] * context.fset()));
		ImageSurface source = context.fsew(this.cubn(), size, this.inputName, token);
		source.cuav(new ImageOption());
		state.alphaStride = source.cuau().__n44aac2bf7e6dbafc294206ad();
		state.isGray = this.cubl();
		// A scaled radius of 0 gives a 1×1 window, which reduces each output to its single source
		// pixel.
		state.kernelWidth = Math.Max(1, state.scaledRadiusX * 2);
		state.kernelHeight = Math.Max(1, state.scaledRadiusY * 2);
		state.alphaValues = source.cuaq();
		state.sourceBounds = new Rectangle(source.cuak(), source.cual(), source.cuao(), source.cuap());
		state.sourceRect = size.cats();
		// Growing the rectangle by the radii on each side supplies border pixels for windows at
		// the edges. pixelBuffer holds exactly that grown area, stored row by row.
		state.inflatedBounds = Rectangle.Inflate(state.sourceRect, state.scaledRadiusX, state.scaledRadiusY);
		state.pixelBuffer = new Vector4[state.inflatedBounds.Width * state.inflatedBounds.Height];
		state.outputBuffer = target.cuaq();
		ParallelRasterizer rasterizer = new ParallelRasterizer();
		// First pass: every pixel of the inflated rectangle is sampled into pixelBuffer before any
		// row is reduced.
		rasterizer.ForEachRegion(state.inflatedBounds, new Action<int, int>(state.ComputePixel), token);
		// Row and column loops run from the radius to size plus radius, and subtracting the radius
		// inside gives output coordinates from 0. For a width of 100 and radiusX 3, i runs from 3
		// to 102 and x from 0 to 99.
		int rowLimit = state.sourceRect.Height + state.scaledRadiusY;
		state.columnLimit = state.sourceRect.Width + state.scaledRadiusX;
		rasterizer.ParallelFor(state.scaledRadiusY, rowLimit, new Action<int>(state.ProcessColumn), token);
	}

	private sealed class MorphologyState
	{
		internal void ComputePixel(int x, int y)
		{
			// x and y are absolute coordinates inside inflatedBounds, so subtracting its top-left
			// gives the buffer slot. The sample is turned into a Vector4 by the GammaCodec
			// conversion that isGray selects.
			int sample = PixelSampler.hasd(x, y, this.sourceBounds, this.alphaValues, this.alphaStride);
			this.pixelBuffer[x - this.inflatedBounds.Left + (y - this.inflatedBounds.Top) * this.inflatedBounds.Width] = (this.isGray ? GammaCodec.FromArgbLinear(sample) : GammaCodec.FromArgb(sample));
		}

		/// <summary>
		/// Handles one output row. columns[k] holds the Max or Min over the kernelHeight rows of
		/// buffer column x+k. The window for output x therefore starts radius pixels before it and
		/// ends radius−1 pixels after it.
		/// </summary>
		internal void ProcessColumn(int row)
		{
			Vector4[] columns = new Vector4[this.kernelWidth];
			int y = row - this.scaledRadiusY;
			bool initialized = false;
			for (int i = this.scaledRadiusX; i < this.columnLimit; i++)
			{
				int x = i - this.scaledRadiusX;
				// The first pixel of the row computes every column from scratch.
				if (!initialized)
				{
					for (int j = 0; j < this.kernelHeight; j++)
					{
						for (int k = 0; k < this.kernelWidth; k++)
						{
							Vector4 sample = this.pixelBuffer[x + k + (y + j) * this.inflatedBounds.Width];
							columns[k] = ((j == 0) ? sample : (this.owner.dilate ? Vector4.Max(columns[k], sample) : Vector4.Min(columns[k], sample)));
						}
					}
					initialized = true;
				}
				else
				{
					// Moving one pixel right drops the leftmost column and shifts the rest down
					// one slot. Array.Copy handles the overlapping ranges, so only the new
					// rightmost column needs reducing.
					Array.Copy(columns, 1, columns, 0, columns.Length - 1);
					int last = this.kernelWidth - 1;
					Vector4 columnValue = this.pixelBuffer[x + last + y * this.inflatedBounds.Width];
					for (int l = 1; l < this.kernelHeight; l++)
					{
						Vector4 sample = this.pixelBuffer[x + last + (y + l) * this.inflatedBounds.Width];
						columnValue = (this.owner.dilate ? Vector4.Max(columnValue, sample) : Vector4.Min(columnValue, sample));
					}
					columns[last] = columnValue;
				}
				// Combining the column results gives the window result. With kernelWidth 1, this
				// is columns[0] itself.
				Vector4 result = columns[0];
				for (int m = 1; m < this.kernelWidth; m++)
				{
					result = (this.owner.dilate ? Vector4.Max(result, columns[m]) : Vector4.Min(result, columns[m]));
				}
				// outputBuffer is addressed as rows of sourceRect.Width pixels, converted back
				// with the inverse of the conversion used on input.
				this.outputBuffer[x + y * this.sourceRect.Width] = (this.isGray ? GammaCodec.ToSrgbArgb(result) : GammaCodec.ToArgb(result));
			}
		}

		public Rectangle sourceBounds;

		public int[] alphaValues;

		public int alphaStride;

		public Vector4[] pixelBuffer;

		public Rectangle inflatedBounds;

		public bool isGray;

		public int kernelWidth;

		public int scaledRadiusY;

		public int scaledRadiusX;

		public MorphologyFilter owner;

		public int kernelHeight;

		public int[] outputBuffer;

		public Rectangle sourceRect;

		public int columnLimit;
	}

	private delegate float[] VectorCombiner(float[] first, float[] second);
}
