/*
 * Writes each target point from bounds.catb() to casx() and from catc() to casy() by reading the
 * source surface fetched through the context with imageKey. Coordinates outside the tile rectangle
 * are wrapped back into it. The four values read at the wrapped point are written unchanged to the
 * target.
 */
using System.Threading;

internal sealed class TilingProcessor : ImageFilterBase
{
	private string imageKey;

	internal TilingProcessor(string charCode, string inKey, bool noRandom)
		: base(inKey, false)
	{
		this.imageKey = charCode;
	}

	/// <summary>
	/// Fills the target area by repeating the source image.
	/// </summary>
	/// <param name="context">The render context.</param>
	/// <param name="bounds">The area to fill.</param>
	/// <param name="target">The target surface.</param>
	/// <param name="token">The token.</param>
	protected override void FillTiles(
		RenderContext6 context,
		Dimensions2 bounds,
		ImageSurface target,
		CancellationToken token)
	{
		ImageSurface source = context.fsew(cubn(), bounds, imageKey, token);

		object candidate = source;
		Dimensions2 tile = candidate is dcf
			? ((dcf) candidate).bafm()
			: new Dimensions2(source.cuak(), source.cual(),
				source.cuao(),
				source.cuap());

		for (int x = bounds.catb(); x < bounds.casx(); x++)
		{
			// Cancellation is checked once per x column, not once per point.
			token.ThrowIfCancellationRequested();
			for (int y = bounds.catc(); y < bounds.casy(); y++)
			{
				int sourceX = x;
				// With catb 10, casx 20 and catf 10: x = 7 gives 20 - 3 % 10 = 17, and x = 25
				// gives 10 + 5 % 10 = 15. y is handled the same way using catc, casy and cath.
				if (x < tile.catb())
				{
					sourceX = tile.casx()
					          - (tile.catb() - x)
					          % tile.catf();
				}
				else if (x >= tile.casx())
				{
					sourceX = tile.catb() + (x - tile.casx())
						% tile.catf();
				}

				int sourceY = y;
				if (y < tile.catc())
				{
					sourceY = tile.casy()
					          - (tile.catc() - y)
					          % tile.cath();
				}
				else if (y >= tile.casy())
				{
					sourceY = tile.catc() + (y - tile.casy())
						% tile.cath();
				}

				float first, second, third, fourth;
				source.cubb(sourceX, sourceY, out first, out second,
					out third, out fourth);
				target.cubc(x, y, first, second, third, fourth);
			}
		}
	}
}
