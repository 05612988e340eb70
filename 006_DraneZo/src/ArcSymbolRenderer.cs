/// <summary>
/// Places a symbol at the first point by applying translate, rotate and scale to the given matrix,
/// in that order. When no angle is passed, the rotation comes from the first two points.
/// </summary>
internal sealed class ArcSymbolRenderer : RenderPrimitive
{
   protected override void PlaceSymbol(System.Drawing.PointF[] points, TransformMatrix4 matrix, float scaleX, float scaleY, int index, System.Nullable<float> angle)
   {
      System.Drawing.PointF origin = points[0];
      float rotation = 0f;
      if (!angle.HasValue)
      {
         System.Drawing.PointF next = points[1];
         float deltaX = origin.X - next.X;
         // This is the direction from the second point to the first, in degrees. For example,
         // origin (0,0) and next (1,0) give atan2(0, -1) = 180.
         rotation = (float)(System.Math.Atan2(origin.Y - next.Y, deltaX) * 180d / System.Math.PI);
      }
      else
      {
         rotation = angle.Value;
      }
      matrix.Translate(origin.X, origin.Y);
      matrix.Rotate(rotation);
      matrix.Scale(scaleX, scaleY);
   }
   protected override string GetLabel()
   {
      return StringDecoder2.GetString(1580378434);
   }
}
