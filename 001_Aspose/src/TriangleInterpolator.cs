/*
 * Rasterizes one textured triangle into a locked bitmap, keeping a per-pixel depth buffer.
 * Interpolate maps vertex X and Y from the -1..1 range to pixels, scans rows between the
 * triangle's edges, and for each pixel computes barycentric weights for depth and texture
 * coordinates. A pixel is written only when its depth is smaller than the stored one, with a
 * colour blended from four neighbouring texels and scaled by Gamma. InterpolateTransformed
 * projects the vertices through a matrix first, then delegates to Interpolate.
 */
using System.Collections;
using System.Drawing;

internal sealed class TriangleInterpolator
{
    internal TextureQuad VertexA;
    internal TextureQuad VertexB;
    internal TextureQuad VertexC;
    internal Color EdgeColor;
    internal double Gamma;
    /// <summary>
    /// With Gamma at 1, sampled colours are not scaled. Gamma above 1 brightens RGB up to the 255
    /// cap.
    /// </summary>
    public TriangleInterpolator(TextureQuad a, TextureQuad b, TextureQuad c)
    {
        VertexA = a;
        VertexB = b;
        VertexC = c;
        EdgeColor = Color.Empty;
        Gamma = 1;
    }

    /// <summary>
    /// The normal comes from the cross product of B minus A and C minus B, so swapping the vertex
    /// order flips its direction.
    /// </summary>
    public SpacePoint GetNormal()
    {
        SpacePoint first = VertexB.GetPosition() - VertexA.GetPosition();
        SpacePoint second = VertexC.GetPosition() - VertexB.GetPosition();
        return SpacePoint.Cross(first, second).Normalize();
    }

    public void Interpolate(double[,] depthBuffer, BitmapLock target, BitmapLock texture, double depthA, double depthB, double depthC)
    {
        ArrayList rowPoints;
        int scanY, minX, maxX, column;
        double weight00, weight10, weight11, weight01;
        int texelX, texelY;
        double fracX, fracY, weightSum;
        // The buffer is indexed [x, y], so dimension 0 gives the pixel width and dimension 1 the
        // height.
        int width = ArrayUtil.GetUpperIndex(depthBuffer, 0) + 1;
        int height = ArrayUtil.GetUpperIndex(depthBuffer, 1) + 1;
        SpacePoint barycentric;
        double texU, texV;
        // X maps from -1..1 to 0..width, and Y is flipped so +1 is the top row. Example with width
        // 200: X 0 becomes column 100, and Y 1 becomes row 0.
        Point p0 = new Point((int)System.Math.Round((VertexA.GetPosition().X + 1) * width / 2), (int)System.Math.Round((1 - VertexA.GetPosition().Y) * height / 2));
        Point p1 = new Point((int)System.Math.Round((VertexB.GetPosition().X + 1) * width / 2), (int)System.Math.Round((1 - VertexB.GetPosition().Y) * height / 2));
        Point p2 = new Point((int)System.Math.Round((VertexC.GetPosition().X + 1) * width / 2), (int)System.Math.Round((1 - VertexC.GetPosition().Y) * height / 2));
        PixelTriangle triangle = new PixelTriangle(p0, p1, p2);
        // A triangle whose rounded pixel corners have zero area draws nothing.
        if (triangle.GetArea() == 0)
        {
            return;
        }
        double depth, fracXSquared, fracYSquared, invFracYSquared;
        EdgeScanner edge01, edge12, edge20;
        int maxY;
        double alpha, red, green, blue;
        SpacePoint depths = new SpacePoint(depthA, depthB, depthC);
        SpacePoint uValues = new SpacePoint(VertexA.GetU(), VertexB.GetU(), VertexC.GetU());
        SpacePoint vValues = new SpacePoint(VertexA.GetV(), VertexB.GetV(), VertexC.GetV());
        edge01 = new EdgeScanner(p0, p1);
        edge12 = new EdgeScanner(p1, p2);
        edge20 = new EdgeScanner(p2, p0);
        int minY = System.Math.Min(System.Math.Min(p0.Y, p1.Y), p2.Y);
        for (maxY = System.Math.Max(System.Math.Max(p0.Y, p1.Y), p2.Y), scanY = minY; scanY <= maxY; scanY++)
        {
            minX = int.MaxValue;
            maxX = -1;
            rowPoints = edge01.GetRowPoints(scanY);
            // A null row from the first edge ends the whole scan, while an empty list only adds
            // nothing for that edge.
            if (rowPoints == null)
            {
                break;
            }
            // The row span is the union of the first and last points from all three edges. If no
            // edge has points, minX stays above maxX and the row is skipped.
            if (rowPoints.Count > 0)
            {
                minX = System.Math.Min(minX, ((Point)rowPoints[0]).X);
                maxX = System.Math.Max(maxX, ((Point)rowPoints[rowPoints.Count - 1]).X);
            }
            rowPoints = edge12.GetRowPoints(scanY);
            if (rowPoints.Count > 0)
            {
                minX = System.Math.Min(minX, ((Point)rowPoints[0]).X);
                maxX = System.Math.Max(maxX, ((Point)rowPoints[rowPoints.Count - 1]).X);
            }
            rowPoints = edge20.GetRowPoints(scanY);
            if (rowPoints.Count > 0)
            {
                minX = System.Math.Min(minX, ((Point)rowPoints[0]).X);
                maxX = System.Math.Max(maxX, ((Point)rowPoints[rowPoints.Count - 1]).X);
            }
            for (column = minX; column <= maxX; column++)
            {
                // Pixels outside the buffer are skipped, so triangles partly off-screen are
                // clipped here.
                if (column < 0 || column >= width || scanY < 0 || scanY >= height)
                {
                    continue;
                }
                barycentric = triangle.GetBarycentric(new Point(column, scanY));
                depth = SpacePoint.Dot(barycentric, depths);
                // A smaller depth wins, so the buffer must start at large values for anything to
                // be drawn.
                if (depthBuffer[column, scanY] > depth)
                {
                    depthBuffer[column, scanY] = depth;
                    double uDot = SpacePoint.Dot(barycentric, uValues);
                    double vDot = SpacePoint.Dot(barycentric, vValues);
                    // Texture coordinates are scaled to texel units, and the integer part picks
                    // the top-left texel of a 2x2 block.
                    texU = uDot * texture.GetWidth();
                    texV = vDot * texture.GetHeight();
                    texelX = (int)texU;
                    texelY = (int)texV;
                    fracX = texU - texelX;
                    fracY = texV - texelY;
                    fracXSquared = fracX * fracX;
                    double invFracXSquared = (1 - fracX) * (1 - fracX);
                    fracYSquared = fracY * fracY;
                    invFracYSquared = (1 - fracY) * (1 - fracY);
                    // Each weight adds squared distances and is then normalized. Example: fracX =
                    // fracY = 0 gives 2, 1, 0, 1 over 4, that is 0.5, 0.25, 0, 0.25. The sum is at
                    // least 2, so the division is always defined.
                    weight00 = invFracXSquared + invFracYSquared;
                    weight10 = fracXSquared + invFracYSquared;
                    weight11 = fracXSquared + fracYSquared;
                    weight01 = invFracXSquared + fracYSquared;
                    weightSum = weight00 + weight10 + weight11 + weight01;
                    weight00 /= weightSum;
                    weight10 /= weightSum;
                    weight11 /= weightSum;
                    weight01 /= weightSum;
                    // The +1 neighbours are clamped to the texture, so at the right or bottom edge
                    // the last column or row repeats.
                    Color color00 = SampleClamped(texture, texelX, texelY);
                    Color color10 = SampleClamped(texture, texelX + 1, texelY);
                    Color color11 = SampleClamped(texture, texelX + 1, texelY + 1);
                    Color color01 = SampleClamped(texture, texelX, texelY + 1);
                    // Alpha is blended but not scaled by Gamma, while red, green and blue are
                    // scaled and then capped at 255.
                    alpha = System.Math.Round(System.Math.Min(color00.A * weight00 + color10.A * weight10 + color11.A * weight11 + color01.A * weight01, 255));
                    red = System.Math.Round(System.Math.Min((color00.R * weight00 + color10.R * weight10 + color11.R * weight11 + color01.R * weight01) * Gamma, 255));
                    green = System.Math.Round(System.Math.Min((color00.G * weight00 + color10.G * weight10 + color11.G * weight11 + color01.G * weight01) * Gamma, 255));
                    blue = System.Math.Round(System.Math.Min((color00.B * weight00 + color10.B * weight10 + color11.B * weight11 + color01.B * weight01) * Gamma, 255));
                    target.SetPixel(column, scanY, (int)alpha, (int)red, (int)green, (int)blue);
                }
            }
        }
    }

