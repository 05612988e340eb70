/*
 * Value type holding six double fields, all copied on assignment.
 */
#nullable disable
namespace DraneZo;

internal struct Transform2D
{
  public double Value1;
  public double Value2;
  public double Value3;
  public double Value4;
  public double Value5;
  public double Value6;
}
