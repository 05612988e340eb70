/*
 * Generic contract that creates a buffer and returns the distance between two bgo values as a
 * double.
 */
#nullable disable
namespace DraneZo;

internal interface IDistanceMetric<T0>
{
  qkq<T0> CreateBuffer();

  double Distance(bgo<T0> arg0, bgo<T0> arg1);
}