    public void InterpolateTransformed(double[,] depthBuffer, BitmapLock target, BitmapLock texture, Matrix4 transform)
    {
        HomogeneousVector projectedA, projectedB, projectedC;
        SpacePoint position = VertexA.GetPosition();
        // Each vertex is multiplied as a row vector by the matrix and divided by its W. That W is
        // then passed to Interpolate as the vertex depth.
        projectedA = position.ToHomogeneous() * transform;
        double weightA = projectedA.W;
        projectedA = projectedA / weightA;
        position = VertexB.GetPosition();
        projectedB = position.ToHomogeneous() * transform;
        double weightB = projectedB.W;
        projectedB = projectedB / weightB;
        position = VertexC.GetPosition();
        projectedC = position.ToHomogeneous() * transform;
        double weightC = projectedC.W;
        projectedC = projectedC / weightC;
        TextureQuad quadA = (new TextureQuad(projectedA.ToVector3(), VertexA.GetU(), VertexA.GetV()));
        TextureQuad quadB = (new TextureQuad(projectedB.ToVector3(), VertexB.GetU(), VertexB.GetV()));
        TextureQuad quadC = (new TextureQuad(projectedC.ToVector3(), VertexC.GetU(), VertexC.GetV()));
        // The projected copy carries over Gamma and EdgeColor so it renders with this triangle's
        // settings.
        TriangleInterpolator projected = new TriangleInterpolator(quadA, quadB, quadC)
        {
            Gamma = Gamma,
            EdgeColor = EdgeColor
        };
        projected.Interpolate(depthBuffer, target, texture, weightA, weightB, weightC);
    }

    Color SampleClamped(BitmapLock texture, int x, int y)
    {
        // Clamps both coordinates into the texture's bounds before reading, which is how
        // SampleClamped serves neighbours past the edge.
        x = System.Math.Max(0, x);
        x = System.Math.Min(texture.GetWidth() - 1, x);
        y = System.Math.Max(0, y);
        y = System.Math.Min(texture.GetHeight() - 1, y);
        return texture.GetPixel(x, y);
    }

    /// <summary>
    /// The triangle counts as degenerate when the CrossLength of the two edges leaving A is below
    /// 0.01 in absolute value, measured on the vertex positions before any projection.
    /// </summary>
    public bool IsDegenerate()
    {
        SpacePoint first = VertexB.GetPosition() - VertexA.GetPosition();
        SpacePoint second = VertexC.GetPosition() - VertexA.GetPosition();
        return System.Math.Abs(SpacePoint.CrossLength(first, second)) < 0.01;
    }
}
