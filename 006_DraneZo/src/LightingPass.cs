/*
 * Computes a specular lighting layer from the surface normals of a named input image. Each pixel
 * gets the light's color, with an alpha taken from the dot product of its normal and the light
 * vector plus (0,0,1). That product is raised to specularExponent and scaled by the brightest
 * color channel, 255 and specularConstant. Spot lights add a per-pixel attenuation; other lights
 * give either per-pixel vectors or, when IsValid is true, one constant vector. When the context
 * scale is not 1, BuildResult and OnProcessed both divide the bounds by it, and the input and
 * output are resized around the work.
 */
using System;
using System.Drawing.Drawing2D;
using System.Threading;

internal sealed class LightingPass : ColorSpace6
{

    private NormalizedColor light;

    private float specularConstant;

    private float surfaceScale;

    private float unitLength;

    private float gridFactor;

    private float specularExponent;

    private string inputName;

    public LightingPass(string inputName, string resultName, NormalizedColor light, float specularConstant, float specularExponent, float gridFactor, float surfaceScale, float unitLength, bool flag) : base(resultName, flag)
    {
        this.inputName = inputName;
        this.light = light;
        this.specularConstant = specularConstant;
        this.specularExponent = specularExponent;
        this.gridFactor = gridFactor;
        this.surfaceScale = surfaceScale;
        this.unitLength = unitLength;
    }

    /// <summary>
    /// Both rectangles are divided by the context scale before the base class builds the result;
    /// for example, a scale of 2 halves them.
    /// </summary>
    protected override PixelBuffer BuildResult(RenderContext context, Bounds4 bounds, Bounds4 sourceBounds)
    {
        if (context.GetScaleX() != 1 || context.GetScaleY() != 1)
        {
            bounds = bounds.Transform(new Matrix(1f / context.GetScaleX(), 0, 0, 1f / context.GetScaleY(), 0, 0));
            sourceBounds = sourceBounds.Transform(new Matrix(1f / context.GetScaleX(), 0, 0, 1f / context.GetScaleY(), 0, 0));
        }
        return base.BuildResult(context, bounds, sourceBounds);
    }

