/*
 * Diffuse lighting filter. It resolves a named input image, derives surface normals from it
 * through a HeightGrid, and writes each output pixel as the dot product of the normal and the
 * light vector, multiplied by diffuseConstant and by the converted light colour, with alpha fixed
 * at 1. When the render context scale is not 1 on either axis, the bounds are mapped back by the
 * inverse scale, the input is resized, and the output is resized back at the end.
 */
using System.Drawing.Drawing2D;
using System.Threading;

#nullable enable
internal sealed class LightingFilter : ColorSpace6
{
  private NormalizedColor light;
  private float gridParameter;
  private float surfaceScale;
  private float rowScale;
  private float diffuseConstant;
  private string inputName;

  internal LightingFilter(
    string inputName,
    string resultName,
    NormalizedColor light,
    float diffuseConstant,
    float gridParameter,
    float surfaceScale,
    float rowScale,
    bool enabled)
    : base(resultName, enabled)
  {
    this.inputName = inputName;
    this.light = light;
    this.diffuseConstant = diffuseConstant;
    this.gridParameter = gridParameter;
    this.surfaceScale = surfaceScale;
    this.rowScale = rowScale;
  }

  protected override PixelBuffer BuildResult(
    RenderContext context,
    Bounds4 bounds,
    Bounds4 clip)
  {
    if ((double) context.GetScaleX() != 1.0 || (double) context.GetScaleY() != 1.0)
    {
      // Dividing by the scale maps the bounds to unscaled space. With a scale of 2, a region 200
      // pixels wide becomes 100 wide before the base builds the result.
      Matrix m1 = new Matrix(1f / context.GetScaleX(), 0.0f, 0.0f, 1f / context.GetScaleY(), 0.0f, 0.0f);
      bounds = bounds.Transform(m1);
      clip = clip.Transform(m1);
    }
    return base.BuildResult(context, bounds, clip);
  }

  protected override void OnProcessed(
    RenderContext context,
    Bounds4 bounds,
    PixelBuffer output,
    CancellationToken cancellationToken)
  {
    PixelBuffer source = context.Resolve(this.GetIndex(), bounds, this.inputName, cancellationToken);
    if ((double) context.GetScaleX() != 1.0 || (double) context.GetScaleY() != 1.0)
    {
      source.Resize(context.GetScaleX(), context.GetScaleY(), cancellationToken);
      Matrix m1 = new Matrix(1f / context.GetScaleX(), 0.0f, 0.0f, 1f / context.GetScaleY(), 0.0f, 0.0f);
      bounds = bounds.Transform(m1);
    }
    HeightGrid grid = new HeightGrid(this.gridParameter, this.surfaceScale, this.rowScale);
    float[] lightColor = this.ConvertColor(this.light.ToArray());
    float[][][] xyzTmp = grid.BuildNormals(source, bounds, cancellationToken);
    // When IsValid() returns false, light vectors come per row from FillBatch and may differ from
    // pixel to pixel. Otherwise one vector, taken at the origin, is used for every pixel.
    if (!this.light.IsValid())
    {
      int y = bounds.Top();
      // row and column index the normal grid from 0 while x and y walk the bounds, so the grid is
      // expected to match the size of the bounds.
      for (int row = 0; y < bounds.Bottom(); ++row)
      {
        cancellationToken.ThrowIfCancellationRequested();
        float[][] normalRow = xyzTmp[row];
        float[][] lightRow = this.light.FillBatch(bounds.Left(), (float) y * this.rowScale, normalRow, this.surfaceScale, bounds.Width());
        int x = bounds.Left();
        for (int column = 0; x < bounds.Right(); ++column)
        {
          float[] normal = normalRow[column];
          float[] lightVector = lightRow[column];
          // Example: a normal of (0,0,1), a light vector of (0,0,1) and a diffuseConstant of 2
          // give a shade of 2, so a colour channel of 0.25 becomes 0.5. A negative dot product
          // gives a negative shade.
          float shade = this.diffuseConstant * (normal[0] * lightVector[0] + normal[1] * lightVector[1] + normal[2] * lightVector[2]);
          output.SetPixel(x, y, new float[4]
          {
            shade * lightColor[0],
            shade * lightColor[1],
            shade * lightColor[2],
            1f
          });
          ++x;
        }
        ++y;
      }
    }
    else
    {
      float[] lightVector = new float[3];
      this.light.FillComponents(0.0f, 0.0f, 0.0f, lightVector);
      int y = bounds.Top();
      for (int row = 0; y < bounds.Bottom(); ++row)
      {
        cancellationToken.ThrowIfCancellationRequested();
        float[][] normalRow = xyzTmp[row];
        int x = bounds.Left();
        for (int column = 0; x < bounds.Right(); ++column)
        {
          float[] normal = normalRow[column];
          float shade = this.diffuseConstant * (normal[0] * lightVector[0] + normal[1] * lightVector[1] + normal[2] * lightVector[2]);
          output.SetPixel(x, y, new float[4]
          {
            shade * lightColor[0],
            shade * lightColor[1],
            shade * lightColor[2],
            1f
          });
          ++x;
        }
        ++y;
      }
    }
    // The final resize by the inverse scale is skipped when both scales are exactly 1.
    if ((double) context.GetScaleX() == 1.0 && (double) context.GetScaleY() == 1.0)
      return;
    output.Resize(1f / context.GetScaleX(), 1f / context.GetScaleY(), cancellationToken);
  }
}
