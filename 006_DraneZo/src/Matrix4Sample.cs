/*
 * Four-component float record with internal X, Y, Z and W fields.
 */
#nullable disable
internal sealed class Matrix4Sample
{
  internal float X;
  internal float Y;
  internal float Z;
  internal float W;
}
