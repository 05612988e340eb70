/*
 * Blurs a region of an input image with three successive box-filter passes, which together
 * approximate a Gaussian blur. OnProcessed turns the deviations into per-axis padding and samples
 * the padded region into a Vector4 buffer in parallel through BlurPass.ProcessPixel. It then runs
 * BlurRowState.ProcessRow over all rows three times. The first two passes write into a second
 * buffer that is then swapped in as the source, and the third packs colours into the output
 * buffer. BlurPass holds all the state shared by the pixel and row callbacks.
 */
using System;
using System.Drawing;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

internal sealed class GaussianBlurFilter : ColorSpace6
{
	private sealed class BlurPass
	{
		public Rectangle SourceBounds;

		public int[] Pixels;

		public int EdgeFlags;

		public Vector4[] Source;

		public Bounds4 Region;

		public bool UsePremultiplied;

		public int KernelWidth;

		public int PaddingY;

		public int PaddingX;

		public int KernelHeight;

		public int KernelArea;

		public Vector4[] Target;

		public PixelBuffer Output;

		public int LimitX;

		internal void ProcessPixel(int x, int y)
		{
			int color = EdgeModeSampler.SampleWithEdgeMode(x, y, SourceBounds, Pixels, EdgeFlags);
			// The buffer index is relative to the padded region, so the region's top-left pixel
			// lands at index 0.
			Source[x - Region.Left() + (y - Region.Top()) * Region.Width()] = ((!UsePremultiplied) ? ColorConverter4.UnpackArgb(color) : ColorConverter4.UnpackLinearArgb(color));
		}
	}

	private sealed class BlurRowState
	{
		public int Pass;

		public BlurPass Context;

		internal void ProcessRow(int row)
		{
			// Keeps one vertical sum per kernel column, so moving one pixel right only needs the
			// new rightmost column summed.
			Vector4[] columnSums = new Vector4[Context.KernelWidth];
			Vector4 total = default(Vector4);
			bool initialized = false;
			// The window spans rows top to top+KernelHeight-1 and columns left to
			// left+KernelWidth-1, so for an even kernel it sits one pixel off centre.
			int top = row - Context.PaddingY;
			for (int x = Context.PaddingX; x < Context.LimitX; x++)
			{
				int left = x - Context.PaddingX;
				Vector4 columnSum;
				if (!initialized)
				{
					for (int dy = 0; dy < Context.KernelHeight; dy++)
					{
						for (int dx = 0; dx < Context.KernelWidth; dx++)
						{
							Vector4 value = Context.Source[left + dx + (top + dy) * Context.Region.Width()];
							columnSums[dx] = ((dy != 0) ? (columnSums[dx] + value) : value);
						}
					}
					initialized = true;
				}
				else
				{
					// Drops the leftmost column sum and shifts the rest down by one; the new
					// rightmost column is summed below.
					Array.Copy(columnSums, 1, columnSums, 0, columnSums.Length - 1);
					int last = Context.KernelWidth - 1;
					columnSum = Context.Source[left + last + top * Context.Region.Width()];
					for (int dy = 1; dy < Context.KernelHeight; dy++)
					{
						Vector4 value = Context.Source[left + last + (top + dy) * Context.Region.Width()];
						columnSum += value;
					}
					columnSums[last] = columnSum;
				}
				total = columnSums[0];
				for (int i = 1; i < Context.KernelWidth; i++)
				{
					total += columnSums[i];
				}
				total /= (float)Context.KernelArea;
				// Passes 0 and 1 read only Source and write only Target, so no row writes a cell
				// that another row reads.
				if (Pass < 2)
				{
					Context.Target[x + row * Context.Region.Width()] = total;
				}
				else
				{
					// Region.Left is region.X minus PaddingX, so x = PaddingX maps back to
					// region.X, the first pixel of the requested area.
					Context.Output.SetPixel(x + Context.Region.Left(), row + Context.Region.Top(), Context.UsePremultiplied ? ColorConverter4.PackSrgbArgb(total) : ColorConverter4.PackArgb(total));
				}
			}
		}
	}

	private float deviationX;

	private float deviationY;

	private string inputName;

	public GaussianBlurFilter(string input, string name, float stdDeviationX, float stdDeviationY, bool useGamma)
		: base(name, useGamma)
	{
		inputName = input;
		deviationX = stdDeviationX;
		deviationY = stdDeviationY;
	}

