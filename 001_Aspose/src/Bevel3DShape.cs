/*
 * Builds a textured 3D mesh for a bevelled rectangle from a flat image and a ThreeDFormat. The
 * constructor first draws the image and a horizontally mirrored copy side by side into a bitmap
 * twice as wide. It then scales the shape so its longer side spans -1 to 1 and emits quads in this
 * order: bevel rings stepping inward from the edge, an optional sloped inset ring and center quad,
 * and a final quad textured from the mirrored half. Each quad goes to agdq with a shared triangle
 * index, and the format's rotations go to agdq last.
 */
using Aspose.Cells.Drawing;
using System;
using System.Drawing;

#nullable disable
sealed internal class Bevel3DShape : SceneRenderer
{
    public Bevel3DShape(float c, float e, Bitmap g, ThreeDFormat i)
    {
      // Adding 0.5 before the int cast rounds a non-negative size to the nearest pixel, so 99.6
      // becomes 100.
      this.width = (int) ((double) c + 0.5);
      this.height = (int) ((double) e + 0.5);
      this.threeDFormat = i;
      this.agdq(new Bitmap(g.Width * 2, g.Height));
      using (Graphics graphics = Graphics.FromImage(this.Bitmap()))
      {
        graphics.DrawImage(g, 0, 0, g.Width, g.Height);
        // A negative width draws the copy flipped into the right half, from x = 2 * width back to
        // width, so u 0.5 meets the image's right edge and u 1 its left edge.
        graphics.DrawImage(g, g.Width + g.Width, 0, -g.Width, g.Height);
      }
      float bevelWidth = (float) UnitConverter3.EmuToPixelsScaled(i.cewu());
      float bevelHeight = (float) UnitConverter3.EmuToPixelsScaled(i.ceww());
      float shift = 0f;
      // Every length is divided by the larger side; for a 200 by 100 shape scale is 200, right is
      // 1 and top is 0.5.
      double scale = Math.Max(c, e);
      double minSide = Math.Min(c, e);
      double offset = shift / scale;
      double depth = bevelWidth / scale;
      double bevelDepth = bevelHeight / scale;
      double right = c / scale;
      double left = -right;
      double top = e / scale;
      double bottom = -top;
      double front = 0.0;
      double back = 0.0;
      right += offset;
      top += offset;
      front += offset;
      bottom += offset;
      left += offset;
      back += offset;
      double inset = depth * 0.75;
      SpacePoint[] box = new SpacePoint[8]
      {
        new SpacePoint(left, top, back),
        new SpacePoint(right, top, back),
        new SpacePoint(right, bottom, back),
        new SpacePoint(left, bottom, back),
        new SpacePoint(right, top, front),
        new SpacePoint(left, top, front),
        new SpacePoint(left, bottom, front),
        new SpacePoint(right, bottom, front)
      };
      // Each ring is two pixels wide in scaled units; the loop shortens the final step so the
      // rings end exactly at depth.
      double step = 2.0 / scale;
      double previousZ = 0.0;
      int count = 0;
      double spanX = right - left;
      double spanY = top - bottom;
      double radius = Math.Max(spanX, spanY) / 2.0;
      double radiusSquared = radius * radius;
      // curve scales an elliptical arc so z reaches -bevelDepth at distance depth from the edge
      // and starts near 0 at the outer edge; it uses depth before capping, and the loop clips z at
      // -bevelDepth.
      double curve = bevelDepth / Math.Sqrt(1.0 - (radius - depth) * (radius - depth) / radiusSquared);
      // limit is the half-extent of the shorter axis (0.5 for 200 by 100); depth and then depth
      // plus inset are capped at it so opposite bevels meet at most in the middle.
      double limit = minSide / scale;
      if (depth > limit)
        depth = limit;
      if (depth + inset > limit)
        inset = limit - depth;
      // Inward distance maps to u inside the left half (0 to 0.5) and to v over 0 to 1; for 200 by
      // 100, vScale is 1 so the vertical middle (0.5 in) is v 0.5, and the horizontal middle (1
      // in) is u 0.25.
      double uScale = 0.5;
      double vScale = 0.5 / limit;
      if (e > c)
      {
        uScale = 0.5 / limit;
        vScale = 0.5;
      }
      // Sixteen vertices per ring, with one extra ring of room for a shortened last step; 16 more
      // for the inset ring and 4 for the center quad when there is space.
      int vertexCount = (int) (depth / step + 1.0) * 16;
      if (depth < minSide / scale)
      {
        vertexCount += 16;
        if (depth + inset < minSide / scale)
          vertexCount += 4;
      }
      TextureQuad[] vertices = new TextureQuad[vertexCount];
      // vertexCount / 2 gives two slots per four-vertex quad; the extra two cover the final front
      // quad.
      this.agdo = new TriangleInterpolator[vertexCount / 2 + 2];
      double position = 0.0;
      while (position < depth)
      {
        if (position + step > depth)
          step = depth - position;
        // Each pass emits the left, bottom, right and top trapezoids of one ring; outer vertices
        // take z0 from the previous ring and inner ones z1, so neighbouring rings share an edge
        // depth.
        double x0 = left + position;
        double x1 = left + position + step;
        double z = -curve * Math.Sqrt(1.0 - (position + step - radius) * (position + step - radius) / radiusSquared);
        if (z < -bevelDepth)
          z = -bevelDepth;
        double z0 = back + previousZ;
        double z1 = back + z;
        double y0 = bottom + position;
        double y1 = top - position;
        double next = position + step;
        double uNear = position * uScale / 2.0;
        double uNext = next * uScale / 2.0;
        double uFar = (1.0 - position * uScale) / 2.0;
        double uFarNext = (1.0 - next * uScale) / 2.0;
        double vNear = position * vScale;
        double vNext = next * vScale;
        double vFar = 1.0 - position * vScale;
        double vFarNext = 1.0 - next * vScale;
        vertices[count++] = new TextureQuad(new SpacePoint(x0, y1, z0), uNear, vNear);
        vertices[count++] = new TextureQuad(new SpacePoint(x1, y1 - step, z1), uNext, vNext);
        vertices[count++] = new TextureQuad(new SpacePoint(x1, y0 + step, z1), uNext, vFarNext);
        vertices[count++] = new TextureQuad(new SpacePoint(x0, y0, z0), uNear, vFar);
        x0 = left + position;
        x1 = right - position;
        y0 = bottom + position;
        y1 = bottom + (position + step);
        vertices[count++] = new TextureQuad(new SpacePoint(x0 + step, y1, z1), uNext, vFarNext);
        vertices[count++] = new TextureQuad(new SpacePoint(x1 - step, y1, z1), uFarNext, vFarNext);
        vertices[count++] = new TextureQuad(new SpacePoint(x1, y0, z0), uFar, vFar);
        vertices[count++] = new TextureQuad(new SpacePoint(x0, y0, z0), uNear, vFar);
        x0 = right - position;
        x1 = right - position - step;
        y0 = bottom + position;
        y1 = top - position;
        vertices[count++] = new TextureQuad(new SpacePoint(x0, y1, z0), uFar, vNear);
        vertices[count++] = new TextureQuad(new SpacePoint(x0, y0, z0), uFar, vFar);
        vertices[count++] = new TextureQuad(new SpacePoint(x1, y0 + step, z1), uFarNext, vFarNext);
        vertices[count++] = new TextureQuad(new SpacePoint(x1, y1 - step, z1), uFarNext, vNext);
        x0 = left + position;
        x1 = right - position;
        y0 = top - position;
        y1 = top - (position + step);
        vertices[count++] = new TextureQuad(new SpacePoint(x0, y0, z0), uNear, vNear);
        vertices[count++] = new TextureQuad(new SpacePoint(x1, y0, z0), uFar, vNear);
        vertices[count++] = new TextureQuad(new SpacePoint(x1 - step, y1, z1), uFarNext, vNext);
        vertices[count++] = new TextureQuad(new SpacePoint(x0 + step, y1, z1), uNext, vNext);
        previousZ = z;
        position += step;
      }
      // Each group of four vertices goes to agdq as one quad; triangleIndex is passed by ref
      // through every call, including the inset quads.
      int triangleIndex = 0;
      for (int index = 0; index < count; index += 16)
      {
        this.agdq(ref triangleIndex, vertices[index], vertices[index + 1], vertices[index + 2], vertices[index + 3]);
        this.agdq(ref triangleIndex, vertices[index + 4], vertices[index + 5], vertices[index + 6], vertices[index + 7]);
        this.agdq(ref triangleIndex, vertices[index + 8], vertices[index + 9], vertices[index + 10], vertices[index + 11]);
        this.agdq(ref triangleIndex, vertices[index + 12], vertices[index + 13], vertices[index + 14], vertices[index + 15]);
      }
      // Points 0, 1, 4 and 5 mark the bevel's inner edge at back - bevelDepth; points 2, 3, 6 and
      // 7 lie inset further in, back at z = back.
      SpacePoint[] inner = new SpacePoint[8]
      {
        new SpacePoint(left + depth, bottom + depth, back - bevelDepth),
        new SpacePoint(left + depth, top - depth, back - bevelDepth),
        new SpacePoint(left + depth + inset, top - depth - inset, back),
        new SpacePoint(left + depth + inset, bottom + depth + inset, back),
        new SpacePoint(right - depth, top - depth, back - bevelDepth),
        new SpacePoint(right - depth, bottom + depth, back - bevelDepth),
        new SpacePoint(right - depth - inset, bottom + depth + inset, back),
        new SpacePoint(right - depth - inset, top - depth - inset, back)
      };
      // The inset ring slopes from the bevel's inner edge back up to z = back and is built only
      // when the bevel leaves room; the center quad needs bevel plus inset to stop short as well.
      if (depth < minSide / scale)
      {
        int start = count;
        double uOuter = depth * uScale / 2.0;
        double uInner = (depth + inset) * uScale / 2.0;
        double uOuterFar = (1.0 - depth * uScale) / 2.0;
        double uInnerFar = (1.0 - (inset + depth) * uScale) / 2.0;
        double vOuter = depth * vScale;
        double vInner = (depth + inset) * vScale;
        double vOuterFar = 1.0 - depth * vScale;
        double vInnerFar = 1.0 - (inset + depth) * vScale;
        vertices[count++] = new TextureQuad(inner[0], uOuter, vOuterFar);
        vertices[count++] = new TextureQuad(inner[1], uOuter, vOuter);
        vertices[count++] = new TextureQuad(inner[2], uInner, vInner);
        vertices[count++] = new TextureQuad(inner[3], uInner, vInnerFar);
        vertices[count++] = new TextureQuad(inner[3], uInner, vInnerFar);
        vertices[count++] = new TextureQuad(inner[6], uInnerFar, vInnerFar);
        vertices[count++] = new TextureQuad(inner[5], uOuterFar, vOuterFar);
        vertices[count++] = new TextureQuad(inner[0], uOuter, vOuterFar);
        vertices[count++] = new TextureQuad(inner[4], uOuterFar, vOuter);
        vertices[count++] = new TextureQuad(inner[5], uOuterFar, vOuterFar);
        vertices[count++] = new TextureQuad(inner[6], uInnerFar, vInnerFar);
        vertices[count++] = new TextureQuad(inner[7], uInnerFar, vInner);
        vertices[count++] = new TextureQuad(inner[1], uOuter, vOuter);
        vertices[count++] = new TextureQuad(inner[4], uOuterFar, vOuter);
        vertices[count++] = new TextureQuad(inner[7], uInnerFar, vInner);
        vertices[count++] = new TextureQuad(inner[2], uInner, vInner);
        this.agdq(ref triangleIndex, vertices[start], vertices[start + 1], vertices[start + 2], vertices[start + 3]);
        this.agdq(ref triangleIndex, vertices[start + 4], vertices[start + 5], vertices[start + 6], vertices[start + 7]);
        this.agdq(ref triangleIndex, vertices[start + 8], vertices[start + 9], vertices[start + 10], vertices[start + 11]);
        this.agdq(ref triangleIndex, vertices[start + 12], vertices[start + 13], vertices[start + 14], vertices[start + 15]);
        if (depth + inset < minSide / scale)
        {
          vertices[count++] = new TextureQuad(inner[2], uInner, vInner);
          vertices[count++] = new TextureQuad(inner[7], uInnerFar, vInner);
          vertices[count++] = new TextureQuad(inner[6], uInnerFar, vInnerFar);
          vertices[count++] = new TextureQuad(inner[3], uInner, vInnerFar);
          this.agdq(ref triangleIndex, vertices[start + 16], vertices[start + 17], vertices[start + 18], vertices[start + 19]);
        }
      }
      // The final quad spans the box corners at z = front and samples the mirrored half, with u
      // 0.5 at the right edge and 1 at the left.
      this.agdq(ref triangleIndex, new TextureQuad(box[4], 0.5, 0.0), new TextureQuad(box[5], 1.0, 0.0), new TextureQuad(box[6], 1.0, 1.0), new TextureQuad(box[7], 0.5, 1.0));
      this.agdq(i.RotationX, i.RotationY, i.RotationZ);
    }
}
