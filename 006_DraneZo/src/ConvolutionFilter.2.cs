/*
 * Applies a convolution kernel to a rendered input image and writes the result into a target
 * surface. PrepareTransform and ProcessImage share scaleX and scaleY. The first derives them from
 * the context transform and scales the requested areas. The second resamples the source by their
 * inverse, runs the kernel, then scales the target back. ProcessImage works in two passes through
 * a nested FilterWorkState: each pixel of an enlarged region is first converted into a Vector4
 * sample buffer, then each output pixel is computed from its neighbourhood in that buffer.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;

internal sealed class ConvolutionFilter : ImageFilterBase
{
	/// <summary>
	/// Weights indexed [row][column], with kernelHeight rows and kernelWidth columns as read by
	/// ApplyConvolution.
	/// </summary>
	private float[][] kernel;

	private int kernelWidth;

	private int kernelHeight;

	/// <summary>
	/// offsetX and offsetY shift the sample region left and up; the second pass starts at this
	/// point so its first output lands on the bounds' left and top edges.
	/// </summary>
	private int offsetX;

	private int offsetY;

	/// <summary>
	/// A value of exactly 1 when ProcessImage starts means "use the sum of the kernel weights"; the
	/// computed sum is stored back here, so later calls see it instead of 1.
	/// </summary>
	protected float divisor;

	protected float bias;

	private IImageReader reader;

	private string sourceName;

	private bool preserveAlpha;

	/// <summary>
	/// Set only by PrepareTransform and read by ProcessImage; while both stay 1, no resampling
	/// happens.
	/// </summary>
	private float scaleX = 1f;

	private float scaleY = 1f;

	internal ConvolutionFilter(string source, string name, bool keepAlpha, float[][] matrix, int matrixWidth, int matrixHeight, int targetX, int targetY, float divisorValue, float biasValue, IImageReader imageReader, bool option)
		: base(name, option)
	{
		preserveAlpha = keepAlpha;
		kernel = matrix;
		kernelWidth = matrixWidth;
		kernelHeight = matrixHeight;
		offsetX = targetX;
		offsetY = targetY;
		divisor = divisorValue;
		reader = imageReader;
		bias = biasValue;
		sourceName = source;
	}

	protected float[] Normalize(float[] values, float factor)
	{
		return values;
	}

	protected void GetBounds(Rectangle rect, out int left, out int top, out int right, out int bottom)
	{
		left = rect.Left;
		top = rect.Top;
		right = rect.Right;
		bottom = rect.Bottom;
	}

	protected override ImageSurface PrepareTransform(RenderContext6 context, Dimensions2 source, Dimensions2 target)
	{
		// The inverse of the transform's horizontal scale times the context scale: an element of 2
		// with a context scale of 1 gives scaleX 0.5, so the requested areas shrink to half size.
		scaleX = 1f / (context.GetTransform().Elements[0] * context.GetScaleX());
		scaleY = 1f / (context.GetTransform().Elements[3] * context.GetScaleY());
		if (scaleX != 1f || scaleY != 1f)
		{
			using (Matrix sourceMatrix = new Matrix(scaleX, 0f, 0f, scaleY, 0f, 0f))
			{
				source = source.Transform(sourceMatrix);
			}
			using (Matrix targetMatrix = new Matrix(scaleX, 0f, 0f, scaleY, 0f, 0f))
			{
				target = target.Transform(targetMatrix);
			}
		}
		return base.PrepareTransform(context, source, target);
	}

	protected override void ProcessImage(RenderContext6 context, Dimensions2 dimensions, ImageSurface target, CancellationToken cancellationToken)
	{
		FilterWorkState state = new FilterWorkState();
		state.owner = this;
		state.target = target;
		if (divisor == 1f)
		{
			// Example: a 3x3 kernel of ones sums to 9, so each output is the mean of nine samples;
			// a kernel summing to 0, such as an edge detector, keeps divisor 1 to avoid dividing
			// by zero.
			divisor = 0f;
			for (int i = 0; i < kernel.Length; i++)
			{
				for (int j = 0; j < kernel[i].Length; j++)
				{
					divisor += kernel[i][j];
				}
			}
			if (divisor == 0f)
			{
				divisor = 1f;
			}
		}
		ImageSurface source = context.RenderSource(GetInput(), dimensions, sourceName, cancellationToken);
		if (scaleX != 1f || scaleY != 1f)
		{
			// The source is enlarged by the inverse factor (2 for scaleX 0.5) while the dimensions
			// shrink by scaleX, so the kernel runs at the reduced resolution.
			source.Scale(1f / scaleX, 1f / scaleY, cancellationToken);
			using (Matrix matrix = new Matrix(scaleX, 0f, 0f, scaleY, 0f, 0f))
			{
				dimensions = dimensions.Transform(matrix);
			}
		}
		source.AttachReader(reader);
		state.sourceStride = reader.ReadCount();
		state.linear = UsesLinearColor();
		Rectangle bounds = dimensions.GetBounds();
		// Grown by the kernel size around the target offset so that kernel reads near the edges
		// stay inside the sample buffer. Bounds of 100x50 with a 3x3 kernel give 102x52 samples.
		state.region = new Rectangle(bounds.Left - offsetX, bounds.Top - offsetY, bounds.Width + kernelWidth - 1, bounds.Height + kernelHeight - 1);
		state.samples = new Vector4[state.region.Width * state.region.Height];
		state.sourcePixels = source.GetPixels();
		state.sourceRect = new Rectangle(source.GetLeft(), source.GetTop(), source.GetWidth(), source.GetHeight());
		ParallelRasterizer rasterizer = new ParallelRasterizer();
		// The first pass must finish before the second, because ApplyConvolution reads
		// neighbouring entries of samples that this pass fills.
		rasterizer.ForEachRegion(state.region, state.SampleSource, cancellationToken);
		state.bias = new Vector3(bias);
		dimensions.Validate();
		// Coordinates here are relative to region: with x starting at offsetX, the first kernel
		// column read is samples column 0 and the pixel written is region.Left + offsetX, which is
		// bounds.Left.
		rasterizer.ForEachRegion(new Rectangle(offsetX, offsetY, bounds.Width, bounds.Height), state.ApplyConvolution, cancellationToken);
		if (scaleX != 1f || scaleY != 1f)
		{
			// Undoes the enlargement so the target matches the size the caller asked for.
			state.target.Scale(scaleX, scaleY, cancellationToken);
		}
	}

	private sealed class FilterWorkState
	{
		public Rectangle sourceRect;

		public int[] sourcePixels;

		public int sourceStride;

		public Vector4[] samples;

		public Rectangle region;

		public bool linear;

		public ConvolutionFilter owner;

		public Vector3 bias;

		public ImageSurface target;

		/// <summary>
		/// x and y are absolute coordinates inside region; the sample is stored at its row-major
		/// position relative to region's top-left corner, converted through the linear or the plain
		/// codec.
		/// </summary>
		internal void SampleSource(int x, int y)
		{
			int argb = PixelSampler.Sample(x, y, sourceRect, sourcePixels, sourceStride);
			samples[x - region.Left + (y - region.Top) * region.Width] = (linear ? GammaCodec.FromArgbLinear(argb) : GammaCodec.FromArgb(argb));
		}

		internal void ApplyConvolution(int x, int y)
		{
			Vector4 sum = Vector4.Zero();
			for (int row = 0; row < owner.kernelHeight; row++)
			{
				int column = 0;
				while (column < owner.kernelWidth)
				{
					// The kernel is read rotated by 180 degrees, as a true convolution does: in a
					// 3x3 kernel, row 0, column 0 of the window uses kernel[2][2].
					float weight = owner.kernel[owner.kernelHeight - row - 1][owner.kernelWidth - column - 1];
					Vector4 sample = samples[x - owner.offsetX + column + (y - owner.offsetY + row) * region.Width];
					sum += sample * weight;
					column++;
				}
			}
			// With preserveAlpha, alpha comes from the sample at the same region-relative
			// position; otherwise it is convolved like the colour channels.
			float alpha = (owner.preserveAlpha ? samples[x + y * region.Width].W : (sum.W / owner.divisor + owner.bias));
			// The bias is scaled by alpha before it is added: a bias of 0.1 at alpha 0.5 adds 0.05
			// to each colour channel.
			Vector3 color = new Vector3(sum.X, sum.Y, sum.Z) / owner.divisor + bias * alpha;
			Vector4 result = new Vector4(color, alpha);
			target.SetPixel(x + region.Left, y + region.Top, linear ? GammaCodec.ToSrgbArgb(result) : GammaCodec.ToArgb(result));
		}
	}
}