	public static float GaussianWeight(int position, float deviation, int center)
	{
		// Returns the normal density of the distance from center, and a zero deviation returns 1
		// instead of dividing by zero. With deviation 1 and position equal to center, the result
		// is about 0.3989.
		float result = deviation;
		if (result != 0f)
		{
			int x = position;
			int mean = center;
			double weight = Math.Exp(0.0 - Math.Pow(Math.Abs(x - mean), 2.0) / (2.0 * Math.Pow(deviation, 2.0))) / Math.Sqrt(2.0 * Math.PI * Math.Pow(deviation, 2.0));
			return (float)weight;
		}

		return 1f;
	}

	protected override void OnProcessed(RenderContext context, Bounds4 region, PixelBuffer output, System.Threading.CancellationToken cancellationToken)
	{
		BlurPass pass = new BlurPass();
		pass.Output = output;
		float scaledX = deviationX;
		float scaledY = deviationY;
		// A units value of 2 treats the deviations as fractions of the surface width and height.
		if (context.GetUnits() == 2)
		{
			RectangleF surfaceBounds = context.GetSurface().GetBounds();
			scaledX *= surfaceBounds.Width;
			scaledY *= surfaceBounds.Height;
		}
		// Example with deviation 2, an identity transform and scale 1: 2·3·√(2π)/4 ≈ 3.76, adding
		// 0.5 and flooring gives 4, and halving gives padding 2 and a kernel width of 4.
		pass.PaddingX = (int)Math.Round(Math.Floor(scaledX * 3f * Math.Sqrt(2.0 * Math.PI) / 4.0 + 0.5) * 0.5 * context.GetTransform().Elements[0] * (double)context.GetScaleX());
		pass.PaddingY = (int)Math.Round(Math.Floor(scaledY * 3f * Math.Sqrt(2.0 * Math.PI) / 4.0 + 0.5) * 0.5 * context.GetTransform().Elements[3] * (double)context.GetScaleY());
		PixelBuffer source = context.Resolve(GetIndex(), region, inputName, cancellationToken);
		source.SetSampler(new PixelReader());
		pass.EdgeFlags = source.GetSampler().GetFlags();
		pass.UsePremultiplied = GetUseGamma();
		// A padding of zero still leaves a one-pixel kernel, so that pass copies values unchanged.
		pass.KernelWidth = Math.Max(1, pass.PaddingX * 2);
		pass.KernelHeight = Math.Max(1, pass.PaddingY * 2);
		pass.Pixels = source.GetPixels();
		pass.SourceBounds = new Rectangle(source.GetLeft(), source.GetTop(), source.GetWidth(), source.GetHeight());
		// The region grows by the padding on every side, so the kernel never reads outside the
		// sampled buffer.
		pass.Region = new Bounds4(region.X() - pass.PaddingX, region.Y() - pass.PaddingY, region.Width() + 2 * pass.PaddingX, region.Height() + 2 * pass.PaddingY);
		pass.Source = new Vector4[pass.Region.Width() * pass.Region.Height()];
		pass.Target = new Vector4[pass.Region.Width() * pass.Region.Height()];
		ParallelRegionRunner runner = new ParallelRegionRunner();
		runner.ForEachInRectangle(pass.Region.ToRectangle(), pass.ProcessPixel, cancellationToken);
		// Target starts as a copy so that its padding border, which ProcessRow never writes, holds
		// sampled values after the first swap.
		Array.Copy(pass.Source, pass.Target, pass.Source.Length);
		int limitY = region.Height() + pass.PaddingY;
		pass.LimitX = region.Width() + pass.PaddingX;
		pass.KernelArea = pass.KernelWidth * pass.KernelHeight;
		BlurRowState rowState = new BlurRowState();
		rowState.Context = pass;
		// After pass 1, the swap leaves the twice-blurred data in Source for the final pass to
		// read.
		for (rowState.Pass = 0; rowState.Pass < 3; rowState.Pass++)
		{
			runner.ForEachInRange(rowState.Context.PaddingY, limitY, rowState.ProcessRow, cancellationToken);
			if (rowState.Pass < 2)
			{
				Vector4[] swap = rowState.Context.Source;
				rowState.Context.Source = rowState.Context.Target;
				rowState.Context.Target = swap;
			}
		}
	}
}
