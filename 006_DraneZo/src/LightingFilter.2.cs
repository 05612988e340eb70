/*
 * Produces a diffuse lighting image. For each pixel it takes a surface normal computed by nur from
 * the input image and dots it with a light vector. That dot is scaled by diffuseConstant,
 * multiplied into the light color, and written with alpha 1. When the context's two scale factors
 * are not both 1, the region and bounds are mapped by their inverses. The source is then resampled
 * before lighting and the result resampled back afterwards.
 */
using System.Drawing.Drawing2D;
using System.Threading;

internal sealed class LightingFilter : ImageFilterBase
{
	private uut light;

	private float surfaceScale;

	private float unitX;

	private float unitY;

	private float diffuseConstant;

	private string inputName;

	internal LightingFilter(string input, string result, uut lightSource, float diffuse, float scale, float unitLengthX, float unitLengthY, bool flag)
		: base(result, flag)
	{
		inputName = input;
		light = lightSource;
		diffuseConstant = diffuse;
		surfaceScale = scale;
		unitX = unitLengthX;
		unitY = unitLengthY;
	}

	protected override ImageSurface ApplyScale(RenderContext6 context, Dimensions2 region, Dimensions2 bounds)
	{
		// Region and bounds are divided by the context scale factors before the base sizes the
		// surface. With fses() = 2, a 100-wide region becomes 50 wide.
		if (context.fses() != 1f || context.fset() != 1f)
		{
			region = region.catq(new Matrix(1f / context.fses(), 0f, 0f, 1f / context.fset(), 0f, 0f));
			bounds = bounds.catq(new Matrix(1f / context.fses(), 0f, 0f, 1f / context.fset(), 0f, 0f));
		}
		return base.ApplyScale(context, region, bounds);
	}

	protected override void RenderTile(RenderContext6 context, Dimensions2 region, ImageSurface target, CancellationToken cancellationToken)
	{
		ImageSurface source = context.fsew(cubn(), region, inputName, cancellationToken);
		// The source is resampled and the region shrunk by the same factors, so normals and target
		// pixels use matching coordinates.
		if (context.fses() != 1f || context.fset() != 1f)
		{
			source.cube(context.fses(), context.fset(), cancellationToken);
			region = region.catq(new Matrix(1f / context.fses(), 0f, 0f, 1f / context.fset(), 0f, 0f));
		}
		nur normalCalculator = new nur(surfaceScale, unitX, unitY);
		float factor = 0f;
		float[] lightColor = cubq(light.__n50eda80031dd2865c3b391c9());
		float[][][] normals = normalCalculator.dldj(source, region, cancellationToken);
		// On this branch one light vector, taken at the origin, serves every pixel. The other
		// branch asks the light for a vector per pixel in each row.
		if (light.__n72bcd31f56e0be611ba0b775())
		{
			float[] lightVector = new float[3];
			light.__nea792112c079295428e53b10(0f, 0f, 0f, lightVector);
			for (int y = region.catc(), row = 0; y < region.casy(); y++, row++)
			{
				cancellationToken.ThrowIfCancellationRequested();
				float[][] normalRow = normals[row];
				for (int x = region.catb(), column = 0; x < region.casx(); x++, column++)
				{
					float[] normal = normalRow[column];
					// Example: diffuse 2, normal (0,0,1) and light vector (0,0,0.5) give factor 1,
					// so the pixel equals the light color.
					factor = diffuseConstant * (normal[0] * lightVector[0] + normal[1] * lightVector[1] + normal[2] * lightVector[2]);
					target.cubc(x, y, new float[4]
					{
						factor * lightColor[0],
						factor * lightColor[1],
						factor * lightColor[2],
						1f
					});
				}
			}
		}
		else
		{
			for (int y = region.catc(), row = 0; y < region.casy(); y++, row++)
			{
				cancellationToken.ThrowIfCancellationRequested();
				float[][] normalRow = normals[row];
				// Row position is passed as y·unitY, along with the row's normals, the region's
				// start and unitX, giving one vector per column.
				float[][] lightVectors = light.__na23481e0f17fe168f02a6f33(region.catb(), (float)y * unitY, normalRow, unitX, region.catf());
				for (int x = region.catb(), column = 0; x < region.casx(); x++, column++)
				{
					float[] normal = normalRow[column];
					float[] lightVector = lightVectors[column];
					factor = diffuseConstant * (normal[0] * lightVector[0] + normal[1] * lightVector[1] + normal[2] * lightVector[2]);
					target.cubc(x, y, new float[4]
					{
						factor * lightColor[0],
						factor * lightColor[1],
						factor * lightColor[2],
						1f
					});
				}
			}
		}
		// Undoes the earlier resampling so the target returns to the context's scale.
		if (context.fses() != 1f || context.fset() != 1f)
		{
			target.cube(1f / context.fses(), 1f / context.fset(), cancellationToken);
		}
	}
}