    protected override void OnProcessed(RenderContext context, Bounds4 bounds, PixelBuffer output, CancellationToken cancellationToken)
    {
        int alpha = default(int);
        float[] lightColor = default(float[]);
        float[] lightVector = default(float[]);
        float length = default(float);
        float attenuation = default(float);
        int x = default(int);
        int y = default(int);
        int column = default(int);
        int row = default(int);
        float[][][] normals = default(float[][][]);
        float[] surfaceNormal = default(float[]);

        // The input is resized by the scale here, and the output is resized by the inverse at the
        // end, while the bounds are divided by the scale to match.
        PixelBuffer source = context.Resolve(GetIndex(), bounds, inputName, cancellationToken);
        if (context.GetScaleX() != 1 || context.GetScaleY() != 1)
        {
            source.Resize(context.GetScaleX(), context.GetScaleY(), cancellationToken);
            bounds = bounds.Transform(new Matrix(1f / context.GetScaleX(), 0, 0, 1f / context.GetScaleY(), 0, 0));
        }
        lightColor = ConvertColor(light.ToArray());
        // max is the largest of the three converted channels times 255 and specularConstant; for
        // example, channels 1, 0.5 and 0.2 with specularConstant 1 give 255.
        float max = lightColor[0] > lightColor[1] ? lightColor[0] : lightColor[1];
        max = max > lightColor[2] ? max : lightColor[2];
        max *= 255 * specularConstant;
        alpha = 0;
        length = 0;
        var grid = new HeightGrid(gridFactor, surfaceScale, unitLength);
        // normals[row][column] counts from the top-left corner of the bounds, which is why row and
        // column advance alongside y and x.
        normals = grid.BuildNormals(source, bounds, cancellationToken);
        if ((object)light is SpotLight)
        {
            var spotLight = (SpotLight)(object)light;
            y = bounds.Top();
            row = 0;
            while (y < bounds.Bottom())
            {
                cancellationToken.ThrowIfCancellationRequested();
                float[][] rowNormals = normals[row];
                // Light vectors are sampled one row at a time with y scaled by unitLength. Element
                // 3 of each vector is the spot attenuation.
                float[][] lightVectors = spotLight.SampleLights(bounds.Left(), y * unitLength, surfaceScale, bounds.Width(), rowNormals);
                x = bounds.Left();
                column = 0;
                while (x < bounds.Right())
                {
                    surfaceNormal = rowNormals[column];
                    lightVector = lightVectors[column];
                    attenuation = lightVector[3];
                    // Zero attenuation gives a fully transparent pixel without computing the dot
                    // product.
                    if (attenuation == 0)
                    {
                        alpha = 0;
                    }
                    else
                    {
                        // Adding 1 to z adds (0,0,1) to the light vector in place. Dividing the
                        // dot product by the length of that sum makes it use the normalized sum.
                        lightVector[2]++;
                        length = (float)Math.Sqrt(lightVector[0] * lightVector[0] + lightVector[1] * lightVector[1] + lightVector[2] * lightVector[2]);
                        double dotP = surfaceNormal[0] * lightVector[0] + surfaceNormal[1] * lightVector[1] + surfaceNormal[2] * lightVector[2];
                        attenuation *= (float)Math.Pow(dotP / length, specularExponent);
                        // Rounds to the nearest integer; for example, max 255 and factor 0.5 give
                        // (int)(127.5 + 0.5) = 128.
                        alpha = (int)(max * attenuation + 0.5);
                        // Any bit above the low 8 means the value lies outside 0..255. A set sign
                        // bit (negative) clamps to 0 and anything else to 255, so 300 becomes 255.
                        if ((alpha & 0xFFFFFF00u) != 0)
                        {
                            alpha = (alpha & 0x80000000u) != 0 ? 0 : 255;
                        }
                    }
                    // The color is always the light's color; only the alpha, scaled to 0..1,
                    // carries the lighting.
                    output.SetPixel(x, y, lightColor[0], lightColor[1], lightColor[2], alpha / 255f);
                    x++;
                    column++;
                }
                y++;
                row++;
            }
        }
        else if (!light.IsValid())
        {
            y = bounds.Top();
            row = 0;
            while (y < bounds.Bottom())
            {
                cancellationToken.ThrowIfCancellationRequested();
                float[][] rowNormals = normals[row];
                // Same steps as the spot branch but without attenuation, with vectors taken from
                // FillBatch.
                float[][] lightVectors = light.FillBatch(bounds.Left(), y * unitLength, rowNormals, surfaceScale, bounds.Width());
                x = bounds.Left();
                column = 0;
                while (x < bounds.Right())
                {
                    surfaceNormal = rowNormals[column];
                    lightVector = lightVectors[column];
                    lightVector[2]++;
                    length = (float)Math.Sqrt(lightVector[0] * lightVector[0] + lightVector[1] * lightVector[1] + lightVector[2] * lightVector[2]);
                    length = (float)Math.Pow((double)(surfaceNormal[0] * lightVector[0] + surfaceNormal[1] * lightVector[1] + surfaceNormal[2] * lightVector[2]) / length, specularExponent);
                    alpha = (int)(max * length + 0.5);
                    if ((alpha & 0xFFFFFF00u) != 0)
                    {
                        alpha = (alpha & 0x80000000u) != 0 ? 0 : 255;
                    }
                    output.SetPixel(x, y, lightColor[0], lightColor[1], lightColor[2], alpha / 255f);
                    x++;
                    column++;
                }
                y++;
                row++;
            }
        }
        else
        {
            // The light vector is the same for every pixel, so it is taken once at the origin,
            // offset by (0,0,1) and normalized once. The length check avoids dividing by zero.
            lightVector = new float[3];
            light.FillComponents(0, 0, 0, lightVector);
            lightVector[2]++;
            length = (float)Math.Sqrt(lightVector[0] * lightVector[0] + lightVector[1] * lightVector[1] + lightVector[2] * lightVector[2]);
            if (length > 0)
            {
                lightVector[0] /= length;
                lightVector[1] /= length;
                lightVector[2] /= length;
            }

            y = bounds.Top();
            row = 0;
            while (y < bounds.Bottom())
            {
                cancellationToken.ThrowIfCancellationRequested();
                float[][] rowNormals = normals[row];

                x = bounds.Left();
                column = 0;
                while (x < bounds.Right())
                {
                    surfaceNormal = rowNormals[column];
                    // Because the vector is already normalized, the dot product needs no division
                    // here.
                    alpha = (int)(max * Math.Pow(surfaceNormal[0] * lightVector[0] + surfaceNormal[1] * lightVector[1] + surfaceNormal[2] * lightVector[2], specularExponent) + 0.5);
                    if ((alpha & 0xFFFFFF00u) != 0)
                    {
                        alpha = (alpha & 0x80000000u) != 0 ? 0 : 255;
                    }
                    output.SetPixel(x, y, lightColor[0], lightColor[1], lightColor[2], alpha / 255f);
                    x++;
                    column++;
                }
                y++;
                row++;
            }
        }
        if (context.GetScaleX() != 1 || context.GetScaleY() != 1)
        {
            // Undoes the resize applied to the input.
            output.Resize(1 / context.GetScaleX(), 1 / context.GetScaleY(), cancellationToken);
        }
    }

}
